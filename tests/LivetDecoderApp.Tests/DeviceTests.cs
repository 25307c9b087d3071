using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using LivetDecoderApp.ViewModels;
using VELROTOR.Util;
using VELROTOR.Util.HttpAccessor;
using Xunit;

namespace LivetDecoderApp.Tests
{
    public class DeviceTests : AppDataScope
    {
        private const string Address = "127.0.0.2";

        private MainWindowViewModel StoredTargetViewModel(string password)
        {
            // Stores one in-use target with the given password, so the new view model shows it as
            // DeviceList[0].
            new XmlConf("DecoderApp", "Config").AddTarget(new TargetInfo { HostName = "dec1", IpAddress = Address, Username = "admin", Password = password, DefaultDrive = "SD", IsUse = true });
            return new MainWindowViewModel();
        }

        /// <summary>
        /// Turns a "&lt;number&gt; [MB]" display string back into bytes, e.g. "2.5 [MB]" gives 2.5
        /// × 1024 × 1024 = 2621440; any other unit fails the test.
        /// </summary>
        private static double Bytes(string figure)
        {
            string[] parts = figure.Split(' ');
            Assert.Equal("[MB]", parts[1]);
            return double.Parse(parts[0]) * 1024 * 1024;
        }

        [Fact]
        public void SelectingAStoredTargetShowsItsStatus()
        {
            StartDecoder(Address, "secret");
            MainWindowViewModel viewModel = StoredTargetViewModel("secret");

            viewModel.SelectUpnpDeviceCommand.Execute(viewModel.DeviceList[0]);
            // Still true right after Execute, which shows the flag is raised before the background
            // status request finishes.
            Assert.True(viewModel.IsLoadStatusComp);
            WaitFor(() => !viewModel.IsLoadStatusComp);

            Assert.Equal(Address, viewModel.IpAddress);
            Assert.EndsWith(" [%]", viewModel.CpuLoad);
            Assert.Matches(@"^[0-9,]+ \[KB\]$", viewModel.FreeMemory);
            Assert.Matches(@"^[0-9,]+ \[KB\]$", viewModel.AllocatedMemory);
            Assert.Matches(@"^[0-9,]+ \[sec\]$", viewModel.Uptime);
            Assert.Equal("idle", viewModel.RunningMode);
            Assert.Equal("good", viewModel.RunningHealth);
            Assert.NotEmpty(viewModel.VideoHdmiOutput);
            Assert.NotEmpty(viewModel.DefaultDriveFree);
            // The percent is used ÷ size × 100, rounded by Convert.ToInt32, e.g. 512 MB used of
            // 2048 MB gives 25.
            Assert.Equal(Convert.ToInt32(Bytes(viewModel.DefaultDriveUsed) / Bytes(viewModel.DefaultDriveSize) * 100), viewModel.DefaultDrivePercent);
        }

        [Fact]
        public void AWrongPasswordShowsDashes()
        {
            StartDecoder(Address, "secret");
            // The stored password does not match the decoder's, so its status request is refused.
            MainWindowViewModel viewModel = StoredTargetViewModel("wrong");

            viewModel.SelectUpnpDevice(viewModel.DeviceList[0]);
            WaitFor(() => !viewModel.IsLoadStatusComp);

            // After a refusal each display field reads "---", the percent is 0 and IpAddress stays
            // unset.
            Assert.Equal("---", viewModel.CpuLoad);
            Assert.Equal("---", viewModel.RunningHealth);
            Assert.Equal("---", viewModel.DefaultDriveSize);
            Assert.Equal(0, viewModel.DefaultDrivePercent);
            Assert.Null(viewModel.IpAddress);
        }

        [Fact]
        public void HttpAccessorGetsPostsPutsAndDeletes()
        {
            // hdd: false makes the decoder report internal_HDD as disabled in the document checked
            // below.
            var decoder = StartDecoder(Address, "secret", hdd: false);

            string hostName = null;
            // Seeded with a non-null value so the Assert.Null below proves the completion callback
            // ran and passed null.
            Exception error = new Exception();
            var get = new GetItem { IpAddress = IPAddress.Parse(Address), Password = "secret", RequestPath = "api/version_1_0/" };
            get.Queries.Add("expanded", "true");
            get.ParseBodyAndUpdateUI = body =>
            {
                var doc = new XmlDocument();
                doc.LoadXml(body);
                hostName = doc.SelectSingleNode("/version_1_0/settings/network/host_name").InnerText;
                Assert.Equal("false", ((XmlElement)doc.SelectSingleNode("/version_1_0/information/hwinfo/internal_HDD")).GetAttribute("enabled"));
            };
            get.DelegateThreadComplete = (e, status) => error = e;
            get.RunAsync();
            // IsRunning drops once the background request has completed.
            WaitFor(() => !get.IsRunning);
            Assert.Null(error);
            Assert.Equal(decoder.HostName, hostName);

            // No Password is set on this upload, yet it is expected to succeed.
            var put = new PutItem { IpAddress = IPAddress.Parse(Address), RequestPath = "api/version_1_0/drives/USB1/Telop.txt", PutData = Encoding.UTF8.GetBytes("hello") };
            put.RunSync();
            Assert.Null(put.Exception);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(decoder.DataDirectory, "USB1", "Telop.txt")));

