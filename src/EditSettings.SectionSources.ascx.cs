/*
 * Loads the edit-settings form's section controls from one of two stored settings objects whenever
 * a section's source radio list changes: portalSettings for values shared across the portal, or
 * moduleSettings for this instance. Each section-source handler works the same way. A
 * SelectedValue other than "1" copies the shared values and leaves the section's panel editable
 * only while GetInGeneralSettingsFlag() returns true. "1" copies the instance values and always
 * enables the panel. rblSettingsMode_SelectedIndexChanged switches the whole form between general
 * and instance mode after clearing the general-settings flag, and the comments-source handler
 * chooses which provider's option panels are visible.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Services.Localization;
using System.Web.UI;
using System;
using EvriRen.Modules.LanraVexnews.Library;
using Newtonsoft.Json.Linq;
using EvriRen.Modules.LanraVexNews.Administration;
using static EvriRen.Modules.LanraVexnews.API.SettingsController;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        //  #########################

        protected void rblThemeSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any value but "1" loads the shared portal values into the theme group. "1" loads
            // this instance's values.
            if (this.rblThemeSettingsSource.SelectedValue != "1")
            {
                // ASP.NET throws when SelectedValue is set to a value that is not among the list's
                // items, so every drop-down assignment is guarded by FindByValue. A stored folder
                // that is no longer listed leaves the previous selection unchanged rather than
                // failing the postback.
                if ((this.ddlArticleListTheme.Items.FindByValue(this.portalSettings.TemplatesFolder) != null))
                {
                    this.ddlArticleListTheme.SelectedValue = this.portalSettings.TemplatesFolder;
                }

                // The list folder handler runs after the folder is chosen and before
                // ddlArticleListTemplate is set. The stored template is therefore looked up in the
                // template list as it stands after that handler has run. Moving the template
                // assignment above this call would check it against the list before the handler
                // acts on the new folder.
                this.ddlArticleListFolder_SelectedIndexChanged(sender, e);
                if ((this.ddlArticleListTemplate.Items.FindByValue(this.portalSettings.ArticleListTheme) != null))
                {
                    this.ddlArticleListTemplate.SelectedValue = this.portalSettings.ArticleListTheme;
                }

                if ((this.ddlArticleDetailsTheme.Items.FindByValue(this.portalSettings.TemplatesFolderDetails) != null))
                {
                    this.ddlArticleDetailsTheme.SelectedValue = this.portalSettings.TemplatesFolderDetails;
                }

                // The details group keeps the same order: folder first, then its handler, then the
                // comments and details templates, which are looked up only after the handler has
                // run.
                this.ddlArticleDetailsFolder_SelectedIndexChanged(sender, e);
                if ((this.ddlArticleCommentsTheme.Items.FindByValue(this.portalSettings.ArticleCommentsTemplate) != null))
                {
                    this.ddlArticleCommentsTheme.SelectedValue = this.portalSettings.ArticleCommentsTemplate;
                }

                if ((this.ddlArticleDetailsTemplate.Items.FindByValue(this.portalSettings.ArticleDetailsTheme) != null))
                {
                    this.ddlArticleDetailsTemplate.SelectedValue = this.portalSettings.ArticleDetailsTheme;
                }

                // A checkbox accepts any stored boolean directly, so only the drop-down lists need
                // the FindByValue guard.
                this.cbThemeChanging.Checked = this.portalSettings.EnableThemeChange;
                if ((this.ddlArticleDetailsDisplayStyle.Items.FindByValue(this.portalSettings.ArticleDetailsDisplayStyle) != null))
                {
                    this.ddlArticleDetailsDisplayStyle.SelectedValue = this.portalSettings.ArticleDetailsDisplayStyle;
                }

                if ((this.ddlArticleListDisplayStyle.Items.FindByValue(this.portalSettings.ArticleListDisplayStyle) != null))
                {
                    this.ddlArticleListDisplayStyle.SelectedValue = this.portalSettings.ArticleListDisplayStyle;
                }

                // Each template list is guarded on its own, so one missing value skips only that
                // list and the remaining selections are still applied.
                if ((this.ddlListDocumentsTemplate.Items.FindByValue(this.portalSettings.ListDocumentsTemplate) != null))
                {
                    this.ddlListDocumentsTemplate.SelectedValue = this.portalSettings.ListDocumentsTemplate;
                }

                if ((this.ddlListLinksTemplate.Items.FindByValue(this.portalSettings.ListLinksTemplate) != null))
                {
                    this.ddlListLinksTemplate.SelectedValue = this.portalSettings.ListLinksTemplate;
                }

                if ((this.ddlListRelatedArticlesTemplate.Items.FindByValue(this.portalSettings.ListRelatedArticlesTemplate) != null))
                {
                    this.ddlListRelatedArticlesTemplate.SelectedValue = this.portalSettings.ListRelatedArticlesTemplate;
                }

                if ((this.ddlListCommentsTemplates.Items.FindByValue(this.portalSettings.ListCommentsTemplate) != null))
                {
                    this.ddlListCommentsTemplates.SelectedValue = this.portalSettings.ListCommentsTemplate;
                }

                if ((this.ddlDetailsDocumentsTemplate.Items.FindByValue(this.portalSettings.DetailsDocumentsTemplate) != null))
                {
                    this.ddlDetailsDocumentsTemplate.SelectedValue = this.portalSettings.DetailsDocumentsTemplate;
                }

                if ((this.ddlDetailsLinksTemplate.Items.FindByValue(this.portalSettings.DetailsLinksTemplate) != null))
                {
                    this.ddlDetailsLinksTemplate.SelectedValue = this.portalSettings.DetailsLinksTemplate;
                }

                if ((this.ddlDetailsRelatedArticlesTemplate.Items.FindByValue(this.portalSettings.DetailsRelatedArticlesTemplate) != null))
                {
                    this.ddlDetailsRelatedArticlesTemplate.SelectedValue = this.portalSettings.DetailsRelatedArticlesTemplate;
                }

                // With the shared source chosen, the group can be edited only while the
                // general-settings flag is set. For example, with the flag false and source "0",
                // the panel shows the portal values but is disabled.
                this.pnlThemeSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
            }

            else
            {
                // The instance branch mirrors the shared branch step for step, reading
                // moduleSettings in the same order. It also calls each folder handler before the
                // matching template selection, for the same reason.
                if ((this.ddlArticleListTheme.Items.FindByValue(this.moduleSettings.TemplatesFolder) != null))
                {
                    this.ddlArticleListTheme.SelectedValue = this.moduleSettings.TemplatesFolder;
                }

                this.ddlArticleListFolder_SelectedIndexChanged(sender, e);
                if ((this.ddlArticleListTemplate.Items.FindByValue(this.moduleSettings.ArticleListTheme) != null))
                {
                    this.ddlArticleListTemplate.SelectedValue = this.moduleSettings.ArticleListTheme;
                }

                if ((this.ddlArticleDetailsTheme.Items.FindByValue(this.moduleSettings.TemplatesFolderDetails) != null))
                {
                    this.ddlArticleDetailsTheme.SelectedValue = this.moduleSettings.TemplatesFolderDetails;
                }

                this.ddlArticleDetailsFolder_SelectedIndexChanged(sender, e);
                if ((this.ddlArticleCommentsTheme.Items.FindByValue(this.moduleSettings.ArticleCommentsTemplate) != null))
                {
                    this.ddlArticleCommentsTheme.SelectedValue = this.moduleSettings.ArticleCommentsTemplate;
                }

                if ((this.ddlArticleDetailsTemplate.Items.FindByValue(this.moduleSettings.ArticleDetailsTheme) != null))
                {
                    this.ddlArticleDetailsTemplate.SelectedValue = this.moduleSettings.ArticleDetailsTheme;
                }

                this.cbThemeChanging.Checked = this.moduleSettings.EnableThemeChange;
                if ((this.ddlArticleDetailsDisplayStyle.Items.FindByValue(this.moduleSettings.ArticleDetailsDisplayStyle) != null))
                {
                    this.ddlArticleDetailsDisplayStyle.SelectedValue = this.moduleSettings.ArticleDetailsDisplayStyle;
                }

                if ((this.ddlArticleListDisplayStyle.Items.FindByValue(this.moduleSettings.ArticleListDisplayStyle) != null))
                {
                    this.ddlArticleListDisplayStyle.SelectedValue = this.moduleSettings.ArticleListDisplayStyle;
                }

                if ((this.ddlListDocumentsTemplate.Items.FindByValue(this.moduleSettings.ListDocumentsTemplate) != null))
                {
                    this.ddlListDocumentsTemplate.SelectedValue = this.moduleSettings.ListDocumentsTemplate;
                }

                if ((this.ddlListLinksTemplate.Items.FindByValue(this.moduleSettings.ListLinksTemplate) != null))
                {
                    this.ddlListLinksTemplate.SelectedValue = this.moduleSettings.ListLinksTemplate;
                }

                if ((this.ddlListRelatedArticlesTemplate.Items.FindByValue(this.moduleSettings.ListRelatedArticlesTemplate) != null))
                {
                    this.ddlListRelatedArticlesTemplate.SelectedValue = this.moduleSettings.ListRelatedArticlesTemplate;
                }

                if ((this.ddlListCommentsTemplates.Items.FindByValue(this.moduleSettings.ListCommentsTemplate) != null))
                {
                    this.ddlListCommentsTemplates.SelectedValue = this.moduleSettings.ListCommentsTemplate;
                }

                if ((this.ddlDetailsDocumentsTemplate.Items.FindByValue(this.moduleSettings.DetailsDocumentsTemplate) != null))
                {
                    this.ddlDetailsDocumentsTemplate.SelectedValue = this.moduleSettings.DetailsDocumentsTemplate;
                }

                if ((this.ddlDetailsLinksTemplate.Items.FindByValue(this.moduleSettings.DetailsLinksTemplate) != null))
                {
                    this.ddlDetailsLinksTemplate.SelectedValue = this.moduleSettings.DetailsLinksTemplate;
                }

                if ((this.ddlDetailsRelatedArticlesTemplate.Items.FindByValue(this.moduleSettings.DetailsRelatedArticlesTemplate) != null))
                {
                    this.ddlDetailsRelatedArticlesTemplate.SelectedValue = this.moduleSettings.DetailsRelatedArticlesTemplate;
                }

                // Instance values belong to this module alone, so the panel is enabled whatever
                // the general-settings flag says.
                this.pnlThemeSettingsSourceTable.Enabled = true;
            }
        }

        //  #########################

        protected void rblAdvancedArticleSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same source rule as the theme group applies here. "0", an empty selection or any
            // other value but "1" loads the portal values.
            if (this.rblAdvancedArticleSettingsSource.SelectedValue != "1")
            {
                this.cbOpenFirstArticle.Checked = this.portalSettings.OpenFirstArticle;
                this.cbOpenFirstArticleByDate.Checked = this.portalSettings.OpenFirstArticleByDate;
                this.cbOpenCategoryFirstArticle.Checked = this.portalSettings.OpenCategoryFirstArticle;
                this.cbPassCategoryID.Checked = this.portalSettings.PassCategoryID;
                // OpenLinksInPage is matched against the item values of the page list. When the
                // stored page is not listed, the current choice stays.
                if ((this.ddlOpenDetailsPage.Items.FindByValue(this.portalSettings.OpenLinksInPage) != null))
                {
                    this.ddlOpenDetailsPage.SelectedValue = this.portalSettings.OpenLinksInPage;
                }

                // Numeric settings are shown as text through ToString, so a stored 5 appears as
                // "5" in the text box.
                this.tbStartingArticleNumber.Text = this.portalSettings.StaringArticle.ToString();
                this.cbAllModules.Checked = this.portalSettings.ShowInAllModules;
                this.cbOpenCategoryFirstArticleIfMorethanOne.Checked = this.portalSettings.OpenCategoryArticleIfThereIsOnlyOne;
                this.cbOpenFirstArticleByDateIfMorethanOne.Checked = this.portalSettings.OpenArticleByDateIfThereIsOnlyOne;
                this.cbUserIDInLink.Checked = this.portalSettings.UserIDInLink;
                this.cbAdminFuturePostsVisible.Checked = this.portalSettings.AdminFuturePostsVisible;
                this.cbCategoryInArticleLink.Checked = this.portalSettings.CategoryInArticleLink;
                this.cbReplaceDNNTokens.Checked = this.portalSettings.ReplaceDNNTokens;
                this.cbOpenArticleLinkInListMode.Checked = this.portalSettings.OpenArticleLinkInListMode;
                this.cbOverrideOnlyFiltersPassedByQueryString.Checked = this.portalSettings.OverrideOnlyFiltersPassedByQueryString;
                // Enabled only controls whether the user can edit the panel's controls, so the
                // assignments that follow it in this branch still load their values.
                this.pnlAdvancedArticleSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
                this.cbReplaceDNNSharpMyTokens.Checked = this.portalSettings.ReplaceDNNSharpMyTokens;
                this.cbEnableWebpImages.Checked = this.portalSettings.EnableWebpImages;
                // The image quality number is written as text like the other numeric fields. No
                // range is checked here.
                this.tbWebpImageQuality.Text = this.portalSettings.WebpImageQuality.ToString();
                this.cbRedirectToAnotherInstance.Checked = this.portalSettings.RedirectToAnotherInstance;
            }

            else
            {
                this.cbOpenFirstArticle.Checked = this.moduleSettings.OpenFirstArticle;
                this.cbOpenFirstArticleByDate.Checked = this.moduleSettings.OpenFirstArticleByDate;
                this.cbOpenCategoryFirstArticle.Checked = this.moduleSettings.OpenCategoryFirstArticle;
                this.cbPassCategoryID.Checked = this.moduleSettings.PassCategoryID;
                if ((this.ddlOpenDetailsPage.Items.FindByValue(this.moduleSettings.OpenLinksInPage) != null))
                {
                    this.ddlOpenDetailsPage.SelectedValue = this.moduleSettings.OpenLinksInPage;
                }

                // The instance branch loads the same controls from moduleSettings. Its Enabled
                // assignment sits in a different position, which does not change the values
                // loaded.
                this.tbStartingArticleNumber.Text = this.moduleSettings.StaringArticle.ToString();
                this.cbAllModules.Checked = this.moduleSettings.ShowInAllModules;
                this.cbOpenCategoryFirstArticleIfMorethanOne.Checked = this.moduleSettings.OpenCategoryArticleIfThereIsOnlyOne;
                this.cbOpenFirstArticleByDateIfMorethanOne.Checked = this.moduleSettings.OpenArticleByDateIfThereIsOnlyOne;
                this.cbUserIDInLink.Checked = this.moduleSettings.UserIDInLink;
                this.cbAdminFuturePostsVisible.Checked = this.moduleSettings.AdminFuturePostsVisible;
                this.cbCategoryInArticleLink.Checked = this.moduleSettings.CategoryInArticleLink;
                this.cbReplaceDNNTokens.Checked = this.moduleSettings.ReplaceDNNTokens;
                this.cbOpenArticleLinkInListMode.Checked = this.moduleSettings.OpenArticleLinkInListMode;
                this.cbOverrideOnlyFiltersPassedByQueryString.Checked = this.moduleSettings.OverrideOnlyFiltersPassedByQueryString;
                this.cbReplaceDNNSharpMyTokens.Checked = this.moduleSettings.ReplaceDNNSharpMyTokens;
                this.pnlAdvancedArticleSettingsSourceTable.Enabled = true;
                this.cbEnableWebpImages.Checked = this.moduleSettings.EnableWebpImages;
                this.tbWebpImageQuality.Text = this.moduleSettings.WebpImageQuality.ToString();
                this.cbRedirectToAnotherInstance.Checked = this.moduleSettings.RedirectToAnotherInstance;
            }

            // Both checkbox handlers are called after either branch, because setting Checked in
            // code does not raise CheckedChanged. Without these calls, whatever those handlers
            // update from the checkbox state would keep its state from before the source switch.
            this.cbOpenCategoryFirstArticle_CheckedChanged(sender, e);
            this.cbOpenFirstArticleByDate_CheckedChanged(sender, e);
        }

        //  #########################

        protected void rblPaidContentSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The paid-content group holds only checkboxes, so no FindByValue guard is needed.
            if (this.rblPaidContentSettingsSource.SelectedValue != "1")
            {
                this.cbShowImageGalleriesOnPaidContent.Checked = this.portalSettings.ShowImageGalleryOnPaidContent;
                this.cbShowCommentsOnPaidContent.Checked = this.portalSettings.ShowCommentsOnPaidContent;
                this.cbEnablePaidContent.Checked = this.portalSettings.EnablePaidContent;
                // Shared paid-content values can be edited only while the general-settings flag is
                // set.
                this.pnlPaidContentSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
            }

            else
            {
                this.cbShowImageGalleriesOnPaidContent.Checked = this.moduleSettings.ShowImageGalleryOnPaidContent;
                this.cbShowCommentsOnPaidContent.Checked = this.moduleSettings.ShowCommentsOnPaidContent;
                this.cbEnablePaidContent.Checked = this.moduleSettings.EnablePaidContent;
                // Instance paid-content values are always editable.
                this.pnlPaidContentSettingsSourceTable.Enabled = true;
            }
        }

        //  #########################

        protected void rblRelatedPrintRSSSetingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rblRelatedPrintRSSSetingsSource.SelectedValue != "1")
            {
                // The RSS article-data choice and the related-articles sorting are set through
                // ControlMethods helpers, not by direct SelectedValue assignment.
                ControlMethods.SetRadioButtonListValue(this.rblRssArticleDetailsData, this.portalSettings.RSSArticleData);
                this.cbRSSShowLink.Checked = this.portalSettings.ShowRSSLink;
                this.cbStripRSSHtml.Checked = this.portalSettings.StripRSSHtml;
                this.cbAddFacebookInstantArticleInRss.Checked = this.portalSettings.AddFacebookInstantArticleInRss;
                // Character and article counts are written as text, for example a stored 200
                // becomes "200".
                this.tbRSSNumberOfCharactersInRSS.Text = this.portalSettings.RSSNumberOfCharacters.ToString();
                this.tbRSSNumberOfArticles.Text = this.portalSettings.RSSNumberOfArticles.ToString();
                this.cbRSSSInsertImageIntoSummary.Checked = this.portalSettings.InsertImageIntoRSS;
                this.cbRSSShowArticleImages.Checked = this.portalSettings.RssShowArticleImage;
                this.tbRSSUrl.Text = this.portalSettings.RSSUrl;
                ControlMethods.SetDropDownListValue(ddlRelatedArticlesSorting, portalSettings.RelatedArticlesSorting);
                this.tbNumOfRelatedArticles.Text = this.portalSettings.NumberOfRelatedArticles.ToString();
                this.cbEnableRelatedArticles.Checked = this.portalSettings.EnableRelatedArticles;
                // The enum is cast to byte before ToString, so the radio list is matched on the
                // numeric value. A member whose value is 2 is looked up as "2", not by its name.
                ControlMethods.SetRadioButtonListValue(this.rblFilterRelatedArticles, ((byte)portalSettings.FilterRelatedArticlesBy).ToString());
                // The shared RSS and related-articles group can be edited only while the
                // general-settings flag is set.
                this.pnlRelatedPrintRSSSetingsSourceTable.Enabled = GetInGeneralSettingsFlag();

            }

            else
            {
                // The instance branch loads the same RSS and related-articles controls from
                // moduleSettings in the same order.
                ControlMethods.SetRadioButtonListValue(this.rblRssArticleDetailsData, this.moduleSettings.RSSArticleData);
                this.cbRSSShowLink.Checked = this.moduleSettings.ShowRSSLink;
                this.cbStripRSSHtml.Checked = this.moduleSettings.StripRSSHtml;
                this.cbAddFacebookInstantArticleInRss.Checked = this.moduleSettings.AddFacebookInstantArticleInRss;
                this.tbRSSNumberOfCharactersInRSS.Text = this.moduleSettings.RSSNumberOfCharacters.ToString();
                this.tbRSSNumberOfArticles.Text = this.moduleSettings.RSSNumberOfArticles.ToString();
                this.cbRSSSInsertImageIntoSummary.Checked = this.moduleSettings.InsertImageIntoRSS;
                this.cbRSSShowArticleImages.Checked = this.moduleSettings.RssShowArticleImage;
                this.tbRSSUrl.Text = this.moduleSettings.RSSUrl;
                ControlMethods.SetDropDownListValue(ddlRelatedArticlesSorting, moduleSettings.RelatedArticlesSorting);
                this.tbNumOfRelatedArticles.Text = this.moduleSettings.NumberOfRelatedArticles.ToString();
                this.cbEnableRelatedArticles.Checked = this.moduleSettings.EnableRelatedArticles;
                // This uses the same numeric enum conversion as the shared branch, so both sources
                // select radio items by number.
                ControlMethods.SetRadioButtonListValue(this.rblFilterRelatedArticles, ((byte)moduleSettings.FilterRelatedArticlesBy).ToString());
                this.pnlRelatedPrintRSSSetingsSourceTable.Enabled = true;
            }

        }

        //  #########################

        protected void rblContentFormationSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The content-formation group holds four numeric limits shown as text: summary, title,
            // article count and subtitle.
            if (this.rblContentFormationSettingsSource.SelectedValue != "1")
            {
                this.tbLimitSummary.Text = this.portalSettings.LimitSummaryCharacters.ToString();
                this.tbLimitTitle.Text = this.portalSettings.LimitTitleCharacters.ToString();
                this.tbArticleLimit.Text = this.portalSettings.ArticleLimit.ToString();
                this.tbLimitSubTitle.Text = this.portalSettings.SubtitleLimit.ToString();
                // Shared limits can be edited only while the general-settings flag is set.
                this.pnlContentFormationSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
            }

            else
            {
                this.tbLimitSummary.Text = this.moduleSettings.LimitSummaryCharacters.ToString();
                this.tbLimitTitle.Text = this.moduleSettings.LimitTitleCharacters.ToString();
                this.tbArticleLimit.Text = this.moduleSettings.ArticleLimit.ToString();
                this.tbLimitSubTitle.Text = this.moduleSettings.SubtitleLimit.ToString();
                // Instance limits are always editable.
                this.pnlContentFormationSettingsSourceTable.Enabled = true;
            }
        }

        //  #########################

        protected void rblImageUploadSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The image-upload group holds the resize flag plus width and height, each number
            // written as text.
            if (this.rblImageUploadSettingsSource.SelectedValue != "1")
            {
                this.cbUploadImageResize.Checked = this.portalSettings.ResizeUploadImage;
                this.tbUploadImageWidth.Text = this.portalSettings.ImageResizeWidth.ToString();
                this.tbUploadImageHeight.Text = this.portalSettings.ImageResizeHeight.ToString();
                // Shared upload values can be edited only while the general-settings flag is set.
                this.pnlImageUploadSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
            }

            else
            {
                this.cbUploadImageResize.Checked = this.moduleSettings.ResizeUploadImage;
                this.tbUploadImageWidth.Text = this.moduleSettings.ImageResizeWidth.ToString();
                this.tbUploadImageHeight.Text = this.moduleSettings.ImageResizeHeight.ToString();
                this.pnlImageUploadSettingsSourceTable.Enabled = true;
            }
        }

        //  #########################


        protected void rblSettingsMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every mode switch clears the general-settings flag before either branch runs, so
            // both branches start from a cleared flag.
            SetInGeneralSettingsFlag(false);

            // The hidden field follows the stored flag: "0" = not in general-settings editing.
            hfIsInGeneralSettings.Value = "0";
            // In general mode the settings sources are handled by DisableAllSettingsSources, the
            // lbEnableEditPortalSettings link is shown, and the toolbar is always visible. A value
            // other than "0" or "1" only clears the flag and the hidden field.
            if (rblSettingsMode.SelectedValue == "0") //general
            {
                DisableAllSettingsSources(sender, e);
                this.lbEnableEditPortalSettings.Visible = true;
                setLabelVisibilityAndIcons();
                setToolBarButtonsVisibility(true);
            }

            else if (rblSettingsMode.SelectedValue == "1") //instance
            {
                // Instance mode passes the same sender and arguments to
                // RefreshEnabledSettingsSources, hides the link and sets the general icons.
                RefreshEnabledSettingsSources(sender, e);
                this.lbEnableEditPortalSettings.Visible = false;
                setGeneralIcons();
                // In instance mode the toolbar shows only when the page is initialized or shared
                // editing has been unlocked. In general mode it always shows.
                setToolBarButtonsVisibility(isInitialized || GetInGeneralSettingsFlag());
            }
        }

        //  #########################

        protected void rblAArticleRatingApprove_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The rating and approval group follows the same source rule as the other sections.
            if (this.rblArticleRatingApproveSettingSource.SelectedValue != "1")
            {
                this.cbArticleRating.Checked = this.portalSettings.ArticleRating;
                this.cbEnableArticleVoting.Checked = this.portalSettings.EnableArticleVoting;
                // WorkflowId is converted to a string so it can be compared with the drop-down's
                // item values. A stored 3 is looked up as "3", and an unlisted workflow leaves the
                // selection unchanged.
                if ((this.ddlWorkflowSelect.Items.FindByValue(this.portalSettings.WorkflowId.ToString()) != null))
                {
                    this.ddlWorkflowSelect.SelectedValue = this.portalSettings.WorkflowId.ToString();
                }

                // Shared rating and workflow values can be edited only while the general-settings
                // flag is set.
                this.pnlArticleRatingApprovalSettingsTable.Enabled = GetInGeneralSettingsFlag();
            }

            else
            {
                this.cbArticleRating.Checked = this.moduleSettings.ArticleRating;
                this.cbEnableArticleVoting.Checked = this.moduleSettings.EnableArticleVoting;
                if ((this.ddlWorkflowSelect.Items.FindByValue(this.moduleSettings.WorkflowId.ToString()) != null))
                {
                    this.ddlWorkflowSelect.SelectedValue = this.moduleSettings.WorkflowId.ToString();
                }

                // Instance rating and workflow values are always editable.
                this.pnlArticleRatingApprovalSettingsTable.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the option panels for the chosen comment provider. The four provider panels and
        /// pnlCommentsOptions are hidden first. Each of the four known values then makes exactly
        /// one provider panel visible, and any other value leaves all of them hidden.
        /// </summary>
        protected void rblCommensSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlDisqUSCommentsOptions.Visible = false;
            pnlStandardComentsOptions.Visible = false;
            pnlFacebookCommentsOptions.Visible = false;
            pnlSimpleForumCommentsOptions.Visible = false;
            // pnlCommentsOptions is reset here as well and is turned back on only in the Standard
            // branch.
            pnlCommentsOptions.Visible = false;

            if (rblCommensSource.SelectedValue == "FaceBook")
            {
                pnlFacebookCommentsOptions.Visible = true;

                // The "lbLoadComments" entry is removed from rblCommentsSettings for Facebook.
                // FindByValue returns null once the entry is gone, so the check skips Remove on
                // repeated switches. Nothing in this handler adds the entry back.
                var deleteItem = rblCommentsSettings.Items.FindByValue("lbLoadComments");
                if (deleteItem != null)
                    rblCommentsSettings.Items.Remove(deleteItem);
            }
            else if (this.rblCommensSource.SelectedValue == "Standard")
            {
                this.pnlStandardComentsOptions.Visible = true;
                // The standard enabled and group panels are not reset at the top, so they are
                // shown here explicitly. They stay in whatever state they were last left in for
                // Facebook and Disqus.
                this.pnlStandardEnabledComments.Visible = true;
                this.pnlStandardGroupSettings.Visible = true;
                // pnlCommentsOptions is shown only in this branch, so it stays hidden for every
                // other provider.
                this.pnlCommentsOptions.Visible = true;
            }
            else if (this.rblCommensSource.SelectedValue == "Disqus")
            {
                pnlDisqUSCommentsOptions.Visible = true;

                // Disqus removes the same "lbLoadComments" entry from rblCommentsSettings, guarded
                // the same way.
                var deleteItem = rblCommentsSettings.Items.FindByValue("lbLoadComments");
                if (deleteItem != null)
                    rblCommentsSettings.Items.Remove(deleteItem);
            }
            else if (this.rblCommensSource.SelectedValue == "SimpleForum")
            {
                // For the forum the standard panels are hidden explicitly, because the enabled and group
                // panels are not part of the reset at the top.
                this.pnlStandardComentsOptions.Visible = false;
                this.pnlStandardEnabledComments.Visible = false;
                this.pnlStandardGroupSettings.Visible = false;
                // Only the forum's own options panel is shown. pnlCommentsOptions stays hidden
                // from the reset at the top.
                this.pnlSimpleForumCommentsOptions.Visible = true;

                // The forum source removes the "lbLoadComments" entry too, so of the known
                // providers only Standard keeps it when it is still present.
                var deleteItem = rblCommentsSettings.Items.FindByValue("lbLoadComments");
                if (deleteItem != null)
                    rblCommentsSettings.Items.Remove(deleteItem);
            }
        }

        //  #########################

        protected void rblDNNSearchIntegrationSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The search-integration group follows the same source rule, with two checkboxes and
            // no drop-down.
            if (rblDNNSearchIntegrationSettingsSource.SelectedValue != "1") //general
            {
                cbDNNSearchIntegration.Checked = portalSettings.IsModuleSearchable;
                cbGetAlreadyIndexedContent.Checked = portalSettings.GetAlreadyIndexedContent;
                // Shared search values can be edited only while the general-settings flag is set.
                pnlDNNSearchIntegration.Enabled = GetInGeneralSettingsFlag();
            }

            else //local
            {
                cbDNNSearchIntegration.Checked = moduleSettings.IsModuleSearchable;
                cbGetAlreadyIndexedContent.Checked = moduleSettings.GetAlreadyIndexedContent;
                // Instance search values are always editable.
                pnlDNNSearchIntegration.Enabled = true;
            }
        }
    }
}
