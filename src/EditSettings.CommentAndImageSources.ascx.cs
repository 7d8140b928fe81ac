/*
 * Fills the comment and article image sections of the module's settings form when either section's
 * source switches between this module's own settings and the site-wide settings. Each handler
 * reads portalSettings or moduleSettings and copies its values into checkboxes, text boxes and
 * lists. Most list selections are checked with FindByValue first, so a stored value that is
 * missing from a list leaves the earlier selection in place. After loading, the comment handler
 * calls rblCommensSource_SelectedIndexChanged and rblCommentsSettings_SelectedIndexChanged so that
 * the controls depending on those lists match the loaded values. With the site-wide source,
 * whether a section's panel can be edited comes from GetInGeneralSettingsFlag; with the module
 * source the panel is always enabled.
 */
namespace EvriRen.Modules.LanraVexNews.Administration
{
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Entities.Portals;
	using DotNetNuke.Entities.Tabs;
	using DotNetNuke.Services.Localization;
	using EvriRen.Modules.LanraVexnews.Library;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public partial class EditSettings : AdminModuleBase
	{
		/// <summary>
		/// Loads the comment options into the form from this module's own settings ("1") or from
		/// the site-wide settings (any other value). The two branches set the same controls in
		/// the same order, so a control added to one branch must be added to the other.
		/// </summary>
		protected void rblCommentSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any value other than "1" takes the site-wide branch, including an empty selection.
			if (this.rblCommentSettingsSource.SelectedValue != "1")
			{
				this.cbEnableCAPTCHA.Checked = this.portalSettings.EnableCAPTCHA;
				this.cbModerateComments.Checked = this.portalSettings.ApproveComments;
				this.cbShowThreadedComments.Checked = this.portalSettings.ShowThreadedComments;
				this.cbShowCommentsFromAllPortals.Checked = this.portalSettings.ShowCommentsFromAllPortals;
				this.cbShowCommentsRating.Checked = this.portalSettings.ShowCommentsRating;
				this.cbAllowArticleComments.Checked = this.portalSettings.AllowArticleComments;
				this.cbShowCommentsGDPRComplianceAgreement.Checked = this.portalSettings.ShowCommentsGDPRComplianceAgreement;
				// The sort order and page size are assigned without a FindByValue check, so the
				// stored sort order must match an item in rblCommentsSortingOrder.
				this.rblCommentsSortingOrder.SelectedValue = this.portalSettings.CommentsSortingOrder.ToString();
				this.tbCommentsPageSize.Text = this.portalSettings.CommentsPageSize.ToString();

				// The first matching case wins. For example, if AllowComments and
				// ShowWrittenComments are both true, "fbcomments" is chosen. "writtencomments" is
				// chosen only when AllowComments is false or the list has no "fbcomments" item. If
				// none of the three values is in the list, the selection stays as it was.
				if (this.portalSettings.AllowComments && this.rblCommentsSettings.Items.FindByValue("fbcomments") != null)
				{
					this.rblCommentsSettings.SelectedValue = "fbcomments";
				}
				else if (this.portalSettings.ShowWrittenComments && this.rblCommentsSettings.Items.FindByValue("writtencomments") != null)
				{
					this.rblCommentsSettings.SelectedValue = "writtencomments";
				}
				else if (this.rblCommentsSettings.Items.FindByValue("noncomments") != null)
				{
					this.rblCommentsSettings.SelectedValue = "noncomments";
				}

				// An avatar provider or comment source that is not in its list is ignored rather
				// than assigned, so the control keeps whatever it showed before.
				if (this.rblCommentsAvatarSource.Items.FindByValue(this.portalSettings.CommentsAvatarProvider) != null)
				{
					this.rblCommentsAvatarSource.SelectedValue = this.portalSettings.CommentsAvatarProvider;
				}

				if (this.rblCommensSource.Items.FindByValue(this.portalSettings.CommentsSource) != null)
				{
					this.rblCommensSource.SelectedValue = this.portalSettings.CommentsSource;
				}

				// This must run after the comment source is selected and before the forum module
				// instance is chosen. The stored instance is selected only when it is in the
				// ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails list that Page_Load filled.
				this.rblCommensSource_SelectedIndexChanged(sender, e);

				// List values are stored as "tabId:moduleId", e.g. tab 52 and module 418 give
				// "52:418". If no item matches, the previous selection is left as it is.
				if (this.rblCommensSource.SelectedValue == "SimpleForum" && this.ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.Items.FindByValue(this.portalSettings.SimpleForumTabIdToOpenTopic + ":" + this.portalSettings.SimpleForumModuleIdToOpenTopic) != null)
				{
					this.ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue = this.portalSettings.SimpleForumTabIdToOpenTopic + ":" + this.portalSettings.SimpleForumModuleIdToOpenTopic;
				}

				// Unlike the module branch below, the category tree is only touched here when the
				// source is "SimpleForum". The second argument passed to SelectCategories also
				// differs (true here, false below).
				if (this.rblCommensSource.SelectedValue == "SimpleForum" && this.portalSettings.SimpleForumAllCategoriesDefault == false)
				{

					// SelectCategories is called before the checkbox is ticked here. The module
					// branch ticks the checkbox first.
					this.forumCategoryTree.SelectCategories(false, true, false);

					this.cbSimpleForumModuleModulesByCategory.Checked = true;
				}
				else
				{
					this.cbSimpleForumModuleModulesByCategory.Checked = false;
				}

				// The Facebook and Disqus fields are filled whichever comment kind was chosen
				// above, so they stay populated if the administrator switches to that kind later.
				this.tbFacebookAppID.Text = this.portalSettings.FacebookID;
				this.tbFacebookUserID.Text = this.portalSettings.FacebookUserID;
				this.tbFacebookNumberOfComments.Text = this.portalSettings.FacebookNumOfComments;

				if (this.ddlFacebookCommentsTheme.Items.FindByValue(this.portalSettings.FacebookColorScheme) != null)
				{
					this.ddlFacebookCommentsTheme.SelectedValue = this.portalSettings.FacebookColorScheme;
				}

				this.tbDisqusID.Text = this.portalSettings.DisqusID;
				this.cbDisqusOnline.Checked = this.portalSettings.DisqusOnline;

				// A null default category leaves ddlSimpleForumDefaultCategory unchanged. A value
				// such as 7 is selected only when the list holds an item "7".
				if (this.portalSettings.SimpleForumDefaultCategory.HasValue)
				{
					if (this.ddlSimpleForumDefaultCategory.Items.FindByValue(this.portalSettings.SimpleForumDefaultCategory.Value.ToString()) != null)
					{
						this.ddlSimpleForumDefaultCategory.SelectedValue = this.portalSettings.SimpleForumDefaultCategory.Value.ToString();
					}
				}

				// This runs after every comment control is set, so the handler works from the
				// final rblCommentsSettings selection. It receives null for both arguments, so it
				// must not depend on sender or e.
				this.rblCommentsSettings_SelectedIndexChanged(null, null);

				// The site-wide values are shown in any case. Whether they can be edited here
				// depends only on GetInGeneralSettingsFlag.
				this.pnlCommentsSettingsTable.Enabled = this.GetInGeneralSettingsFlag();
			}
			else
			{
				this.cbEnableCAPTCHA.Checked = this.moduleSettings.EnableCAPTCHA;
				this.cbModerateComments.Checked = this.moduleSettings.ApproveComments;
				this.cbShowThreadedComments.Checked = this.moduleSettings.ShowThreadedComments;
				this.cbShowCommentsFromAllPortals.Checked = this.moduleSettings.ShowCommentsFromAllPortals;
				this.cbShowCommentsRating.Checked = this.moduleSettings.ShowCommentsRating;
				this.cbAllowArticleComments.Checked = this.moduleSettings.AllowArticleComments;
				this.cbShowCommentsGDPRComplianceAgreement.Checked = this.moduleSettings.ShowCommentsGDPRComplianceAgreement;
				this.rblCommentsSortingOrder.SelectedValue = this.moduleSettings.CommentsSortingOrder.ToString();
				this.tbCommentsPageSize.Text = this.moduleSettings.CommentsPageSize.ToString();


				if (this.moduleSettings.AllowComments && this.rblCommentsSettings.Items.FindByValue("fbcomments") != null)
				{
					this.rblCommentsSettings.SelectedValue = "fbcomments";
				}
				else if (this.moduleSettings.ShowWrittenComments && this.rblCommentsSettings.Items.FindByValue("writtencomments") != null)
				{
					this.rblCommentsSettings.SelectedValue = "writtencomments";
				}
				else if (this.rblCommentsSettings.Items.FindByValue("noncomments") != null)
				{
					this.rblCommentsSettings.SelectedValue = "noncomments";
				}

				if (this.rblCommentsAvatarSource.Items.FindByValue(this.moduleSettings.CommentsAvatarProvider) != null)
				{
					this.rblCommentsAvatarSource.SelectedValue = this.moduleSettings.CommentsAvatarProvider;
				}

				if (this.rblCommensSource.Items.FindByValue(this.moduleSettings.CommentsSource) != null)
				{
					this.rblCommensSource.SelectedValue = this.moduleSettings.CommentsSource;
				}

				// This call must come before the forum module instance is chosen below. It follows
				// the same order as the site-wide branch, for the same reason as that branch's
				// comment.
				this.rblCommensSource_SelectedIndexChanged(sender, e);

				if (this.rblCommensSource.SelectedValue == "SimpleForum" && this.ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.Items.FindByValue(this.moduleSettings.SimpleForumTabIdToOpenTopic + ":" + this.moduleSettings.SimpleForumModuleIdToOpenTopic) != null)
				{
					this.ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.SelectedValue = this.moduleSettings.SimpleForumTabIdToOpenTopic + ":" + this.moduleSettings.SimpleForumModuleIdToOpenTopic;
				}


				// This tests only the flag, not the selected comment source. A false flag ticks
				// the "by category" checkbox and calls SelectCategories; a true flag just clears
				// it.
				if (this.moduleSettings.SimpleForumAllCategoriesDefault == false)
				{
					this.cbSimpleForumModuleModulesByCategory.Checked = true;

					this.forumCategoryTree.SelectCategories(false, false, false);
				}
				else
				{
					this.cbSimpleForumModuleModulesByCategory.Checked = false;
				}


				this.tbFacebookAppID.Text = this.moduleSettings.FacebookID;
				this.tbFacebookUserID.Text = this.moduleSettings.FacebookUserID;
				this.tbFacebookNumberOfComments.Text = this.moduleSettings.FacebookNumOfComments;

				if (this.ddlFacebookCommentsTheme.Items.FindByValue(this.moduleSettings.FacebookColorScheme) != null)
				{
					this.ddlFacebookCommentsTheme.SelectedValue = this.moduleSettings.FacebookColorScheme;
				}

				this.tbDisqusID.Text = this.moduleSettings.DisqusID;
				this.cbDisqusOnline.Checked = this.moduleSettings.DisqusOnline;

				if (this.moduleSettings.SimpleForumDefaultCategory.HasValue)
				{
					if (this.ddlSimpleForumDefaultCategory.Items.FindByValue(this.moduleSettings.SimpleForumDefaultCategory.Value.ToString()) != null)
					{
						this.ddlSimpleForumDefaultCategory.SelectedValue = this.moduleSettings.SimpleForumDefaultCategory.Value.ToString();
					}
				}

				this.rblCommentsSettings_SelectedIndexChanged(null, null);

				// Module-level values are always editable, whatever GetInGeneralSettingsFlag would
				// return.
				this.pnlCommentsSettingsTable.Enabled = true;
			}
		}

