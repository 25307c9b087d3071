/*
 * Holds one discovered UPnP device as bindable properties for display. Each property raises
 * PropertyChanged through Livet's NotificationObject only when its value actually changes.
 * UpnpDeviceFinderModel creates these objects and fills most properties straight from the UPnP
 * device object. IpAddress and MacAddress are instead derived from the presentation URL and the
 * unique device name, and IsUse comes from the saved configuration. Setting a property to its
 * current value, including null to null, does nothing and raises no event.
 */
using Livet;

namespace LivetDecoderApp.Models
{
    public class UpnpDeviceModel : NotificationObject
    {
        /// <summary>
        /// Starts false. The finder copies it from a matching saved target, so a device without a
        /// configuration entry stays false until some other code sets it.
        /// </summary>
        bool _IsUse;
        public bool IsUse
        {
            get { return _IsUse; }
            set
            {
                if (_IsUse == value)
                    return;
                _IsUse = value;
                RaisePropertyChanged("IsUse");
            }
        }

        /// <summary>
        /// Holds the presentation URL with its first 7 characters and its trailing character
        /// removed. The finder also writes this value back to the saved target.
        /// </summary>
        string _IpAddress;
        public string IpAddress
        {
            get { return _IpAddress; }
            set
            {
                if (_IpAddress == value)
                    return;
                _IpAddress = value;
                RaisePropertyChanged("IpAddress");
            }
        }


        /// <summary>
        /// Holds the last 12 characters of UniqueDeviceName. The finder compares this value against
        /// listed entries to skip devices it has already added.
        /// </summary>
        string _MacAddress;
        public string MacAddress
        {
            get { return _MacAddress; }
            set
            {
                if (_MacAddress == value)
                    return;
                _MacAddress = value;
                RaisePropertyChanged("MacAddress");
            }
        }

        string _FriendlyName;
        public string FriendlyName
        {
            get { return _FriendlyName; }
            set
            {
                if (_FriendlyName == value)
                    return;
                _FriendlyName = value;
                RaisePropertyChanged("FriendlyName");
            }
        }

        string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description == value)
                    return;
                _Description = value;
                RaisePropertyChanged("Description");
            }
        }

        string _ManufacturerName;
        public string ManufacturerName
        {
            get { return _ManufacturerName; }
            set
            {
                if (_ManufacturerName == value)
                    return;
                _ManufacturerName = value;
                RaisePropertyChanged("ManufacturerName");
            }
        }

        string _ManufacturerURL;
        public string ManufacturerURL
        {
            get { return _ManufacturerURL; }
            set
            {
                if (_ManufacturerURL == value)
                    return;
                _ManufacturerURL = value;
                RaisePropertyChanged("ManufacturerURL");
            }
        }

        /// <summary>
        /// The finder only creates entries whose model name equals one fixed string, so every
        /// instance it lists carries that value here.
        /// </summary>
        string _ModelName;
        public string ModelName
        {
            get { return _ModelName; }
            set
            {
                if (_ModelName == value)
                    return;
                _ModelName = value;
                RaisePropertyChanged("ModelName");
            }
        }

        string _ModelNumber;
        public string ModelNumber
        {
            get { return _ModelNumber; }
            set
            {
                if (_ModelNumber == value)
                    return;
                _ModelNumber = value;
                RaisePropertyChanged("ModelNumber");
            }
        }

        string _ModelURL;
        public string ModelURL
        {
            get { return _ModelURL; }
            set
            {
                if (_ModelURL == value)
                    return;
                _ModelURL = value;
                RaisePropertyChanged("ModelURL");
            }
        }

        string _Type;
        public string Type
        {
            get { return _Type; }
            set
            {
                if (_Type == value)
                    return;
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// The finder matches this value against the UDN reported on removal, so it must stay
        /// exactly as received for the entry to be removed later.
        /// </summary>
        string _UniqueDeviceName;
        public string UniqueDeviceName
        {
            get { return _UniqueDeviceName; }
            set
            {
                if (_UniqueDeviceName == value)
                    return;
                _UniqueDeviceName = value;
                RaisePropertyChanged("UniqueDeviceName");
            }
        }

        /// <summary>
        /// Kept unmodified alongside the derived IpAddress, so bindings can use both the full URL
        /// and the stripped host text.
        /// </summary>
        string _PresentationURL;
        public string PresentationURL
        {
            get { return _PresentationURL; }
            set
            {
                if (_PresentationURL == value)
                    return;
                _PresentationURL = value;
                RaisePropertyChanged("PresentationURL");
            }
        }

        string _SerialNumber;
        public string SerialNumber
        {
            get { return _SerialNumber; }
            set
            {
                if (_SerialNumber == value)
                    return;
                _SerialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }

        string _UPC;
        public string UPC
        {
            get { return _UPC; }
            set
            {
                if (_UPC == value)
                    return;
                _UPC = value;
                RaisePropertyChanged("UPC");
            }
        }
    }
}
