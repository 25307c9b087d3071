/*
 * Feeds files of known size to PlaybackLoopWindowViewModel.AddMaterials and checks the content
 * type chosen from each extension, the log line for a refused file and the running SumSize total,
 * which also drops when a material is removed.
 */
using System.IO;
using System.Linq;
using LivetDecoderApp.Models;
using LivetDecoderApp.ViewModels;
using Xunit;

namespace LivetDecoderApp.Tests
{
    public class LoopTests : AppDataScope
    {
        private string MaterialFile(string name, int size)
        {
            Directory.CreateDirectory(AppData);
            string path = Path.Combine(AppData, name);
            // Zero-filled bytes of the given size, so SumSize counts exactly this many.
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        [Fact]
        public void MaterialsAreTypedByExtensionAndOthersRefused()
        {
            var viewModel = new PlaybackLoopWindowViewModel();
            Assert.Null(viewModel.SelectedDevice);
            int sumSizeChanges = 0;
            viewModel.PropertyChanged += (sender, e) => { if (e.PropertyName == "SumSize") sumSizeChanges++; };

            // The extension match ignores case (.MP4), and the 7-byte .txt file is refused, so
            // SumSize is 100 + 20 + 3 = 123.
            viewModel.AddMaterials(new[] { MaterialFile("clip.MP4", 100), MaterialFile("notes.txt", 7), MaterialFile("photo.jpg", 20), MaterialFile("page.htm", 3) });

            Assert.Equal(new[] { "clip.MP4", "photo.jpg", "page.htm" }, viewModel.MaterialList.Select(m => m.FileName));
            Assert.Equal(new[] { LoopMaterial.ContentType.Video, LoopMaterial.ContentType.Still, LoopMaterial.ContentType.Html }.Select(t => t.ToString()),
                viewModel.MaterialList.Select(m => m.Type.ToString()));
            Assert.Contains("notes.txt", Assert.Single(viewModel.Log));
            Assert.Equal(123, viewModel.SumSize);

            viewModel.SelectedMaterial = viewModel.MaterialList[0];
            viewModel.RemoveMaterialCommand.Execute();
            // Removing the 100-byte clip leaves 20 + 3 = 23.
            Assert.Equal(23, viewModel.SumSize);
            // Four SumSize notifications in all across the three additions and the removal.
            Assert.Equal(4, sumSizeChanges);
        }
    }
}