		/// <summary>
		/// Loads the article image options from the module's own settings ("1") or the site-wide
		/// settings (any other value), in the same way as the comment handler above. The two
		/// branches fill the same controls in the same order, so a control added to one branch must
		/// also be added to the other. No other handler is called afterwards.
		/// </summary>
		protected void rblArticleImageSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.rblArticleImageSettingsSource.SelectedValue != "1")
			{
				// Numeric settings are shown as their plain ToString text. For example, a JPEG
				// quality of 85 appears as "85".
				this.tbJpegThumbnailQuality.Text = this.portalSettings.ArticleImageJpegQuality.ToString();
				this.tbMainImageWidth.Text = this.portalSettings.MainImageWidth.ToString();
				this.tbMainImageHeight.Text = this.portalSettings.MainImageHeight.ToString();

				// The resize method is a two-way choice. ShrinkMain true gives "shrink" when that
				// item exists; otherwise "expand" is chosen when it exists. So a true ShrinkMain
				// still ends up as "expand" if the list has no "shrink" item, and nothing changes
				// if neither item is present.
				if (this.portalSettings.ShrinkMain && this.rblArticleDetailsImageResizeMethod.Items.FindByValue("shrink") != null)
				{
					this.rblArticleDetailsImageResizeMethod.SelectedValue = "shrink";
				}
				else if (this.rblArticleDetailsImageResizeMethod.Items.FindByValue("expand") != null)
				{
					this.rblArticleDetailsImageResizeMethod.SelectedValue = "expand";
				}

				this.tbImageThumbHeight.Text = this.portalSettings.ThumbImageHeight.ToString();
				this.tbImageThumbWidth.Text = this.portalSettings.ThumbImageWidth.ToString();

				// The thumbnail resize method follows the same rule as the details image, using
				// ShrinkThumb and rblArticleListImageResizeMethod.
				if (this.portalSettings.ShrinkThumb && this.rblArticleListImageResizeMethod.Items.FindByValue("shrink") != null)
				{
					this.rblArticleListImageResizeMethod.SelectedValue = "shrink";
				}
				else if (this.rblArticleListImageResizeMethod.Items.FindByValue("expand") != null)
				{
					this.rblArticleListImageResizeMethod.SelectedValue = "expand";
				}

				// The list stores the crop mode's underlying integer as text. For example, an enum
				// member whose value is 2 selects the item "2". There is no FindByValue check, so
				// every value the enum can hold needs a matching item.
				this.rblCropResizeMode.SelectedValue = ((int)this.portalSettings.CropResizeMode).ToString();

				// As in the comment section, site-wide image values can be edited only when
				// GetInGeneralSettingsFlag returns true.
				this.pnlArticleImageSettingsSourceTable.Enabled = this.GetInGeneralSettingsFlag();
			}
			else
			{
				this.tbJpegThumbnailQuality.Text = this.moduleSettings.ArticleImageJpegQuality.ToString();
				this.tbMainImageWidth.Text = this.moduleSettings.MainImageWidth.ToString();
				this.tbMainImageHeight.Text = this.moduleSettings.MainImageHeight.ToString();

				// Same shrink-or-expand fallback as the site-wide branch, reading ShrinkMain from
				// the module settings.
				if (this.moduleSettings.ShrinkMain && this.rblArticleDetailsImageResizeMethod.Items.FindByValue("shrink") != null)
				{
					this.rblArticleDetailsImageResizeMethod.SelectedValue = "shrink";
				}
				else if (this.rblArticleDetailsImageResizeMethod.Items.FindByValue("expand") != null)
				{
					this.rblArticleDetailsImageResizeMethod.SelectedValue = "expand";
				}
				this.tbImageThumbHeight.Text = this.moduleSettings.ThumbImageHeight.ToString();
				this.tbImageThumbWidth.Text = this.moduleSettings.ThumbImageWidth.ToString();

				// Same fallback for the thumbnail resize method, reading ShrinkThumb from the
				// module settings.
				if (this.moduleSettings.ShrinkThumb && this.rblArticleListImageResizeMethod.Items.FindByValue("shrink") != null)
				{
					this.rblArticleListImageResizeMethod.SelectedValue = "shrink";
				}
				else if (this.rblArticleListImageResizeMethod.Items.FindByValue("expand") != null)
				{
					this.rblArticleListImageResizeMethod.SelectedValue = "expand";
				}

				this.rblCropResizeMode.SelectedValue = ((int)this.moduleSettings.CropResizeMode).ToString();

				// The module's own image settings are always editable.
				this.pnlArticleImageSettingsSourceTable.Enabled = true;
			}
		}
	}
}