            // The body names window ticker_1 and the file just uploaded; afterwards the decoder
            // lists that window as playing.
            var play = new PostItem { IpAddress = IPAddress.Parse(Address), Password = "secret", RequestPath = "api/version_1_0/control/playback_request",
                PostData = Encoding.UTF8.GetBytes("PLAY windowID=ticker_1 file:///drives/USB1/Telop.txt#x=0&y=940") };
            play.RunSync();
            Assert.Null(play.Exception);
            Assert.Equal(HttpStatusCode.OK, play.StatusCode);
            Assert.Equal(new[] { "ticker_1" }, decoder.PlayingWindows);

            var delete = new DeleteItem { IpAddress = IPAddress.Parse(Address), Password = "secret", RequestPath = "api/version_1_0/drives/USB1/Telop.txt" };
            delete.RunSync();
            Assert.Equal(HttpStatusCode.OK, delete.StatusCode);
            Assert.False(File.Exists(Path.Combine(decoder.DataDirectory, "USB1", "Telop.txt")));

            // The same request run again finds nothing: the device's error description comes through.
            delete.RunSync();
            // RunSync does not throw; the failure is left on the item as a WebException.
            Assert.IsType<WebException>(delete.Exception);
            Assert.NotEmpty(delete.ErrorDescription);
            Assert.False(delete.IsRunning);
        }

        [Fact]
        public void AFractionalTemperatureIsShown()
        {
            using (var device = new HttpListener())
            {
                device.Prefixes.Add("http://127.0.0.7:80/");
                device.Start();
                // BeginGetContext is called once, so this listener answers a single request with a
                // status document holding a temperature of 41.5.
                device.BeginGetContext(result =>
                {
                    HttpListenerResponse response = device.EndGetContext(result).Response;
                    byte[] status = Encoding.UTF8.GetBytes("<status><temperature unit=\"C\">41.5</temperature></status>");
                    response.OutputStream.Write(status, 0, status.Length);
                    response.Close();
                }, null);
                // Stored without IsUse, yet it still appears as DeviceList[0] and is queried.
                new XmlConf("DecoderApp", "Config").AddTarget(new TargetInfo { HostName = "dec7", IpAddress = "127.0.0.7", Username = "admin", Password = "" });
                var viewModel = new MainWindowViewModel();

                viewModel.SelectUpnpDevice(viewModel.DeviceList[0]);
                WaitFor(() => !viewModel.IsLoadStatusComp);

                // The fractional value is kept and the unit attribute is appended in brackets.
                Assert.Equal("41.5 [C]", viewModel.Templature);
            }
        }

        [Fact]
        public void ARefusedRequestSetsExceptionAndErrorDescription()
        {
            StartDecoder(Address, "secret");
            var get = new GetItem { IpAddress = IPAddress.Parse(Address), Password = "wrong", RequestPath = "api/version_1_0/status" };
            bool parsed = false;
            get.ParseBodyAndUpdateUI = body => parsed = true;
            HttpStatusCode? completed = null;
            // Waiting on the callback's status instead of IsRunning, so the check runs only after
            // the completion callback.
            get.DelegateThreadComplete = (e, status) => completed = status;
            get.RunAsync();
            WaitFor(() => completed.HasValue);

            var refusal = Assert.IsType<WebException>(get.Exception);
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refusal.Response).StatusCode);
            Assert.NotEmpty(get.ErrorDescription);
            // ParseBodyAndUpdateUI is not called for a refused response.
            Assert.False(parsed);
            // An empty Username makes RunAsync throw a plain Exception at once, before any request
            // is sent.
            Assert.Throws<Exception>(() => new GetItem { IpAddress = IPAddress.Parse(Address), Username = "" }.RunAsync());
        }
    }
}
