using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using Livet;
using LivetDecoderApp.Models;
using LivetDecoderApp.Util;
using VELROTOR.Util;

namespace LivetDecoderApp.ViewModels
{
    /// <summary>
    /// Copies the loop materials to the target's default drive, one after another, and logs each
    /// result.
    /// </summary>
    public class FileTransferViewModel : ViewModel
    {
        public ObservableCollection<LoopMaterial> MaterialList { get; set; }
        public TargetInfo Target { get; set; }
        public ObservableCollection<string> Log { get; set; }

        #region 変更通知プロパティ
        private string _HostName;

        public string HostName
        {
            get { return _HostName; }
            set
            {
                if (_HostName == value)
                    return;
                _HostName = value;
                RaisePropertyChanged();
            }
        }

        private int _FileNum;

        public int FileNum
        {
            get { return _FileNum; }
            set
            {
                if (_FileNum == value)
                    return;
                _FileNum = value;
                RaisePropertyChanged();
            }
        }

        private long _FileSize;

        /// <summary>
        /// The total size of the materials, in bytes.
        /// </summary>
        public long FileSize
        {
            get { return _FileSize; }
            set
            {
                if (_FileSize == value)
                    return;
                _FileSize = value;
                RaisePropertyChanged();
            }
        }

        private int _Progress;

        /// <summary>
        /// The number of files handled so far.
        /// </summary>
        public int Progress
        {
            get { return _Progress; }
            set
            {
                if (_Progress == value)
                    return;
                _Progress = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// A file that fails is logged and the next one is still sent.
        /// </summary>
        public void Initialize()
        {
            HostName = Target.HostName;
            FileNum = MaterialList.Count;
            FileSize = MaterialList.Sum(m => m.FileSize);
            Progress = 0;

            FileTransfer client = new FileTransfer();
            foreach (LoopMaterial material in MaterialList)
            {
                try
                {
                    client.Copy(IPAddress.Parse(Target.IpAddress), Target.DefaultDrive, material.FilePath);
                    Log.Add(string.Format("{0} : File transfer completed successfully. ({1}) : {2}", DateTime.Now.ToLongTimeString(), Target.HostName, material.FileName));
                }
                catch (Exception exp)
                {
                    Log.Add(string.Format("{0} : File transfer failed. ({1}) : {2} : {3}", DateTime.Now.ToLongTimeString(), Target.HostName, material.FileName, exp.Message));
                }
                Progress++;
            }
        }
    }
}
