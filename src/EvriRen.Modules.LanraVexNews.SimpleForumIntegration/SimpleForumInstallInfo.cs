namespace EvriRen.Modules.LanraVexNews.SimpleForumIntegration
{
    /// <summary>The forum module's state on a portal.</summary>
    public class SimpleForumInstallInfo
    {
        public bool IsForumInstalled { get; set; }
        public bool IsForumActivated { get; set; }
        public bool IsDemo { get; set; }
        public bool IsDemoValid { get; set; }
        /// <summary>The installed version's numbers: major, minor, build; empty when not installed.</summary>
        public int[] versionField { get; set; }
    }
}
