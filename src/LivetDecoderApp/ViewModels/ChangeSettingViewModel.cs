using System;
using System.Collections.ObjectModel;
using System.Linq;
using Livet;
using Livet.Commands;
using Livet.Messaging.Windows;
using VELROTOR.Util;

namespace LivetDecoderApp.ViewModels
{
    /// <summary>
    /// Registers a device as a target: ChangeSettingView fills the host name and the drives from
    /// the device, the user picks the default drive and the account, and Save stores it.
    /// </summary>
    public class ChangeSettingViewModel : ViewModel
    {
        #region 変更通知プロパティ
        private string _IpAddress;

        public string IpAddress
        {
            get { return _IpAddress; }
            set
            {
                if (_IpAddress == value)
                    return;
                _IpAddress = value;
                RaisePropertyChanged();
            }
        }

        private string _HostName;

        public string HostName
        {
            get { return _HostName; }
            set
            {
                if (_HostName == value)
                    return;
                _HostName = value;
                RaisePropertyChanged();
            }
        }

        private bool _IsHddModel;

        public bool IsHddModel
        {
            get { return _IsHddModel; }
            set
            {
                if (_IsHddModel == value)
                    return;
                _IsHddModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Every drive, HDD first: ChangeSettingView removes the first entry for a device without
        /// an internal HDD.
        /// </summary>
        private ObservableCollection<DefaultDriveType> _DriveTypeList = new ObservableCollection<DefaultDriveType>(
            Enum.GetValues(typeof(DefaultDriveType)).Cast<DefaultDriveType>());

        public ObservableCollection<DefaultDriveType> DriveTypeList
        {
            get { return _DriveTypeList; }
            set
            {
                if (_DriveTypeList == value)
                    return;
                _DriveTypeList = value;
                RaisePropertyChanged();
            }
        }

        private DefaultDriveType _SelectedDriveType;

        public DefaultDriveType SelectedDriveType
        {
            get { return _SelectedDriveType; }
            set
            {
                if (_SelectedDriveType == value)
                    return;
                _SelectedDriveType = value;
                RaisePropertyChanged();
            }
        }

        private string _Username = "admin";

        public string Username
        {
            get { return _Username; }
            set
            {
                if (_Username == value)
                    return;
                _Username = value;
                RaisePropertyChanged();
            }
        }

        private string _Password = string.Empty;

        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password == value)
                    return;
                _Password = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True until the device has answered; Save stays off meanwhile.
        /// </summary>
        private bool _IsBusy = true;

        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                if (_IsBusy == value)
                    return;
                _IsBusy = value;
                RaisePropertyChanged();
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// True until the target has been saved, so that closing the window otherwise cancels.
        /// </summary>
        private bool _IsCancel = true;

        public bool IsCancel
        {
            get { return _IsCancel; }
            set
            {
                if (_IsCancel == value)
                    return;
                _IsCancel = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region SaveCommand
        private ViewModelCommand _SaveCommand;

        public ViewModelCommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new ViewModelCommand(Save, CanSave);
                return _SaveCommand;
            }
        }

        public bool CanSave()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Stores the device in use, replacing a target with the same IP address, then asks the
        /// view to close.
        /// </summary>
        public void Save()
        {
            TargetInfo target = new TargetInfo();
            target.HostName = HostName;
            target.IpAddress = IpAddress;
            target.Username = Username;
            target.Password = Password;
            target.IsUse = true;
            target.DefaultDrive = SelectedDriveType.ToString();

            XmlConf xmlConf = new XmlConf("DecoderApp", "Config");
            xmlConf.DeleteTarget(IpAddress);
            xmlConf.AddTarget(target);

            IsCancel = false;
            Messenger.Raise(new WindowActionMessage("Close"));
        }
        #endregion
    }
}
