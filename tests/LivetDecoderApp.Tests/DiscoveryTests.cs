/*
 * Runs three decoders, limits the view model's UPnP search to their addresses with a one-second
 * interval, and checks which devices join DeviceList and when they leave. Entries found by the
 * search are told apart from stored ones by a non-null MacAddress. A stored target whose host name
 * matches a found device has its address rewritten in the store.
 */
using System;
using System.Linq;
using LivetDecoderApp.Models;
using LivetDecoderApp.ViewModels;
using VELROTOR.Util;
using Xunit;

namespace LivetDecoderApp.Tests
{
    public class DiscoveryTests : AppDataScope
    {
        [Fact]
        public void DecodersOnTheNetworkComeAndGoInTheList()
        {
            var first = StartDecoder("127.0.0.3");
            var second = StartDecoder("127.0.0.4");
            // Its different model keeps it out of the found list.
            StartDecoder("127.0.0.5", model: "Other Player");
            Environment.SetEnvironmentVariable("UPNP_SEARCH_ADDRESSES", "127.0.0.3,127.0.0.4,127.0.0.5");
            Environment.SetEnvironmentVariable("UPNP_SEARCH_INTERVAL", "1");
            var conf = new XmlConf("DecoderApp", "Config");
            // Stored under first's host name but at a wrong address.
            conf.AddTarget(new TargetInfo { HostName = first.HostName, IpAddress = "127.0.0.9", Username = "admin", Password = "", DefaultDrive = "SD", IsUse = true });

            var viewModel = new MainWindowViewModel();
            viewModel.Initialize();
            Func<UpnpDeviceModel[]> found = () => viewModel.DeviceList.Where(d => d.MacAddress != null).ToArray();
            WaitFor(() => found().Length == 2);
            // Waits past two search intervals so that later searches must still leave exactly
            // these two.
            System.Threading.Thread.Sleep(2500);

            UpnpDeviceModel[] devices = found().OrderBy(d => d.IpAddress).ToArray();
            Assert.Equal(new[] { "127.0.0.3", "127.0.0.4" }, devices.Select(d => d.IpAddress));
            Assert.Equal(new[] { first.Mac, second.Mac }, devices.Select(d => d.MacAddress));
            // Only the device matched to the stored target is marked in use.
            Assert.Equal(new[] { true, false }, devices.Select(d => d.IsUse));
            Assert.Equal("127.0.0.3", conf.GetTarget(first.HostName).IpAddress);

            second.Stop();
            WaitFor(() => found().Length == 1);
            Assert.Equal(first.Mac, found()[0].MacAddress);
        }
    }
}
