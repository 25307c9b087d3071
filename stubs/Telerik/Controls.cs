// Stand-in for the Telerik UI control suite (no registry serves it here): plain subclasses of the
// WPF controls, with only the members that LivetDecoderApp's XAML and code use. Themes draw
// nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
    }

    public class RadButton : Button
    {
    }

    public class RadListBox : ListBox
    {
    }

    public class RadDocking : ContentControl
    {
    }

    public class RadSplitContainer : ContentControl
    {
        public DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : ContentControl
    {
    }

    public class RadPane : ContentControl
    {
        public bool CanUserClose { get; set; }
    }

    public enum DockState
    {
        DockedLeft,
    }

    public class Theme
    {
    }

    public class Expression_DarkTheme : Theme
    {
    }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }
}
