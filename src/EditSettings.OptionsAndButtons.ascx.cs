/*
 * Provides the options and buttons part of the EditSettings admin control. It fills the
 * post-ordering and custom-field-group drop-downs. Its change handlers show, hide or reset
 * dependent panels, validators and list items, so the form exposes only the settings that fit the
 * current choices. Some handlers call other handlers directly with null sender and arguments to
 * bring dependent controls back in line. The buttons clear stored search index entries, save
 * through SaveSettings and return to the current tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using EvriRen.Modules.LanraVexNews.CustomFields;
using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexnews.SettingsController;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
		/// <summary>
		/// Builds the ordering choices from three sources: the fixed sort keys, one entry per
		/// orderable custom field of this portal and the portals in sharingPortalIds, and Random.
		/// It then binds them to ddlOrderPostsBy.
		/// </summary>
		private void BindPostOrderOptions()
		{
			List<ListItem> listItems = new List<ListItem>();
			listItems.Add(new ListItem(Localization.GetString("defaultOrderingSelection", this.LocalResourceFile), ""));
			listItems.Add(new ListItem(Localization.GetString("orderingTitle", this.LocalResourceFile), "Title"));
			listItems.Add(new ListItem(Localization.GetString("orderingTitleDesc", this.LocalResourceFile), "Title_Desc"));
			listItems.Add(new ListItem(Localization.GetString("orderingPublishDate", this.LocalResourceFile), "PublishDate"));
			listItems.Add(new ListItem(Localization.GetString("orderingPublishDateDesc", this.LocalResourceFile), "PublishDate_Desc"));
			listItems.Add(new ListItem(Localization.GetString("orderingRelativeDateExpr", this.LocalResourceFile), "RelDate_Desc"));
			listItems.Add(new ListItem(Localization.GetString("orderingRelativeDateExprAsc", this.LocalResourceFile), "RelDate"));
			listItems.Add(new ListItem(Localization.GetString("orderingExpireDate", this.LocalResourceFile), "ExpireDate"));
			listItems.Add(new ListItem(Localization.GetString("orderingExpireDateDesc", this.LocalResourceFile), "ExpireDate_Desc"));
			listItems.Add(new ListItem(Localization.GetString("orderingCreatedDate", this.LocalResourceFile), "CreatedOnDate"));


			List<CustomFieldItem> orderableFields = CustomFieldsDB.GetOrderableCustomFields(PortalId, sharingPortalIds);
			foreach (CustomFieldItem customField in orderableFields)
			{
				// A custom field entry uses the field's Id as its value, so a selected value may
				// be a number rather than a named key such as "PublishDate_Desc".
				listItems.Add(new ListItem(customField.Name, customField.Id.ToString()));
			}
			listItems.Add(new ListItem(Localization.GetString("orderingRandom", this.LocalResourceFile), "Random"));
			// The sort is by display text, so the "" default entry and "Random" are placed
			// alphabetically among the others rather than first or last.
			listItems.Sort(delegate(ListItem list1, ListItem list2) { return list1.Text.CompareTo(list2.Text); });

			// Clearing first means a rebind holds only the new list. The "text" and "value" field
			// names bind to each ListItem's Text and Value.
			ddlOrderPostsBy.Items.Clear();
			ddlOrderPostsBy.DataSource = listItems;
			ddlOrderPostsBy.DataTextField = "text";
			ddlOrderPostsBy.DataValueField = "value";
			ddlOrderPostsBy.DataBind();
		}

		/// <summary>
		/// A value of "fixed" sets the width to 750 and disables and hides the width range
		/// validator and the responsive-only controls. Any other value sets the width to 100 and
		/// shows and enables them again. Both branches then run the height-type handler so that its
		/// dependent controls match the new visibility.
		/// </summary>
		protected void rblFixedResponsiveLayoutTypeSelect_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			if (rblFixedResponsiveLayoutTypeSelect.SelectedValue == "fixed")
			{
				tbxGalleryWidth.Text = "750";
				rvChameleonWidthPerct.Visible = false;
				rvChameleonWidthPerct.Enabled = false;
				ddlChameleonGalleryHeightType.Visible = false;
				lblChamMainPanelWidthType.Visible = false;
				trChameleonResponsiveMainImageWidth.Visible = false;
				// Fixed layout hides the height-type list, so it is reset to Fixed before the
				// refresh.
				ddlChameleonGalleryHeightType.SelectedValue = ((int)ChameleonController.HeightReference.Fixed).ToString();
				ddlChameleonGalleryHeightType_SelectedIndexChanged(null, null);
			}
			else
			{
				tbxGalleryWidth.Text = "100";
				rvChameleonWidthPerct.Visible = true;
				rvChameleonWidthPerct.Enabled = true;
				ddlChameleonGalleryHeightType.Visible = true;
				lblChamMainPanelWidthType.Visible = true;
				trChameleonResponsiveMainImageWidth.Visible = true;
				ddlChameleonGalleryHeightType_SelectedIndexChanged(null, null);
			}
			// Only for gallery display type "9" does PaintYellowForEdit run again after the
			// changes above.
			if (ddlGalleryDisplayType.SelectedValue == "9")
			{
				PaintYellowForEdit();
			}
		}

		private void BindCustomFieldGroups()
		{
			ddlCFSelectedGroup.Items.Clear();
			// Group "-1" (no group) is always listed first, ahead of the category templates.
			ddlCFSelectedGroup.Items.Add(new ListItem("customfields", "-1"));
			List<CfTemplateItem> customTemplates = CustomFieldsDB.GetCustomFieldTemplates(PortalId, CFTemplateType.Category);
			foreach (var template in customTemplates)
			{
				ddlCFSelectedGroup.Items.Add(new ListItem(template.Name, template.Id.ToString()));
			}
		}

		protected void ddlPublishDateSettings_SelectedIndexChanged(object sender, EventArgs e)
		{
			// "0" hides both date and time, "1" shows both, and any other value shows only the
			// time.
			if (ddlPublishDateSettings.SelectedValue == "0")
			{
				pnlDesiredPublishDate.Visible = false;
				pnlDesiredPublishTime.Visible = false;
			}
			else if (ddlPublishDateSettings.SelectedValue == ((int)PublishDateTypeEnum.SelectedDate).ToString())
			{
				pnlDesiredPublishDate.Visible = true;
				pnlDesiredPublishTime.Visible = true;
			}
			else
			{
				pnlDesiredPublishDate.Visible = false;
				pnlDesiredPublishTime.Visible = true;
			}
		}
		protected void ddlExpireDateSettings_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only value "4" uses a fixed expiry date and time. Every other value uses a number of
			// days to add.
			if (ddlExpireDateSettings.SelectedValue == ((int)ExpireDateTypeEnum.SelectedDate).ToString())
			{
				pnlExpireDateDaysToAdd.Visible = false;
				pnlDesiredExpireDate.Visible = true;
				pnlDesiredExpireTime.Visible = true;
			}
			else
			{
				pnlExpireDateDaysToAdd.Visible = true;
				pnlDesiredExpireDate.Visible = false;
				pnlDesiredExpireTime.Visible = false;
			}
		}

		/// <summary>
		/// The pagination panel follows the checkbox. The pagination-type handler then runs so the
		/// classic-pagination row matches the selected type, even though that type was not changed.
		/// </summary>
		protected void cbShowPaging_CheckedChanged(object sender, EventArgs e)
		{
			if (cbShowPaging.Checked)
			{
				pnlPaginationSettings.Visible = true;
			}
			else
		   {
				pnlPaginationSettings.Visible = false;
		   }
		   rblPaginationType_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// The row is hidden through CSS display rather than Visible, so it is still rendered into
		/// the page. Any value other than classic pagination hides it.
		/// </summary>
		private void rblPaginationType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (rblPaginationType.SelectedValue == ((int)MainNewsPaginationType.ClassicalPagination).ToString())
			{
				rowNormalPaginationOptions.Style.Add("display", "");
			}
			else
			{
				rowNormalPaginationOptions.Style.Add("display", "none");
			}
		}

		/// <summary>
		/// Removes the indexed articles of the current portal only.
		/// </summary>
		protected void btnClearSearchIndexer_Click(object sender, EventArgs e)
		{
			DataAccess.DeleteAllIndexedArticles(PortalId);
			lblClearSearchIndexerInfo.InnerText = "Index was cleared.";
		}

		protected void btnClearSearchIndexerAll_Click(object sender, EventArgs e)
		{
			// Makes the same call as the button above, but passes null instead of PortalId. The
			// label reports that articles from every portal were removed.
			DataAccess.DeleteAllIndexedArticles(null);
			lblClearSearchIndexerAllInfo.InnerText = "All indexable articles, from every portal, were removed from the index.";
		}

		/// <summary>
		/// The lightbox option at index 3 is tied to the checkbox, so the list must hold at least
		/// four items or the indexing throws. When the box is checked, that option is enabled and
		/// selected. When it is unchecked and the option was selected, the selection moves to index
		/// 2 so that no disabled choice stays selected.
		/// </summary>
		protected void cbShowLinkToGravityGallery_CheckedChanged(object sender, EventArgs e)
		{
			trGravityGalleryInstances.Visible = cbShowLinkToGravityGallery.Checked;
			rfvGravityGalleryInstances.Enabled = cbShowLinkToGravityGallery.Checked;
			rblGalleryLightbox.Items[3].Enabled = cbShowLinkToGravityGallery.Checked;
			if (cbShowLinkToGravityGallery.Checked)
			{
				rblGalleryLightbox.Items[3].Selected = true;				
			}
			else if (rblGalleryLightbox.Items[3].Selected)
			{
				rblGalleryLightbox.Items[3].Selected = false;
				rblGalleryLightbox.Items[2].Selected = true;
			}
		}

        #region Button Code

		protected void btnCancel_Click(object sender, EventArgs e)
		{
            // Passing false to Redirect means the response is not ended by aborting the thread.
            // CompleteRequest then skips the rest of the request pipeline. NavigateURL receives
            // pendingMessage as an extra URL parameter.
            Response.Redirect(Globals.NavigateURL(PortalSettings.ActiveTab.TabID, "", new string[] { this.pendingMessage }), false);
            Context.ApplicationInstance.CompleteRequest();
		}

		protected void btnSaveClose_Click(object sender, EventArgs e)
		{
            // Leaves the page only when SaveSettings returns true. If it returns false, the user
            // stays on the form.
            if (SaveSettings())
            {
                btnCancel_Click(sender, e);
            }
		}

		protected void btnSaveSettings_Click(object sender, EventArgs e)
		{
			// Saves and stays on the form, and ignores SaveSettings' return value.
			SaveSettings();
        }

        #endregion
    }
}
