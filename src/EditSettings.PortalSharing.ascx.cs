/*
 * Works out which other portals share their data with this settings page, and uses that choice to
 * shape what the page shows. LoadPortalSharing fills sharingPortalIds from the posted list box,
 * from the hidden field or, on first load, from the stored settings. The check helpers and
 * GetAllCategoriesObject read that list, so their output follows whatever LoadPortalSharing last
 * set. getcustomize_add_edit builds a JSON-style string of the page's label properties.
 */
using System.Collections.Generic;
using System.Text;

using DotNetNuke;
using DotNetNuke.Security;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security.Roles;

using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexNews.Settings;
using EvriRen.Modules.LanraVexNews.Categories;
using EvriRen.Modules.LanraVexNews.Tools;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// Returns false as soon as at least one sharing portal is selected, and returns
        /// defaultValue otherwise.
        /// </summary>
        protected bool UserCheckPortalSharing(bool defaultValue)
        {
            if (sharingPortalIds.Count > 0)
                return false;
            return defaultValue;
        }

        /// <summary>
        /// While sharing is active, only the portal's administrator role keeps defaultValue and
        /// every other role gets false. For example, with AdministratorRoleId 0, role 5 gives false
        /// and role 0 gives defaultValue.
        /// </summary>
        protected bool IsPortalSharingCheck(int roleId, bool defaultValue)
        {
            if (sharingPortalIds.Count > 0)
            {
                if (this.PortalSettings.AdministratorRoleId != roleId)
                    return false;

                return defaultValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Joins property values into one flat object literal whose values are all quoted strings.
        /// Some keys differ from their property names, so "Links" comes from locLinks and "Events"
        /// comes from EventsText.
        /// </summary>
        protected string getcustomize_add_edit()
        {
            return "{\"Title\": \"" + this.Title + "\",\"Sub_Title\": \"" + this.SubTitle
                + "\",\"SEO\": \"" + this.SEO
                + "\",\"Categories\": \"" + this.Categories
                + "\",\"Summary\": \"" + this.Summary
                + "\",\"Detail_Type\": \"" + this.DetailType
                + "\",\"TextHTML\": \"" + this.TextHTML
                + "\",\"PageText\": \"" + this.PageText
                + "\",\"FileText\": \"" + this.FileText
                + "\",\"LinkText\": \"" + this.LinkText
                + "\",\"None\": \"" + this.None
                + "\",\"Tags\": \"" + this.Tags
                + "\",\"Gallery\": \"" + this.Gallery
                + "\",\"Article\": \"" + this.Article
                + "\",\"Shared\": \"" + this.Shared
                + "\",\"Custom\": \"" + this.Custom
                + "\",\"Documents_upload\": \"" + this.Documentsupload
                + "\",\"Links\": \"" + this.locLinks
                + "\",\"GoogleMap\": \"" + this.GoogleMap
                + "\",\"AdvancedSettings\": \"" + this.Advancedsettings
                + "\",\"Change_Template\": \"" + this.Changetemplate
                + "\",\"Author_Alias\": \"" + this.AuthorAlias
                + "\",\"Contact_Email\": \"" + this.ContactEmail
                + "\",\"Events\": \"" + this.EventsText
                + "\",\"Enabled_EventRegistration\": \"" + this.EnabledEventRegistration
                + "\",\"Allow_Comments\": \"" + this.AllowComments
                + "\",\"Featured\": \"" + this.Featured
                + "\",\"PublishExpire\": \"" + this.PublishExpire
                + "\",\"Permission_per_article\": \"" + this.Permissionperarticle
                + "\",\"Post_to_social_network\": \"" + this.Posttosocialnetwork
                + "\",\"Custom_Fields\": \"" + this.CustomFields
                + "\"}";

        }

        /// <summary>
        /// Emits a script literal "var Categories = [...]" listing categories with their levels.
        /// When sharingPortalIds is empty it reads only the current portal's categories, otherwise those
        /// of the listed portals joined by commas.
        /// </summary>
        protected string GetAllCategoriesObject()
        {
            string portalIDs = StringHelpers.ToString(sharingPortalIds, ',');
            List<CategoryShort> result;
            // An empty joined string means no portals are selected, so only the current portal's
            // categories are read.
            if (string.IsNullOrEmpty(portalIDs))
                result= CategoryDB.GetCategoriesByPortal(PortalId);
            else
                result = CategoryDB.GetCategoriesByPortals(portalIDs);

            StringBuilder sb = new StringBuilder();
            sb.Append(@"var Categories = [");
            foreach (var item in result)
                sb.Append(@"{""CID"": " + item.CategoryID + @",""CN"": """ + StringHelpers.StripSpecialString(item.CategoryName) + @""",""Level"": " + item.Level + @"},");

            // Each entry ends in ","; the last one's comma is dropped.
            if (result.Count > 0)
                sb.Remove(sb.Length - 1, 1);

            // With no categories the result is "var Categories = []".
            sb.Append(@"]");
            return sb.ToString();

        }

        private void LoadPortalSharing()
        {
            // Nothing is loaded when the portal has no sharing portals, so sharingPortalIds and
            // PortalSharingIsSelected keep their earlier values.
            if (SettingsDB.GetPortalSharingIDs(this.PortalId).Count == 0)
                return;

            // On a postback the selection comes from the request, and on first load it comes from
            // stored settings.
            if (IsPostBack)
            {
                if (ControlMethods.IsPostBackControl(this.Page, btnSharingPortal.ID))
                {
                    // If the list box posted no value, sharingPortalIds keeps its earlier
                    // contents, and the count check below still applies to them.
                    if (this.Request.Form[lbSharingPortalID.UniqueID] != null)
                    {
                        this.sharingPortalIds = StringHelpers.ToList(this.Request.Form[lbSharingPortalID.UniqueID], ',');
                        // A selection made up only of the current portal is emptied, so picking
                        // just this portal counts as no sharing. For example, PortalId 0 with "0"
                        // posted leaves the list empty.
                        if (sharingPortalIds.Count == 1 && sharingPortalIds[0] == PortalId)
                            sharingPortalIds.RemoveAt(0);
                    }
                    // PortalSharingIsSelected is only ever set to true here and never reset to
                    // false.
                    if (sharingPortalIds.Count > 0)
                        PortalSharingIsSelected = true;
                }
                else if (this.Request[hfSelectedSharingPortalID.UniqueID] != null)
                {
                    // On other postbacks the hidden field carries the earlier selection forward,
                    // and the same single-own-portal rule is applied.
                    this.sharingPortalIds = StringHelpers.ToList(this.Request.Form[hfSelectedSharingPortalID.UniqueID].ToString(), ',');
                    if (sharingPortalIds.Count == 1 && sharingPortalIds[0] == PortalId)
                        sharingPortalIds.RemoveAt(0);
                    if (sharingPortalIds.Count > 0)
                        PortalSharingIsSelected = true;
                }
            }
            else
            {
                // The stored list is keyed by both portal and module.
                this.sharingPortalIds = SettingsDB.GetPortalSharingIdList(this.PortalId, this.ModuleId);
                if (sharingPortalIds.Count > 0)
                    PortalSharingIsSelected = true;
            }
        }
    }
}
