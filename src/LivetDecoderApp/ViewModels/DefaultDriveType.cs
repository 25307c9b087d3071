/*
 * Lists the default drive choices, each pinned to an explicit integer from zero to three.
 */
using VELROTOR.Util.HttpAccessor;
using System.Windows.Controls;
using System.Xml.Schema;
using System.Windows.Media.TextFormatting;

namespace LivetDecoderApp.ViewModels
{
    public enum DefaultDriveType
    {
        HDD = 0,
        SD = 1,
        USB1 = 2,
        USB2 = 3,
    }
}
