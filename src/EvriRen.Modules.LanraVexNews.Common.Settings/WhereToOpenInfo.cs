namespace EvriRen.Modules.LanraVexNews.Common.Settings
{
    /// <summary>A news module instance on a page, offered as a place to open articles or link to.</summary>
    public class WhereToOpenInfo
    {
        public string TabName { get; set; }
        public string ModuleTitle { get; set; }
        public int ModuleID { get; set; }
        public int TabID { get; set; }
    }
}
