using System.Windows;
using Livet;

namespace LivetDecoderApp
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // View models post their updates to the UI thread through this dispatcher.
            DispatcherHelper.UIDispatcher = Dispatcher;
        }
    }
}
