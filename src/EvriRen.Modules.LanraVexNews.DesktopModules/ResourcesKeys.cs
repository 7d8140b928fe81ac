/*
 * Serves the module's localized texts as static properties, grouped by where they are used. Each
 * property passes its own name to SharedResources.Text, which looks that key up in the one shared
 * resource file through the platform's localization service. Nothing is cached here, so every read
 * of a property is a fresh lookup.
 */
namespace EvriRen.Modules.LanraVexNews.DesktopModules
{
    /// <summary>
    /// The module's shared resource file. Each property of the *ResourcesKeys classes reads the
    /// key of its own name from it ("Name" or "Name.Text").
    /// </summary>
    internal static class SharedResources
    {
        /// <summary>
        /// This app-relative path is the resource file for every lookup in this file, so moving or
        /// renaming the file needs only this constant changed.
        /// </summary>
        internal const string File = "~/DesktopModules/LanraVexNews/App_LocalResources/SharedResources";

        internal static string Text(string key)
        {
            // The key is passed unchanged, so the caller decides whether it carries a suffix such
            // as ".Text".
            return DotNetNuke.Services.Localization.Localization.GetString(key, File);
        }
    }

    /// <summary>Texts used across the module.</summary>
    public static class GlobalResourcesKeys
    {
        /// <summary>
        /// The key comes from nameof, so renaming a property also changes the key it reads, and the
        /// resource file then needs an entry under the new name.
        /// </summary>
        public static string Expandall => SharedResources.Text(nameof(Expandall));
        public static string Collapseall => SharedResources.Text(nameof(Collapseall));
        public static string Title => SharedResources.Text(nameof(Title));
        public static string Subtitle => SharedResources.Text(nameof(Subtitle));
        /// <summary>
        /// The key is the property name exactly as written, underscore and case included.
        /// </summary>
        public static string Pages_lower => SharedResources.Text(nameof(Pages_lower));
        public static string file => SharedResources.Text(nameof(file));
    }

    /// <summary>Texts of the article editor.</summary>
    public static class LanraVexsvNewsArticleResourcesKeys
    {
        public static string Type => SharedResources.Text(nameof(Type));
    }

    /// <summary>Texts of the per-user limits.</summary>
    public static class ResourcesKeys
    {
        /// <summary>
        /// Every limit text follows the same pattern, so adding a limit means adding both a
        /// property here and an entry of the same name in the shared resource file.
        /// </summary>
        public static string MaximumNumberOfArticles => SharedResources.Text(nameof(MaximumNumberOfArticles));
        public static string MaximumNumberOfImagesPerArticle => SharedResources.Text(nameof(MaximumNumberOfImagesPerArticle));
        public static string MaximumNumberOfVideosPerArticle => SharedResources.Text(nameof(MaximumNumberOfVideosPerArticle));
        public static string MaximumNumberOfAudiosPerArticle => SharedResources.Text(nameof(MaximumNumberOfAudiosPerArticle));
        public static string MaximumNumberOfDocumentsPerArticle => SharedResources.Text(nameof(MaximumNumberOfDocumentsPerArticle));
        public static string MaximumNumberOfLinksPerArticle => SharedResources.Text(nameof(MaximumNumberOfLinksPerArticle));
        public static string MaximumNumberOfTagsPerArticle => SharedResources.Text(nameof(MaximumNumberOfTagsPerArticle));
        public static string MaximumNumberOfCategoriesPerArticle => SharedResources.Text(nameof(MaximumNumberOfCategoriesPerArticle));
    }
}
