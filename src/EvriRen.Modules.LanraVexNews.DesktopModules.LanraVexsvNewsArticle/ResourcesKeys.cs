namespace EvriRen.Modules.LanraVexNews.DesktopModules.LanraVexsvNewsArticle
{
    /// <summary>Texts of the article view.</summary>
    public static class LanraVexnewsResourcesKeys
    {
        public static string SEO => SharedResources.Text(nameof(SEO));
    }

    /// <summary>Texts of the article editor's summary and tags part.</summary>
    public static class ArticleSummaryAndTagsControlResourcesKeys
    {
        public static string DocumentsUpload_lower => SharedResources.Text(nameof(DocumentsUpload_lower));
    }
}
