/*
 * Exposes the administration pages' texts as static string properties, each of which passes its
 * own identifier, through nameof, to SharedResources.Text and returns what that call gives. The
 * properties are expression-bodied, so the call runs again on every read and this class holds no
 * result. They share no state and need no order of calls. The key sent is fixed at compile time by
 * the property name, so renaming a property changes which text it asks for.
 */
namespace EvriRen.Modules.LanraVexNews.DesktopModules
{
    /// <summary>Texts of the module's administration pages.</summary>
    public static class LanraVexnewsAdministrationResourcesKeys
    {
        /// <summary>
        /// NewsSettings reads as SharedResources.Text("NewsSettings"); the key string is the
        /// identifier exactly, case and underscores included.
        /// </summary>
        public static string NewsSettings => SharedResources.Text(nameof(NewsSettings));
        public static string Permissions => SharedResources.Text(nameof(Permissions));
        public static string Rolepermissions => SharedResources.Text(nameof(Rolepermissions));
        public static string Userpermissions => SharedResources.Text(nameof(Userpermissions));
        public static string Maindisplay => SharedResources.Text(nameof(Maindisplay));
        public static string Advanceddisplaysettings => SharedResources.Text(nameof(Advanceddisplaysettings));
        public static string Categoryandauthorselection => SharedResources.Text(nameof(Categoryandauthorselection));
        /// <summary>
        /// The key is spelled exactly as the identifier, Releatedarticles, so changing the spelling
        /// here alone would ask for a different key.
        /// </summary>
        public static string Releatedarticles => SharedResources.Text(nameof(Releatedarticles));
        public static string RSS => SharedResources.Text(nameof(RSS));
        public static string ShowhideTwitterconnectinfo => SharedResources.Text(nameof(ShowhideTwitterconnectinfo));
        public static string GoogleNewsArticleSitemap => SharedResources.Text(nameof(GoogleNewsArticleSitemap));
        public static string ArticleSitemap => SharedResources.Text(nameof(ArticleSitemap));
        public static string ShowhideFacebookconnectinfo => SharedResources.Text(nameof(ShowhideFacebookconnectinfo));
        public static string ShowhideLinkedInconnectinfo => SharedResources.Text(nameof(ShowhideLinkedInconnectinfo));
        public static string Localization => SharedResources.Text(nameof(Localization));
        public static string Modulecontainer => SharedResources.Text(nameof(Modulecontainer));
        public static string Columnproperties => SharedResources.Text(nameof(Columnproperties));
        public static string Numofcolumns => SharedResources.Text(nameof(Numofcolumns));
        public static string Columnwidth => SharedResources.Text(nameof(Columnwidth));
        public static string Paginationsettings => SharedResources.Text(nameof(Paginationsettings));
        /// <summary>
        /// This property and the next differ only in the case of the first letter, which C# allows;
        /// nameof gives them two distinct keys, Currentmoduleinstance and currentmoduleinstance.
        /// </summary>
        public static string Currentmoduleinstance => SharedResources.Text(nameof(Currentmoduleinstance));
        public static string currentmoduleinstance => SharedResources.Text(nameof(currentmoduleinstance));
        public static string Selectarticles => SharedResources.Text(nameof(Selectarticles));
        /// <summary>
        /// The lowercase first letter is part of the key passed, as with currentmoduleinstance
        /// above.
        /// </summary>
        public static string lastaddedfirst => SharedResources.Text(nameof(lastaddedfirst));
        public static string Mostpopularfirst => SharedResources.Text(nameof(Mostpopularfirst));
        public static string Alltags => SharedResources.Text(nameof(Alltags));
        public static string Selectedtags => SharedResources.Text(nameof(Selectedtags));
        public static string Selecttagstofilterarticles => SharedResources.Text(nameof(Selecttagstofilterarticles));
        public static string Categories => SharedResources.Text(nameof(Categories));
        public static string Summary => SharedResources.Text(nameof(Summary));
        /// <summary>
        /// The underscore stays in the key, so the string Text_Html is what gets sent.
        /// </summary>
        public static string Text_Html => SharedResources.Text(nameof(Text_Html));
        /// <summary>
        /// Suffixes such as _lower, here and in none_lower and Gallery_lower, are part of the key
        /// string; this class applies no lowercasing of its own.
        /// </summary>
        public static string Link_lower => SharedResources.Text(nameof(Link_lower));
        public static string none_lower => SharedResources.Text(nameof(none_lower));
        public static string Tags => SharedResources.Text(nameof(Tags));
        public static string Gallery_lower => SharedResources.Text(nameof(Gallery_lower));
        public static string Article => SharedResources.Text(nameof(Article));
        public static string Shared => SharedResources.Text(nameof(Shared));
        public static string Custom => SharedResources.Text(nameof(Custom));
        /// <summary>
        /// The loc prefix is passed as part of the key too, because this class adds nothing to a
        /// name and strips nothing from it.
        /// </summary>
        public static string locLinks => SharedResources.Text(nameof(locLinks));
        public static string GoogleMap => SharedResources.Text(nameof(GoogleMap));
        public static string Advancedsettings => SharedResources.Text(nameof(Advancedsettings));
        public static string Changetemplate => SharedResources.Text(nameof(Changetemplate));
        public static string Events => SharedResources.Text(nameof(Events));
        public static string AllowComments => SharedResources.Text(nameof(AllowComments));
        public static string ContactEmail => SharedResources.Text(nameof(ContactEmail));
        public static string AuthorAlias => SharedResources.Text(nameof(AuthorAlias));
        public static string Featured => SharedResources.Text(nameof(Featured));
        public static string PublishExpire => SharedResources.Text(nameof(PublishExpire));
        public static string EnabledEventRegistration => SharedResources.Text(nameof(EnabledEventRegistration));
        public static string Permissionperarticle => SharedResources.Text(nameof(Permissionperarticle));
        public static string Posttosocialnetwork => SharedResources.Text(nameof(Posttosocialnetwork));
        public static string CustomFields => SharedResources.Text(nameof(CustomFields));
        public static string locCustomFieldsHeader => SharedResources.Text(nameof(locCustomFieldsHeader));
        public static string SetExpireDate => SharedResources.Text(nameof(SetExpireDate));
        /// <summary>
        /// Days, Hours and Minutes are separate keys with one call each; no plural or format is
        /// worked out here.
        /// </summary>
        public static string Days => SharedResources.Text(nameof(Days));
        public static string Hours => SharedResources.Text(nameof(Hours));
        public static string Minutes => SharedResources.Text(nameof(Minutes));
        /// <summary>
        /// Adding a text means one more line of this same shape, whose key is simply the new
        /// property's name.
        /// </summary>
        public static string ContactFormSettings => SharedResources.Text(nameof(ContactFormSettings));
    }
}
