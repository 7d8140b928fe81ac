/*
 * Handles postbacks on a module settings page. Radio lists choose where each group of settings
 * comes from; helper methods enable or disable them and re-run their change handlers so the
 * dependent panels match. Comment-provider panels and several option rows are shown or hidden from
 * checkbox and list selections. A Twitter connection uses an OAuth PIN flow. The connection wizard
 * handler must run first: it stores the request token and secret in hidden fields, which the PIN
 * check reads back on a later postback to get the access token.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvriRen.Modules.LanraVexnews.Library;
using System.Text;
using TweetSharp;
using System.Security.Cryptography;
using Facebook;
using DotNetNuke.Common.Utilities;
using System.Web.Mail;
using System.Net.Mail;
using System.Net.Security;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace EvriRen.Modules.LanraVexNews.Administration {
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase {
        /// <summary>
        /// Locks every settings-source list and clears its choice, then runs each list's change
        /// handler so the panels that depend on it follow the cleared state. Setting SelectedValue
        /// in code does not raise SelectedIndexChanged, so each handler is called directly in the
        /// same postback.
        /// </summary>
        private void DisableAllSettingsSources(System.Object sender, System.EventArgs e) {
            rblPerformanceSettingsSource.Enabled = false;
            rblPerformanceSettingsSource.SelectedValue = "";
            // Each list is followed by its own handler, so the handler sees the Enabled and
            // SelectedValue just set, not the values from before.
            rblPerformanceSettingsSource_SelectedIndexChanged(sender, e);
            rblPermisionsSource.Enabled = false;
            rblPermisionsSource.SelectedValue = "";
            rblPermisionsSource_SelectedIndexChanged(sender, e);
            rblMainDisplaySettingsSource.Enabled = false;
            rblMainDisplaySettingsSource.SelectedValue = "";
            rblMainDisplaySettingsSource_SelectedIndexChanged(sender, e);
            rblArticleSettingsSource.Enabled = false;
            rblArticleSettingsSource.SelectedValue = "";
            rblArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblCommentSettingsSource.Enabled = false;
            rblCommentSettingsSource.SelectedValue = "";
            rblCommentSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleImageSettingsSource.Enabled = false;
            rblArticleImageSettingsSource.SelectedValue = "";
            rblArticleImageSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource.Enabled = false;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblThemeSettingsSource.Enabled = false;
            rblThemeSettingsSource.SelectedValue = "";
            rblThemeSettingsSource_SelectedIndexChanged(sender, e);
            rblLanraVexGalleyIntegrationSettingsSource.Enabled = false;
            rblLanraVexGalleyIntegrationSettingsSource.SelectedValue = "";
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource.Enabled = false;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblPaidContentSettingsSource.Enabled = false;
            rblPaidContentSettingsSource.SelectedValue = "";
            rblPaidContentSettingsSource_SelectedIndexChanged(sender, e);
            rblRelatedPrintRSSSetingsSource.Enabled = false;
            rblRelatedPrintRSSSetingsSource.SelectedValue = "";
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(sender, e);
            rblContentFormationSettingsSource.Enabled = false;
            rblContentFormationSettingsSource.SelectedValue = "";
            rblContentFormationSettingsSource_SelectedIndexChanged(sender, e);
            rblImageUploadSettingsSource.Enabled = false;
            rblImageUploadSettingsSource.SelectedValue = "";
            rblImageUploadSettingsSource_SelectedIndexChanged(sender, e);
            rblImageInPostSettingsSource.Enabled = false;
            rblImageInPostSettingsSource.SelectedValue = "";
            rblImageInPostSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleRatingApproveSettingSource.Enabled = false;
            rblArticleRatingApproveSettingSource.SelectedValue = "";
            // This list's handler has a different name from the list,
            // rblAArticleRatingApprove_SelectedIndexChanged, so a search on the list name will not
            // find the handler.
            rblAArticleRatingApprove_SelectedIndexChanged(sender, e);
            rblDNNSearchIntegrationSettingsSource.Enabled = false;
            rblDNNSearchIntegrationSettingsSource.SelectedValue = "";
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAuthorProfiles.Enabled = false;
            rblAuthorProfiles.SelectedValue = "";
            rblAuthorProfiles_SelectedIndexChanged(sender, e);
            rblImportedRSSArticles.Enabled = false;
            rblImportedRSSArticles.SelectedValue = "";
            rblImportedRSSArticles_SelectedIndexChanged(sender, e);
            rblSocialSharing.Enabled = false;
            rblSocialSharing.SelectedValue = "";
            rblSocialSharing_SelectedIndexChanged(sender, e);
            rblCustomFieldSettings.Enabled = false;
            rblCustomFieldSettings.SelectedValue = "";
            rblCustomFieldSettings_SelectedIndexChanged(sender, e);
            rblCanonicalURLsSettings.Enabled = false;
            rblCanonicalURLsSettings.SelectedValue = "";
            rblCanonicalURLsSettings_SelectedIndexChanged(sender, e);
            rblMetaAndStructuredDataSettings.Enabled = false;
            rblMetaAndStructuredDataSettings.SelectedValue = "";
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Same sequence as DisableAllSettingsSources, but leaves every list enabled with an empty
        /// choice, so the user has to pick each source again.
        /// </summary>
        private void EnableAllSettingsSources(System.Object sender, System.EventArgs e) {
            rblPerformanceSettingsSource.Enabled = true;
            rblPerformanceSettingsSource.SelectedValue = "";
            rblPerformanceSettingsSource_SelectedIndexChanged(sender, e);
            rblPermisionsSource.Enabled = true;
            rblPermisionsSource.SelectedValue = "";
            rblPermisionsSource_SelectedIndexChanged(sender, e);
            rblMainDisplaySettingsSource.Enabled = true;
            rblMainDisplaySettingsSource.SelectedValue = "";
            rblMainDisplaySettingsSource_SelectedIndexChanged(sender, e);
            rblArticleSettingsSource.Enabled = true;
            rblArticleSettingsSource.SelectedValue = "";
            rblArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblCommentSettingsSource.Enabled = true;
            rblCommentSettingsSource.SelectedValue = "";
            rblCommentSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleImageSettingsSource.Enabled = true;
            rblArticleImageSettingsSource.SelectedValue = "";
            rblArticleImageSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblThemeSettingsSource.Enabled = true;
            rblThemeSettingsSource.SelectedValue = "";
            rblThemeSettingsSource_SelectedIndexChanged(sender, e);
            rblLanraVexGalleyIntegrationSettingsSource.Enabled = true;
            rblLanraVexGalleyIntegrationSettingsSource.SelectedValue = "";
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblPaidContentSettingsSource.Enabled = true;
            rblPaidContentSettingsSource.SelectedValue = "";
            rblPaidContentSettingsSource_SelectedIndexChanged(sender, e);
            rblRelatedPrintRSSSetingsSource.Enabled = true;
            rblRelatedPrintRSSSetingsSource.SelectedValue = "";
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(sender, e);
            rblContentFormationSettingsSource.Enabled = true;
            rblContentFormationSettingsSource.SelectedValue = "";
            rblContentFormationSettingsSource_SelectedIndexChanged(sender, e);
            rblImageUploadSettingsSource.Enabled = true;
            rblImageUploadSettingsSource.SelectedValue = "";
            rblImageUploadSettingsSource_SelectedIndexChanged(sender, e);
            rblImageInPostSettingsSource.Enabled = true;
            rblImageInPostSettingsSource.SelectedValue = "";
            rblImageInPostSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleRatingApproveSettingSource.Enabled = true;
            rblArticleRatingApproveSettingSource.SelectedValue = "";
            rblAArticleRatingApprove_SelectedIndexChanged(sender, e);
            rblDNNSearchIntegrationSettingsSource.Enabled = true;
            rblDNNSearchIntegrationSettingsSource.SelectedValue = "";
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAuthorProfiles.Enabled = true;
            rblAuthorProfiles.SelectedValue = "";
            rblAuthorProfiles_SelectedIndexChanged(sender, e);
            rblImportedRSSArticles.Enabled = true;
            rblImportedRSSArticles.SelectedValue = "";
            rblImportedRSSArticles_SelectedIndexChanged(sender, e);
            rblSocialSharing.Enabled = true;
            rblSocialSharing.SelectedValue = "";
            rblSocialSharing_SelectedIndexChanged(sender, e);
            rblCustomFieldSettings.Enabled = true;
            rblCustomFieldSettings.SelectedValue = "";
            // These last three handlers get null for sender and e, so any change to them must not
            // read either argument.
            rblCustomFieldSettings_SelectedIndexChanged(null, null);
            rblCanonicalURLsSettings.Enabled = true;
            rblCanonicalURLsSettings.SelectedValue = "";
            rblCanonicalURLsSettings_SelectedIndexChanged(null, null);
            rblMetaAndStructuredDataSettings.Enabled = true;
            rblMetaAndStructuredDataSettings.SelectedValue = "";
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Unlocks every settings-source list but keeps its current selection, then re-runs each
        /// handler so the dependent panels reflect the selection that is already there.
        /// </summary>
        private void RefreshEnabledSettingsSources(System.Object sender, System.EventArgs e) {
            rblPerformanceSettingsSource.Enabled = true;
            rblPerformanceSettingsSource_SelectedIndexChanged(sender, e);
            rblPermisionsSource.Enabled = true;
            rblPermisionsSource_SelectedIndexChanged(sender, e);
            rblMainDisplaySettingsSource.Enabled = true;
            rblMainDisplaySettingsSource_SelectedIndexChanged(sender, e);
            rblArticleSettingsSource.Enabled = true;
            rblArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblCommentSettingsSource.Enabled = true;
            rblCommentSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleImageSettingsSource.Enabled = true;
            rblArticleImageSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblThemeSettingsSource.Enabled = true;
            rblThemeSettingsSource_SelectedIndexChanged(sender, e);
            rblLanraVexGalleyIntegrationSettingsSource.Enabled = true;
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblPaidContentSettingsSource.Enabled = true;
            rblPaidContentSettingsSource_SelectedIndexChanged(sender, e);
            rblRelatedPrintRSSSetingsSource.Enabled = true;
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(sender, e);
            rblContentFormationSettingsSource.Enabled = true;
            rblContentFormationSettingsSource_SelectedIndexChanged(sender, e);
            rblImageUploadSettingsSource.Enabled = true;
            rblImageUploadSettingsSource_SelectedIndexChanged(sender, e);
            rblImageInPostSettingsSource.Enabled = true;
            rblImageInPostSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleRatingApproveSettingSource.Enabled = true;
            rblAArticleRatingApprove_SelectedIndexChanged(sender, e);
            rblDNNSearchIntegrationSettingsSource.Enabled = true;
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAuthorProfiles.Enabled = true;
            rblAuthorProfiles_SelectedIndexChanged(sender, e);
            rblImportedRSSArticles.Enabled = true;
            rblImportedRSSArticles_SelectedIndexChanged(sender, e);
            rblSocialSharing.Enabled = true;
            rblSocialSharing_SelectedIndexChanged(sender, e);
            rblCustomFieldSettings.Enabled = true;
            rblCustomFieldSettings_SelectedIndexChanged(sender, e);
            rblCanonicalURLsSettings.Enabled = true;
            rblCanonicalURLsSettings_SelectedIndexChanged(sender, e);
            rblMetaAndStructuredDataSettings.Enabled = true;
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Changes neither Enabled nor the selection of any list; it only re-runs every handler so
        /// dependent controls match selections that may have been set in code.
        /// </summary>
        private void RefreshAllSettingsSources(System.Object sender, System.EventArgs e) {
            rblPerformanceSettingsSource_SelectedIndexChanged(sender, e);
            rblPermisionsSource_SelectedIndexChanged(sender, e);
            rblMainDisplaySettingsSource_SelectedIndexChanged(sender, e);
            rblArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblCommentSettingsSource_SelectedIndexChanged(sender, e);
            rblArticleImageSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblThemeSettingsSource_SelectedIndexChanged(sender, e);
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(sender, e);
            rblPaidContentSettingsSource_SelectedIndexChanged(sender, e);
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(sender, e);
            rblContentFormationSettingsSource_SelectedIndexChanged(sender, e);
            rblImageUploadSettingsSource_SelectedIndexChanged(sender, e);
            rblImageInPostSettingsSource_SelectedIndexChanged(sender, e);
            rblAArticleRatingApprove_SelectedIndexChanged(sender, e);
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(sender, e);
            rblAuthorProfiles_SelectedIndexChanged(sender, e);
            rblImportedRSSArticles_SelectedIndexChanged(sender, e);
            rblSocialSharing_SelectedIndexChanged(sender, e);
            rblCustomFieldSettings_SelectedIndexChanged(sender, e);
            rblCanonicalURLsSettings_SelectedIndexChanged(sender, e);
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Every comment panel is hidden first. Each branch then shows only the panels for its
        /// case, so panels from a previous selection never stay visible. "fbcomments" shows the panels
        /// for the chosen provider. "noncomments" locks the provider list. Any other value shows only
        /// the Standard options, with article comments forced off and locked.
        /// </summary>
        protected void rblCommentsSettings_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
            pnlStandardGroupSettings.Visible = false;
            pnlFacebookCommentsOptions.Visible = false;
            pnlDisqUSCommentsOptions.Visible = false;
            pnlStandardComentsOptions.Visible = false;
            pnlStandardEnabledComments.Visible = false;
            pnlSimpleForumCommentsOptions.Visible = false;
            pnlCommentsOptions.Visible = false;
            // The provider list is used only under "fbcomments"; in that case it is unlocked
            // again, since the "noncomments" branch may have locked it on an earlier postback.
            if (rblCommentsSettings.SelectedValue == "fbcomments") {
                rblCommensSource.Enabled = true;
                if (rblCommensSource.SelectedValue == "Standard") {
                    pnlStandardComentsOptions.Visible = true;
                    pnlStandardEnabledComments.Visible = true;
                    pnlCommentsOptions.Visible = true;
                    pnlStandardGroupSettings.Visible = true;
                    // Re-enables the checkbox that the final else branch unchecks and locks, so
                    // switching back to the Standard provider lets the user tick it again.
                    cbAllowArticleComments.Enabled = true;
                } else if (rblCommensSource.SelectedValue == "FaceBook") {
                    pnlFacebookCommentsOptions.Visible = true;
                } else if (rblCommensSource.SelectedValue == "Disqus") {
                    pnlDisqUSCommentsOptions.Visible = true;
                } else if (rblCommensSource.SelectedValue == "SimpleForum") {
                    // pnlCommentsOptions was already hidden above; for SimpleForum only its own
                    // options panel is shown.
                    pnlCommentsOptions.Visible = false;
                    pnlSimpleForumCommentsOptions.Visible = true;
                }
            } else if (rblCommentsSettings.SelectedValue == "noncomments") {
                // A provider choice has no meaning without comments, so the list is locked but
                // keeps its value for a later switch back.
                rblCommensSource.Enabled = false;
                pnlCommentsOptions.Visible = false;
            } else {
                // For any other setting value only Standard shows panels; the other providers show
                // nothing here, and the provider list keeps whatever Enabled state it had.
                if (rblCommensSource.SelectedValue == "Standard") {
                    pnlStandardComentsOptions.Visible = true;
                    pnlStandardGroupSettings.Visible = true;
                    cbAllowArticleComments.Checked = false;
                    // Forcing the box off and locking it means a save in this mode cannot record
                    // article comments as allowed.
                    cbAllowArticleComments.Enabled = false;
                }
            }
        }

        protected void cbDispalayAsTable_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbDispalayAsTable.Checked) {
                // The div is hidden with CSS display rather than Visible, so its markup and child
                // controls are still rendered in both states.
                divDisplayTableProperties.Style.Add("display", "block");
                // The two validators follow the table option, so the column inputs are only
                // checked when the table layout is on and hidden inputs don't block page
                // validation.
                rfvColumnWidth.Enabled = true;
                rfvNumberOfPostColumns.Enabled = true;
            } else {
                divDisplayTableProperties.Style.Add("display", "none");
                rfvColumnWidth.Enabled = false;
                rfvNumberOfPostColumns.Enabled = false;
            }
        }

        protected void cbBoundModuleToCategory_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbBoundModuleToCategory.Checked) {
                // Binding to a single category excludes showing all categories, so that option is
                // cleared and the category tree table and its validator are turned off.
                cbDisplayAllCategories.Checked = false;
                cvCategoriesTreeview.Enabled = false;
                tblSelectCategories.Visible = false;
                ddlCatogoryBound.Enabled = true;
            } else {
                // Unbinding turns display-all back on and locks the dropdown; tblSelectCategories
                // and cvCategoriesTreeview are not restored in this branch.
                cbDisplayAllCategories.Checked = true;
                ddlCatogoryBound.Enabled = false;
            }
        }

        protected void cbOpenCategoryFirstArticle_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbOpenCategoryFirstArticle.Checked) {
                // The "if more than one" row is a sub-option and is shown only while its parent
                // box is ticked.
                trOpenCategoryFirstArticleIfMorethanOne.Visible = true;
            } else {
                trOpenCategoryFirstArticleIfMorethanOne.Visible = false;
                // Clearing the sub-option as well as hiding it means a hidden option is never
                // saved as on.
                cbOpenCategoryFirstArticleIfMorethanOne.Checked = false;
            }
        }

        protected void cbOpenFirstArticleByDate_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbOpenFirstArticleByDate.Checked) {
                // Same pattern as the category option: the sub-option row appears only while the
                // parent is ticked.
                trOpenFirstArticleByDateIfMorethanOne.Visible = true;
            } else {
                trOpenFirstArticleByDateIfMorethanOne.Visible = false;
                // Unticked together with hiding, so a value the user can no longer see is not
                // kept.
                cbOpenFirstArticleByDateIfMorethanOne.Checked = false;
            }
        }

        protected void cbAuthorsCanEditThierProfile_CheckedChanged(System.Object sender, System.EventArgs e) {
            // The row's visibility follows the checkbox on every postback in both directions.
            trEOG.Visible = cbAuthorsCanEditThierProfile.Checked;
        }

        protected void cbEnableJournalAddArticle_CheckedChanged(System.Object sender, System.EventArgs e) {
            // The posting-info list can only be edited while journal posting of new articles is
            // ticked.
            cblJournaPostingInfo.Enabled = cbEnableJournalAddArticle.Checked;
        }

        protected void btnCheckTwitterPIN_Click(System.Object sender, System.EventArgs e) {
            // The consumer key and secret are kept encoded in portal settings; both Twitter
            // handlers decode them with the same DecodeData arguments.
            string consumerKey = DataAccess.DecodeData(portalSettings.TwitterConsumerKey, "Twitter", "Key", "KeyB", 2, "0", 128);
            string consumerSecret = DataAccess.DecodeData(portalSettings.TwitterConsumerSecret, "Twitter", "Key", "KeyB", 2, "0", 128);
            TweetSharp.TwitterService service = new TweetSharp.TwitterService(consumerKey, consumerSecret);
            // The request token is rebuilt from the hidden fields that the wizard handler filled,
            // because the service object from that earlier postback no longer exists.
            OAuthRequestToken reqToken = new OAuthRequestToken();
            reqToken.OAuthCallbackConfirmed = true;
            reqToken.Token = hfTwitterRequestToken.Value;
            reqToken.TokenSecret = hfTwitterRequestTokenSecret.Value;
            try {
                // The PIN typed by the user after visiting the authorization link is exchanged,
                // together with the stored request token, for an access token.
                OAuthAccessToken result = service.GetAccessToken(reqToken, tbTwitterPinCode.Text);
                // A token longer than five characters is taken as success; a shorter one is
                // handled as a failure.
                if (result.Token.Length > 5) {
                    // The access token and secret are kept in hidden fields, so they travel with
                    // the page until the settings are saved.
                    hfTwitterAccessToken.Value = result.Token;
                    hfTwitterAccessSecret.Value = result.TokenSecret;
                    lblTwitterMessage.Text = DotNetNuke.Services.Localization.Localization.GetString("TwitterSucessMessage", base.LocalResourceFile);
                    lblConectedToTwitter.CssClass = "clGreen";
                    lblConectedToTwitter.Text = DotNetNuke.Services.Localization.Localization.GetString("YesString", base.LocalResourceFile);
                    // Twitter sharing can be switched on only after a successful connection, so a
                    // successful check both unlocks it and ticks it.
                    cbTwitterSocialSharing.Enabled = true;
                    cbTwitterSocialSharing.Checked = true;
                    ddlOpenDetailsFromTwitter.Enabled = true;

                } else {
                    hfTwitterAccessToken.Value = "";
                    hfTwitterAccessSecret.Value = "";
                    // The link text is appended to the error message, pointing the user back to
                    // the authorization link that is refreshed below.
                    lblTwitterMessage.Text = DotNetNuke.Services.Localization.Localization.GetString("TwitterErrorMessage", base.LocalResourceFile) + hlSetupTwitter.Text;
                    // generate new with get request token
                    TweetSharp.TwitterService newService = new TweetSharp.TwitterService(consumerKey, consumerSecret);
                    // A request token is used up by the exchange attempt, so a fresh one is
                    // fetched and the hidden fields and link are replaced, letting the user
                    // authorize again and enter a new PIN.
                    OAuthRequestToken newRequestToken = newService.GetRequestToken();
                    hfTwitterRequestToken.Value = newRequestToken.Token;
                    hfTwitterRequestTokenSecret.Value = newRequestToken.TokenSecret;
                    hlSetupTwitter.NavigateUrl = newService.GetAuthorizationUri(newRequestToken).ToString();
                }
            } catch {
                // If the exchange or reading its result throws, the stored access token is cleared
                // just as on the failure path above.
                hfTwitterAccessToken.Value = "";
                hfTwitterAccessSecret.Value = "";
                lblTwitterMessage.Text = DotNetNuke.Services.Localization.Localization.GetString("TwitterErrorMessage", base.LocalResourceFile) + hlSetupTwitter.Text;
                // generate new with get request token; the service may fail here as well, and the
                // message above is shown all the same
                try {
                    TweetSharp.TwitterService newService = new TweetSharp.TwitterService(consumerKey, consumerSecret);
                    OAuthRequestToken newRequestToken = newService.GetRequestToken();
                    hfTwitterRequestToken.Value = newRequestToken.Token;
                    hfTwitterRequestTokenSecret.Value = newRequestToken.TokenSecret;
                    hlSetupTwitter.NavigateUrl = newService.GetAuthorizationUri(newRequestToken).ToString();
                } catch {
                }
            }
        }

        protected void btnOpenTwitterConnectionWizzard_Click(System.Object sender, System.EventArgs e) {
            // The button toggles the wizard: if its last row is showing, every Twitter wizard row
            // is hidden and no service call is made.
            if (twitter3.Visible == true) {
                trEnableTwitter.Visible = false;
                trEnableTwitterDetails.Visible = false;
                twitter0.Visible = false;
                twitter1.Visible = false;
                twitter2.Visible = false;
                twitter3.Visible = false;
            } else {
                try {
                    lblConToTwitterError.Visible = false;
                    // Any exception while decoding the keys or calling the service falls to the
                    // catch below and shows the connection error.
                    string consumerKey = DataAccess.DecodeData(portalSettings.TwitterConsumerKey, "Twitter", "Key", "KeyB", 2, "0", 128);
                    string consumerSecret = DataAccess.DecodeData(portalSettings.TwitterConsumerSecret, "Twitter", "Key", "KeyB", 2, "0", 128);
                    TweetSharp.TwitterService service = new TweetSharp.TwitterService(consumerKey, consumerSecret);
                    // Getting the request token is the first step of the flow; without it neither
                    // the authorization link nor the PIN check can work.
                    OAuthRequestToken reqToken = service.GetRequestToken();
                    // Same length test as the PIN check: a short token counts as no connection and
                    // the wizard rows stay hidden.
                    if (reqToken.Token.Length > 5) {
                        // The token and secret go into hidden fields because
                        // btnCheckTwitterPIN_Click reads them back on a later postback to rebuild
                        // the request token.
                        hfTwitterRequestToken.Value = reqToken.Token;
                        hfTwitterRequestTokenSecret.Value = reqToken.TokenSecret;
                        // show link to authorize
                        hlSetupTwitter.NavigateUrl = service.GetAuthorizationUri(reqToken).ToString();
                        // The wizard rows are shown only after a usable request token exists, so
                        // the user never sees a link without a valid target.
                        trEnableTwitter.Visible = true;
                        trEnableTwitterDetails.Visible = true;
                        twitter0.Visible = true;
                        twitter1.Visible = true;
                        twitter2.Visible = true;
                        twitter3.Visible = true;
                        hlSetupTwitter.Enabled = true;
                    } else {
                        // The error label was hidden at the start of this branch, so it shows only
                        // the result of the current attempt.
                        lblConToTwitterError.Visible = true;
                    }
                } catch {
                    // Failures inside the try, such as decoding the keys or a failed service call,
                    // show the same error label and leave the wizard rows hidden.
                    lblConToTwitterError.Visible = true;
                }
            }
        }
    }
}
