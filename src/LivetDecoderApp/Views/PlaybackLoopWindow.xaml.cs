using System.Windows;
using Livet.Messaging;
using LivetDecoderApp.ViewModels;
using Telerik.Windows.Controls;

namespace LivetDecoderApp.Views
{
    /// <summary>
    /// PlaybackLoopWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PlaybackLoopWindow : RadWindow
    {
        public PlaybackLoopWindow()
        {
            StyleManager.ApplicationTheme = new Expression_DarkTheme();
            InitializeComponent();
            // The view model's warnings are shown as message boxes.
            ViewModel.Messenger.Raised += (sender, e) =>
            {
                var message = e.Message as InformationMessage;
                if (message != null)
                    MessageBox.Show(this, message.Text, message.Caption);
            };
        }

        private PlaybackLoopWindowViewModel ViewModel
        {
            get { return (PlaybackLoopWindowViewModel)DataContext; }
        }

        private void listBox_Drop(object sender, DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null)
                ViewModel.AddMaterials(files);
        }
    }
}
