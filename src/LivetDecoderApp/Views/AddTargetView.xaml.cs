/*
 * Dialog for adding a target by IP address: the Save handler checks that the typed text parses as
 * an IP address, then writes a new target to the DecoderApp settings unless GetTarget already
 * returns one for that address. Save closes with DialogResult true, Close with false, and failures
 * show a message and leave the dialog open.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace LivetDecoderApp.Views
{
    public partial class AddTargetView : Telerik.Windows.Controls.RadWindow
    {
        public AddTargetView()
        {
            InitializeComponent();
        }

        private void buttunSave_Click(object sender, RoutedEventArgs e)
        {
            //IPAddressをgetする
            var ipAddress = textBox_IpAddress.Text;

            //IPアドレスチェックする
            IPAddress ip = null;
            // The typed text, not the parsed address, is what gets stored.
            if (!IPAddress.TryParse(ipAddress, out ip))
            {
                MessageBox.Show("不正なIPアドレスです。");
                return;
            }

            VELROTOR.Util.TargetInfo targetInfo = new VELROTOR.Util.TargetInfo();
            targetInfo.HostName = "unknown";
            targetInfo.IpAddress = ipAddress;
            targetInfo.Username = "admin";

            //Configファイルに記録する
            VELROTOR.Util.XmlConf xmlConf = new VELROTOR.Util.XmlConf("DecoderApp", "Config");
            VELROTOR.Util.TargetInfo target = xmlConf.GetTarget( targetInfo.IpAddress);
            if (target == null)//存在しない場合のみ追加する
            {
                xmlConf.AddTarget(targetInfo);
            }
            else
            {
                MessageBox.Show("そのIPアドレスは既に登録されています。");
                return;
            }

            // True tells the caller a new target was written.
            this.DialogResult = true;
            this.Close();
        }

        private void buttunClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
