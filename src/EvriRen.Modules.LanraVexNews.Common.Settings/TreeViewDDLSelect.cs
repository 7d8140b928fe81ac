namespace EvriRen.Modules.LanraVexNews.Common.Settings
{
    /// <summary>How many categories a category tree lets the user pick.</summary>
    public enum TreeViewDDLSelect
    {
        /// <summary>Any number (check boxes).</summary>
        Multiple,

        /// <summary>One at most, with no "all" choice (radio buttons).</summary>
        Single_NotAll
    }
}
