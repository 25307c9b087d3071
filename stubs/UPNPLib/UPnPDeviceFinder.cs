// Stand-in for Windows' UPnP API (UPNPLib), which has no Linux form, written from the app's calls:
// CreateAsyncFind and StartAsyncFind, as UpnpDeviceFinderModel.FindAsync uses them. It sends an SSDP
// M-SEARCH to port 1900 of each address in UPNP_SEARCH_ADDRESSES (comma separated, default 127.0.0.1)
// and searches again every UPNP_SEARCH_INTERVAL seconds (default 30).
namespace UPNPLib
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Unlike UPNPLib's finder, which hears SSDP multicast through the Windows discovery service,
    /// this stub sends unicast M-SEARCH requests and has no CancelAsyncFind, FindByType or
    /// FindByUDN, so a started find runs until the process ends.
    /// </summary>
    public class UPnPDeviceFinder
    {
        readonly Dictionary<int, KeyValuePair<string, IUPnPDeviceFinderCallback>> finds =
            new Dictionary<int, KeyValuePair<string, IUPnPDeviceFinderCallback>>();

        /// <summary>
        /// dwFlags is ignored here, whereas UPNPLib reserves it and expects zero.
        /// </summary>
        public int CreateAsyncFind(string bstrTypeURI, int dwFlags, object punkDeviceFinderCallback)
        {
            IUPnPDeviceFinderCallback callback = punkDeviceFinderCallback as IUPnPDeviceFinderCallback;
            if (callback == null)
                throw new ArgumentException("not an IUPnPDeviceFinderCallback", "punkDeviceFinderCallback");
            lock (finds)
            {
                int cookie = finds.Count + 1;
                finds[cookie] = new KeyValuePair<string, IUPnPDeviceFinderCallback>(bstrTypeURI, callback);
                return cookie;
            }
        }

        public void StartAsyncFind(int lFindData)
        {
            KeyValuePair<string, IUPnPDeviceFinderCallback> find;
            lock (finds)
            {
                if (!finds.TryGetValue(lFindData, out find))
                    throw new ArgumentException("unknown find " + lFindData, "lFindData");
            }
            SynchronizationContext context = SynchronizationContext.Current;
            Thread thread = new Thread(() => Run(lFindData, find.Key, find.Value, context));
            thread.IsBackground = true;
            thread.Start();
        }

        static void Run(int cookie, string typeUri, IUPnPDeviceFinderCallback callback, SynchronizationContext context)
        {
            HashSet<string> known = new HashSet<string>();
            for (bool first = true; ; first = false)
            {
                try
                {
                    Dictionary<string, UPnPDevice> found = Search(typeUri);
                    foreach (UPnPDevice device in found.Values)
                    {
                        if (known.Add(device.UniqueDeviceName))
                            Call(context, () => callback.DeviceAdded(cookie, device));
                    }
                    // A device counts as removed here once it misses a search round; UPNPLib
                    // instead reports removal when a device sends a byebye or its announcement
                    // expires.
                    foreach (string udn in new List<string>(known))
                    {
                        if (!found.ContainsKey(udn) && known.Remove(udn))
                            Call(context, () => callback.DeviceRemoved(cookie, udn));
                    }
                }
                catch (Exception) { } // a round that could not search changes nothing
                // SearchComplete follows the first round here even when that round could not
                // search.
                if (first)
                    Call(context, () => callback.SearchComplete(cookie));
                Thread.Sleep(TimeSpan.FromSeconds(Setting("UPNP_SEARCH_INTERVAL", 30)));
            }
        }

        // In the caller's context, as COM calls back in its apartment; a thrown exception is
        // dropped, as COM drops the HRESULT.
        static void Call(SynchronizationContext context, Action action)
        {
            SendOrPostCallback invoke = state =>
            {
                try { action(); }
                catch (Exception) { }
            };
            if (context == null)
                invoke(null);
            else
                context.Post(invoke, null);
        }

        // One round: the devices whose answer came within a second, by UDN.
        static Dictionary<string, UPnPDevice> Search(string typeUri)
        {
            List<string> locations = new List<string>();
            string addresses = Environment.GetEnvironmentVariable("UPNP_SEARCH_ADDRESSES");
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                foreach (string part in (string.IsNullOrWhiteSpace(addresses) ? "127.0.0.1" : addresses).Split(','))
                {
                    IPAddress address;
                    if (!IPAddress.TryParse(part.Trim(), out address))
                        continue;
                    byte[] request = Encoding.ASCII.GetBytes("M-SEARCH * HTTP/1.1\r\nHOST: " + address
                        + ":1900\r\nMAN: \"ssdp:discover\"\r\nMX: 1\r\nST: " + typeUri + "\r\n\r\n");
                    try { udp.Send(request, request.Length, new IPEndPoint(address, 1900)); }
                    catch (SocketException) { }
                }
                Stopwatch clock = Stopwatch.StartNew();
                for (long left = 1000; left > 0; left = 1000 - clock.ElapsedMilliseconds)
                {
                    if (!udp.Client.Poll((int)left * 1000, SelectMode.SelectRead))
                        break;
                    IPEndPoint from = null;
                    string answer;
                    try { answer = Encoding.UTF8.GetString(udp.Receive(ref from)); }
                    catch (SocketException) { continue; }
                    if (!answer.StartsWith("HTTP/", StringComparison.OrdinalIgnoreCase))
                        continue;
                    foreach (string line in answer.Split('\n'))
                    {
                        int colon = line.IndexOf(':');
                        string location = colon < 0 ? null : line.Substring(colon + 1).Trim();
                        if (line.Substring(0, colon + 1).Trim().Equals("LOCATION:", StringComparison.OrdinalIgnoreCase)
                            && !locations.Contains(location))
                            locations.Add(location);
                    }
                }
            }
            Dictionary<string, UPnPDevice> found = new Dictionary<string, UPnPDevice>();
            foreach (string location in locations)
            {
                UPnPDevice device = Fetch(location);
                if (device != null && !string.IsNullOrEmpty(device.UniqueDeviceName))
                    found[device.UniqueDeviceName] = device;
            }
            return found;
        }

        static UPnPDevice Fetch(string location)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.Proxy = null;
                request.Timeout = 5000;
                using (WebResponse response = request.GetResponse())
                {
                    XmlDocument description = new XmlDocument();
                    description.XmlResolver = null;
                    description.Load(response.GetResponseStream());
                    return new UPnPDevice(description);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        static double Setting(string name, double fallback)
        {
            double value;
            return double.TryParse(Environment.GetEnvironmentVariable(name), NumberStyles.Float,
                CultureInfo.InvariantCulture, out value) && value > 0 ? value : fallback;
        }
    }
}
