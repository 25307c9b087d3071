using VELROTOR.Util;
using System.Windows;
using System.Windows.Controls;
using LivetDecoderApp.Models;
using LivetDecoderApp.ViewModels;
using Livet.Messaging;
using Livet.Messaging.Windows;
using Telerik.Windows.Controls;
using System.Windows.Media.Animation;

namespace LivetDecoderApp.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Telerik.Windows.Controls.RadWindow
    {
        public MainWindow()
        {
            // The theme is set before InitializeComponent so that the controls created there pick
            // it up.
            Telerik.Windows.Controls.StyleManager.ApplicationTheme = new Expression_DarkTheme();
            InitializeComponent();
        }

        private MainWindowViewModel ViewModel
        {
            get { return (MainWindowViewModel)DataContext; }
        }

        /// <summary>
        /// Starts the view model once the window has been drawn, as Livet views do.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, System.EventArgs e)
        {
            ViewModel.Initialize();
        }

        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectUpnpDeviceCommand.Execute(listBox.SelectedItem as UpnpDeviceModel);
        }

        /// <summary>
        /// Only the user's click registers or releases a device; a check set by the list itself
        /// does not.
        /// </summary>
        private void checkBox_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            var device = (UpnpDeviceModel)checkBox.DataContext;
            if (checkBox.IsChecked == true)
                ViewModel.UseDeviceCommand.Execute(device);
            else
                ViewModel.UnUseDeviceCommand.Execute(device);
        }
    }
}
