using System.Windows.Media;
using Livet;

namespace LivetDecoderApp.Models
{
    /// <summary>
    /// The telop's text and options, starting from the values that InterruptPlayback_ViewModel
    /// starts with. PlaybackTelopWindowViewModel raises the change notifications.
    /// </summary>
    public class PlaybackTelopWindowModel : NotificationObject
    {
        public string Text { get; set; }
        public uint Coordinate_x { get; set; }
        public uint Coordinate_y { get; set; } = 940;
        public uint Width { get; set; } = 1920;
        public uint Height { get; set; } = 90;
        public uint Speed { get; set; } = 10;
        public uint Repeat { get; set; }
        public uint FontSize { get; set; } = 80;
        public Color TelopForeground { get; set; } = Color.FromArgb(255, 255, 255, 255);
        public Color TelopBackground { get; set; } = Color.FromArgb(128, 0, 0, 0);
    }
}
