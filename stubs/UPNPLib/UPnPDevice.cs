// Stand-in for Windows' UPnP API (UPNPLib), which has no Linux form, written from the app's calls:
// the properties UpnpDeviceFinderModel.DeviceAdded reads, taken from the device description XML.
namespace UPNPLib
{
    using System.Xml;

    /// <summary>
    /// Unlike UPNPLib's UPnPDevice, this stub holds only text fields copied from the root device
    /// element when it is built, with no Children, Services, ParentDevice, RootDevice or IconURL.
    /// </summary>
    public class UPnPDevice
    {
        /// <summary>Reads /root/device of a description; an absent element gives null.</summary>
        internal UPnPDevice(XmlDocument description)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(description.NameTable);
            ns.AddNamespace("d", "urn:schemas-upnp-org:device-1-0");
            XmlNode device = description.SelectSingleNode("/d:root/d:device", ns);
            if (device == null)
                throw new XmlException("no /root/device in the description");
            FriendlyName = Text(device, "friendlyName", ns);
            Description = Text(device, "modelDescription", ns);
            ManufacturerName = Text(device, "manufacturer", ns);
            ManufacturerURL = Text(device, "manufacturerURL", ns);
            ModelName = Text(device, "modelName", ns);
            ModelNumber = Text(device, "modelNumber", ns);
            ModelURL = Text(device, "modelURL", ns);
            Type = Text(device, "deviceType", ns);
            UniqueDeviceName = Text(device, "UDN", ns);
            PresentationURL = Text(device, "presentationURL", ns);
            SerialNumber = Text(device, "serialNumber", ns);
            UPC = Text(device, "UPC", ns);
        }

        public string FriendlyName { get; private set; }
        public string Description { get; private set; }
        public string ManufacturerName { get; private set; }
        public string ManufacturerURL { get; private set; }
        public string ModelName { get; private set; }
        public string ModelNumber { get; private set; }
        public string ModelURL { get; private set; }
        public string Type { get; private set; }
        public string UniqueDeviceName { get; private set; }
        public string PresentationURL { get; private set; }
        public string SerialNumber { get; private set; }
        public string UPC { get; private set; }

        static string Text(XmlNode device, string name, XmlNamespaceManager ns)
        {
            XmlNode node = device.SelectSingleNode("d:" + name, ns);
            return node == null ? null : node.InnerText.Trim();
        }
    }
}
