/*
 * Holds a set of device status values as bindable properties that raise change notifications
 * through Livet's NotificationObject, so a bound view refreshes when a value is assigned. Every
 * property follows the same pattern: a private backing field, a getter that returns it, and a
 * setter that returns early when the new value equals the stored one, and otherwise stores it and
 * raises PropertyChanged with the property's name. All values are text except DefaultDrivePercent,
 * which is an int. Nothing in the class fills or formats them, so callers assign strings that are
 * already formatted.
 */
using Livet;

namespace LivetDecoderApp.Models
{
    /// <summary>
    /// Extends NotificationObject to get RaisePropertyChanged. A bound view receives one
    /// PropertyChanged event per actual change, so setting several properties raises one event for
    /// each, in the order they are assigned.
    /// </summary>
    public class DeviceStatusModel : NotificationObject
    {
        string _IpAddress;
        public string IpAddress
        {
            get { return _IpAddress; }
            set
            {
                // The string == here compares contents, so assigning an equal string raises no
                // notification. Null compares equal to null, so clearing a value that is already
                // cleared is also silent.
                if (_IpAddress == value)
                    return;
                _IpAddress = value;
                // The name passed must match the property name exactly. A mismatch would leave
                // bindings to IpAddress stale, because the event would name a different property.
                RaisePropertyChanged("IpAddress");
            }
        }

        string _CpuLoad;
        public string CpuLoad
        {
            get { return _CpuLoad; }
            set
            {
                if (_CpuLoad == value)
                    return;
                _CpuLoad = value;
                RaisePropertyChanged("CpuLoad");
            }
        }

        string _FreeMemory;
        public string FreeMemory
        {
            get { return _FreeMemory; }
            set
            {
                if (_FreeMemory == value)
                    return;
                _FreeMemory = value;
                RaisePropertyChanged("FreeMemory");
            }
        }

        string _AllocatedMemory;
        public string AllocatedMemory
        {
            get { return _AllocatedMemory; }
            set
            {
                if (_AllocatedMemory == value)
                    return;
                _AllocatedMemory = value;
                RaisePropertyChanged("AllocatedMemory");
            }
        }

        string _Uptime;
        public string Uptime
        {
            get { return _Uptime; }
            set
            {
                if (_Uptime == value)
                    return;
                _Uptime = value;
                RaisePropertyChanged("Uptime");
            }
        }

        string _Templature;
        public string Templature
        {
            get { return _Templature; }
            set
            {
                if (_Templature == value)
                    return;
                _Templature = value;
                RaisePropertyChanged("Templature");
            }
        }

        string _RunningMode;
        public string RunningMode
        {
            get { return _RunningMode; }
            set
            {
                if (_RunningMode == value)
                    return;
                _RunningMode = value;
                RaisePropertyChanged("RunningMode");
            }
        }

        string _RunningHealth;
        public string RunningHealth
        {
            get { return _RunningHealth; }
            set
            {
                if (_RunningHealth == value)
                    return;
                _RunningHealth = value;
                RaisePropertyChanged("RunningHealth");
            }
        }

        /// <summary>
        /// This is the only numeric property, so the equality check is an integer comparison. A
        /// fresh instance starts at 0, which a binding shows until a value is assigned, while the
        /// string properties start as null.
        /// </summary>
        int _DefaultDrivePercent;
        public int DefaultDrivePercent
        {
            get { return _DefaultDrivePercent; }
            set
            {
                if (_DefaultDrivePercent == value)
                    return;
                _DefaultDrivePercent = value;
                RaisePropertyChanged("DefaultDrivePercent");
            }
        }

        string _DefaultDriveSize;
        public string DefaultDriveSize
        {
            get { return _DefaultDriveSize; }
            set
            {
                if (_DefaultDriveSize == value)
                    return;
                _DefaultDriveSize = value;
                RaisePropertyChanged("DefaultDriveSize");
            }
        }

        string _DefaultDriveUsed;
        public string DefaultDriveUsed
        {
            get { return _DefaultDriveUsed; }
            set
            {
                if (_DefaultDriveUsed == value)
                    return;
                _DefaultDriveUsed = value;
                RaisePropertyChanged("DefaultDriveUsed");
            }
        }

        string _DefaultDriveFree;
        public string DefaultDriveFree
        {
            get { return _DefaultDriveFree; }
            set
            {
                if (_DefaultDriveFree == value)
                    return;
                _DefaultDriveFree = value;
                RaisePropertyChanged("DefaultDriveFree");
            }
        }

        string _VideoHdmiOutput;
        public string VideoHdmiOutput
        {
            get { return _VideoHdmiOutput; }
            set
            {
                if (_VideoHdmiOutput == value)
                    return;
                _VideoHdmiOutput = value;
                RaisePropertyChanged("VideoHdmiOutput");
            }
        }

    }
}
