/*
 * Drives a telop window whose bound properties hold the text, position, size, speed, repeat,
 * colours, rotation, direction and font size; most of these are stored in a
 * PlaybackTelopWindowModel, and the list of target devices is read from XmlConf. PlayTelop writes
 * the text to Telop.txt under the roaming application data folder. A worker task then sends STOP
 * for window ticker_1, copies the file to the device's drive with FileTransfer, and sends PLAY
 * with the settings in the URL fragment; each step runs only if the one before it succeeded.
 * StopTelop sends STOP alone. Both commands share NowProcessing, which disables them while a
 * request chain runs, and LoadTelop and SaveTelop move the settings to and from a preset through
 * dialog windows.
 */
using Livet;
using Livet.Commands;
using Livet.Messaging;
using LivetDecoderApp.Models;
using LivetDecoderApp.Views;
using VELROTOR.Util;
using VELROTOR.Util.HttpAccessor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Threading.Tasks;
using LivetDecoderApp.Util;

namespace LivetDecoderApp.ViewModels
{
    public class PlaybackTelopWindowViewModel : ViewModel
    {
        /// <summary>
        /// Backing store for Text, the coordinates, size, speed, repeat, colours and font size; the
        /// selections and their lists are kept in this class instead.
        /// </summary>
        public PlaybackTelopWindowModel TelopModelData { get; set; }

        /// <summary>
        /// Choices for SelectedSpeedType; the constructor selects index 1, "Normal".
        /// </summary>
        private ObservableCollection<SpeedType> _SpeedTypeList = new ObservableCollection<SpeedType> {
            new SpeedType {TypeName = "Low"}, new SpeedType { TypeName = "Normal"}, new SpeedType{ TypeName = "High"} 
        };
        private SpeedType _SelectedSpeedType;
        /// <summary>
        /// Rotation choices in degrees; TypeName is sent as rotate= in PLAY and matched against a
        /// preset's Telop_Rotate in LoadTelop, where a value other than 0, 90, 180 or 270 finds no
        /// entry and First throws.
        /// </summary>
        private ObservableCollection<RotateType> _RotateTypeList = new ObservableCollection<RotateType> {
            new RotateType{TypeName = 0}, new RotateType{TypeName = 90}, new RotateType{TypeName = 180}, new RotateType{TypeName = 270} 
        };
        private RotateType _SelectedRotateType;

        /// <summary>
        /// Direction words sent as direction= in PLAY; their order matches the 0 to 3 codes that
        /// LoadTelop and SaveTelop use for presets.
        /// </summary>
        private ObservableCollection<DirectionType> _DirectionTypeList = new ObservableCollection<DirectionType> { 
            new DirectionType{TypeName = "left"}, new DirectionType{TypeName = "right"}, new DirectionType{TypeName = "up"}, new DirectionType{TypeName = "down"}
        };

        private DirectionType _SelectedDirectionType;

        public PlaybackTelopWindowViewModel()
        {
            // Created first, because every model-backed property getter and setter reads and
            // writes through it.
            this.TelopModelData = new PlaybackTelopWindowModel();

            // Defaults are Normal speed, 0 degrees and left.
            this.SelectedSpeedType = this.SpeedTypeList[1];
            this.SelectedRotateType = this.RotateTypeList[0];
            this.SelectedDirectionType = this.DirectionTypeList[0];

            // Targets are read once here; with none, SelectedDevice stays null and Play and Stop
            // only raise a warning.
            var xmlConf = new XmlConf("DecoderApp", "Config");
            this.DeviceList = xmlConf.GetAllTargets();
            if (DeviceList != null && DeviceList.Count > 0)
                SelectedDevice = DeviceList[0];

        }

        public void Initialize() 
        {
        }

        #region PlayCommand
        private ViewModelCommand _PlayTelopCommand;

