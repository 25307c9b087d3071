using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Livet;
using Livet.Commands;
using LivetDecoderApp.Models;
using LivetDecoderApp.Views;
using VELROTOR.Util;

namespace LivetDecoderApp.ViewModels
{
    /// <summary>
    /// Collects loop materials and transfers them to a stored target.
    /// </summary>
    public class PlaybackLoopWindowViewModel : ViewModel
    {
        /// <summary>
        /// Selects the first configured target if there is one.
        /// </summary>
        public PlaybackLoopWindowViewModel()
        {
            var xmlConf = new XmlConf("DecoderApp", "Config");
            this.DeviceList = xmlConf.GetAllTargets();
            if (DeviceList != null && DeviceList.Count > 0)
                SelectedDevice = DeviceList[0];
            MaterialList.CollectionChanged += (sender, e) => RaisePropertyChanged("SumSize");
        }

        /// <summary>
        /// Adds the dropped files; a file of another kind is refused and logged.
        /// </summary>
        public void AddMaterials(IEnumerable<string> filePaths)
        {
            foreach (string filePath in filePaths)
            {
                try
                {
                    MaterialList.Add(new LoopMaterial(filePath));
                }
                catch (ArgumentException)
                {
                    Log.Add(string.Format("{0} : Not a loop material. ({1})", DateTime.Now.ToLongTimeString(), filePath));
                }
            }
        }

        #region RemoveMaterialCommand
        private ViewModelCommand _RemoveMaterialCommand;

        public ViewModelCommand RemoveMaterialCommand
        {
            get
            {
                if (_RemoveMaterialCommand == null)
                    _RemoveMaterialCommand = new ViewModelCommand(RemoveMaterial);
                return _RemoveMaterialCommand;
            }
        }

        public void RemoveMaterial()
        {
            if (SelectedMaterial != null)
                MaterialList.Remove(SelectedMaterial);
        }
        #endregion

        #region TransferCommand
        private ViewModelCommand _TransferCommand;

        public ViewModelCommand TransferCommand
        {
            get
            {
                if (_TransferCommand == null)
                    _TransferCommand = new ViewModelCommand(Transfer);
                return _TransferCommand;
            }
        }

        /// <summary>
        /// Opens the transfer window, which copies every material to the selected target once it
        /// is shown.
        /// </summary>
        public void Transfer()
        {
            if (SelectedDevice == null || MaterialList.Count == 0)
            {
                Messenger.Raise(new Livet.Messaging.InformationMessage("ターゲットまたは素材が選択されていません。", "Warning", "Information"));
                return;
            }
            this.Log.Clear();
            var fileTransferView = new FileTransferView();
            fileTransferView.MaterialList = MaterialList;
            fileTransferView.Target = SelectedDevice;
            fileTransferView.Log = Log;
            fileTransferView.ContentRendered += (sender, e) => fileTransferView.Initialize();
            fileTransferView.ShowDialog();
        }
        #endregion

        #region 変更通知プロパティ
        private ObservableCollection<LoopMaterial> _MaterialList = new ObservableCollection<LoopMaterial>();

        public ObservableCollection<LoopMaterial> MaterialList
        {
            get { return _MaterialList; }
        }

        /// <summary>
        /// The total size of the materials, in bytes.
        /// </summary>
        public long SumSize
        {
            get { return MaterialList.Sum(m => m.FileSize); }
        }

        private LoopMaterial _SelectedMaterial;

        public LoopMaterial SelectedMaterial
        {
            get { return _SelectedMaterial; }
            set
            {
                if (_SelectedMaterial == value)
                    return;
                _SelectedMaterial = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<string> _Log = new ObservableCollection<string>();

        public ObservableCollection<string> Log
        {
            get { return _Log; }
        }

        private List<TargetInfo> _DeviceList;

        public List<TargetInfo> DeviceList
        {
            get { return _DeviceList; }
            set
            {
                if (_DeviceList == value)
                    return;
                _DeviceList = value;
                RaisePropertyChanged();
            }
        }

        private TargetInfo _SelectedDevice;

        public TargetInfo SelectedDevice
        {
            get { return _SelectedDevice; }
            set
            {
                if (_SelectedDevice == value)
                    return;
                _SelectedDevice = value;
                RaisePropertyChanged();
            }
        }
        #endregion
    }
}
