/*
 * Hosts a FileTransferViewModel: the caller sets MaterialList, Target and Log, then calls
 * Initialize, which hands them to the view model, runs its Initialize and sets DialogResult to
 * true.
 */
using LivetDecoderApp.Models;
using LivetDecoderApp.ViewModels;
using VELROTOR.Util;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace LivetDecoderApp.Views
{
    /// <summary>
    /// FileTransferView.xaml の相互作用ロジック
    /// </summary>
    public partial class FileTransferView : RadWindow
    {
        public ObservableCollection<LoopMaterial> MaterialList { get; set; }
        public TargetInfo Target { get; set; }
        public ObservableCollection<string> Log { get; set; }
        public FileTransferViewModel ViewModel { get; set; }
        public FileTransferView()
        {
            StyleManager.ApplicationTheme = new Expression_DarkTheme();
            InitializeComponent();
            this.ViewModel = new FileTransferViewModel();
            this.DataContext = this.ViewModel;
        }
        /// <summary>
        /// Must be called after the three properties are set, because it passes on the values they
        /// hold at that moment.
        /// </summary>
        public void Initialize()
        {
            this.ViewModel.MaterialList = MaterialList;
            this.ViewModel.Target = Target;
            this.ViewModel.Log = Log;
            this.ViewModel.Initialize();
            DialogResult = true;
        }
    }
}
