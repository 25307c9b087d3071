using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using LivetDecoderApp.Models;
using LivetDecoderApp.Util;
using LivetDecoderApp.ViewModels;
using VELROTOR.Util;
using Xunit;

namespace LivetDecoderApp.Tests
{
    public class TransferTests : AppDataScope
    {
        private const string Address = "127.0.0.6";

        private string LocalFile(string name, string text)
        {
            // Writes a text file inside the scope folder and returns its full path.
            Directory.CreateDirectory(AppData);
            string path = Path.Combine(AppData, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CopyPutsTheFileOnTheDriveAndThrowsWhenRefused()
        {
            var decoder = StartDecoder(Address);
            var client = new FileTransfer();

            // HDD is addressed as internal_HDD.
            client.Copy(IPAddress.Parse(Address), "HDD", LocalFile("Telop.txt", "news"));
            Assert.Equal("news", File.ReadAllText(Path.Combine(decoder.DataDirectory, "internal_HDD", "Telop.txt")));

            // An unknown drive name is answered with 404, which Copy lets through as a
            // WebException.
            var refusal = Assert.Throws<WebException>(() => client.Copy(IPAddress.Parse(Address), "CD", LocalFile("Other.txt", "x")));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)refusal.Response).StatusCode);
        }

        [Fact]
        public void TransferSendsEachMaterialAndLogsEachResult()
        {
            var decoder = StartDecoder(Address);
            var materials = new ObservableCollection<LoopMaterial>
            {
                new LoopMaterial(LocalFile("intro.mp4", "video")),
                new LoopMaterial(LocalFile("gone.png", "image")),
                new LoopMaterial(LocalFile("page.html", "<html/>")),
            };
            // Deleted after its LoopMaterial was made, so the list still holds it but the file is
            // gone at transfer time.
            File.Delete(Path.Combine(AppData, "gone.png"));
            var viewModel = new FileTransferViewModel
            {
                MaterialList = materials,
                Target = new TargetInfo { HostName = "dec1", IpAddress = Address, DefaultDrive = "USB2" },
                Log = new ObservableCollection<string>(),
            };

            viewModel.Initialize();

            // Files land in the folder named by the target's DefaultDrive.
            Assert.Equal("video", File.ReadAllText(Path.Combine(decoder.DataDirectory, "USB2", "intro.mp4")));
            Assert.Equal("<html/>", File.ReadAllText(Path.Combine(decoder.DataDirectory, "USB2", "page.html")));
            Assert.Equal(3, viewModel.Log.Count);
            Assert.Contains("completed successfully. (dec1) : intro.mp4", viewModel.Log[0]);
            // The missing file is logged as failed and the transfer moves on to the next material.
            Assert.Contains("failed. (dec1) : gone.png", viewModel.Log[1]);
            Assert.Contains("completed successfully. (dec1) : page.html", viewModel.Log[2]);
            Assert.Equal("dec1", viewModel.HostName);
            Assert.Equal(3, viewModel.FileNum);
            // 5 ("video") + 5 ("image") + 7 ("<html/>") = 17, so the deleted file's size, taken
            // when its material was created, still counts.
            Assert.Equal(17, viewModel.FileSize);
            // Progress counts each material handled, the failed one included.
            Assert.Equal(3, viewModel.Progress);
        }
    }
}
