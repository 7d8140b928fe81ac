namespace EvriRen.Modules.LanraVexNews
{
    public static partial class Constants
    {
        /// <summary>
        /// CSS class of a settings section. The section's hidden state field holds the suffix:
        /// "" (open) or "_hide" (closed, which gives <see cref="Settings_panel_content_hide"/>).
        /// </summary>
        public const string Settings_panel_content = "Settings_panel_content";

        /// <summary>CSS class of a wide settings section; its state suffix works as above.</summary>
        public const string Settings_panel_extended_content = "Settings_panel_extended_content";

        /// <summary>CSS class of a closed settings section.</summary>
        public const string Settings_panel_content_hide = Settings_panel_content + "_hide";

        /// <summary>Site folder under which the article sitemaps are addressed: ~/{folder}/{portal}/{tab}/{module}.</summary>
        public const string VirtualSitemapFolder = "LanraVexNewsSitemap";

        /// <summary>Source named in the log for errors of the settings page.</summary>
        public const string Settings_check_uncheck = "LanraVexNews.EditSettings";

        /// <summary>Audio gallery theme used when none is chosen.</summary>
        public const string AUDIOGALLERYTHEMES = "Default";

        /// <summary>Video gallery theme used when none is chosen.</summary>
        public const string VIDEOGALLERYTHEMES = "Default";
    }
}
