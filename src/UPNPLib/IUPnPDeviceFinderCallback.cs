/*
 * COM callback that a UPnP device search calls as devices appear or vanish, and again when the
 * search ends.
 */
namespace UPNPLib
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("415A984A-88B3-49F3-92AF-0508BEDF0D6C")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUPnPDeviceFinderCallback
    {
        void DeviceAdded([In] int lFindData, [In] [MarshalAs(UnmanagedType.Interface)] UPnPDevice pDevice);

        /// <summary>
        /// A removed device arrives as its UDN in a BSTR string, not as a device object.
        /// </summary>
        void DeviceRemoved([In] int lFindData, [In] [MarshalAs(UnmanagedType.BStr)] string bstrUDN);

        void SearchComplete([In] int lFindData);
    }
}
