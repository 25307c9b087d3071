namespace LivetDecoderApp.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder が ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LivetDecoderApp.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Background {
            get {
                return ResourceManager.GetString("Background", resourceCulture);
            }
        }
        
        public static string ChangeSettingWindow_DefaultDrive {
            get {
                return ResourceManager.GetString("ChangeSettingWindow_DefaultDrive", resourceCulture);
            }
        }
        
        public static string ChangeSettingWindow_Header {
            get {
                return ResourceManager.GetString("ChangeSettingWindow_Header", resourceCulture);
            }
        }
        
        public static string ChangeSettingWindow_Hostname {
            get {
                return ResourceManager.GetString("ChangeSettingWindow_Hostname", resourceCulture);
            }
        }
        
        public static string ChangeSettingWindow_UseDefaultAccount {
            get {
                return ResourceManager.GetString("ChangeSettingWindow_UseDefaultAccount", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string FileTransferWindow_FileNum {
            get {
                return ResourceManager.GetString("FileTransferWindow_FileNum", resourceCulture);
            }
        }
        
        public static string FileTransferWindow_FileSize {
            get {
                return ResourceManager.GetString("FileTransferWindow_FileSize", resourceCulture);
            }
        }
        
        public static string FileTransferWindow_Header {
            get {
                return ResourceManager.GetString("FileTransferWindow_Header", resourceCulture);
            }
        }
        
        public static string FileTransferWindow_Hostname {
            get {
                return ResourceManager.GetString("FileTransferWindow_Hostname", resourceCulture);
            }
        }
        
        public static string FileTransferWindow_Progress {
            get {
                return ResourceManager.GetString("FileTransferWindow_Progress", resourceCulture);
            }
        }
        
        public static string Foreground {
            get {
                return ResourceManager.GetString("Foreground", resourceCulture);
            }
        }
        
        public static string LoopWindow_Header {
            get {
                return ResourceManager.GetString("LoopWindow_Header", resourceCulture);
            }
        }
        
        public static string LoopWindow_HtmlTimeSpan {
            get {
                return ResourceManager.GetString("LoopWindow_HtmlTimeSpan", resourceCulture);
            }
        }
        
        public static string LoopWindow_ListBox_EmptyMessage {
            get {
                return ResourceManager.GetString("LoopWindow_ListBox_EmptyMessage", resourceCulture);
            }
        }
        
        public static string LoopWindow_StillTimeSpan {
            get {
                return ResourceManager.GetString("LoopWindow_StillTimeSpan", resourceCulture);
            }
        }
        
        public static string LoopWindow_SumSize {
            get {
                return ResourceManager.GetString("LoopWindow_SumSize", resourceCulture);
            }
        }
        
        public static string LoopWindow_Trash_Tooltip {
            get {
                return ResourceManager.GetString("LoopWindow_Trash_Tooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_Menu_Content {
            get {
                return ResourceManager.GetString("MainWindow_Menu_Content", resourceCulture);
            }
        }
        
        public static string MainWindow_Menu_LEB {
            get {
                return ResourceManager.GetString("MainWindow_Menu_LEB", resourceCulture);
            }
        }
        
        public static string MainWindow_Menu_Loop {
            get {
                return ResourceManager.GetString("MainWindow_Menu_Loop", resourceCulture);
            }
        }
        
        public static string MainWindow_Menu_Telop {
            get {
                return ResourceManager.GetString("MainWindow_Menu_Telop", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_AllocatedMemory {
            get {
                return ResourceManager.GetString("MainWindow_Status_AllocatedMemory", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_CpuLoad {
            get {
                return ResourceManager.GetString("MainWindow_Status_CpuLoad", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_DefaultDriveFree {
            get {
                return ResourceManager.GetString("MainWindow_Status_DefaultDriveFree", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_DefaultDriveSize {
            get {
                return ResourceManager.GetString("MainWindow_Status_DefaultDriveSize", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_DefaultDriveUsed {
            get {
                return ResourceManager.GetString("MainWindow_Status_DefaultDriveUsed", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_FreeMemory {
            get {
                return ResourceManager.GetString("MainWindow_Status_FreeMemory", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_IpAddress {
            get {
                return ResourceManager.GetString("MainWindow_Status_IpAddress", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_RunningHealth {
            get {
                return ResourceManager.GetString("MainWindow_Status_RunningHealth", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_RunningMode {
            get {
                return ResourceManager.GetString("MainWindow_Status_RunningMode", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_Templature {
            get {
                return ResourceManager.GetString("MainWindow_Status_Templature", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_Uptime {
            get {
                return ResourceManager.GetString("MainWindow_Status_Uptime", resourceCulture);
            }
        }
        
        public static string MainWindow_Status_VideoOutput {
            get {
                return ResourceManager.GetString("MainWindow_Status_VideoOutput", resourceCulture);
            }
        }
        
        public static string MainWindow_StatusGroup_Hardware {
            get {
                return ResourceManager.GetString("MainWindow_StatusGroup_Hardware", resourceCulture);
            }
        }
        
        public static string MainWindow_StatusGroup_RunningMode {
            get {
                return ResourceManager.GetString("MainWindow_StatusGroup_RunningMode", resourceCulture);
            }
        }
        
        public static string MainWindow_StatusGroup_Storage {
            get {
                return ResourceManager.GetString("MainWindow_StatusGroup_Storage", resourceCulture);
            }
        }
        
        public static string MainWindow_StatusGroup_Video {
            get {
                return ResourceManager.GetString("MainWindow_StatusGroup_Video", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Playback {
            get {
                return ResourceManager.GetString("Playback", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Repeat {
            get {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        public static string TelopWindow_Header {
            get {
                return ResourceManager.GetString("TelopWindow_Header", resourceCulture);
            }
        }
        
        public static string TelopWindow_TelopTextWatermark {
            get {
                return ResourceManager.GetString("TelopWindow_TelopTextWatermark", resourceCulture);
            }
        }
        
        public static string TelopWindow_Tooltip_Background {
            get {
                return ResourceManager.GetString("TelopWindow_Tooltip_Background", resourceCulture);
            }
        }
        
        public static string TelopWindow_Tooltip_Foreground {
            get {
                return ResourceManager.GetString("TelopWindow_Tooltip_Foreground", resourceCulture);
            }
        }
        
        public static string TelopWindow_Tooltip_Repeat {
            get {
                return ResourceManager.GetString("TelopWindow_Tooltip_Repeat", resourceCulture);
            }
        }
        
        public static string TelopWindow_Tooltip_Speed {
            get {
                return ResourceManager.GetString("TelopWindow_Tooltip_Speed", resourceCulture);
            }
        }
        
        public static string TelopWindow_Tooltip_Text {
            get {
                return ResourceManager.GetString("TelopWindow_Tooltip_Text", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
    }
}
