/*
 * Turns a rotation index into degree text for display, e.g. 2 gives "180"; any index outside 0 to
 * 3 gives "0", and ConvertBack returns null, so changes in the view are not written back.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace LivetDecoderApp.Views
{
    [ValueConversion(typeof(int), typeof(string))]
    public class RotateConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed int; a value of any other type throws
            // InvalidCastException.
            int rotateNo = (int)value;
            switch (rotateNo)
            {
                case 0:
                    return "0";
                case 1:
                    return "90";
                case 2:
                    return "180";
                case 3:
                    return "270";
                default:
                    return "0";
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
