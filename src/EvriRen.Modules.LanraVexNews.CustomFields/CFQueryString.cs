namespace EvriRen.Modules.LanraVexNews.CustomFields
{
    /// <summary>
    /// Query-string parts of the template editor's links.
    /// </summary>
    public static class CFQueryString
    {
        /// <summary>Prefix of the "name=value" part that names the template file.</summary>
        public const string TemplateIDQueryStringKey = "templateid=";
    }
}
