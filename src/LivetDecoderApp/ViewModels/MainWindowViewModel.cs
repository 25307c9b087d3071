/*
 * The main window's view model: it creates three models, re-raises their property-change
 * notifications as its own, and fills the device list from the targets saved in the XML config.
 * Selecting a device sends an HTTP status request. ParseStatusXml turns the reply into the status
 * properties, which are stored on DeviceStatusModelData. IsLoadStatusComp is set while that
 * request runs and blocks further selections until the parse or the failure callback clears it.
 * Other commands add, delete, register or unregister targets in the config and then rebuild the
 * list, or open the playback windows as modal dialogs.
 */
using System;
using System.Collections.Generic;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using LivetDecoderApp.Views;
using System.Xml;
using System.Net;
using VELROTOR.Util;
using System.Collections.ObjectModel;
using System.Net.NetworkInformation;
using Livet.Messaging;
using LivetDecoderApp.Models;


namespace LivetDecoderApp.ViewModels
{
	public class MainWindowViewModel:ViewModel
	{
        /// <summary>
        /// All three models are created in the constructor before anything reads them. The status
        /// properties below read and write DeviceStatusModelData, and DeviceList reads and writes
        /// the collection on UpnpDeviceFinderModelData.
        /// </summary>
        public Model ModelData { get; set; }
        public UpnpDeviceFinderModel UpnpDeviceFinderModelData { get; set; }
        public DeviceStatusModel DeviceStatusModelData { get; set; }
        
		public MainWindowViewModel()
		{
            ModelData = new Model();
            UpnpDeviceFinderModelData = new UpnpDeviceFinderModel();
            DeviceStatusModelData = new DeviceStatusModel();

            // Each listener re-raises the model's PropertyChanged under the same property name, so
            // bindings to the pass-through properties here (for example CpuLoad) refresh when the
            // model changes. Adding the listeners to CompositeDisposable detaches them when the
            // view model is disposed.
            this.CompositeDisposable.Add(new PropertyChangedEventListener(this.ModelData, (sender, e) => RaisePropertyChanged(e.PropertyName)));
            this.CompositeDisposable.Add(new PropertyChangedEventListener(this.UpnpDeviceFinderModelData, (sender, e) => RaisePropertyChanged(e.PropertyName)));
            this.CompositeDisposable.Add(new PropertyChangedEventListener(this.DeviceStatusModelData, (sender, e) => RaisePropertyChanged(e.PropertyName)));

            // This must run after the models exist, because DeviceList reads
            // UpnpDeviceFinderModelData.
            ReloadTargetList();
		}

        /// <summary>
        /// Rebuilds the shared list with one entry per saved target, using the target's HostName as
        /// FriendlyName. A null result from GetAllTargets leaves the list empty. Every command that
        /// changes the config calls this afterwards.
        /// </summary>
        private void ReloadTargetList()
        {
            // The collection belongs to the finder model, so any entries it already holds are
            // removed here as well, not just the ones read from the config.
            DeviceList.Clear();
            XmlConf xmlConf = new XmlConf("DecoderApp", "Config");

            List<TargetInfo> targets = xmlConf.GetAllTargets();

            if (targets != null)
            {
                foreach (TargetInfo target in targets)
                {
                    UpnpDeviceModel upnpDeviceModel = new UpnpDeviceModel();
                    upnpDeviceModel.FriendlyName = target.HostName;
                    upnpDeviceModel.IpAddress = target.IpAddress;

                    DeviceList.Add(upnpDeviceModel);
                }
            }
        }

		/// <summary>
		/// Called by the view once it has rendered: starts looking for decoders on the network.
		/// </summary>
		public void Initialize()
		{
            // The constructor has already filled the list from the config, so device discovery
            // starts only after the window has rendered.
            UpnpDeviceFinderModelData.FindAsync();
		}
        
        /// <summary>
        /// Sets each status property only when its node exists and has text, so a field missing
        /// from one reply keeps the value shown for the previously selected device. Its last step
        /// clears IsLoadStatusComp, which ends the lock that SelectUpnpDevice set.
        /// </summary>
        private void ParseStatusXml(string rep)
        {
             XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs referenced
            // by the reply.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(rep);

            // IP Address
            XmlNode xmlNode = xmlDocument.SelectSingleNode("/status/network/IPv4/IP_address");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                IpAddress = xmlNode.InnerText;
            }

