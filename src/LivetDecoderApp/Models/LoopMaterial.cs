using System;
using System.IO;

namespace LivetDecoderApp.Models
{
    /// <summary>
    /// A material file for loop playback: a video, a still image or an HTML page.
    /// </summary>
    public class LoopMaterial
    {
        public enum ContentType
        {
            Video,
            Still,
            Html,
        }

        /// <summary>
        /// The type comes from the file's extension; a file of any other kind is refused with an
        /// ArgumentException.
        /// </summary>
        public LoopMaterial(string filePath)
        {
            switch (Path.GetExtension(filePath).ToLowerInvariant())
            {
                case ".mp4":
                case ".mov":
                case ".m2ts":
                case ".ts":
                case ".mpg":
                case ".mpeg":
                case ".wmv":
                    Type = ContentType.Video;
                    break;
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".bmp":
                case ".gif":
                    Type = ContentType.Still;
                    break;
                case ".html":
                case ".htm":
                    Type = ContentType.Html;
                    break;
                default:
                    throw new ArgumentException("Not a video, still image or HTML file.", "filePath");
            }
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
            FileSize = new FileInfo(filePath).Length;
        }

        public string FilePath { get; private set; }

        public string FileName { get; private set; }

        /// <summary>
        /// In bytes.
        /// </summary>
        public long FileSize { get; private set; }

        public ContentType Type { get; private set; }
    }
}
