/*
 * Two bindable classes hold the same set of telop settings (position, size, speed, repeat count,
 * colours, rotation, direction and font size), and every setter raises PropertyChanged so WPF
 * bindings refresh. InterruptPlayback_ViewModel starts with working defaults for editing.
 * InterruptPlayback_Preset_Telop starts zeroed and is the record that SavePresetTelopWindow names
 * and stores through XmlConf. Each setter raises the event even when the value has not changed.
 * The string it passes must match the property name exactly, or bound controls will not update.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using Microsoft.Win32;
using System.ComponentModel;

using VELROTOR.Util;

namespace LivetDecoderApp.Views
{
    /// <summary>
    /// Editing model whose field initialisers give a full-width band at X 0 and width 1920, so the
    /// telop can be shown without loading a preset first.
    /// </summary>
    public class InterruptPlayback_ViewModel : INotifyPropertyChanged
	{

		public string Name
		{
			get { return _Name; }
			set
			{
				_Name = value;
				// Every property follows this pattern: store the value first, then notify, so a
				// listener that reads the property gets the new value.
				OnPropertyChanged("Name");
			}
		}
		private string _Name;

		public int Telop_X
		{
			get { return _Telop_X; }
			set
			{
				_Telop_X = value;
				OnPropertyChanged("Telop_X");
			}
		}
		private int _Telop_X = 0;

		public int Telop_Y
		{
			get { return _Telop_Y; }
			set
			{
				_Telop_Y = value;
				OnPropertyChanged("Telop_Y");
			}
		}
		/// <summary>
		/// The default Y of 940 plus the default height of 90 puts the band's bottom edge at row
		/// 1030.
		/// </summary>
		private int _Telop_Y = 940;

		public int Telop_Width
		{
			get { return _Telop_Width; }
			set
			{
				_Telop_Width = value;
				OnPropertyChanged("Telop_Width");
			}
		}
		private int _Telop_Width = 1920;

		public int Telop_Height
		{
			get { return _Telop_Height; }
			set
			{
				_Telop_Height = value;
				OnPropertyChanged("Telop_Height");
			}
		}
		private int _Telop_Height = 90;

		public int Telop_Speed
		{
			get { return _Telop_Speed; }
			set
			{
				_Telop_Speed = value;
				OnPropertyChanged("Telop_Speed");
			}
		}
		private int _Telop_Speed = 10;

		public int Telop_Repeat
		{
			get { return _Telop_Repeat; }
			set
			{
				_Telop_Repeat = value;
				OnPropertyChanged("Telop_Repeat");
			}
		}
		private int _Telop_Repeat = 0;

		public System.Windows.Media.Color Telop_Foreground
		{
			get { return _Telop_Foreground; }
			set
			{
				_Telop_Foreground = value;
				OnPropertyChanged("Telop_Foreground");
			}
		}
		/// <summary>
		/// Alpha 255 with every channel at 255 gives opaque white text by default.
		/// </summary>
		private System.Windows.Media.Color _Telop_Foreground = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);

		public System.Windows.Media.Color Telop_Background
		{
			get { return _Telop_Background; }
			set
			{
				_Telop_Background = value;
				OnPropertyChanged("Telop_Background");
			}
		}
		/// <summary>
		/// Alpha 128 of 255 makes the default background black at about half opacity, so content
		/// behind the band stays partly visible.
		/// </summary>
		private System.Windows.Media.Color _Telop_Background = System.Windows.Media.Color.FromArgb(128, 0, 0, 0);

		public int Telop_Rotate
		{
			get { return _Telop_Rotate; }
			set
			{
				_Telop_Rotate = value;
				OnPropertyChanged("Telop_Rotate");
			}
		}
		private int _Telop_Rotate = 0;

		public int Telop_Direction
		{
			get { return _Telop_Direction; }
			set
			{
				_Telop_Direction = value;
				OnPropertyChanged("Telop_Direction");
			}
		}
		private int _Telop_Direction = 0;

		public int Telop_FontSize
		{
			get { return _Telop_FontSize; }
			set
			{
				_Telop_FontSize = value;
				OnPropertyChanged("Telop_FontSize");
			}
		}
		private int _Telop_FontSize = 80;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event with arguments supplied by the caller, and does nothing while no
		/// handler is attached.
		/// </summary>
		protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}

		/// <summary>
		/// Builds fresh event arguments from the name. The null check lets setters run before any
		/// binding subscribes, for example during object initialisation.
		/// </summary>
		protected virtual void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		public InterruptPlayback_ViewModel()
		{
		}
	}


	/// <summary>
	/// Preset record with the same fields as the view model but no initialisers. A new instance has
	/// zero numbers, a null Name, and both colours at default(Color), which is fully transparent
	/// (alpha 0) rather than the view model's white and half-black.
	/// </summary>
	public class InterruptPlayback_Preset_Telop : INotifyPropertyChanged
	{

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
				OnPropertyChanged("Name");
			}
		}
		private string _Name;

		public int Telop_X
		{
			get
			{
				return _Telop_X;
			}
			set
			{
				_Telop_X = value;
				OnPropertyChanged("Telop_X");
			}
		}
		private int _Telop_X;

		public int Telop_Y
		{
			get
			{
				return _Telop_Y;
			}
			set
			{
				_Telop_Y = value;
				OnPropertyChanged("Telop_Y");
			}
		}
		private int _Telop_Y;

		public int Telop_Width
		{
			get
			{
				return _Telop_Width;
			}
			set
			{
				_Telop_Width = value;
				OnPropertyChanged("Telop_Width");
			}
		}
		private int _Telop_Width;

		public int Telop_Height
		{
			get
			{
				return _Telop_Height;
			}
			set
			{
				_Telop_Height = value;
				OnPropertyChanged("Telop_Height");
			}
		}
		private int _Telop_Height;

		public int Telop_Speed
		{
			get
			{
				return _Telop_Speed;
			}
			set
			{
				_Telop_Speed = value;
				OnPropertyChanged("Telop_Speed");
			}
		}
		private int _Telop_Speed;

		public int Telop_Repeat
		{
			get
			{
				return _Telop_Repeat;
			}
			set
			{
				_Telop_Repeat = value;
				OnPropertyChanged("Telop_Repeat");
			}
		}
		private int _Telop_Repeat;

		public System.Windows.Media.Color Telop_Foreground
		{
			get
			{
				return _Telop_Foreground;
			}
			set
			{
				_Telop_Foreground = value;
				OnPropertyChanged("Telop_Foreground");
			}
		}
		private System.Windows.Media.Color _Telop_Foreground;

		public System.Windows.Media.Color Telop_Background
		{
			get
			{
				return _Telop_Background;
			}
			set
			{
				_Telop_Background = value;
				OnPropertyChanged("Telop_Background");
			}
		}
		private System.Windows.Media.Color _Telop_Background;

		public int Telop_Rotate
		{
			get
			{
				return _Telop_Rotate;
			}
			set
			{
				_Telop_Rotate = value;
				OnPropertyChanged("Telop_Rotate");
			}
		}
		private int _Telop_Rotate;


		public int Telop_Direction
		{
			get
			{
				return _Telop_Direction;
			}
			set
			{
				_Telop_Direction = value;
				OnPropertyChanged("Telop_Direction");
			}
		}
		private int _Telop_Direction;


		public int Telop_FontSize
		{
			get
			{
				return _Telop_FontSize;
			}
			set
			{
				_Telop_FontSize = value;
				OnPropertyChanged("Telop_FontSize");
			}
		}
		private int _Telop_FontSize;



		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// イベントデリゲートを発生させます。
		/// </summary>
		/// <param name="e">Eventデリゲートへ送信するEventArgsオブジェクト。</param>
		protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}

		/// <summary>
		/// Same null-checked pattern as the view model, raised on every set regardless of whether
		/// the value changed.
		/// </summary>
		protected virtual void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