            // CPU Load
            xmlNode = xmlDocument.SelectSingleNode("/status/CPU_load");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                // For example, a CPU_load element with text 12 and unit "%" is shown as "12 [%]".
                CpuLoad = string.Format("{0} [{1}]", xmlElement.InnerText, xmlElement.GetAttribute("unit"));
            }

            // Free Memory
            xmlNode = xmlDocument.SelectSingleNode("/status/free_memory");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                // The format "#,0" groups thousands, so 1048576 becomes "1,048,576" in cultures
                // that use commas. Convert.ToInt64 throws a FormatException on text such as "1.5",
                // and the fields after this one are then not set.
                FreeMemory = string.Format("{0:#,0} [{1}]", Convert.ToInt64(xmlElement.InnerText), xmlElement.GetAttribute("unit"));
            }

            // Allocated Memory
            xmlNode = xmlDocument.SelectSingleNode("/status/allocated_memory");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                AllocatedMemory = string.Format("{0:#,0} [{1}]", Convert.ToInt64(xmlElement.InnerText), xmlElement.GetAttribute("unit"));
            }

            // Uptime
            xmlNode = xmlDocument.SelectSingleNode("/status/uptime");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                Uptime = string.Format("{0:#,0} [{1}]", Convert.ToInt64(xmlElement.InnerText), xmlElement.GetAttribute("unit"));
            }

            // Templature
            xmlNode = xmlDocument.SelectSingleNode("/status/temperature ");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                Templature = string.Format("{0} [{1}]", xmlElement.InnerText, xmlElement.GetAttribute("unit"));
            }

            // RunningMode
            xmlNode = xmlDocument.SelectSingleNode("/status/running_mode ");
            // Mode and health come from attributes, so the element counts even when it has no
            // text.
            if (xmlNode != null)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                RunningMode = xmlElement.GetAttribute("mode");
                RunningHealth = xmlElement.GetAttribute("health");
            }

            // Both values stay 0 when their nodes are missing, which lets the check further down
            // skip the percentage.
            double size = 0.0;
            double used = 0.0;

            // DefaultDriveSize
            xmlNode = xmlDocument.SelectSingleNode("/status/storage_drives/default/size");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;

                double value = Convert.ToDouble(xmlElement.InnerText);
                String unit = xmlElement.GetAttribute("unit");

                // Converts to bytes so that size and used can be compared when they use different
                // units. Example: size 2 GB is 2147483648 and used 512 MB is 536870912, which
                // gives 25 percent. An unrecognised unit leaves the number as it is. The GB
                // product 1073741824 still fits in an int, but the TB product would overflow an
                // int, so it starts from 1024.0 and is computed as a double.
                switch (unit)
                {
                    case "KB":
                        value *= 1024;
                        break;
                    case "MB":
                        value *= 1024 * 1024;                        
                        break;
                    case "GB":
                        value *= 1024 * 1024 * 1024;                        
                        break;
                    case "TB":
                        value *= 1024.0 * 1024 * 1024 * 1024;
                        break;
                }
                // The text shown keeps the device's own number and unit; only the local value is
                // converted.
                DefaultDriveSize = string.Format("{0} [{1}]", xmlElement.InnerText, unit);
                size = value;
            }

            // DefaultDriveUsed
            xmlNode = xmlDocument.SelectSingleNode("/status/storage_drives/default/used");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;

                double value = Convert.ToDouble(xmlElement.InnerText);
                String unit = xmlElement.GetAttribute("unit");

                switch (unit)
                {
                    case "KB":
                        value *= 1024;
                        break;
                    case "MB":
                        value *= 1024 * 1024;
                        break;
                    case "GB":
                        value *= 1024 * 1024 * 1024;
                        break;
                    case "TB":
                        value *= 1024.0 * 1024 * 1024 * 1024;
                        break;
                }
                DefaultDriveUsed = string.Format("{0} [{1}]", xmlElement.InnerText, unit);
                used = value;
            }

            // DefaultDriveFree
            xmlNode = xmlDocument.SelectSingleNode("/status/storage_drives/default/free");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                // The free amount is only displayed; the percentage below uses only size and used.
                DefaultDriveFree = string.Format("{0} [{1}]", xmlElement.InnerText, xmlElement.GetAttribute("unit"));
            }

            // This avoids dividing by zero. When no size arrived, the previous percentage stays on
            // screen.
            if (size != 0)
            {
                // Convert.ToInt32 rounds halves to even: 3 GB used of 4 GB gives 75, and 12.5
                // gives 12.
                DefaultDrivePercent = Convert.ToInt32((used / size) * 100);
            }

            // VideoHdmiOutput
            xmlNode = xmlDocument.SelectSingleNode("/status/video/HDMI/output");
            if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.InnerText))
            {
                VideoHdmiOutput = xmlNode.InnerText;
            }

            IsLoadStatusComp = false;
        }

        // ターゲット追加コマンド
        private ViewModelCommand _AddTargetCommand;

        /// <summary>
        /// Like the other command properties, this one builds its command on first access and then
        /// returns the same instance each time.
        /// </summary>
        public ViewModelCommand AddTargetCommand
        {
            get
            {
                if (_AddTargetCommand == null)
                    _AddTargetCommand = new ViewModelCommand(AddTarget);
                return _AddTargetCommand;
            }
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes, so the reload reads whatever the dialog
        /// saved.
        /// </summary>
        public void AddTarget()
        {
            // ターゲット追加ビューの生成
            AddTargetView addTargetView = new AddTargetView();
            addTargetView.ShowDialog();

            // ターゲットアップデート
            ReloadTargetList();
        }

        // ターゲット削除コマンド
        private ListenerCommand<object> _DeleteTargetCommand;

        public ListenerCommand<object> DeleteTargetCommand
        {
            get
            {
                if (_DeleteTargetCommand == null)
                    _DeleteTargetCommand = new ListenerCommand<object>(DeleteTarget);
                return _DeleteTargetCommand;
            }
        }

        /// <summary>
        /// The parameter is an object, so anything that is not a UpnpDeviceModel with an IP address
        /// deletes nothing. The list is still rebuilt in that case.
        /// </summary>
        public void DeleteTarget(object parameter)
        {
            // 削除処理
            UpnpDeviceModel deleteTargetData = parameter as UpnpDeviceModel;
            if (deleteTargetData != null && !string.IsNullOrEmpty(deleteTargetData.IpAddress))
            {
                XmlConf xmlConf = new XmlConf("DecoderApp", "Config");
                xmlConf.DeleteTarget(deleteTargetData.IpAddress);
            }

            // ターゲットアップデート
            ReloadTargetList();
        }

        // テロップ再生ウィンドウ
        private ViewModelCommand _ShowPlaybackTelopWindowCommand;

        public ViewModelCommand ShowPlaybackTelopWindowCommand
        {
            get
            {
                if (_ShowPlaybackTelopWindowCommand == null)
                    _ShowPlaybackTelopWindowCommand = new ViewModelCommand(ShowPlaybackTelopWindow);
                return _ShowPlaybackTelopWindowCommand;
            }
        }

        /// <summary>
        /// ShowDialog returns only after the window closes, so the transition message with this key
        /// is raised afterwards and carries a new view model, not the one the dialog used.
        /// </summary>
        public void ShowPlaybackTelopWindow()
        {
            PlaybackTelopWindow playbackTelopWindow = new PlaybackTelopWindow();
            playbackTelopWindow.ShowDialog();
            this.Messenger.Raise(new TransitionMessage(new PlaybackTelopWindowViewModel(), "ShowPlaybackTelopWindowCommand"));
        }

        // ループ再生ウィンドウ
        private ViewModelCommand _ShowPlaybackLoopWindowCommand;

        public ViewModelCommand ShowPlaybackLoopWindowCommand
        {
            get
            {
                if (_ShowPlaybackLoopWindowCommand == null)
                    _ShowPlaybackLoopWindowCommand = new ViewModelCommand(ShowPlaybackLoopWindow);
                return _ShowPlaybackLoopWindowCommand;
            }
        }

        public void ShowPlaybackLoopWindow()
        {
            PlaybackLoopWindow playbackLoopWindow = new PlaybackLoopWindow();
            playbackLoopWindow.ShowDialog();
        }

        // デバイスクリックコマンド
        private ListenerCommand<UpnpDeviceModel> _SelectUpnpDeviceCommand;

        public ListenerCommand<UpnpDeviceModel> SelectUpnpDeviceCommand
        {
            get
            {
                if (_SelectUpnpDeviceCommand == null)
                    _SelectUpnpDeviceCommand = new ListenerCommand<UpnpDeviceModel>(SelectUpnpDevice);
                return _SelectUpnpDeviceCommand;
            }
        }

        /// <summary>
        /// Returns at once on null or while a request is still running. Stored credentials are
        /// looked up by FriendlyName, and without a matching target the request is sent without a
        /// username or password.
        /// </summary>
        public void SelectUpnpDevice(UpnpDeviceModel parameter)
        {

            if (parameter == null || IsLoadStatusComp == true)
                return;

            XmlConf xmlConf = new XmlConf("DecoderApp", "Config");
            TargetInfo target = xmlConf.GetTarget(parameter.FriendlyName);

            VELROTOR.Util.HttpAccessor.GetItem item = new VELROTOR.Util.HttpAccessor.GetItem();

            // IPAddress.Parse throws on text that is not an address. Because this happens before
            // the flag is set, such a failure does not lock selection.
            item.IpAddress = IPAddress.Parse(parameter.IpAddress);
            item.RequestPath = "api/version_1_0/status";

            if( target != null )
            {
                item.Username = target.Username;
                item.Password = target.Password;
            }
            // On success the response body goes to ParseStatusXml, which fills the fields and
            // clears the flag.
            item.ParseBodyAndUpdateUI = ParseStatusXml;
            // On an exception or any status other than 200, every status field shows "---" and the
            // drive percentage returns to 0. The flag is cleared so another device can be
            // selected. IpAddress is not reset, and on success this callback does nothing.
            item.DelegateThreadComplete = (Exception e, HttpStatusCode statusCode) =>
            {
                if (e != null || statusCode != HttpStatusCode.OK)
                {
                    CpuLoad = "---";
                    FreeMemory = "---";
                    AllocatedMemory = "---";
                    Uptime = "---";
                    Templature = "---";
                    RunningMode = "---";
                    RunningHealth = "---";
                    DefaultDrivePercent = 0;
                    DefaultDriveSize = "---";
                    DefaultDriveUsed = "---";
                    DefaultDriveFree = "---";
                    VideoHdmiOutput = "---";
                    IsLoadStatusComp = false;

                }
            };

            // Set just before the request starts, so a second selection made during the request
            // stops at the guard above.
            IsLoadStatusComp = true;

            item.RunAsync();

        }

        // 選択コマンド
        private ListenerCommand<UpnpDeviceModel> _UseDeviceCommand;

        public ListenerCommand<UpnpDeviceModel> UseDeviceCommand
        {
            get
            {
                if (_UseDeviceCommand == null)
                    _UseDeviceCommand = new ListenerCommand<UpnpDeviceModel>(UseDevice);
                return _UseDeviceCommand;
            }
        }

        /// <summary>
        /// Opens the settings dialog for the device's IP address. A cancel unchecks the clicked
        /// entry, and then the list is rebuilt from the config with new entries.
        /// </summary>
        public void UseDevice(UpnpDeviceModel parameter)
        {
            if (parameter == null)
                return;

            ChangeSettingViewModel changeSettingViewModel = new ChangeSettingViewModel();
            changeSettingViewModel.IpAddress = parameter.IpAddress;

            ChangeSettingView changeSettingView = new ChangeSettingView(changeSettingViewModel);
            changeSettingView.ShowDialog();

            // Xmlの登録に失敗した場合は、チェックを外す
            if (changeSettingViewModel.IsCancel)
                parameter.IsUse = false;

            // 登録状況の反映
            ReloadTargetList();
        }

        // 選択解除コマンド
        private ListenerCommand<UpnpDeviceModel> _UnUseDeviceCommand;

        public ListenerCommand<UpnpDeviceModel> UnUseDeviceCommand
        {
            get
            {
                if (_UnUseDeviceCommand == null)
                    _UnUseDeviceCommand = new ListenerCommand<UpnpDeviceModel>(UnUseDevice);
                return _UnUseDeviceCommand;
            }
        }

        /// <summary>
        /// Stores a target that has only HostName and IsUse = false. There is no null check here,
        /// and the list is not rebuilt afterwards.
        /// </summary>
        public void UnUseDevice(UpnpDeviceModel parameter)
        {
            TargetInfo targetInfo = new TargetInfo();
            targetInfo.IsUse = false;
            targetInfo.HostName = parameter.FriendlyName;

            XmlConf xmlConf = new XmlConf("DecoderApp", "Config");
            xmlConf.UpdateTarget(targetInfo);
        }


        private bool _IsLoadStatusComp;

        /// <summary>
        /// Notifies only when the value actually changes. A true value blocks SelectUpnpDevice;
        /// ParseStatusXml and the failure callback set it back to false.
        /// </summary>
        public bool IsLoadStatusComp
        {
            get
            { return _IsLoadStatusComp; }
            set
            { 
                if (_IsLoadStatusComp == value)
                    return;
                _IsLoadStatusComp = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reads and writes the finder model's collection directly, so discovery results and saved
        /// targets share one list.
        /// </summary>
        public ObservableCollection<UpnpDeviceModel> DeviceList
        {
            get
            {
                return UpnpDeviceFinderModelData.DeviceList;
            }
            set
            {
                UpnpDeviceFinderModelData.DeviceList = value;
            }
        }

        /// <summary>
        /// This and the status properties below only forward to DeviceStatusModelData. Their change
        /// notifications reach the view through the listener added in the constructor.
        /// </summary>
        public String IpAddress
        {
            get
            {
                return DeviceStatusModelData.IpAddress;
            }
            set
            {
                DeviceStatusModelData.IpAddress = value;
            }
        }

        public String CpuLoad
        {
            get
            {
                return DeviceStatusModelData.CpuLoad;
            }
            set
            {
                DeviceStatusModelData.CpuLoad = value;
            }
        }

        public String FreeMemory
        {
            get
            {
                return DeviceStatusModelData.FreeMemory;
            }
            set
            {
                DeviceStatusModelData.FreeMemory = value;
            }
        }

        public String AllocatedMemory
        {
            get
            {
                return DeviceStatusModelData.AllocatedMemory;
            }
            set
            {
                DeviceStatusModelData.AllocatedMemory = value;
            }
        }

        public String Uptime
        {
            get
            {
                return DeviceStatusModelData.Uptime;
            }
            set
            {
                DeviceStatusModelData.Uptime = value;
            }
        }

        public String Templature
        {
            get
            {
                return DeviceStatusModelData.Templature;
            }
            set
            {
                DeviceStatusModelData.Templature = value;
            }
        }

        public String RunningMode
        {
            get
            {
                return DeviceStatusModelData.RunningMode;
            }
            set
            {
                DeviceStatusModelData.RunningMode = value;
            }
        }

        public String RunningHealth
        {
            get
            {
                return DeviceStatusModelData.RunningHealth;
            }
            set
            {
                DeviceStatusModelData.RunningHealth = value;
            }
        }

        public int DefaultDrivePercent
        {
            get
            {
                return DeviceStatusModelData.DefaultDrivePercent;
            }
            set
            {
                DeviceStatusModelData.DefaultDrivePercent = value;
            }
        }

        public String DefaultDriveSize
        {
            get
            {
                return DeviceStatusModelData.DefaultDriveSize;
            }
            set
            {
                DeviceStatusModelData.DefaultDriveSize = value;
            }
        }

        public String DefaultDriveUsed
        {
            get
            {
                return DeviceStatusModelData.DefaultDriveUsed;
            }
            set
            {
                DeviceStatusModelData.DefaultDriveUsed = value;
            }
        }

        public String DefaultDriveFree
        {
            get
            {
                return DeviceStatusModelData.DefaultDriveFree;
            }
            set
            {
                DeviceStatusModelData.DefaultDriveFree = value;
            }
        }

        public String VideoHdmiOutput
        {
            get
            {
                return DeviceStatusModelData.VideoHdmiOutput;
            }
            set
            {
                DeviceStatusModelData.VideoHdmiOutput = value;
            }
        }

	}
}
