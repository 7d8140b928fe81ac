namespace EvriRen.Modules.LanraVexNews.Common
{
    /// <summary>
    /// Item values of the lists for past events (rblLimitBackEvents), content kind
    /// (rblFilterContent) and date range (rblRestrictionByDateRange).
    /// </summary>
    public static class LanraVexnewsConstants
    {
        /// <summary>Past events: all; content: articles and events; date range: none.</summary>
        public const string displayAll = "articles-and-events";

        /// <summary>Past events: up to a number of days; content: events only; date range: restricted.</summary>
        public const string displayTo = "1";

        /// <summary>Past events: none; content: articles only.</summary>
        public const string dontDisplay = "0";

        /// <summary>Default number of days shown in the past-events box.</summary>
        public const string defaultPastEventLimitText = "30";
    }
}
