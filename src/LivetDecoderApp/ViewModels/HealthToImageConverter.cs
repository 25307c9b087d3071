using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;

namespace LivetDecoderApp.ViewModels
{
    [ValueConversion(typeof(string), typeof(Image))]
    public class HealthToImageConverter : IValueConverter
    {
        /// <summary>
        /// Maps a health string to a status icon. Only "good" and "bad" have images; any other
        /// value, such as null before the first status or "---" after a failure, shows none.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string url = string.Empty;

            switch ((string)value)
            {
                case "good": url = "../Image/Pass.gif";
                    break;
                case "bad": url = "../Image/Warning.gif";
                    break;
                default:
                    return null;
            }

            BitmapImage myImage = new BitmapImage();

            myImage.BeginInit();
            myImage.UriSource = new Uri(url, UriKind.Relative);  
            myImage.EndInit();            

            return myImage;
        }

        /// <summary>
        /// One-way only; nothing is converted back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
