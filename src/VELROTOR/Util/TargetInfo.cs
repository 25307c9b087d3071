namespace VELROTOR.Util
{
    /// <summary>
    /// A stored target: a decoder with its account and the drive that files are copied to.
    /// </summary>
    public class TargetInfo
    {
        public string HostName { get; set; }
        public string IpAddress { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsUse { get; set; }

        /// <summary>
        /// The name of a DefaultDriveType member, such as "HDD" or "SD".
        /// </summary>
        public string DefaultDrive { get; set; }
    }
}
