/*
 * Two postback handlers refill parts of the edit form from one of two settings sources, picked by
 * a radio list: the value "1" selects this module's own settings, and any other value selects the
 * site-wide portal settings. Each handler copies stored flags and text into checkboxes and text
 * boxes. It then re-runs the handlers of checkboxes that drive other controls, and sets whether
 * the enclosing panel is editable. Both read the shared portalSettings and moduleSettings objects
 * without writing to them, so changing the radio selection only changes what the form shows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using DotNetNuke;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Framework;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Security.Permissions;
using DotNetNuke.UI.Utilities;


namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase 
    {
        /// <summary>
        /// Runs when the RSS source radio list changes and copies four RSS link flags into their
        /// checkboxes. For example, choosing "1" shows the module's values with the panel editable,
        /// while choosing any other value shows the portal values and leaves editing to
        /// GetInGeneralSettingsFlag.
        /// </summary>
        protected void rblImportedRSSArticles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selected value of "1" loads the module settings; any other value, including
            // none selected, loads the site-wide settings.
            if (this.rblImportedRSSArticles.SelectedValue != "1")
            {
                // Both branches overwrite the same four checkboxes, so the panel never mixes
                // values from the two sources.
                this.cbAddLinkToOrigitalText.Checked = portalSettings.AddLinkToOriginalRSS;
                this.cbImportedRSSASLink.Checked = portalSettings.ImportedRSSShowAsLink;
                this.cbAddCanonicalToOriginalRSSLink.Checked = portalSettings.AddCanonicalToOriginalRSSLink;
                this.cbOpenRssLinksInNewWindow.Checked = portalSettings.OpenRSSLinksInNewWindow;
                // The portal values are editable only when GetInGeneralSettingsFlag returns true;
                // otherwise they stay visible but locked. The return keeps the module assignments
                // below from overwriting what was just loaded.
                this.pnlImportedRSSArticles.Enabled = GetInGeneralSettingsFlag();
                return;
            }

            // The module branch writes the same four checkboxes in the same order as the portal
            // branch, so a new RSS setting has to be added to both branches.
            this.cbAddLinkToOrigitalText.Checked = moduleSettings.AddLinkToOriginalRSS;
            this.cbImportedRSSASLink.Checked = moduleSettings.ImportedRSSShowAsLink;
            this.cbAddCanonicalToOriginalRSSLink.Checked = moduleSettings.AddCanonicalToOriginalRSSLink;
            this.cbOpenRssLinksInNewWindow.Checked = moduleSettings.OpenRSSLinksInNewWindow;
            // Module-level values are always editable, whatever the general-settings flag says.
            this.pnlImportedRSSArticles.Enabled = true;
        }
        /// <summary>
        /// Does the same source switch as the RSS handler, but for author profile, CC email and
        /// contact form settings. Inside each branch the order matters: each checkbox's Checked
        /// value is set before its dependent handler is called, so the controls that handler
        /// toggles follow the newly loaded value rather than the old one.
        /// </summary>
        protected void rblAuthorProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selected value but "1" loads the site-wide author and contact-form settings;
            // "1" loads this module's own settings.
            if (this.rblAuthorProfiles.SelectedValue != "1")
            {
                this.cbAuthorsCanEditThierGroup.Checked = portalSettings.AuthorsCanEditTheirOwnGroup;
                this.cbEnableAuthorAlias.Checked = portalSettings.EnableAuthorAliases;
                this.cbAuthorsCanEditThierProfile.Checked = portalSettings.AuthorsCanEditTheirOwnProfile;
                // Assigning Checked in code does not raise CheckedChanged, so the handler is
                // called directly to bring its dependent controls into line with the restored
                // portal value.
                this.cbAuthorsCanEditThierProfile_CheckedChanged(new object(), new EventArgs());
                
                // These four display and editor flags drive no other controls here, so a plain
                // copy is enough.
                this.cbShowAuthorProfiles.Checked = portalSettings.ShowAuthorsProfile;
                this.cbShowAuthorGroupProfiles.Checked = portalSettings.ShowAuthorsGroupProfile;
                this.cbContactEmailByArticle.Checked = portalSettings.ContactEmailByArticle;
                this.cbAuthorProfileUseHtmlEditor.Checked = portalSettings.AuthorProfileUseHtmlEditor;
                // A null or empty stored list clears the CC box and its text, so switching from one
                // source to the other never leaves the earlier source's CC values on screen.
                if (!string.IsNullOrEmpty(portalSettings.CCEmailsForAuthors))
                {
                    this.tbCCEmailsForAuthors.Text = portalSettings.CCEmailsForAuthors;
                    this.cbCCEmailsForAuthors.Checked = true;
                }
                else
                {
                    this.tbCCEmailsForAuthors.Text = string.Empty;
                    this.cbCCEmailsForAuthors.Checked = false;
                }
                // Passing null sender and args is acceptable only while that handler ignores
                // both; it must run after the checkbox is set so the dependent controls follow
                // the restored state.
                this.cbCCEmailsForAuthors_CheckedChanged(null, null);

                // Each contact field has a Visible and a Required flag, and both are copied
                // exactly as stored. Nothing here keeps them consistent, so a field can load as
                // required but hidden if the settings hold that combination.
                this.cbContactFormCompanyVisible.Checked = portalSettings.ContactFormCompanyVisible;
                this.cbContactFormCompanyRequired.Checked = portalSettings.ContactFormCompanyRequired;
                this.cbContactFormStreetVisible.Checked = portalSettings.ContactFormStreetVisible;
                this.cbContactFormStreetRequired.Checked = portalSettings.ContactFormStreetRequired;
                this.cbContactFormCityVisible.Checked = portalSettings.ContactFormCityVisible;
                this.cbContactFormCityRequired.Checked = portalSettings.ContactFormCityRequired;
                this.cbContactFormRegionVisible.Checked = portalSettings.ContactFormRegionVisible;
                this.cbContactFormRegionRequired.Checked = portalSettings.ContactFormRegionRequired;
                this.cbContactFormCountryVisible.Checked = portalSettings.ContactFormCountryVisible;
                this.cbContactFormCountryRequired.Checked = portalSettings.ContactFormCountryRequired;
                this.cbContactFormPostalCodeVisible.Checked = portalSettings.ContactFormPostalCodeVisible;
                this.cbContactFormPostalCodeRequired.Checked = portalSettings.ContactFormPostalCodeRequired;
                this.cbContactFormTelephoneVisible.Checked = portalSettings.ContactFormTelephoneVisible;
                this.cbContactFormTelephoneRequired.Checked = portalSettings.ContactFormTelephoneRequired;
                this.cbContactFormMobileVisible.Checked = portalSettings.ContactFormMobileVisible;
                this.cbContactFormMobileRequired.Checked = portalSettings.ContactFormMobileRequired;
                this.cbContactFormWebsiteVisible.Checked = portalSettings.ContactFormWebsiteVisible;
                this.cbContactFormWebsiteRequired.Checked = portalSettings.ContactFormWebsiteRequired;
                // The last five flags control what is added to the contact message and which
                // agreements and captcha the form asks for. They are copied without any dependent
                // handler.
                this.cbContactFormAddArticleUrl.Checked = portalSettings.ContactFormAddArticleUrl;
                this.cbContactFormEnableCaptcha.Checked = portalSettings.ContactFormEnableCaptcha;
                this.cbContactFormTermsAndConditionsAgreement.Checked = portalSettings.ContactFormTermsAndConditionsAgreement;
                this.cbContactFormEmailUseAgreement.Checked = portalSettings.ContactFormEmailUseAgreement;
                this.cbContactFormAddArticleTitleToSubject.Checked = portalSettings.ContactFormAddArticleTitleToSubject;

                // Applies the same editable-or-locked rule as the RSS panel, and the return skips
                // the module branch.
                this.pnlAuthorProfiles.Enabled = GetInGeneralSettingsFlag();
                return;
            }
            
            // The module branch follows the same order as the portal branch: checkbox values
            // first, then the dependent handlers, then the contact form flags, then the panel
            // state. Keep the two branches in step when adding a setting.
            this.cbAuthorsCanEditThierGroup.Checked = moduleSettings.AuthorsCanEditTheirOwnGroup;
            this.cbEnableAuthorAlias.Checked = moduleSettings.EnableAuthorAliases;
            this.cbAuthorsCanEditThierProfile.Checked = moduleSettings.AuthorsCanEditTheirOwnProfile;
            // Called with a fresh object and EventArgs, the same way as in the portal branch, so
            // the profile-editing dependents follow the module value.
            this.cbAuthorsCanEditThierProfile_CheckedChanged(new object(), new EventArgs());
            this.cbShowAuthorProfiles.Checked = moduleSettings.ShowAuthorsProfile;
            this.cbShowAuthorGroupProfiles.Checked = moduleSettings.ShowAuthorsGroupProfile;
            this.cbContactEmailByArticle.Checked = moduleSettings.ContactEmailByArticle;
            this.cbAuthorProfileUseHtmlEditor.Checked = moduleSettings.AuthorProfileUseHtmlEditor;
            // Same rule as the site-wide branch: an empty or null module list clears the CC
            // controls.
            if (!string.IsNullOrEmpty(moduleSettings.CCEmailsForAuthors))
            {
                this.tbCCEmailsForAuthors.Text = moduleSettings.CCEmailsForAuthors;
                this.cbCCEmailsForAuthors.Checked = true;
            }
            else
            {
                this.tbCCEmailsForAuthors.Text = string.Empty;
                this.cbCCEmailsForAuthors.Checked = false;
            }
            // Runs after the CC checkbox and text box are set, so the CC controls reflect whether
            // the module list was empty.
            this.cbCCEmailsForAuthors_CheckedChanged(null, null);

            // The contact form flags are copied one-for-one from the module settings, with no
            // check that a required field is also visible.
            this.cbContactFormCompanyVisible.Checked = moduleSettings.ContactFormCompanyVisible;
            this.cbContactFormCompanyRequired.Checked = moduleSettings.ContactFormCompanyRequired;
            this.cbContactFormStreetVisible.Checked = moduleSettings.ContactFormStreetVisible;
            this.cbContactFormStreetRequired.Checked = moduleSettings.ContactFormStreetRequired;
            this.cbContactFormCityVisible.Checked = moduleSettings.ContactFormCityVisible;
            this.cbContactFormCityRequired.Checked = moduleSettings.ContactFormCityRequired;
            this.cbContactFormRegionVisible.Checked = moduleSettings.ContactFormRegionVisible;
            this.cbContactFormRegionRequired.Checked = moduleSettings.ContactFormRegionRequired;
            this.cbContactFormCountryVisible.Checked = moduleSettings.ContactFormCountryVisible;
            this.cbContactFormCountryRequired.Checked = moduleSettings.ContactFormCountryRequired;
            this.cbContactFormPostalCodeVisible.Checked = moduleSettings.ContactFormPostalCodeVisible;
            this.cbContactFormPostalCodeRequired.Checked = moduleSettings.ContactFormPostalCodeRequired;
            this.cbContactFormTelephoneVisible.Checked = moduleSettings.ContactFormTelephoneVisible;
            this.cbContactFormTelephoneRequired.Checked = moduleSettings.ContactFormTelephoneRequired;
            this.cbContactFormMobileVisible.Checked = moduleSettings.ContactFormMobileVisible;
            this.cbContactFormMobileRequired.Checked = moduleSettings.ContactFormMobileRequired;
            this.cbContactFormWebsiteVisible.Checked = moduleSettings.ContactFormWebsiteVisible;
            this.cbContactFormWebsiteRequired.Checked = moduleSettings.ContactFormWebsiteRequired;
            this.cbContactFormAddArticleUrl.Checked = moduleSettings.ContactFormAddArticleUrl;
            this.cbContactFormEnableCaptcha.Checked = moduleSettings.ContactFormEnableCaptcha;
            this.cbContactFormTermsAndConditionsAgreement.Checked = moduleSettings.ContactFormTermsAndConditionsAgreement;
            this.cbContactFormEmailUseAgreement.Checked = moduleSettings.ContactFormEmailUseAgreement;
            this.cbContactFormAddArticleTitleToSubject.Checked = moduleSettings.ContactFormAddArticleTitleToSubject;
            // The author panel is always editable for module-level values. It is enabled last,
            // after every control has been refilled.
            this.pnlAuthorProfiles.Enabled = true;
        }
    }
}
