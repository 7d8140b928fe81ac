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
        /// Locks every settings-source list, clears its selection, and then runs its change handler
        /// so the panels that depend on it match the cleared value. Each handler must run after its
        /// list is reset, or it would redraw the panels from the old selection.
        /// </summary>
        private void DisableAllSettingsSources(System.Object e, System.EventArgs o) {
            rblPerformanceSettingsSource.Enabled = false;
            rblPerformanceSettingsSource.SelectedValue = "";
            rblPerformanceSettingsSource_SelectedIndexChanged(e, o);
            rblPermisionsSource.Enabled = false;
            rblPermisionsSource.SelectedValue = "";
            rblPermisionsSource_SelectedIndexChanged(e, o);
            rblMainDisplaySettingsSource.Enabled = false;
            rblMainDisplaySettingsSource.SelectedValue = "";
            rblMainDisplaySettingsSource_SelectedIndexChanged(e, o);
            rblArticleSettingsSource.Enabled = false;
            rblArticleSettingsSource.SelectedValue = "";
            rblArticleSettingsSource_SelectedIndexChanged(e, o);
            rblCommentSettingsSource.Enabled = false;
            rblCommentSettingsSource.SelectedValue = "";
            rblCommentSettingsSource_SelectedIndexChanged(e, o);
            rblArticleImageSettingsSource.Enabled = false;
            rblArticleImageSettingsSource.SelectedValue = "";
            rblArticleImageSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource.Enabled = false;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblThemeSettingsSource.Enabled = false;
            rblThemeSettingsSource.SelectedValue = "";
            rblThemeSettingsSource_SelectedIndexChanged(e, o);
            rblLanraVexGalleyIntegrationSettingsSource.Enabled = false;
            rblLanraVexGalleyIntegrationSettingsSource.SelectedValue = "";
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource.Enabled = false;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblPaidContentSettingsSource.Enabled = false;
            rblPaidContentSettingsSource.SelectedValue = "";
            rblPaidContentSettingsSource_SelectedIndexChanged(e, o);
            rblRelatedPrintRSSSetingsSource.Enabled = false;
            rblRelatedPrintRSSSetingsSource.SelectedValue = "";
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(e, o);
            rblContentFormationSettingsSource.Enabled = false;
            rblContentFormationSettingsSource.SelectedValue = "";
            rblContentFormationSettingsSource_SelectedIndexChanged(e, o);
            rblImageUploadSettingsSource.Enabled = false;
            rblImageUploadSettingsSource.SelectedValue = "";
            rblImageUploadSettingsSource_SelectedIndexChanged(e, o);
            rblImageInPostSettingsSource.Enabled = false;
            rblImageInPostSettingsSource.SelectedValue = "";
            rblImageInPostSettingsSource_SelectedIndexChanged(e, o);
            rblArticleRatingApproveSettingSource.Enabled = false;
            rblArticleRatingApproveSettingSource.SelectedValue = "";
            rblAArticleRatingApprove_SelectedIndexChanged(e, o);
            rblDNNSearchIntegrationSettingsSource.Enabled = false;
            rblDNNSearchIntegrationSettingsSource.SelectedValue = "";
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAuthorProfiles.Enabled = false;
            rblAuthorProfiles.SelectedValue = "";
            rblAuthorProfiles_SelectedIndexChanged(e, o);
            rblImportedRSSArticles.Enabled = false;
            rblImportedRSSArticles.SelectedValue = "";
            rblImportedRSSArticles_SelectedIndexChanged(e, o);
            rblSocialSharing.Enabled = false;
            rblSocialSharing.SelectedValue = "";
            rblSocialSharing_SelectedIndexChanged(e, o);
            rblCustomFieldSettings.Enabled = false;
            rblCustomFieldSettings.SelectedValue = "";
            rblCustomFieldSettings_SelectedIndexChanged(e, o);
            rblCanonicalURLsSettings.Enabled = false;
            rblCanonicalURLsSettings.SelectedValue = "";
            rblCanonicalURLsSettings_SelectedIndexChanged(e, o);
            rblMetaAndStructuredDataSettings.Enabled = false;
            rblMetaAndStructuredDataSettings.SelectedValue = "";
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(e, o);
        }

        /// <summary>
        /// Same sequence as DisableAllSettingsSources, but it leaves every list enabled. Each
        /// selection is still cleared, so the user must choose a source again for each group.
        /// </summary>
        private void EnableAllSettingsSources(System.Object e, System.EventArgs o) {
            rblPerformanceSettingsSource.Enabled = true;
            rblPerformanceSettingsSource.SelectedValue = "";
            rblPerformanceSettingsSource_SelectedIndexChanged(e, o);
            rblPermisionsSource.Enabled = true;
            rblPermisionsSource.SelectedValue = "";
            rblPermisionsSource_SelectedIndexChanged(e, o);
            rblMainDisplaySettingsSource.Enabled = true;
            rblMainDisplaySettingsSource.SelectedValue = "";
            rblMainDisplaySettingsSource_SelectedIndexChanged(e, o);
            rblArticleSettingsSource.Enabled = true;
            rblArticleSettingsSource.SelectedValue = "";
            rblArticleSettingsSource_SelectedIndexChanged(e, o);
            rblCommentSettingsSource.Enabled = true;
            rblCommentSettingsSource.SelectedValue = "";
            rblCommentSettingsSource_SelectedIndexChanged(e, o);
            rblArticleImageSettingsSource.Enabled = true;
            rblArticleImageSettingsSource.SelectedValue = "";
            rblArticleImageSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblThemeSettingsSource.Enabled = true;
            rblThemeSettingsSource.SelectedValue = "";
            rblThemeSettingsSource_SelectedIndexChanged(e, o);
            rblLanraVexGalleyIntegrationSettingsSource.Enabled = true;
            rblLanraVexGalleyIntegrationSettingsSource.SelectedValue = "";
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource.SelectedValue = "";
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblPaidContentSettingsSource.Enabled = true;
            rblPaidContentSettingsSource.SelectedValue = "";
            rblPaidContentSettingsSource_SelectedIndexChanged(e, o);
            rblRelatedPrintRSSSetingsSource.Enabled = true;
            rblRelatedPrintRSSSetingsSource.SelectedValue = "";
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(e, o);
            rblContentFormationSettingsSource.Enabled = true;
            rblContentFormationSettingsSource.SelectedValue = "";
            rblContentFormationSettingsSource_SelectedIndexChanged(e, o);
            rblImageUploadSettingsSource.Enabled = true;
            rblImageUploadSettingsSource.SelectedValue = "";
            rblImageUploadSettingsSource_SelectedIndexChanged(e, o);
            rblImageInPostSettingsSource.Enabled = true;
            rblImageInPostSettingsSource.SelectedValue = "";
            rblImageInPostSettingsSource_SelectedIndexChanged(e, o);
            rblArticleRatingApproveSettingSource.Enabled = true;
            rblArticleRatingApproveSettingSource.SelectedValue = "";
            rblAArticleRatingApprove_SelectedIndexChanged(e, o);
            rblDNNSearchIntegrationSettingsSource.Enabled = true;
            rblDNNSearchIntegrationSettingsSource.SelectedValue = "";
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAuthorProfiles.Enabled = true;
            rblAuthorProfiles.SelectedValue = "";
            rblAuthorProfiles_SelectedIndexChanged(e, o);
            rblImportedRSSArticles.Enabled = true;
            rblImportedRSSArticles.SelectedValue = "";
            rblImportedRSSArticles_SelectedIndexChanged(e, o);
            rblSocialSharing.Enabled = true;
            rblSocialSharing.SelectedValue = "";
            rblSocialSharing_SelectedIndexChanged(e, o);
            rblCustomFieldSettings.Enabled = true;
            rblCustomFieldSettings.SelectedValue = "";
            rblCustomFieldSettings_SelectedIndexChanged(null, null);
            rblCanonicalURLsSettings.Enabled = true;
            rblCanonicalURLsSettings.SelectedValue = "";
            rblCanonicalURLsSettings_SelectedIndexChanged(null, null);
            rblMetaAndStructuredDataSettings.Enabled = true;
            rblMetaAndStructuredDataSettings.SelectedValue = "";
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Re-enables every list but keeps its current selection. Each handler is then run so the
        /// dependent panels reflect that selection. Use this when the selections are already loaded
        /// and only need to be editable.
        /// </summary>
        private void RefreshEnabledSettingsSources(System.Object e, System.EventArgs o) {
            rblPerformanceSettingsSource.Enabled = true;
            rblPerformanceSettingsSource_SelectedIndexChanged(e, o);
            rblPermisionsSource.Enabled = true;
            rblPermisionsSource_SelectedIndexChanged(e, o);
            rblMainDisplaySettingsSource.Enabled = true;
            rblMainDisplaySettingsSource_SelectedIndexChanged(e, o);
            rblArticleSettingsSource.Enabled = true;
            rblArticleSettingsSource_SelectedIndexChanged(e, o);
            rblCommentSettingsSource.Enabled = true;
            rblCommentSettingsSource_SelectedIndexChanged(e, o);
            rblArticleImageSettingsSource.Enabled = true;
            rblArticleImageSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblThemeSettingsSource.Enabled = true;
            rblThemeSettingsSource_SelectedIndexChanged(e, o);
            rblLanraVexGalleyIntegrationSettingsSource.Enabled = true;
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource.Enabled = true;
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblPaidContentSettingsSource.Enabled = true;
            rblPaidContentSettingsSource_SelectedIndexChanged(e, o);
            rblRelatedPrintRSSSetingsSource.Enabled = true;
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(e, o);
            rblContentFormationSettingsSource.Enabled = true;
            rblContentFormationSettingsSource_SelectedIndexChanged(e, o);
            rblImageUploadSettingsSource.Enabled = true;
            rblImageUploadSettingsSource_SelectedIndexChanged(e, o);
            rblImageInPostSettingsSource.Enabled = true;
            rblImageInPostSettingsSource_SelectedIndexChanged(e, o);
            rblArticleRatingApproveSettingSource.Enabled = true;
            rblAArticleRatingApprove_SelectedIndexChanged(e, o);
            rblDNNSearchIntegrationSettingsSource.Enabled = true;
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAuthorProfiles.Enabled = true;
            rblAuthorProfiles_SelectedIndexChanged(e, o);
            rblImportedRSSArticles.Enabled = true;
            rblImportedRSSArticles_SelectedIndexChanged(e, o);
            rblSocialSharing.Enabled = true;
            rblSocialSharing_SelectedIndexChanged(e, o);
            rblCustomFieldSettings.Enabled = true;
            rblCustomFieldSettings_SelectedIndexChanged(e, o);
            rblCanonicalURLsSettings.Enabled = true;
            rblCanonicalURLsSettings_SelectedIndexChanged(e, o);
            rblMetaAndStructuredDataSettings.Enabled = true;
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(e, o);
        }

        /// <summary>
        /// Re-runs every source handler without touching Enabled or the selections. Use this to
        /// redraw the dependent panels from whatever state the lists already hold.
        /// </summary>
        private void RefreshAllSettingsSources(System.Object e, System.EventArgs o) {
            rblPerformanceSettingsSource_SelectedIndexChanged(e, o);
            rblPermisionsSource_SelectedIndexChanged(e, o);
            rblMainDisplaySettingsSource_SelectedIndexChanged(e, o);
            rblArticleSettingsSource_SelectedIndexChanged(e, o);
            rblCommentSettingsSource_SelectedIndexChanged(e, o);
            rblArticleImageSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblThemeSettingsSource_SelectedIndexChanged(e, o);
            rblLanraVexGalleyIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAdvancedArticleSettingsSource_SelectedIndexChanged(e, o);
            rblPaidContentSettingsSource_SelectedIndexChanged(e, o);
            rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(e, o);
            rblContentFormationSettingsSource_SelectedIndexChanged(e, o);
            rblImageUploadSettingsSource_SelectedIndexChanged(e, o);
            rblImageInPostSettingsSource_SelectedIndexChanged(e, o);
            rblAArticleRatingApprove_SelectedIndexChanged(e, o);
            rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(e, o);
            rblAuthorProfiles_SelectedIndexChanged(e, o);
            rblImportedRSSArticles_SelectedIndexChanged(e, o);
            rblSocialSharing_SelectedIndexChanged(e, o);
            rblCustomFieldSettings_SelectedIndexChanged(e, o);
            rblCanonicalURLsSettings_SelectedIndexChanged(e, o);
            rblMetaAndStructuredDataSettings_SelectedIndexChanged(e, o);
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
            if (rblCommentsSettings.SelectedValue == "fbcomments") {
                rblCommensSource.Enabled = true;
                if (rblCommensSource.SelectedValue == "Standard") {
                    pnlStandardComentsOptions.Visible = true;
                    pnlStandardEnabledComments.Visible = true;
                    pnlCommentsOptions.Visible = true;
                    pnlStandardGroupSettings.Visible = true;
                    cbAllowArticleComments.Enabled = true;
                } else if (rblCommensSource.SelectedValue == "FaceBook") {
                    pnlFacebookCommentsOptions.Visible = true;
                } else if (rblCommensSource.SelectedValue == "Disqus") {
                    pnlDisqUSCommentsOptions.Visible = true;
                } else if (rblCommensSource.SelectedValue == "SimpleForum") {
                    // SimpleForum uses its own options panel instead of the shared comment
                    // options.
                    pnlCommentsOptions.Visible = false;
                    pnlSimpleForumCommentsOptions.Visible = true;
                }
            } else if (rblCommentsSettings.SelectedValue == "noncomments") {
                rblCommensSource.Enabled = false;
                pnlCommentsOptions.Visible = false;
            } else {
                if (rblCommensSource.SelectedValue == "Standard") {
                    pnlStandardComentsOptions.Visible = true;
                    pnlStandardGroupSettings.Visible = true;
                    // Unchecked before it is disabled, so a value that was previously checked
                    // cannot stay checked while the control is locked.
                    cbAllowArticleComments.Checked = false;
                    cbAllowArticleComments.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A style is used here instead of Visible, so the table properties are still rendered and
        /// only hidden in the browser. The required-field validators follow the checkbox, so the
        /// column fields are only mandatory when table layout is on.
        /// </summary>
        protected void cbDispalayAsTable_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbDispalayAsTable.Checked) {
                divDisplayTableProperties.Style.Add("display", "block");
                rfvColumnWidth.Enabled = true;
                rfvNumberOfPostColumns.Enabled = true;
            } else {
                divDisplayTableProperties.Style.Add("display", "none");
                rfvColumnWidth.Enabled = false;
                rfvNumberOfPostColumns.Enabled = false;
            }
        }

        /// <summary>
        /// Binding the module to one category and showing all categories exclude each other. While
        /// bound, the category tree and its validator are switched off and only the bound-category
        /// list can be changed. Unbinding turns "display all" back on, but the category table is
        /// not made visible again here.
        /// </summary>
        protected void cbBoundModuleToCategory_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbBoundModuleToCategory.Checked) {
                cbDisplayAllCategories.Checked = false;
                cvCategoriesTreeview.Enabled = false;
                tblSelectCategories.Visible = false;
                ddlCatogoryBound.Enabled = true;
            } else {
                cbDisplayAllCategories.Checked = true;
                ddlCatogoryBound.Enabled = false;
            }
        }

        /// <summary>
        /// The follow-up option only makes sense when the parent option is on. It is also unchecked
        /// when hidden, so a hidden value is never saved as true.
        /// </summary>
        protected void cbOpenCategoryFirstArticle_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbOpenCategoryFirstArticle.Checked) {
                trOpenCategoryFirstArticleIfMorethanOne.Visible = true;
            } else {
                trOpenCategoryFirstArticleIfMorethanOne.Visible = false;
                cbOpenCategoryFirstArticleIfMorethanOne.Checked = false;
            }
        }

        /// <summary>
        /// Same rule as the category option: the dependent checkbox is unchecked whenever its row
        /// is hidden.
        /// </summary>
        protected void cbOpenFirstArticleByDate_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (cbOpenFirstArticleByDate.Checked) {
                trOpenFirstArticleByDateIfMorethanOne.Visible = true;
            } else {
                trOpenFirstArticleByDateIfMorethanOne.Visible = false;
                cbOpenFirstArticleByDateIfMorethanOne.Checked = false;
            }
        }

        protected void cbAuthorsCanEditThierProfile_CheckedChanged(System.Object sender, System.EventArgs e) {
            trEOG.Visible = cbAuthorsCanEditThierProfile.Checked;
        }

        protected void cbEnableJournalAddArticle_CheckedChanged(System.Object sender, System.EventArgs e) {
            cblJournaPostingInfo.Enabled = cbEnableJournalAddArticle.Checked;
        }

        /// <summary>
        /// Exchanges the request token from the connection wizard and the PIN the user typed for an
        /// access token. The request token and its secret come back from hidden fields, so this
        /// only works on the postback that follows the wizard having filled them. On any failure
        /// the stored access token is cleared and a fresh request token and authorisation link
        /// replace the old ones, so the user can authorise again without reopening the wizard.
        /// </summary>
        protected void btnCheckTwitterPIN_Click(System.Object sender, System.EventArgs e) {
            // The consumer key and secret are kept encoded in portal settings and decoded on every
            // use. Both values use the same decoding arguments.
            string consumerKey = DataAccess.DecodeData(portalSettings.TwitterConsumerKey, "Twitter", "Key", "KeyB", 2, "0", 128);
            string consumerSecret = DataAccess.DecodeData(portalSettings.TwitterConsumerSecret, "Twitter", "Key", "KeyB", 2, "0", 128);
            TweetSharp.TwitterService service = new TweetSharp.TwitterService(consumerKey, consumerSecret);
            OAuthRequestToken reqToken = new OAuthRequestToken();
            // The token is rebuilt by hand from the hidden fields rather than fetched again. A new
            // request token would not match the PIN the user received for the earlier one.
            reqToken.OAuthCallbackConfirmed = true;
            reqToken.Token = hfTwitterRequestToken.Value;
            reqToken.TokenSecret = hfTwitterRequestTokenSecret.Value;
            try {
                OAuthAccessToken result = service.GetAccessToken(reqToken, tbTwitterPinCode.Text);
                // A token of five characters or fewer is treated as a failed exchange, as is an
                // exception from the call. Both paths leave the same state: empty access fields,
                // an error message and a new authorisation link.
                if (result.Token.Length > 5) {
                    hfTwitterAccessToken.Value = result.Token;
                    hfTwitterAccessSecret.Value = result.TokenSecret;
                    lblTwitterMessage.Text = DotNetNuke.Services.Localization.Localization.GetString("TwitterSucessMessage", base.LocalResourceFile);
                    lblConectedToTwitter.CssClass = "clGreen";
                    lblConectedToTwitter.Text = DotNetNuke.Services.Localization.Localization.GetString("YesString", base.LocalResourceFile);
                    cbTwitterSocialSharing.Enabled = true;
                    cbTwitterSocialSharing.Checked = true;
                    ddlOpenDetailsFromTwitter.Enabled = true;

                } else {
                    hfTwitterAccessToken.Value = "";
                    hfTwitterAccessSecret.Value = "";
                    // The link text is appended so the error message tells the user what to click
                    // next. The link itself is re-pointed at a new authorisation address below.
                    lblTwitterMessage.Text = DotNetNuke.Services.Localization.Localization.GetString("TwitterErrorMessage", base.LocalResourceFile) + hlSetupTwitter.Text;
                    // generate new with get request token
                    TweetSharp.TwitterService service1 = new TweetSharp.TwitterService(consumerKey, consumerSecret);
                    OAuthRequestToken reqToken1 = new OAuthRequestToken();
                    // Fetching a new request token here matters because the old one was tied to
                    // the rejected PIN. The hidden fields and the link must be updated together,
                    // or the next PIN check would pair a PIN with the wrong token.
                    reqToken1 = service1.GetRequestToken();
                    hfTwitterRequestToken.Value = reqToken1.Token;
                    hfTwitterRequestTokenSecret.Value = reqToken1.TokenSecret;
                    hlSetupTwitter.NavigateUrl = service1.GetAuthorizationUri(reqToken1).ToString();
                }
            } catch {
                hfTwitterAccessToken.Value = "";
                hfTwitterAccessSecret.Value = "";
                lblTwitterMessage.Text = DotNetNuke.Services.Localization.Localization.GetString("TwitterErrorMessage", base.LocalResourceFile) + hlSetupTwitter.Text;
                // generate new with get request token; the service may fail here as well, and the
                // message above is shown all the same
                try {
                    TweetSharp.TwitterService service1 = new TweetSharp.TwitterService(consumerKey, consumerSecret);
                    OAuthRequestToken reqToken1 = new OAuthRequestToken();
                    reqToken1 = service1.GetRequestToken();
                    hfTwitterRequestToken.Value = reqToken1.Token;
                    hfTwitterRequestTokenSecret.Value = reqToken1.TokenSecret;
                    hlSetupTwitter.NavigateUrl = service1.GetAuthorizationUri(reqToken1).ToString();
                } catch {
                }
            }
        }

        /// <summary>
        /// Toggles the connection wizard. The last wizard row, twitter3, stands for the whole
        /// wizard: if it is visible, every wizard row is hidden. Otherwise a request token is
        /// fetched and the rows are shown only after it succeeds.
        /// </summary>
        protected void btnOpenTwitterConnectionWizzard_Click(System.Object sender, System.EventArgs e) {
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
                    string consumerKey = DataAccess.DecodeData(portalSettings.TwitterConsumerKey, "Twitter", "Key", "KeyB", 2, "0", 128);
                    string consumerSecret = DataAccess.DecodeData(portalSettings.TwitterConsumerSecret, "Twitter", "Key", "KeyB", 2, "0", 128);
                    TweetSharp.TwitterService service = new TweetSharp.TwitterService(consumerKey, consumerSecret);
                    OAuthRequestToken reqToken = new OAuthRequestToken();
                    reqToken = service.GetRequestToken();
                    // As with the access token, a token of five characters or fewer counts as
                    // failure. In that case only the error label is shown and the wizard rows stay
                    // hidden, so the user never sees a link with no token behind it.
                    if (reqToken.Token.Length > 5) {
                        // Kept in hidden fields so the PIN check on a later postback can rebuild
                        // the same request token.
                        hfTwitterRequestToken.Value = reqToken.Token;
                        hfTwitterRequestTokenSecret.Value = reqToken.TokenSecret;
                        // show link to authorize
                        Uri uri = service.GetAuthorizationUri(reqToken);
                        hlSetupTwitter.NavigateUrl = uri.ToString();
                        trEnableTwitter.Visible = true;
                        trEnableTwitterDetails.Visible = true;
                        twitter0.Visible = true;
                        twitter1.Visible = true;
                        twitter2.Visible = true;
                        twitter3.Visible = true;
                        hlSetupTwitter.Enabled = true;
                    } else {
                        lblConToTwitterError.Visible = true;
                    }
                } catch {
                    lblConToTwitterError.Visible = true;
                }
            }
        }
    }
}
