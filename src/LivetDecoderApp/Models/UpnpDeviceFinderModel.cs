/*
 * Runs an asynchronous UPnP search for root devices and keeps DeviceList in step with the results,
 * acting as its own callback. FindAsync starts the search with this object as the callback target.
 * DeviceAdded filters by model name, derives an address and a 12-character key from the device
 * data, skips keys already listed, copies the device fields into a new UpnpDeviceModel, merges the
 * matching saved target from XmlConf, and appends the entry. DeviceRemoved drops the entry whose
 * unique device name matches, and syncObj guards each access to the list made by these callbacks.
 */
using Livet;
using VELROTOR.Util;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using UPNPLib;
using System;

namespace LivetDecoderApp.Models
{
    public class UpnpDeviceFinderModel : NotificationObject, IUPnPDeviceFinderCallback
    {
        UPnPDeviceFinder finder = new UPnPDeviceFinder();
        object syncObj = new object();
        ObservableCollection<UpnpDeviceModel> _DeviceList = new ObservableCollection<UpnpDeviceModel>();

        public UpnpDeviceFinderModel()
        {
        }


        public ObservableCollection<UpnpDeviceModel> DeviceList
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

        public void FindAsync()
        {
            // The cookie identifies this search to the finder. It is passed straight to
            // StartAsyncFind and is not kept. The 0 argument is the flags value of
            // CreateAsyncFind.
            int cookie = finder.CreateAsyncFind("upnp:rootdevice", 0, this);
            finder.StartAsyncFind(cookie);
        }

        public void DeviceAdded(int lFindData, UPnPDevice pDevice)
        {
            try
            {
                if (pDevice.ModelName == "VELROTOR Decoder")
                {
                    string ipAddr = pDevice.PresentationURL;
                    ipAddr = ipAddr.Substring(7);
                    ipAddr = ipAddr.Remove(ipAddr.Length - 1);
                    string macAddr = pDevice.UniqueDeviceName;
                    // Keeps the last 12 characters of the unique device name as the key for
                    // duplicate checks. A shorter name throws ArgumentOutOfRangeException.
                    macAddr = macAddr.Substring(macAddr.Length - 12);

                    bool alreadyAdded = false;
                    lock (syncObj)
                    {
                        foreach (UpnpDeviceModel dev in DeviceList)
                        {
                            if (macAddr == dev.MacAddress)
                            {
                                alreadyAdded = true;
                                break;
                            }
                        }
                    }
                    if (alreadyAdded)
                        return;

                    UpnpDeviceModel newObj = new UpnpDeviceModel();
                    newObj.FriendlyName = pDevice.FriendlyName;
                    newObj.Description = pDevice.Description;
                    newObj.ManufacturerName = pDevice.ManufacturerName;
                    newObj.ManufacturerURL = pDevice.ManufacturerURL;
                    newObj.ModelName = pDevice.ModelName;
                    newObj.ModelNumber = pDevice.ModelNumber;
                    newObj.ModelURL = pDevice.ModelURL;
                    newObj.Type = pDevice.Type;
                    newObj.UniqueDeviceName = pDevice.UniqueDeviceName;
                    newObj.PresentationURL = pDevice.PresentationURL;
                    newObj.SerialNumber = pDevice.SerialNumber;
                    newObj.UPC = pDevice.UPC;
                    newObj.IpAddress = ipAddr;
                    newObj.MacAddress = macAddr;

                    // Looks up a saved target by friendly name. When one is found, its IsUse flag
                    // is copied to the new entry and the discovered address is written back to the
                    // configuration.
                    XmlConf cfg = new XmlConf("DecoderApp", "Config");
                    TargetInfo target = cfg.GetTarget(newObj.FriendlyName);
                    if (target != null)
                    {
                        newObj.IsUse = target.IsUse;
                        target.IpAddress = newObj.IpAddress;
                        cfg.UpdateTarget(target);
                    }

                    lock (syncObj)
                    {
                        DeviceList.Add(newObj);
                    }
                }
            }
            finally
            {
                // Releases the COM wrapper for the device on every path, including filtered-out
                // devices and thrown exceptions, after all of its properties have been read.
                Marshal.ReleaseComObject(pDevice);
            }
        }

        public void DeviceRemoved(int lFindData, string bstrUDN)
        {
            try
            {
                lock (syncObj)
                {
                    // Stops after the first match, because removing from the collection while the
                    // foreach continues would throw. Any exception is swallowed by the empty
                    // catch.
                    foreach (var val in DeviceList)
                    {
                        if (val.UniqueDeviceName == bstrUDN)
                        {
                            DeviceList.Remove(val);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void SearchComplete(int lFindData)
        {
        }
    }
}
