namespace com.dranelio.mail.library
{
    /// <summary>
    /// Names shared by the distributor and its clients.
    /// </summary>
    public static class MailConstants
    {
        /// <summary>
        /// Object URI under which the distributor publishes its DistributorManager.
        /// </summary>
        public const string DistributorUri = "DistributorManager";

        /// <summary>
        /// URL of the distributor: {0} host, {1} port, {2} object URI.
        /// </summary>
        public const string DistributorUrlFormat = "tcp://{0}:{1}/{2}";
    }
}
