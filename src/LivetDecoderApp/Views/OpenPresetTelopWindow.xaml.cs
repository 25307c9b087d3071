using System.Windows;
using VELROTOR.Util;

namespace LivetDecoderApp.Views
{
	/// <summary>
	/// OpenPresetTelopWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class OpenPresetTelopWindow : Window
	{
		/// <summary>
		/// The chosen preset, set when OK closes the dialog.
		/// </summary>
		public InterruptPlayback_Preset_Telop Info { get; private set; }

		public OpenPresetTelopWindow()
		{
			InitializeComponent();
			XmlConf xmlConf = new XmlConf("DecoderApp", "presets_telop");
			listBox_Presets.ItemsSource = xmlConf.GetAllInterruptPlaybackPresetTelop();
		}

		private void Button_OK_Click(object sender, RoutedEventArgs e)
		{
			var preset = listBox_Presets.SelectedItem as InterruptPlayback_Preset_Telop;
			if (preset == null)
			{
				MessageBox.Show("プリセットが選択されていません。", "ループ再生ツール", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}
			Info = preset;
			DialogResult = true;
		}

		private void Button_Cancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}
	}
}
