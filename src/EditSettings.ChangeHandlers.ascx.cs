/*
 * Handles the settings page's postback events: checkbox and list changes show, hide or enable
 * dependent rows, validators and list items, while other handlers refill dropdowns from a
 * custom-field template or a theme folder. One handler registers an update panel with the page's
 * ScriptManager, and one deletes the module's AMP pages. The meta and structured-data handler
 * copies either the portalSettings or the moduleSettings values into the same set of form
 * controls. Every handler acts on the current request's control state, so each one only sees
 * values already posted back.
 */
using System.Web;

using System;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EvriRen.Modules.LanraVexNews.Common;
using EvriRen.Modules.LanraVexNews.Common.Settings;
using DotNetNuke.Services.Localization;
using System.Linq;
using System.IO;
using LanraVexNews.Library;
using EvriRen.Modules.LanraVexNews.Library;
using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexNews.CustomFields;
using LanraVexNews.Controllers;
using EvriRen.Modules.LanraVexNews.GoogleAMP;
using EvriRen.Modules.LanraVexNews.PluginSDK;
using PluginManager.Util;
using Newtonsoft.Json;
using System.Dynamic;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        #region PRIVATE func

        private void ValidateFilterSelection(DropDownList ddOpenAndStructued, DropDownList ddlComparisonOperator, string tSetting, string tstring, DropDownList ddLinkToArticles)
        {
            // Nothing below runs unless ddLinkToArticles exists and its selected value is a known
            // key of linkToArticlesOptions; a null list skips the check instead of throwing.
            if (ddLinkToArticles != null
                && linkToArticlesOptions.ContainsKey(ddLinkToArticles.SelectedValue))

            {
                // Only the "possible" and "all" keys have cases here; any other known key leaves
                // the switch without doing anything.
                switch (ddLinkToArticles.SelectedValue)
                {
                    case "possible":

                        if (ddlComparisonOperator != null && comparisonOperatorTexts.ContainsKey(ddlComparisonOperator.SelectedValue))
                        {

                            return;
                        }

                        break;

                    case "all":

                        if (ddlComparisonOperator != null && comparisonOperatorTexts.ContainsKey(ddlComparisonOperator.SelectedValue))
                        {

                            return;
                        }

                        return;
                }

            }
        }

        #endregion

        #region GUI events

        protected void cbChameleonOpenDetailsInGravityGallery_CheckedChanged(object sender, EventArgs e)
        {
            // The instances row and its required validator follow the checkbox together, so a
            // hidden row is never validated.
            trChameleonGravityGalleryInstances.Visible = cbChameleonOpenDetailsInGravityGallery.Checked;
            rfvChameleonGravityGalleryInstances.Enabled = cbChameleonOpenDetailsInGravityGallery.Checked;
            // Item 3 of the lightbox list is usable only while the gallery option is checked; this
            // indexing needs the list to hold at least four items.
            rblGalleryLightbox.Items[3].Enabled = cbChameleonOpenDetailsInGravityGallery.Checked;
            // When the gallery option is turned off while item 3 is selected, the selection moves
            // to item 2 so the list never keeps a disabled choice.
            if (!cbChameleonOpenDetailsInGravityGallery.Checked && rblGalleryLightbox.Items[3].Selected)
            {
                rblGalleryLightbox.Items[3].Selected = false;
                rblGalleryLightbox.Items[2].Selected = true;
            }
        }

        protected void btnAddCFFilter_Click(object sender, EventArgs e)
        {

        }

        protected void ddlFilterByCFTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty template value hides the field list and the add button and returns before
            // any database lookup.
            if (string.IsNullOrEmpty(ddlFilterByCFTemplate.SelectedValue))
            {
                ddlFilterByCustomField.Visible = false;
                btnAddCFFilter.Visible = false;
                return;
            }
            else
            {
                // Visibility is restored only when the list was hidden, which happens after an
                // empty template was chosen.
                if (!ddlFilterByCustomField.Visible)
                {
                    ddlFilterByCustomField.Visible = true;
                    btnAddCFFilter.Visible = true;
                }
            }
            int templateId;
            // A value that is not an integer leaves the field list shown but with its old items.
            if (!int.TryParse(ddlFilterByCFTemplate.SelectedValue, out templateId))
            {
                return;
            }

            var customFields = CustomFieldsDB.GetCustomFieldsByTemplate(templateId, CFTemplateType.ArticleTemplate);

            // The current field id is saved before Clear so it can be reselected afterward, e.g.
            // field "12" stays selected if the new template also has a field with id 12; otherwise
            // the first field becomes the selection.
            var selectedField = ddlFilterByCustomField.SelectedValue;

            ddlFilterByCustomField.Items.Clear();

            // Each item's text is the field name and its value is the field id as a string, which
            // is what the reselection check compares against.
            if (customFields.Count > 0)
            {

                ddlFilterByCustomField.Enabled = true;
                foreach (var field in customFields)
                {
                    ddlFilterByCustomField.Items.Add(new ListItem(field.Name, field.Id.ToString()));
                }

                if (ddlFilterByCustomField.Items.FindByValue(selectedField) != null)
                {
                    ddlFilterByCustomField.SelectedValue = selectedField;
                }
            }
            else
            {
                // A template without fields leaves the list empty and disabled, though the add
                // button stays visible.
                ddlFilterByCustomField.Enabled = false;
            }
        }

        protected void cbCCEmailsForAuthors_CheckedChanged(object sender, EventArgs e)
        {
            // The text box and both of its validators switch together, so the required and format
            // checks apply only while CC addresses can be entered.
            if (cbCCEmailsForAuthors.Checked)
            {
                tbCCEmailsForAuthors.Visible = true;
                rfvCCEmailsForAuthors.Enabled = true;
                revCCEmailsForAuthors.Enabled = true;
            }
            else
            {
                tbCCEmailsForAuthors.Visible = false;
                rfvCCEmailsForAuthors.Enabled = false;
                revCCEmailsForAuthors.Enabled = false;
            }
        }

        protected void rblTextEditorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the ExtendedTextBox editor uses character limits. Any other value hides both limit
            // rows.
            if (rblTextEditorType.SelectedValue == ((int)TextEditorType.ExtendedTextBox).ToString())
            {
                trTextEditorMaxChar.Visible = true;
                trTextEditorArticleMaxChar.Visible = true;
            }
            else
            {
                trTextEditorMaxChar.Visible = false;
                trTextEditorArticleMaxChar.Visible = false;
            }
        }

        protected void UpdatePanel_Unload(object sender, EventArgs e)
        {
            // Registration happens only when the module is not in edit mode.
            if (!IsEditable)
            {
                // register the update panel with the script manager through reflection

                System.Reflection.MethodInfo method =
                    typeof(System.Web.UI.ScriptManager).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Where(m => m.Name.Equals("RegisterUpdatePanel")).First();

                // RegisterUpdatePanel is found by name among ScriptManager's non-public instance
                // methods; First throws if no such method exists, and the call needs a
                // ScriptManager on the page and an UpdatePanel as sender.
                method.Invoke(System.Web.UI.ScriptManager.GetCurrent(Page), new object[] { sender as System.Web.UI.UpdatePanel });

            }
        }

        protected void ddlAMPArticleTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared first so it holds only the newly chosen theme's templates, and
            // it stays empty when the template folder does not exist.
            ddlAMPArticleTemplate.Items.Clear();
            // The path is the selected theme's folder with App_Themes swapped for
            // AMPArticleTemplates, e.g. <module root>AMPArticleTemplates/<theme>/.
            var dir = new DirectoryInfo(Server.MapPath(ddlAMPArticleTheme.SelectedValue.Replace("/App_Themes/", "/AMPArticleTemplates/") + "/"));
            if (dir.Exists)
            {
                // GetFiles without a search option reads only the folder itself, not subfolders; a
                // file is kept when its extension, including the leading dot, is in
                // FileExtensions.HtmlExtensions.
                var htmlFiles = dir.GetFiles()
                                   .Where(x => FileExtensions.HtmlExtensions.Contains(x.Extension));
                foreach (var file in htmlFiles)
                {
                    // Text and value are both the bare file name, so the selected value carries no
                    // folder part.
                    ddlAMPArticleTemplate.Items.Add(new ListItem(file.Name, file.Name));
                }
            }
        }

        protected void btnDeleteCreatedAMPArticles_Click(object sender, EventArgs e)
        {
            // The delete is scoped to this module's ModuleId.
            GoogleAMPController.DeleteCreatedAMPPages(ModuleId);
            // The localized message is set only after the delete call returns; if the call throws,
            // the label keeps its old text.
            lblDeleteCreatedAMPPagesMessages.InnerText = Localization.GetString("DeletedAMPPages.Text", LocalResourceFile);
        }

        protected void rblMetaAndStructuredDataSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any choice but "1" shows the portal-wide values. Editing them depends on
            // GetInGeneralSettingsFlag(). "1" loads this module's own values and
            // always allows editing.
            if (rblMetaAndStructuredDataSettings.SelectedValue != "1")
            {
                pnlMetaAndStructuredDataSettings.Enabled = GetInGeneralSettingsFlag();
                // Portal values fill the checkboxes whether or not the panel is editable, so the
                // form always shows what the portal uses.
                cbEnableOpenGraph.Checked = portalSettings.EnableOpenGraph;
                cbEnableTwitterCards.Checked = portalSettings.EnableTwitterCards;
                cbEnableStructuredData.Checked = portalSettings.EnableStructuredData;
                cbEnableOpenGraphTemplateSelection.Checked = portalSettings.EnableOpenGraphTemplateSelection;
                cbEnableTwitterCardsTemplateSelection.Checked = portalSettings.EnableTwitterCardsTemplateSelection;
                cbEnableStructuredDataTemplateSelection.Checked = portalSettings.EnableStructuredDataTemplateSelection;
                // A saved template is applied only when the dropdown has an item with that value,
                // because assigning an unknown SelectedValue to a DropDownList throws; otherwise
                // the current selection stays.
                if (ddlOpenGraphTemplate.Items.FindByValue(portalSettings.OpenGraphTemplate) != null)
                {
                    ddlOpenGraphTemplate.SelectedValue = portalSettings.OpenGraphTemplate;
                }
                if (ddlTwitterCardsTemplate.Items.FindByValue(portalSettings.TwitterCardsTemplate) != null)
                {
                    ddlTwitterCardsTemplate.SelectedValue = portalSettings.TwitterCardsTemplate;
                }
                if (ddlStructuredDataTemplate.Items.FindByValue(portalSettings.StructuredDataTemplate) != null)
                {
                    ddlStructuredDataTemplate.SelectedValue = portalSettings.StructuredDataTemplate;
                }
            }
            else
            {
                // Module-level values are always editable, since they belong only to this module.
                pnlMetaAndStructuredDataSettings.Enabled = true;
                cbEnableOpenGraph.Checked = moduleSettings.EnableOpenGraph;
                cbEnableTwitterCards.Checked = moduleSettings.EnableTwitterCards;
                cbEnableStructuredData.Checked = moduleSettings.EnableStructuredData;
                cbEnableOpenGraphTemplateSelection.Checked = moduleSettings.EnableOpenGraphTemplateSelection;
                cbEnableTwitterCardsTemplateSelection.Checked = moduleSettings.EnableTwitterCardsTemplateSelection;
                cbEnableStructuredDataTemplateSelection.Checked = moduleSettings.EnableStructuredDataTemplateSelection;
                // The same existence check guards the module's saved templates, so a template that
                // is no longer listed leaves the current selection in place.
                if (ddlOpenGraphTemplate.Items.FindByValue(moduleSettings.OpenGraphTemplate) != null)
                {
                    ddlOpenGraphTemplate.SelectedValue = moduleSettings.OpenGraphTemplate;
                }
                if (ddlTwitterCardsTemplate.Items.FindByValue(moduleSettings.TwitterCardsTemplate) != null)
                {
                    ddlTwitterCardsTemplate.SelectedValue = moduleSettings.TwitterCardsTemplate;
                }
                if (ddlStructuredDataTemplate.Items.FindByValue(moduleSettings.StructuredDataTemplate) != null)
                {
                    ddlStructuredDataTemplate.SelectedValue = moduleSettings.StructuredDataTemplate;
                }
            }
        }
        #endregion
    }
}
