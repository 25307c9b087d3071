/*
 * Binding converter that maps a LoopMaterial content type to a bitmap icon: Convert picks a
 * relative image path per enum value and loads it, while ConvertBack returns null, so it is meant
 * for one-way bindings.
 */
#region usings
using LivetDecoderApp.Models;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
#endregion

namespace LivetDecoderApp.ViewModels
{
    [ValueConversion(typeof(LoopMaterial.ContentType), typeof(System.Windows.Controls.Image))]
    public class TypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays empty for any enum value not matched below, and that empty string is then
            // passed to the Uri constructor.
            var resorceUri = string.Empty;

            // Unboxing assumes value is a boxed ContentType; any other object, or null, throws
            // here.
            switch ((LoopMaterial.ContentType)value)
            {
                case LoopMaterial.ContentType.Video:
                    resorceUri = "../Image/video.png";
                    break;
                case LoopMaterial.ContentType.Still:
                    resorceUri = "../Image/image.png";
                    break;
                case LoopMaterial.ContentType.Html:
                    resorceUri = "../Image/html.png";
                    break;
            }

            var bmp = new BitmapImage();
            // UriSource must be set between BeginInit and EndInit, since EndInit applies the
            // settings and starts loading.
            bmp.BeginInit();
            bmp.UriSource = new Uri(resorceUri, UriKind.Relative);
            bmp.EndInit();

            return bmp;
           
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
