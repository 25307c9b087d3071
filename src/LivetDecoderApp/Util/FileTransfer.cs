using System.IO;
using System.Net;
using VELROTOR.Util.HttpAccessor;

namespace LivetDecoderApp.Util
{
    /// <summary>
    /// Copies local files to a drive of a decoder.
    /// </summary>
    public class FileTransfer
    {
        /// <summary>
        /// Sends the file to api/version_1_0/drives/&lt;drive&gt;/&lt;file name&gt;; HDD is addressed as
        /// internal_HDD. Throws the request's exception when the copy fails.
        /// </summary>
        public void Copy(IPAddress ipAddress, string drive, string filePath)
        {
            PutItem PI = new PutItem();
            PI.IpAddress = ipAddress;
            PI.RequestPath = string.Format("api/version_1_0/drives/{0}/{1}", drive == "HDD" ? "internal_HDD" : drive, Path.GetFileName(filePath));
            PI.ContentType = "application/octet-stream";
            PI.PutData = File.ReadAllBytes(filePath);
            PI.RunSync();
            if (PI.Exception != null)
                throw PI.Exception;
        }
    }
}