        public ViewModelCommand PlayTelopCommand
        {
            get
            {
                // Created on first access; the NowProcessing setter also reaches this getter when
                // it refreshes CanExecute.
                if (_PlayTelopCommand == null)
                {
                    _PlayTelopCommand = new ViewModelCommand(PlayTelop, CanPlayTelop);
                }
                return _PlayTelopCommand;
            }
        }
        /// <summary>
        /// False while a Play or Stop chain runs, so neither command can start a second chain at
        /// the same time.
        /// </summary>
        public Boolean CanPlayTelop()
        {
            return NowProcessing == false;
        }
        public void PlayTelop()
        {
            // Set first so the bound buttons disable at once; each exit path below clears it
            // again, and each run starts with an empty log.
            NowProcessing = true;
            this.Log.Clear();
            this.Log.Add("Start Play process...");

            // Read on the UI thread before the work moves to a worker task.
            string telop_text = this.Text;
            // 一時ファイル作ってそこにメディアを
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The file is overwritten on each play (append is false), and its name matches the
            // Telop.txt in the PLAY URL; StreamWriter needs the VELROTOR\DecoderApp folder to
            // exist already.
            filePath = Path.Combine(filePath, "VELROTOR", "DecoderApp", "Telop.txt");
            using (var sw = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                sw.Write(telop_text);
            }
            // Without a target, a warning goes out through the Messenger and NowProcessing is
            // released before any network step.
            if (SelectedDevice == null)
            {
                Messenger.Raise(new Livet.Messaging.InformationMessage("ターゲットが選択されていません。", "Warning", "Information"));
                NowProcessing = false;
                return;
            }
            // First stage, on a worker thread: stops whatever plays in ticker_1 and returns true
            // only for an OK status with no exception.
            Task.Factory.StartNew(() =>
            {
                string stopPostData = "STOP windowID=ticker_1";

                PostItem PI = new PostItem();
                PI.IpAddress = IPAddress.Parse(SelectedDevice.IpAddress);
                PI.RequestPath = "api/version_1_0/control/playback_request";
                PI.Username = SelectedDevice.Username;
                PI.Password = SelectedDevice.Password;
                PI.PostData = Encoding.UTF8.GetBytes(stopPostData);
                // Exception and StatusCode are read straight after RunSync returns, both in the UI
                // callback and for the return value below.
                PI.RunSync();

                // Log is bound to the view, so each change to it is marshalled to the UI
                // dispatcher.
                Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    if (PI.Exception == null && PI.StatusCode == HttpStatusCode.OK)
                    {
                        this.Log.Add(string.Format("{0} : STOP command completed successfully. ({1})", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName));
                    }
                    else
                    {
                        this.Log.Add(string.Format("{0} : STOP command failed. ({1}) : {2}", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName, PI.Exception != null ? PI.Exception.Message : PI.StatusCode.ToString()));
                    }
                }));
                if (PI.Exception == null && PI.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }).ContinueWith<bool>(t =>
            {
                // A faulted STOP task, for example when IPAddress.Parse rejects the address, counts
                // as a failed STOP.
                if (!t.IsFaulted && t.Result == true)
                {
                    // Second stage: copies the local Telop.txt to SelectedDevice.DefaultDrive; an
                    // exception is logged and makes the result false, so PLAY is skipped.
                    FileTransfer Client = new FileTransfer();
                    try
                    {
                        Client.Copy(IPAddress.Parse(SelectedDevice.IpAddress), SelectedDevice.DefaultDrive, filePath);
                        Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                        {
                            Log.Add(string.Format("{0} : Telop file transfer completed successfully. ({1})", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName));
                        }));
                    }
                    catch (Exception exp)
                    {
                        Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                        {
                            Log.Add(string.Format("{0} : Telop file transfer failed. ({1}) : {2}", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName, exp.Message));
                        }));
                        return false;
                    }
                    return true;
                }
                else
                    return false;
            }).ContinueWith(t =>
            {
                // Third stage: t.Result is read only when the task is not faulted, because reading
                // Result of a faulted task throws.
                if (!t.IsFaulted && t.Result == true)
                {
                    // Colours become hex text: the foreground drops alpha and the background puts
                    // alpha first, e.g. pure red gives 0xFF0000 and black with alpha 128 gives
                    // 0x80000000.
                    string fgColor = string.Format("0x{0:X2}{1:X2}{2:X2}", this.TelopForeground.R, this.TelopForeground.G, this.TelopForeground.B);
                    string bgColor = string.Format("0x{0:X2}{1:X2}{2:X2}{3:X2}", this.TelopBackground.A, this.TelopBackground.R, this.TelopBackground.G, this.TelopBackground.B);

                    string fileUrl = string.Format("file:///drives/{0}/Telop.txt", SelectedDevice.DefaultDrive == "HDD" ? "internal_HDD" : SelectedDevice.DefaultDrive);
                    // The settings follow the file URL after '#' as name=value pairs; rotate and
                    // direction take the selected entries' TypeName, e.g.
                    // rotate=90&direction=left.
                    string playPostData = string.Format("PLAY windowID=ticker_1 {0}#x={1}&y={2}&width={3}&height={4}&speed={5}&repeat={6}&color={7}&bgcolor={8}&rotate={9}&direction={10}&fontsize={11}", fileUrl, this.Coordinate_x, this.Coordinate_y, this.Width, this.Height, this.Speed, this.Repeat, fgColor, bgColor, this.SelectedRotateType.TypeName, this.SelectedDirectionType.TypeName, this.FontSize);


                    PostItem playPI = new PostItem();
                    playPI.IpAddress = IPAddress.Parse(SelectedDevice.IpAddress);
                    playPI.RequestPath = "api/version_1_0/control/playback_request";
                    playPI.Username = SelectedDevice.Username;
                    playPI.Password = SelectedDevice.Password;
                    playPI.PostData = Encoding.UTF8.GetBytes(playPostData);
                    playPI.RunSync();

                    Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                    {
                        if (playPI.Exception == null && playPI.StatusCode == HttpStatusCode.OK)
                        {
                            this.Log.Add(string.Format("{0} : PLAY command completed successfully. ({1})", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName));
                        }
                        else
                        {
                            this.Log.Add(string.Format("{0} : PLAY command failed. ({1}) : {2}", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName, playPI.Exception != null ? playPI.Exception.Message : playPI.StatusCode.ToString()));
                        }
                    }));
                }
                // Runs whether or not PLAY was sent, so NowProcessing is cleared even after a failed
                // or faulted step.
                Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    Log.Add("======PLAY process was completed.=====");
                    NowProcessing = false;
                }));
            });
            
        }

        #endregion

        #region StopCommand
        private ViewModelCommand _StopTelopCommand;

        public ViewModelCommand StopTelopCommand
        {
            get
            {
                if (_StopTelopCommand == null)
                {
                    _StopTelopCommand = new ViewModelCommand(StopTelop, CanStopTelop);
                }
                return _StopTelopCommand;
            }
        }
        /// <summary>
        /// Shared busy flag for Play and Stop; the setter refreshes both commands' CanExecute so
        /// the bound buttons follow it.
        /// </summary>
        private bool _NowProcessing = false;

        public bool NowProcessing
        {
            get { return _NowProcessing; }
            set
            {
                // An unchanged value returns early, so no notification or CanExecute refresh is
                // repeated.
                if (_NowProcessing == value)
                    return;
                _NowProcessing = value;
                RaisePropertyChanged("NowProcessing");
                PlayTelopCommand.RaiseCanExecuteChanged();
                StopTelopCommand.RaiseCanExecuteChanged();

            }
        }
        public Boolean CanStopTelop()
        {
            return NowProcessing == false;
        }
        public void StopTelop()
        {
            // Same busy flag and log handling as PlayTelop, but only the STOP request is sent.
            NowProcessing = true;
            this.Log.Clear();
            this.Log.Add("Start Clear process...");

            string postData = "STOP windowID=ticker_1";
            if (SelectedDevice == null)
            {
                Messenger.Raise(new Livet.Messaging.InformationMessage("ターゲットが選択されていません。", "Warning", "Information"));
                NowProcessing = false;
                return;
            }
            // A faulted task, for example when IPAddress.Parse rejects the address, still clears
            // NowProcessing through the continuation at the end.
            Task.Factory.StartNew(() =>
            {
                PostItem PI = new PostItem();
                PI.IpAddress = IPAddress.Parse(SelectedDevice.IpAddress);
                PI.RequestPath = "api/version_1_0/control/playback_request";
                PI.Username = SelectedDevice.Username;
                PI.Password = SelectedDevice.Password;
                PI.PostData = Encoding.UTF8.GetBytes(postData);
                PI.RunSync();
                // On a normal run the result is logged and NowProcessing is cleared together in
                // this UI callback.
                Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    if (PI.Exception == null && PI.StatusCode == HttpStatusCode.OK)
                    {
                        this.Log.Add(string.Format("{0} : STOP command completed successfully. ({1})", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName));
                    }
                    else
                    {
                        this.Log.Add(string.Format("{0} : STOP command failed. ({1}) : {2}", DateTime.Now.ToLongTimeString(), SelectedDevice.HostName, PI.Exception != null ? PI.Exception.Message : PI.StatusCode.ToString()));
                    }
                    Log.Add("======STOP process was completed.=====");
                    NowProcessing = false;
                }));

            }).ContinueWith(t => Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() => NowProcessing = false)), TaskContinuationOptions.OnlyOnFaulted);
        }
        #endregion

        #region LoadTelopCommand
        private ViewModelCommand _LoadTelopCommand;

        public ViewModelCommand LoadTelopCommand
        {
            get
            {
                if (_LoadTelopCommand == null)
                {
                    _LoadTelopCommand = new ViewModelCommand(LoadTelop, CanLoadTelop);
                }
                return _LoadTelopCommand;
            }
        }
        /// <summary>
        /// Loading and saving presets do not depend on NowProcessing, so both stay available during
        /// a request chain.
        /// </summary>
        public Boolean CanLoadTelop()
        {
            return true;
        }
        public void LoadTelop()
        {
            // Modal preset picker; its Info holds the chosen preset once it closes with true.
            var window = new OpenPresetTelopWindow();
            var result = window.ShowDialog();
            // Cancelling (false) or closing without a result (null) leaves every setting
            // unchanged.
            if (result == false || !result.HasValue)
            {
                return;
            }
            // Preset ints are cast to uint; in the default unchecked context a negative value
            // wraps, e.g. -1 becomes 4294967295.
            this.Coordinate_x = (uint)window.Info.Telop_X;
            this.Coordinate_y = (uint)window.Info.Telop_Y;
            this.Width = (uint)window.Info.Telop_Width;
            this.Height = (uint)window.Info.Telop_Height;
            this.Speed = (uint)window.Info.Telop_Speed;
            this.Repeat = (uint)window.Info.Telop_Repeat;
            this.TelopForeground = window.Info.Telop_Foreground;
            this.TelopBackground = window.Info.Telop_Background;
            // Selects the list entry with the preset's degrees.
            this.SelectedRotateType = this.RotateTypeList.First(r => r.TypeName == (uint)window.Info.Telop_Rotate);
            // Codes 0 to 3 map to left, right, up and down; any other code keeps left.
            string type = "left";
            switch (window.Info.Telop_Direction)
            {
                case 0:
                    type = "left";
                    break;
                case 1:
                    type = "right";
                    break;
                case 2:
                    type = "up";
                    break;
                case 3:
                    type = "down";
                    break;
            }
            // Like rotation, this selects the list entry with that direction.
            this.SelectedDirectionType = this.DirectionTypeList.First(d => d.TypeName == type);
            this.FontSize = (uint)window.Info.Telop_FontSize;
        }
        #endregion

        #region SaveTelopCommand
        private ViewModelCommand _SaveTelopCommand;

        public ViewModelCommand SaveTelopCommand
        {
            get
            {
                if (_SaveTelopCommand == null)
                {
                    _SaveTelopCommand = new ViewModelCommand(SaveTelop, CanSaveTelop);
                }
                return _SaveTelopCommand;
            }
        }
        public Boolean CanSaveTelop()
        {
            return true;
        }
        public void SaveTelop()
        {
            // Builds a preset from the current settings, the inverse of LoadTelop: uint values are
            // cast back to int and the direction word becomes its 0 to 3 code.
            var preset = new InterruptPlayback_Preset_Telop();
            preset.Telop_X = (int)this.Coordinate_x;
            preset.Telop_Y = (int)this.Coordinate_y;
            preset.Telop_Width = (int)this.Width;
            preset.Telop_Height = (int)this.Height;
            preset.Telop_Speed = (int)this.Speed;
            preset.Telop_Repeat = (int)this.Repeat;
            preset.Telop_Foreground = this.TelopForeground;
            preset.Telop_Background = this.TelopBackground;
            preset.Telop_Rotate = (int)this.SelectedRotateType.TypeName;
            // A word outside the four cases stays 0, the code for left.
            int direction = 0;
            switch (this.SelectedDirectionType.TypeName)
            {
                case "left":
                    direction = 0;
                    break;
                case "right":
                    direction = 1;
                    break;
                case "up":
                    direction = 2;
                    break;
                case "down":
                    direction = 3;
                    break;
            }
            preset.Telop_Direction = direction;
            preset.Telop_FontSize = (int)this.FontSize;
            // The filled preset is handed to the save dialog, shown modally; its dialog result is
            // not read.
            var window = new SavePresetTelopWindow(preset);
            window.ShowDialog();
        }
        #endregion

        #region PlaybackTelop変更通知プロパティ
        public SpeedType SelectedSpeedType
        {
            get { return _SelectedSpeedType; }
            set
            {
                if (_SelectedSpeedType == value)
                    return;
                _SelectedSpeedType = value;
                RaisePropertyChanged("SelectedSpeedType");
            }
        }

        public ObservableCollection<SpeedType> SpeedTypeList
        {
            get { return _SpeedTypeList; }
            set
            {
                if (_SpeedTypeList == value)
                    return;
                _SpeedTypeList = value;
                RaisePropertyChanged("SpeedTypeList");
            }
        }
        
        /// <summary>
        /// Passes straight through to the model and raises no change notification; PlayTelop reads
        /// it when playing.
        /// </summary>
        public string Text
        {
            get
            {
                return TelopModelData.Text;
            }
            set 
            {
                TelopModelData.Text = value;
            }
        }

        /// <summary>
        /// Unlike the selection properties, the model-backed setters raise PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public uint Coordinate_x
        {
            get
            {
                return TelopModelData.Coordinate_x;
            }
            set
            {
                TelopModelData.Coordinate_x = value;
                RaisePropertyChanged("Coordinate_x");
            }
        }
        
        public uint Coordinate_y
        {
            get
            {
                return TelopModelData.Coordinate_y;
            }
            set
            {
                TelopModelData.Coordinate_y = value;
                RaisePropertyChanged("Coordinate_y");
            }
        }
        
        public uint Width
        {
            get
            {
                return TelopModelData.Width;
            }
            set
            {
                TelopModelData.Width = value;
                RaisePropertyChanged("Width");
            }
        }
        
        public uint Height
        {
            get
            {
                return TelopModelData.Height;
            }
            set
            {
                TelopModelData.Height = value;
                RaisePropertyChanged("Height");
            }
        }
        
        public uint Speed
        {
            get
            {
                return TelopModelData.Speed;
            }
            set
            {
                TelopModelData.Speed = value;
                RaisePropertyChanged("Speed");
            }
        }
        
        public uint Repeat
        {
            get
            {
                return TelopModelData.Repeat;
            }
            set
            {
                TelopModelData.Repeat = value;
                RaisePropertyChanged("Repeat");
            }
        }
        
        /// <summary>
        /// Its R, G and B become PLAY's color value; alpha is not sent.
        /// </summary>
        public Color TelopForeground
        {
            get
            {
                return TelopModelData.TelopForeground;
            }
            set
            {
                TelopModelData.TelopForeground = value;
                RaisePropertyChanged("TelopForeground");
            }
        }
        
        /// <summary>
        /// Sent with its alpha as PLAY's bgcolor value.
        /// </summary>
        public Color TelopBackground
        {
            get
            {
                return TelopModelData.TelopBackground;
            }
            set
            {
                TelopModelData.TelopBackground = value;
                RaisePropertyChanged("TelopBackground");
            }
        }

        public RotateType SelectedRotateType
        {
            get
            {
                return _SelectedRotateType;
            }
            set
            {
                if (_SelectedRotateType == value)
                    return;
                _SelectedRotateType = value;
                RaisePropertyChanged("SelectedRotateType");
            }
        }

        public ObservableCollection<RotateType> RotateTypeList
        {
            get
            {
                return _RotateTypeList;
            }
            set
            {
                if (_RotateTypeList == value)
                    return;
                _RotateTypeList = value;
                RaisePropertyChanged("RotateTypeList");
            }
        }
        
        public DirectionType SelectedDirectionType
        {
            get
            {
                return _SelectedDirectionType;
            }
            set
            {
                if (_SelectedDirectionType == value)
                    return;
                _SelectedDirectionType = value;
                RaisePropertyChanged("SelectedDirectionType");
            }
        }

        public ObservableCollection<DirectionType> DirectionTypeList
        {
            get
            {
                return _DirectionTypeList;
            }
            set
            {
                if (_DirectionTypeList == value)
                    return;
                _DirectionTypeList = value;
                RaisePropertyChanged("DirectionTypeList");
            }
        }
        
        public uint FontSize
        {
            get
            {
                return TelopModelData.FontSize;
            }
            set
            {
                TelopModelData.FontSize = value;
                RaisePropertyChanged("FontSize");
            }
        }

        /// <summary>
        /// Progress lines for the view; cleared at the start of each Play or Stop, and changed from
        /// worker code only through the UI dispatcher.
        /// </summary>
        private ObservableCollection<string> _Log = new ObservableCollection<string>();

        public ObservableCollection<string> Log
        {
            get { return _Log; }
            set
            {
                if (_Log == value)
                    return;
                _Log = value;
                RaisePropertyChanged("Log");
            }
        }

        /// <summary>
        /// Read once from XmlConf in the constructor.
        /// </summary>
        private List<TargetInfo> _DeviceList;

        public List<TargetInfo> DeviceList
        {
            get { return _DeviceList; }
            set
            {
                if (_DeviceList == value)
                    return;
                _DeviceList = value;
                RaisePropertyChanged("DeviceList");
            }
        }

        private TargetInfo _SelectedDevice;

        /// <summary>
        /// Target of every request; null blocks Play and Stop, and its IpAddress is parsed anew for
        /// each request, sent with its Username and Password.
        /// </summary>
        public TargetInfo SelectedDevice
        {
            get { return _SelectedDevice; }
            set
            {
                if (_SelectedDevice == value)
                    return;
                _SelectedDevice = value;
                RaisePropertyChanged("SelectedDevice");
            }
        }
        #endregion
    }
    /// <summary>
    /// One entry of SpeedTypeList; TypeName raises a change notification only when the value
    /// differs.
    /// </summary>
    public class SpeedType : NotificationObject
    {
        #region TypeName 変更通知プロパティ
        private string _TypeName;

        public string TypeName
        {
            get
            { return _TypeName; }
            set
            {
                if (_TypeName == value)
                    return;
                _TypeName = value;
                RaisePropertyChanged("TypeName");
            }
        }
        #endregion

    }

    /// <summary>
    /// One rotation entry; TypeName holds the angle in degrees used for PLAY's rotate value and for
    /// preset matching.
    /// </summary>
    public class RotateType : NotificationObject
    {
        #region TypeName 変更通知プロパティ
        private uint _TypeName;

        public uint TypeName
        {
            get
            { return _TypeName; }
            set
            {
                if (_TypeName == value)
                    return;
                _TypeName = value;
                RaisePropertyChanged("TypeName");
            }
        }
        #endregion
    }

    /// <summary>
    /// One direction entry; TypeName holds the word sent as PLAY's direction value.
    /// </summary>
    public class DirectionType : NotificationObject
    {
        #region TypeName 変更通知プロパティ
        private string _TypeName;

        public string TypeName
        {
            get
            { return _TypeName; }
            set
            {
                if (_TypeName == value)
                    return;
                _TypeName = value;
                RaisePropertyChanged("TypeName");
            }
        }
        #endregion
    }
}
