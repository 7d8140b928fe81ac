/*
 * Builds the editing controls for a module settings page at page init. Page_Init checks whether a
 * forum add-on is installed, activated or on a valid demo, and at least major version 4, then
 * creates the category, groups-and-authors and optional forum tree views. It reads portal
 * settings, the culture's date pattern and query-string flags. The general-settings mode is kept
 * in ViewState, and portal sharing is loaded only outside initialized and general-settings
 * requests. It then sets the localization panel and binds custom field filters.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.IO;

using System.Net.Security;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using System.Web.Security;
using System.Globalization;

using System.Net.Mail;

using EvriRen.Modules.LanraVexnews.Library;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Cache;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Host;
using DotNetNuke.Framework.JavaScriptLibraries;

using System.Data.Common;

//Facebook
using Facebook;

//Twitter
using TweetSharp;

using EvriRen.Modules.LanraVexNews.Common.Settings;
using EvriRen.Modules.LanraVexNews.SimpleForumIntegration;

using DotNetNuke.Services.FileSystem;

using DotNetNuke.Security.Permissions;

using System.Web.Configuration;

using System.Web.Profile;

using System.Web.Hosting;

using System.CodeDom.Compiler;
using System.Security;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
        /// <summary>
        /// The cast throws InvalidCastException if the context profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get { return (ASP.global_asax)Context.ApplicationInstance; }
        }

        protected bool PortalSharingIsSelected
        {
            get { return portalSharingSelected; }
            set { portalSharingSelected = value; }
        }

        /// <summary>
        /// Returns false until a value is stored under the "LanraVex_IsAddMode" ViewState key,
        /// which holds the general-settings flag.
        /// </summary>
        private bool GetInGeneralSettingsFlag()
        {

            bool returnValue = false;


            if (ViewState["LanraVex_IsAddMode"] != null)
            {
                returnValue = (bool)ViewState["LanraVex_IsAddMode"];
            }


            return returnValue;
        }

        /// <summary>
        /// Page_Init calls this on every init, so the flag always reflects the current request.
        /// </summary>
        private void SetInGeneralSettingsFlag(bool value)
        {

            ViewState["LanraVex_IsAddMode"] = value;
        }


        protected void Page_Init()
        {
            SimpleForumInstallInfo forumInstallInfo = SimpleForumCheck.IsSimpleForumInstalled(PortalId);

            if (forumInstallInfo.IsForumInstalled)
            {
                if (forumInstallInfo.IsForumActivated || (forumInstallInfo.IsDemo && forumInstallInfo.IsDemoValid))
                {
                    // Only the first version component is compared, so a 3.x install leaves
                    // integration off and forumCategoryTree unassigned.
                    if (forumInstallInfo.versionField[0] >= 4)
                    {
                        forumIntegrationEnabled = true;
                        forumCategoryTree = new CategoryTreeView(PortalId, ModuleId, phDinamicTreeViewForum);
                    }
                }
            }

            categoryTree = new CategoryTreeView(PortalId, ModuleId, phDinamicTreeView);

            groupsAndAuthorsTree = new GroupsAndAuthorsTreeView(PortalId, ModuleId, phGroupsAndAuthorsTreeView);

            SettingsController.NewsPortalSettings settings = new SettingsController().GetPortalSettings(PortalId);
            // Missing portal settings fall back to false.
            useAdminNoSkinUrl = (settings != null) ? settings.UseAdminNoSkinUrl : false;

            // Lowercasing turns en-US "M/d/yyyy" into "m/d/yyyy".
            dateFormat = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name).DateTimeFormat.ShortDatePattern.ToLower();

            // The check ignores case, so "TRUE" also sets isInitialized, which skips
            // LoadPortalSharing below.
            if (Request.QueryString["csei"] != null && Request.QueryString["csei"].ToLowerInvariant() == "true") isInitialized = true;

            // General-settings mode comes from the "msei" query value or from the hidden field
            // holding "1". The hidden field keeps the mode on postbacks whose URL lacks the query
            // value; posted values are not loaded into it yet at init, so the form is read.
            if ((Request.QueryString["msei"] != null && Request.QueryString["msei"].ToLowerInvariant().Equals("true")) || Request.Form[this.hfIsInGeneralSettings.UniqueID] == "1")
            {
                SetInGeneralSettingsFlag(true);
            }
            else
            {
                SetInGeneralSettingsFlag(false);
            }


            // Portal sharing is loaded only on normal edit requests, not on initialized or
            // general-settings ones.
            if (!isInitialized && !GetInGeneralSettingsFlag())
            {
                LoadPortalSharing();
            }


            // When sharing portal ids are present, both trees are built across those portals.
            // Otherwise null is passed for the current portal only.
            if (sharingPortalIds.Count > 0)
            {
                categoryTree.Create((sharingPortalIds), TreeViewDDLSelect.Multiple, true, PortalSettings);

                groupsAndAuthorsTree.Create(sharingPortalIds, true);
            }
            else
            {
                categoryTree.Create(null, TreeViewDDLSelect.Multiple, true, PortalSettings);

                groupsAndAuthorsTree.Create(null, true);

            }

            //Simple Forum integration
            if (forumIntegrationEnabled)
            {
                // The forum tree allows one selection without an "all" entry and ignores sharing
                // portals.
                forumCategoryTree.Create(null, TreeViewDDLSelect.Single_NotAll, false, PortalSettings);
            }


            //Localization
            if (Localization.ActiveLanguagesByPortalID(PortalId) > 1)
            {
                pnlLocalization.Visible = true;
                // activeCultureName is set only when the current culture differs from the portal
                // default, e.g. default "en-US" while browsing in "de-DE".
                if (PortalSettings.DefaultLanguage != Thread.CurrentThread.CurrentCulture.Name)
                {
                    activeCultureName = Thread.CurrentThread.CurrentCulture.Name;

                    
                }
            }
            else
            {
                // With one active language, hiding unlocalized items is forced off.
                cbHideUnlocalizedItems.Checked = false;
                pnlLocalization.Visible = false;
            }

            // Filters are bound last, after every tree has been created.
            BindCustomFieldFilters();


        }
    }
}
