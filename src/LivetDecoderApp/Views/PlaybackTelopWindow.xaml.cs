using System.Windows;
using Livet.Messaging;
using LivetDecoderApp.ViewModels;
using Telerik.Windows.Controls;

namespace LivetDecoderApp.Views
{
    /// <summary>
    /// PlaybackTelopWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PlaybackTelopWindow : RadWindow
    {
        public PlaybackTelopWindow()
        {
            StyleManager.ApplicationTheme = new Expression_DarkTheme();
            InitializeComponent();
            // The view model's warnings are shown as message boxes.
            ((PlaybackTelopWindowViewModel)DataContext).Messenger.Raised += (sender, e) =>
            {
                var message = e.Message as InformationMessage;
                if (message != null)
                    MessageBox.Show(this, message.Text, message.Caption);
            };
        }
    }
}
