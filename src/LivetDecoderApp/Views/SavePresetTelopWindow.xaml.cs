/*
 * Dialog that asks for a preset name and saves the given InterruptPlayback_Preset_Telop into the
 * XmlConf preset store, adding a new entry or, after confirmation, overwriting one with the same
 * name.
 */
using System.Windows;
using System.Windows.Controls;
using VELROTOR.Util;

namespace LivetDecoderApp.Views
{
	/// <summary>
	/// SavePresetTelopWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class SavePresetTelopWindow : Window
	{

		private InterruptPlayback_Preset_Telop info;

		public string PresetName
		{
			get
			{
				return textBox_InfoName.Text;
			}
		}

		public SavePresetTelopWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Keeps the caller's object. OK writes the name into it and saves it as is.
		/// </summary>
		public SavePresetTelopWindow(InterruptPlayback_Preset_Telop info)
		{

			InitializeComponent();
			this.info = info;			
		}

		public void SetName(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				textBox_InfoName.Text = name;
			}
		}

		private void Button_OK_Click(object sender, RoutedEventArgs e)
		{
			string name = textBox_InfoName.Text;
			if (string.IsNullOrEmpty(name))
			{
				MessageBox.Show("文字列が空です。", "ループ再生ツール", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}
			// Name is set before the overwrite question, so it stays changed even if the user
			// answers No.
			info.Name = name;

			XmlConf xmlConf = new XmlConf("DecoderApp", "presets_telop");
			var presetInfo = xmlConf.GetInterruptPlaybackPresetTelop(name);
			if (presetInfo != null)
			{
                // Answering No returns without setting DialogResult, so the dialog stays open and
                // another name can be entered.
                if (MessageBoxResult.No == MessageBox.Show("この名前の設定は既に存在します。上書きしますか？", "ループ再生ツール", MessageBoxButton.YesNo, MessageBoxImage.Question))
				{
					return;
				}
				else
				{
					xmlConf.UpdateInterruptPlaybackPresetTelop(info);
				}
			}
			else
			{
				xmlConf.AddInterruptPlaybackPresetTelop(info);
			}

			// Setting DialogResult to true closes the dialog and makes ShowDialog return true.
			DialogResult = true;
		}

		private void Button_Cancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

	}
}
