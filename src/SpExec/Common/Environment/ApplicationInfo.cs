namespace SpExec.Common.Environment
{
    public enum Role
    {
        Author,
        User,
        Secretary
    }

    public enum ApplicationLevel
    {
        KisTranscribe,
        Server
    }

    /// <summary>
    /// The running program's role and product level, set by the host at start.
    /// </summary>
    public class ApplicationInfo
    {
        private static readonly ApplicationInfo _instance = new ApplicationInfo();

        public static ApplicationInfo I
        {
            get { return _instance; }
        }

        public Role Role { get; set; }

        public ApplicationLevel Level { get; set; }
    }
}
