/*
 * Exercises XmlConf's target store inside the scoped configuration folder and the two view models
 * that edit it. A second XmlConf instance sees targets written by the first, so the store is read
 * back from disk rather than held by one instance. Targets are found by host name or by IP
 * address; MainWindowViewModel mirrors the store in DeviceList, and ChangeSettingViewModel saves a
 * registration keyed by IP address.
 */
using System.IO;
using System.Linq;
using LivetDecoderApp.ViewModels;
using VELROTOR.Util;
using Xunit;

namespace LivetDecoderApp.Tests
{
    public class TargetsTests : AppDataScope
    {
        private static TargetInfo Target(string hostName, string ipAddress)
        {
            // Every field is filled so the update tests can check which values survive.
            return new TargetInfo { HostName = hostName, IpAddress = ipAddress, Username = "admin", Password = "pw", DefaultDrive = "SD", IsUse = true };
        }

        [Fact]
        public void StoreFindsByEitherKeyAndIsNullWhenEmpty()
        {
            var conf = new XmlConf("DecoderApp", "Config");
            // An empty store returns null, not an empty list.
            Assert.Null(conf.GetAllTargets());
            // Constructing XmlConf alone creates <XDG_CONFIG_HOME>/VELROTOR/DecoderApp.
            Assert.True(Directory.Exists(Path.Combine(AppData, "VELROTOR", "DecoderApp")));

            conf.AddTarget(Target("dec1", "127.0.0.2"));
            conf.AddTarget(Target("dec2", "127.0.0.3"));

            Assert.Equal("127.0.0.2", conf.GetTarget("dec1").IpAddress);
            // GetTarget takes an IP address as well as a host name.
            Assert.Equal("dec2", conf.GetTarget("127.0.0.3").HostName);
            Assert.Null(conf.GetTarget("127.0.0.9"));
            Assert.Equal(2, new XmlConf("DecoderApp", "Config").GetAllTargets().Count);
        }

        [Fact]
        public void UpdateTargetKeepsFieldsItIsNotGiven()
        {
            var conf = new XmlConf("DecoderApp", "Config");
            conf.AddTarget(Target("dec1", "127.0.0.2"));

            // Matched by HostName; fields left null keep their stored values, while IsUse is
            // written as given.
            conf.UpdateTarget(new TargetInfo { HostName = "dec1", IsUse = false });
            TargetInfo stored = conf.GetTarget("dec1");
            Assert.False(stored.IsUse);
            Assert.Equal("127.0.0.2", stored.IpAddress);
            Assert.Equal("pw", stored.Password);
            Assert.Equal("SD", stored.DefaultDrive);

            conf.UpdateTarget(new TargetInfo { HostName = "dec1", IpAddress = "127.0.0.4", IsUse = true });
            stored = conf.GetTarget("dec1");
            Assert.True(stored.IsUse);
            Assert.Equal("127.0.0.4", stored.IpAddress);

            // An unknown host name adds nothing.
            conf.UpdateTarget(new TargetInfo { HostName = "other", IsUse = true });
            Assert.Single(conf.GetAllTargets());
        }

        [Fact]
        public void DeleteTargetRemovesOnlyThatAddress()
        {
            var conf = new XmlConf("DecoderApp", "Config");
            conf.AddTarget(Target("dec1", "127.0.0.2"));
            conf.AddTarget(Target("dec2", "127.0.0.3"));

            // DeleteTarget takes an IP address and leaves other targets in place.
            conf.DeleteTarget("127.0.0.2");
            Assert.Equal(new[] { "dec2" }, conf.GetAllTargets().Select(t => t.HostName));
            conf.DeleteTarget("127.0.0.3");
            // Removing the last target brings the store back to null.
            Assert.Null(conf.GetAllTargets());
        }

        [Fact]
        public void MainWindowListsStoredTargetsAndFollowsDeleteAndUnUse()
        {
            var conf = new XmlConf("DecoderApp", "Config");
            conf.AddTarget(Target("dec1", "127.0.0.2"));
            conf.AddTarget(Target("dec2", "127.0.0.3"));

            var viewModel = new MainWindowViewModel();
            Assert.Equal(new[] { "dec1", "dec2" }, viewModel.DeviceList.Select(d => d.FriendlyName));
            Assert.Equal("127.0.0.3", viewModel.DeviceList[1].IpAddress);

            // Clears only IsUse; the password and other fields stay stored.
            viewModel.UnUseDeviceCommand.Execute(viewModel.DeviceList[1]);
            TargetInfo released = conf.GetTarget("dec2");
            Assert.False(released.IsUse);
            Assert.Equal("pw", released.Password);

            viewModel.DeleteTargetCommand.Execute(viewModel.DeviceList[0]);
            // The list is rebuilt from the store after the delete.
            Assert.Equal(new[] { "dec2" }, viewModel.DeviceList.Select(d => d.FriendlyName));
            Assert.Null(conf.GetTarget("dec1"));

            // Without a device, nothing is deleted but the list is reloaded.
            viewModel.DeleteTarget(null);
            Assert.Single(viewModel.DeviceList);
        }

        [Fact]
        public void RegistrationSaveReplacesTheTargetWithTheSameAddress()
        {
            var conf = new XmlConf("DecoderApp", "Config");
            // Only Username is filled; saving the registration at this address replaces this
            // entry.
            conf.AddTarget(new TargetInfo { HostName = "unknown", IpAddress = "127.0.0.2", Username = "admin" });
            conf.AddTarget(Target("dec2", "127.0.0.3"));

            var viewModel = new ChangeSettingViewModel { IpAddress = "127.0.0.2" };
            // IsBusy starts true, and SaveCommand cannot run until it is cleared.
            Assert.True(viewModel.IsBusy);
            Assert.False(viewModel.SaveCommand.CanExecute);
            Assert.Equal("HDD,SD,USB1,USB2", string.Join(",", viewModel.DriveTypeList));

            viewModel.HostName = "dec1";
            viewModel.SelectedDriveType = DefaultDriveType.USB1;
            viewModel.Password = "secret";
            viewModel.IsBusy = false;
            bool closeAsked = false;
            // Any message raised through the Messenger counts as the close request.
            viewModel.Messenger.Raised += (sender, e) => closeAsked = true;
            viewModel.SaveCommand.Execute();

            Assert.False(viewModel.IsCancel);
            Assert.True(closeAsked);
            Assert.Equal(2, conf.GetAllTargets().Count);
            Assert.Null(conf.GetTarget("unknown"));
            TargetInfo saved = conf.GetTarget("127.0.0.2");
            Assert.Equal("dec1", saved.HostName);
            Assert.Equal("USB1", saved.DefaultDrive);
            // Username is expected to be admin although the view model was never given one.
            Assert.Equal("admin", saved.Username);
            Assert.Equal("secret", saved.Password);
            Assert.True(saved.IsUse);
        }
    }
}
