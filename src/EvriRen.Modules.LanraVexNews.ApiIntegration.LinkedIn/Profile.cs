namespace EvriRen.Modules.LanraVexNews.ApiIntegration.LinkedIn
{
    /// <summary>The LinkedIn profile answer, as far as the settings page reads it.</summary>
    public class Profile
    {
        public string id { get; set; }
    }
}
