/*
 * Code-behind for a target settings window bound to a ChangeSettingViewModel: it closes when the
 * view model raises a WindowActionMessage, and during construction it queries the device at
 * viewModel.IpAddress for its expanded version_1_0 information without waiting. A successful reply
 * sets IsHddModel, trims the drive list, fills the host name, selects a drive and clears IsBusy. A
 * failed request shows a message and closes the window.
 */
using System.Linq;
using System.Xml;
using LivetDecoderApp.ViewModels;
using VELROTOR.Util.HttpAccessor;
using System.Net;
using System.Windows;
using Telerik.Windows.Controls;
using Livet.Messaging.Windows;

namespace LivetDecoderApp.Views
{
    /// <summary>
    /// ChangeSettingView.xaml の相互作用ロジック
    /// </summary>
    public partial class ChangeSettingView : RadWindow
    {
        public ChangeSettingViewModel viewModel { get; set; }

        public ChangeSettingView(ChangeSettingViewModel viewModel)
        {
            StyleManager.ApplicationTheme = new Expression_DarkTheme();
            InitializeComponent();

            this.viewModel = viewModel;
            this.DataContext = this.viewModel;
            // Save asks the window to close once the target is stored.
            this.viewModel.Messenger.Raised += (sender, e) =>
            {
                if (e.Message is WindowActionMessage)
                    Close();
            };
            // IPAddress.Parse throws here, during construction, when the view model's address is
            // not a valid IP.
            var GI = new GetItem();
            GI.IpAddress = IPAddress.Parse(viewModel.IpAddress);
            GI.RequestPath = "api/version_1_0/";
            GI.Queries.Add("expanded", "true");
            GI.ParseBodyAndUpdateUI = rep =>
            {
                var doc = new XmlDocument();
                // With no resolver, external resources referenced by the reply's XML are not
                // loaded.
                doc.XmlResolver = null;
                doc.LoadXml(rep);
                var node = doc.SelectSingleNode("/version_1_0/information/hwinfo/internal_HDD");
                if (node != null)
                {
                    var e = (XmlElement)node;
                    var enabled = e.GetAttribute("enabled");
                    this.viewModel.IsHddModel = (enabled == "true");
                    // Without an enabled internal HDD the first drive entry is removed, so the
                    // selection below falls on the first remaining entry; a reply lacking the node
                    // leaves the list whole.
                    if (!this.viewModel.IsHddModel)
                        this.viewModel.DriveTypeList.RemoveAt(0);
                }
                node = doc.SelectSingleNode("/version_1_0/settings/network/host_name");
                if (node != null && !string.IsNullOrEmpty(node.InnerText))
                    this.viewModel.HostName = node.InnerText;
                this.viewModel.SelectedDriveType = this.viewModel.DriveTypeList.First();
                // IsBusy is cleared only here, after a reply has been parsed and applied.
                this.viewModel.IsBusy = false;
            };
            GI.DelegateThreadComplete = (Error, StatusCode) =>
            {
                // Either an exception or a non-OK status shows the message and closes the window.
                if (Error != null || StatusCode != HttpStatusCode.OK)
                {
                    MessageBox.Show("ターゲットに接続できませんでした。");
                    Close();
                }
            };
            GI.RunAsync();
        }

        /// <summary>
        /// PasswordBox.Password is not a bindable property, so this handler copies it to the view
        /// model on each change.
        /// </summary>
        private void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.viewModel.Password = passwordBox.Password;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
