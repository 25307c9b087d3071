using VELROTOR.Util;
using System.Windows;
using System.Windows.Controls;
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
    }
}
