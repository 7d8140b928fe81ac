/*
 * Three selection handlers on the settings editor each reload one section of controls from either
 * portalSettings or moduleSettings, depending on a radio list's value: "0" or empty loads the
 * portal values, and any other value loads the module values. In the portal branch, each section's
 * panel is editable only when GetInGeneralSettingsFlag() returns true; in the module branch it is
 * always editable. The social sharing handler works out each network's connected state from its
 * stored tokens. It then fills the journal, widget and social instance controls and ends by
 * calling UpdateSocialSharingControls. The canonical URL handler selects the AMP theme, calls
 * ddlAMPArticleTheme_SelectedIndexChanged, and only then selects the template.
 */
using DotNetNuke.Entities.Modules;
using System;
using System.Text;
using EvriRen.Modules.LanraVexNews.Services;
using EvriRen.Utilities;
using System.Reflection;
using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexNews.Social;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Localization;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        #region " Protected "

        #region "rblSocialSharing_SelectedIndexChanged"
        /// <summary>
        /// Reloads the social sharing section when the editor switches between site-wide and
        /// module-level settings. Only the value "1" selects the module settings; any other
        /// value, including an empty selection, selects the portal settings.
        /// </summary>
        protected void rblSocialSharing_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "0" and empty cases share one branch, so a list with nothing selected, whose
            // SelectedValue is "", loads the portal settings rather than falling through to the
            // module branch.
            switch(rblSocialSharing.SelectedValue)
            {                
                #region " Portal Settings "
                // Every value in this branch comes from portalSettings; the branch below repeats
                // the same steps against moduleSettings, so a change to one usually has to be made
                // in both.
                case "0": case "":
                    #region " Twitter Settings "

                    // Twitter counts as connected when both the access token and the secret are
                    // non-empty; the check box shows whether it is enabled. If either is missing,
                    // the control is shown as not connected.
                    if (!string.IsNullOrEmpty(portalSettings.TwitterAccessSecret) && !string.IsNullOrEmpty(portalSettings.TwitterAccessToken))
                    {
                        // The check box is enabled only when both tokens exist, and its tick then
                        // mirrors EnableTwitter; example: tokens present and EnableTwitter false
                        // gives an enabled but unticked box.
                        cbTwitterSocialSharing.Enabled = true;
                        cbTwitterSocialSharing.Checked = portalSettings.EnableTwitter;

                        ddlOpenDetailsFromTwitter.Enabled = true;
                        // Only the connected branch sets this button's visibility; the
                        // not-connected branch leaves it as it was.
                        btnOpenTwitterConnectionWizzard.Visible = true;

                        // The stored tokens are copied into hidden fields; the not-connected
                        // branch writes "" into both, so values from a previously loaded scope are
                        // not left behind.
                        hfTwitterAccessToken.Value = portalSettings.TwitterAccessToken;
                        hfTwitterAccessSecret.Value = portalSettings.TwitterAccessSecret;

                        // The CSS class and the label text change as a pair: "vb-acceptable" with
                        // the connected text here, "vb-unacceptable" with the "_No" text in the
                        // other branch.
                        lblConectedToTwitter.CssClass = "vb-acceptable";
                        lblConectedToTwitter.Text = Localization.GetString("lblConectedToTwitter.Text", LocalResourceFile);

                        // The link and button texts come from resource keys; the not-connected
                        // branch uses the same keys with a "_NotConfigured" suffix.
                        hlSetupTwitter.Text = Localization.GetString("hlSetupTwitter.Text", LocalResourceFile);
                        btnCheckTwitterPIN.Text = Localization.GetString("btnCheckTwitterPIN.Text", LocalResourceFile);
                    }
                    else
                    {
                        // Without both tokens the box is disabled and unticked whatever
                        // EnableTwitter holds, so a stored enable flag is not shown when Twitter
                        // is not connected.
                        cbTwitterSocialSharing.Enabled = false;
                        cbTwitterSocialSharing.Checked = false;

                        ddlOpenDetailsFromTwitter.Enabled = false;

                        // Clearing both hidden fields keeps them consistent with the not-connected
                        // label set just below.
                        hfTwitterAccessToken.Value = "";
                        hfTwitterAccessSecret.Value = "";

                        lblConectedToTwitter.CssClass = "vb-unacceptable";
                        lblConectedToTwitter.Text = Localization.GetString("lblConectedToTwitter_No.Text", LocalResourceFile);

                        hlSetupTwitter.Text = Localization.GetString("hlSetupTwitter_NotConfigured.Text", LocalResourceFile);
                        btnCheckTwitterPIN.Text = Localization.GetString("btnCheckTwitterPIN_NotConfigured.Text", LocalResourceFile);

                    }
                    #endregion

                    #region " Facebook Settings "
                    // Facebook needs only an access token, unlike Twitter,
                    // which also needs a secret.
                    if (!string.IsNullOrEmpty(portalSettings.FacebookAccessToken))
                    {
                        // Enabled only with a stored token, and ticked from EnableFacebook,
                        // matching the Twitter rule apart from the secret.
                        cbFaceookSocialSharing.Enabled = true;
                        cbFaceookSocialSharing.Checked = portalSettings.EnableFacebook;
                        ddlOpenDetailsFromFacebook.Enabled = true;

                        hfFacebookAccessToken.Value = portalSettings.FacebookAccessToken;

                        lblConectedToFacebook.CssClass = "vb-acceptable";
                        lblConectedToFacebook.Text = Localization.GetString("lblConectedToFacebook.Text", LocalResourceFile);

                        hlConnectToFacebook.Text = Localization.GetString("hlConnectToFacebook.Text", LocalResourceFile);
                        btnConnectToFacebook.Text = Localization.GetString("btnConnectToFacebook.Text", LocalResourceFile);
                    }
                    else
                    {
                        // With no token the box is forced off and disabled, so EnableFacebook is
                        // not shown in this state.
                        cbFaceookSocialSharing.Enabled = false;
                        cbFaceookSocialSharing.Checked = false;
                        ddlOpenDetailsFromFacebook.Enabled = false;

                        hfFacebookAccessToken.Value = "";

                        lblConectedToFacebook.CssClass = "vb-unacceptable";
                        lblConectedToFacebook.Text = Localization.GetString("lblConectedToFacebook_No.Text", LocalResourceFile);

                        hlConnectToFacebook.Text = Localization.GetString("hlConnectToFacebook_NotConfigured.Text", LocalResourceFile);
                        btnConnectToFacebook.Text = Localization.GetString("btnConnectToFacebook_NotConfigured.Text", LocalResourceFile);
                    }
                    #endregion

                    #region " LinkedIn Settings "
                    // LinkedIn follows the same rule as Facebook: a non-empty token; the check box
                    // shows the enable flag.
                    if (!string.IsNullOrEmpty(portalSettings.LinkedInAccessToken))
                    {
                        // The LinkedIn box is enabled only with a token and ticked from
                        // EnableLinkedIn.
                        cbLinkedInSocialSharing.Enabled = true;
                        cbLinkedInSocialSharing.Checked = portalSettings.EnableLinkedIn;
                        ddlOpenDetailsFromLinkedIn.Enabled = true;

                        hfLinkedInAccessToken.Value = portalSettings.LinkedInAccessToken;

                        lblConectedToLinkedIn.CssClass = "vb-acceptable";
                        lblConectedToLinkedIn.Text = Localization.GetString("lblConectedToLinkedIn.Text", LocalResourceFile);

                        hlConnectToLinkedIn.Text = Localization.GetString("hlConnectToLinkedIn.Text", LocalResourceFile);
                        btnConnectToLinkedIn.Text = Localization.GetString("btnConnectToLinkedIn.Text", LocalResourceFile);
                    }
                    else
                    {
                        // With no token the box and its dropdown are disabled and the box is
                        // unticked, whatever EnableLinkedIn holds.
                        cbLinkedInSocialSharing.Enabled = false;
                        cbLinkedInSocialSharing.Checked = false;
                        ddlOpenDetailsFromLinkedIn.Enabled = false;

                        hfLinkedInAccessToken.Value = "";

                        lblConectedToLinkedIn.CssClass = "vb-unacceptable";
                        lblConectedToLinkedIn.Text = Localization.GetString("lblConectedToLinkedIn_No.Text", LocalResourceFile);

                        hlConnectToLinkedIn.Text = Localization.GetString("hlConnectToLinkedIn_NotConfigured.Text", LocalResourceFile);
                        btnConnectToLinkedIn.Text = Localization.GetString("btnConnectToLinkedIn_NotConfigured.Text", LocalResourceFile);
                    }
                    #endregion

                    #region " Journal Settings "
                    // Setting Checked from code does not raise CheckedChanged, so the handler is
                    // called directly on the next line; Checked must be set first so the handler
                    // sees the newly loaded value.
                    cbEnableJournalAddArticle.Checked = portalSettings.EnableJournal;
                    // The handler is called with placeholder sender and arguments, so it must not
                    // rely on what they are.
                    cbEnableJournalAddArticle_CheckedChanged(new object(), new EventArgs());

                    cbEnableJournalAddComment.Checked = portalSettings.EnableJournalComment;

                    // Items are read by position: 0 title, 1 subtitle, 2 summary, 3 image; the
                    // list needs at least four items in this order, or the indexing throws
                    // ArgumentOutOfRangeException.
                    cblJournaPostingInfo.Items[0].Selected = portalSettings.PostTitleToJournal;
                    cblJournaPostingInfo.Items[1].Selected = portalSettings.PostSubtitleToJournal;
                    cblJournaPostingInfo.Items[2].Selected = portalSettings.PostSummaryToJournal;
                    cblJournaPostingInfo.Items[3].Selected = portalSettings.PostImageToJournal;


                    // The panel's enabled state equals the flag; the custom field handler below
                    // assigns the flag directly with the same effect.
                    if (GetInGeneralSettingsFlag())
                        pnlSocialSharing.Enabled = true;
                    else
                        pnlSocialSharing.Enabled = false;

                    #endregion

                    #region " Open Details From Widgets"
                    // Setting SelectedValue to a value missing from the list throws, so each
                    // stored value is first looked up with FindByValue; when it is missing, the
                    // dropdown keeps its current selection.
                    if (ddlOpenDetailsFromUserJurnal.Items.FindByValue(portalSettings.ModuleToOpenUserActivity.ToString()) != null)
                    {
                        ddlOpenDetailsFromUserJurnal.SelectedValue = portalSettings.ModuleToOpenUserActivity.ToString();
                    }

                    if (ddlOpenDetailsFromGroupJurnal.Items.FindByValue(portalSettings.ModuleToOpenGroupActivity.ToString()) != null)
                    {
                        ddlOpenDetailsFromGroupJurnal.SelectedValue = portalSettings.ModuleToOpenGroupActivity.ToString();
                    }

                    // The Twitter dropdown gets its stored selection even when the connection
                    // check above disabled it, so a disabled dropdown still shows the saved
                    // choice.
                    if (ddlOpenDetailsFromTwitter.Items.FindByValue(portalSettings.ModuleToOpenTwitterDetails.ToString()) != null)
                    {
                        ddlOpenDetailsFromTwitter.SelectedValue = portalSettings.ModuleToOpenTwitterDetails.ToString();
                    }

                    if (ddlOpenDetailsFromFacebook.Items.FindByValue(portalSettings.ModuleToOpenFacebookDetails.ToString()) != null)
                    {
                        ddlOpenDetailsFromFacebook.SelectedValue = portalSettings.ModuleToOpenFacebookDetails.ToString();
                    }

                    if (ddlOpenDetailsFromLinkedIn.Items.FindByValue(portalSettings.ModuleToOpenLinkedInDetails.ToString()) != null)
                    {
                        ddlOpenDetailsFromLinkedIn.SelectedValue = portalSettings.ModuleToOpenLinkedInDetails.ToString();
                    }

                    #endregion

                    #region " Social Instance "
                    
                    // IsSocialInstance is copied straight to the check box with no token or flag
                    // check.
                    cbIsSocialInstance.Checked = portalSettings.IsSocialInstance;
                    
                    #endregion
                    // Called last so it sees the final state of every control set above, including
                    // the connection-driven Enabled values.
                    UpdateSocialSharingControls();
                    break;
                #endregion

                #region " Module Settings "
                // Any value other than "0" or empty lands here; this branch mirrors the portal
                // branch but reads moduleSettings.
                default:
                    #region " Twitter Settings "

                    // Same two-token rule as the portal branch: a missing access token or secret
                    // shows Twitter as not connected.
                    if (!string.IsNullOrEmpty(moduleSettings.TwitterAccessSecret) && !string.IsNullOrEmpty(moduleSettings.TwitterAccessToken))
                    {
                        cbTwitterSocialSharing.Enabled = true;
                        // The tick mirrors the module's EnableTwitter only when both module tokens
                        // exist.
                        cbTwitterSocialSharing.Checked = moduleSettings.EnableTwitter;

                        ddlOpenDetailsFromTwitter.Enabled = true;
                        btnOpenTwitterConnectionWizzard.Visible = true;

                        // The module's tokens replace whatever the hidden fields held for the
                        // previous scope.
                        hfTwitterAccessToken.Value = moduleSettings.TwitterAccessToken;
                        hfTwitterAccessSecret.Value = moduleSettings.TwitterAccessSecret;

                        lblConectedToTwitter.CssClass = "vb-acceptable";
                        lblConectedToTwitter.Text = Localization.GetString("lblConectedToTwitter.Text", LocalResourceFile);

                        hlSetupTwitter.Text = Localization.GetString("hlSetupTwitter.Text", LocalResourceFile);
                        btnCheckTwitterPIN.Text = Localization.GetString("btnCheckTwitterPIN.Text", LocalResourceFile);
                    }
                    else
                    {
                        // Without module tokens the box is disabled and unticked, whatever the
                        // module's EnableTwitter holds.
                        cbTwitterSocialSharing.Enabled = false;
                        cbTwitterSocialSharing.Checked = false;

                        ddlOpenDetailsFromTwitter.Enabled = false;

                        hfTwitterAccessToken.Value = "";
                        hfTwitterAccessSecret.Value = "";

                        lblConectedToTwitter.CssClass = "vb-unacceptable";
                        lblConectedToTwitter.Text = Localization.GetString("lblConectedToTwitter_No.Text", LocalResourceFile);

                        hlSetupTwitter.Text = Localization.GetString("hlSetupTwitter_NotConfigured.Text", LocalResourceFile);
                        btnCheckTwitterPIN.Text = Localization.GetString("btnCheckTwitterPIN_NotConfigured.Text", LocalResourceFile);

                    }
                    #endregion

                    #region " Facebook Settings "
                    // Facebook counts as connected for the module when its access token is
                    // non-empty.
                    if (!string.IsNullOrEmpty(moduleSettings.FacebookAccessToken))
                    {
                        cbFaceookSocialSharing.Enabled = true;
                        cbFaceookSocialSharing.Checked = moduleSettings.EnableFacebook;
                        ddlOpenDetailsFromFacebook.Enabled = true;

                        hfFacebookAccessToken.Value = moduleSettings.FacebookAccessToken;

                        lblConectedToFacebook.CssClass = "vb-acceptable";
                        lblConectedToFacebook.Text = Localization.GetString("lblConectedToFacebook.Text", LocalResourceFile);

                        hlConnectToFacebook.Text = Localization.GetString("hlConnectToFacebook.Text", LocalResourceFile);
                        btnConnectToFacebook.Text = Localization.GetString("btnConnectToFacebook.Text", LocalResourceFile);
                    }
                    else
                    {
                        // With no module token the Facebook controls are disabled and the box is
                        // unticked.
                        cbFaceookSocialSharing.Enabled = false;
                        cbFaceookSocialSharing.Checked = false;
                        ddlOpenDetailsFromFacebook.Enabled = false;

                        hfFacebookAccessToken.Value = "";

                        lblConectedToFacebook.CssClass = "vb-unacceptable";
                        lblConectedToFacebook.Text = Localization.GetString("lblConectedToFacebook_No.Text", LocalResourceFile);

                        hlConnectToFacebook.Text = Localization.GetString("hlConnectToFacebook_NotConfigured.Text", LocalResourceFile);
                        btnConnectToFacebook.Text = Localization.GetString("btnConnectToFacebook_NotConfigured.Text", LocalResourceFile);
                    }
                    #endregion

                    #region " LinkedIn Settings "
                    // LinkedIn uses the same single-token rule as Facebook.
                    if (!string.IsNullOrEmpty(moduleSettings.LinkedInAccessToken))
                    {
                        cbLinkedInSocialSharing.Enabled = true;
                        cbLinkedInSocialSharing.Checked = moduleSettings.EnableLinkedIn;
                        ddlOpenDetailsFromLinkedIn.Enabled = true;

                        hfLinkedInAccessToken.Value = moduleSettings.LinkedInAccessToken;

                        lblConectedToLinkedIn.CssClass = "vb-acceptable";
                        lblConectedToLinkedIn.Text = Localization.GetString("lblConectedToLinkedIn.Text", LocalResourceFile);

                        hlConnectToLinkedIn.Text = Localization.GetString("hlConnectToLinkedIn.Text", LocalResourceFile);
                        btnConnectToLinkedIn.Text = Localization.GetString("btnConnectToLinkedIn.Text", LocalResourceFile);
                    }
                    else
                    {
                        // With no module token the LinkedIn controls are disabled and the box is
                        // unticked.
                        cbLinkedInSocialSharing.Enabled = false;
                        cbLinkedInSocialSharing.Checked = false;
                        ddlOpenDetailsFromLinkedIn.Enabled = false;

                        hfLinkedInAccessToken.Value = "";

                        lblConectedToLinkedIn.CssClass = "vb-unacceptable";
                        lblConectedToLinkedIn.Text = Localization.GetString("lblConectedToLinkedIn_No.Text", LocalResourceFile);

                        hlConnectToLinkedIn.Text = Localization.GetString("hlConnectToLinkedIn_NotConfigured.Text", LocalResourceFile);
                        btnConnectToLinkedIn.Text = Localization.GetString("btnConnectToLinkedIn_NotConfigured.Text", LocalResourceFile);
                    }
                    #endregion

                    #region " Journal Settings "
                    // As in the portal branch, Checked is set before the handler call so the
                    // handler reads the module's value.
                    cbEnableJournalAddArticle.Checked = moduleSettings.EnableJournal;
                    cbEnableJournalAddArticle_CheckedChanged(new object(), new EventArgs());

                    cbEnableJournalAddComment.Checked = moduleSettings.EnableJournalComment;

                    // Same fixed positions as the portal branch: title, subtitle, summary, image.
                    cblJournaPostingInfo.Items[0].Selected = moduleSettings.PostTitleToJournal;
                    cblJournaPostingInfo.Items[1].Selected = moduleSettings.PostSubtitleToJournal;
                    cblJournaPostingInfo.Items[2].Selected = moduleSettings.PostSummaryToJournal;
                    cblJournaPostingInfo.Items[3].Selected = moduleSettings.PostImageToJournal;


                    // In module scope the panel is always editable; GetInGeneralSettingsFlag() is
                    // not consulted here.
                    pnlSocialSharing.Enabled = true;

                    #endregion

                    #region " Open Details From Widgets"
                    // Each module value is applied only if the dropdown holds a matching item;
                    // otherwise the current selection stays.
                    if (ddlOpenDetailsFromUserJurnal.Items.FindByValue(moduleSettings.ModuleToOpenUserActivity.ToString()) != null)
                    {
                        ddlOpenDetailsFromUserJurnal.SelectedValue = moduleSettings.ModuleToOpenUserActivity.ToString();
                    }

                    if (ddlOpenDetailsFromGroupJurnal.Items.FindByValue(moduleSettings.ModuleToOpenGroupActivity.ToString()) != null)
                    {
                        ddlOpenDetailsFromGroupJurnal.SelectedValue = moduleSettings.ModuleToOpenGroupActivity.ToString();
                    }

                    if (ddlOpenDetailsFromTwitter.Items.FindByValue(moduleSettings.ModuleToOpenTwitterDetails.ToString()) != null)
                    {
                        ddlOpenDetailsFromTwitter.SelectedValue = moduleSettings.ModuleToOpenTwitterDetails.ToString();
                    }

                    if (ddlOpenDetailsFromFacebook.Items.FindByValue(moduleSettings.ModuleToOpenFacebookDetails.ToString()) != null)
                    {
                        ddlOpenDetailsFromFacebook.SelectedValue = moduleSettings.ModuleToOpenFacebookDetails.ToString();
                    }

                    if (ddlOpenDetailsFromLinkedIn.Items.FindByValue(moduleSettings.ModuleToOpenLinkedInDetails.ToString()) != null)
                    {
                        ddlOpenDetailsFromLinkedIn.SelectedValue = moduleSettings.ModuleToOpenLinkedInDetails.ToString();
                    }

                    #endregion

                    #region " Social Instance "
                    
                    // IsSocialInstance is taken from the module's settings in this scope.
                    cbIsSocialInstance.Checked = moduleSettings.IsSocialInstance;
                    
                    #endregion
                    // Runs after all module values are loaded, matching the order in the portal
                    // branch.
                    UpdateSocialSharingControls();
                    break;
                #endregion                
            }
            
        }
        #endregion

        #region "rblCustomFieldSettings_SelectedIndexChanged"

        /// <summary>
        /// Reloads the custom field options for the chosen scope. "0" or none selects the portal
        /// settings.
        /// </summary>
        protected void rblCustomFieldSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // As with social sharing, "0" or an empty selection loads the portal values and
            // anything else loads the module values.
            switch (rblCustomFieldSettings.SelectedValue)
            {
                #region "Portal Settings"
                case "0": case "":
                    // The stored selection type is converted to a string and applied only when the
                    // radio list contains that value; otherwise the current choice stays.
                    if (rblCFUserSelectionType.Items.FindByValue(portalSettings.CFUserSelectionType.ToString()) != null)
                    {
                        rblCFUserSelectionType.SelectedValue = portalSettings.CFUserSelectionType.ToString();
                    }

                    // When no group is stored, the group dropdown keeps its current selection.
                    if (portalSettings.CFSelectedGroup != null)
                    {
                        // A stored group that is no longer in the dropdown is ignored rather than
                        // assigned, because assigning a missing value throws.
                        if (ddlCFSelectedGroup.Items.FindByValue(portalSettings.CFSelectedGroup.ToString()) != null)
                        {
                            ddlCFSelectedGroup.SelectedValue = portalSettings.CFSelectedGroup.ToString();
                        }
                    }

                    // These two flags are copied directly, with no lookup needed.
                    cbCFEnableGroupSelection.Checked = portalSettings.CFEnableGroupSelection;
                    cbCFShowOnlyFilledItems.Checked = portalSettings.CFShowOnlyFilledItems;

                    // Portal custom field options are editable only when
                    // GetInGeneralSettingsFlag() returns true.
                    pnlCustomFieldSettings.Enabled = GetInGeneralSettingsFlag();
                    break;
                #endregion

                #region "Module Settings"
                default:
                    // The module's selection type is applied only if the radio list has a matching
                    // item.
                    if (rblCFUserSelectionType.Items.FindByValue(moduleSettings.CFUserSelectionType.ToString()) != null)
                    {
                        rblCFUserSelectionType.SelectedValue = moduleSettings.CFUserSelectionType.ToString();
                    }

                    // A module with no stored group leaves the dropdown unchanged.
                    if (moduleSettings.CFSelectedGroup != null)
                    {
                        if (ddlCFSelectedGroup.Items.FindByValue(moduleSettings.CFSelectedGroup.ToString()) != null)
                        {
                            ddlCFSelectedGroup.SelectedValue = moduleSettings.CFSelectedGroup.ToString();
                        }
                    }

                    // Both check boxes mirror the module's flags.
                    cbCFEnableGroupSelection.Checked = moduleSettings.CFEnableGroupSelection;
                    cbCFShowOnlyFilledItems.Checked = moduleSettings.CFShowOnlyFilledItems;

                    // Module custom field options are always editable.
                    pnlCustomFieldSettings.Enabled = true;
                    break;
                #endregion
            }
        }
        #endregion
        #region " rblCanonicalURLsSettings_SelectedIndexChanged "
        /// <summary>
        /// Reloads the canonical link and AMP options for the chosen scope. "0" or none selects the
        /// portal settings.
        /// </summary>
        protected void rblCanonicalURLsSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "0" or an empty selection loads the portal values; any other value loads the module
            // values.
            switch (rblCanonicalURLsSettings.SelectedValue)
            {
                #region "Portal Settings"
                case "0": case "":
                    // Both check boxes are copied from the portal settings before any dropdown is
                    // touched.
                    cbEnableCanonicalLink.Checked = portalSettings.EnableCanonicalLink;
                    cbCreateAMPArticles.Checked = portalSettings.CreateAMPArticles;
                    // Portal canonical options are editable only when GetInGeneralSettingsFlag()
                    // returns true.
                    pnlCanonicalURLsSettings.Enabled = GetInGeneralSettingsFlag();

                    // The dropdown values combine tab id and module id as "tabId:moduleId". For
                    // example, tab 56 and module 412 give "56:412". The lookup string must use
                    // exactly this format, with no spaces, or it never matches.
                    if (ddlCanonicalLinksNewsInstance.Items.FindByValue(portalSettings.CanonicalLinksNewsTabId + ":" + portalSettings.CanonicalLinksNewsModuleId) != null)
                    {
                        // The key is built again with the same concatenation as the lookup above,
                        // so the value assigned is exactly the one found.
                        ddlCanonicalLinksNewsInstance.SelectedValue = portalSettings.CanonicalLinksNewsTabId + ":" + portalSettings.CanonicalLinksNewsModuleId;
                    }
                    // If the stored theme is not in the list, the previously selected theme stays
                    // and the handler call below works from that theme.
                    if (ddlAMPArticleTheme.Items.FindByValue(portalSettings.AMPArticleTheme) != null)
                    {
                        ddlAMPArticleTheme.SelectedValue = portalSettings.AMPArticleTheme;
                    }

                    // Both arguments are null, so the theme handler must not use sender or e.
                    ddlAMPArticleTheme_SelectedIndexChanged(null,null);

                    // The template can be selected only after the list has been rebuilt for the
                    // new theme. Doing this before the handler call above would match against the old theme's
                    // templates or be lost when the list is repopulated.
                    if (ddlAMPArticleTemplate.Items.FindByValue(portalSettings.AMPArticleTemplate) != null)
                    {
                        ddlAMPArticleTemplate.SelectedValue = portalSettings.AMPArticleTemplate;
                    }


                    // The panel state, check boxes and selections are all set for the portal scope
                    // by this point.
                    break;
                #endregion

                #region "Module Settings"
                default:
                    // The module's canonical and AMP flags are copied first, as in the portal
                    // branch.
                    cbEnableCanonicalLink.Checked = moduleSettings.EnableCanonicalLink;
                    cbCreateAMPArticles.Checked = moduleSettings.CreateAMPArticles;
                    // The same "tabId:moduleId" key is built from the module's stored ids; with no
                    // match the current instance stays selected.
                    if (ddlCanonicalLinksNewsInstance.Items.FindByValue(moduleSettings.CanonicalLinksNewsTabId + ":" + moduleSettings.CanonicalLinksNewsModuleId) != null)
                    {
                        ddlCanonicalLinksNewsInstance.SelectedValue = moduleSettings.CanonicalLinksNewsTabId + ":" + moduleSettings.CanonicalLinksNewsModuleId;
                    }
                    // Module canonical options are always editable.
                    pnlCanonicalURLsSettings.Enabled = true;
                    // The theme is selected before the handler call so the template list is built
                    // for the module's theme.
                    if (ddlAMPArticleTheme.Items.FindByValue(moduleSettings.AMPArticleTheme) != null)
                    {
                        ddlAMPArticleTheme.SelectedValue = moduleSettings.AMPArticleTheme;
                    }

                    // Same order as the portal branch: the template is looked up only after this
                    // call has run for the chosen theme.
                    ddlAMPArticleTheme_SelectedIndexChanged(null, null);

                    // A stored template that is missing from the theme's list is skipped, and the
                    // list keeps whatever selection it has.
                    if (ddlAMPArticleTemplate.Items.FindByValue(moduleSettings.AMPArticleTemplate) != null)
                    {
                        ddlAMPArticleTemplate.SelectedValue = moduleSettings.AMPArticleTemplate;
                    }

                    break;
                #endregion
            }
        }
        #endregion

        #endregion
    }
}
