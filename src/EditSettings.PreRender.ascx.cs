/*
 * Prepares the settings editor for rendering: it points each template-edit hyperlink at the
 * template editor with the currently chosen theme and template, registers the style sheets and
 * scripts the page uses, and builds client script for custom field filters and the portal sharing
 * list. The hyperlinks are built from dropdown selections at render time, so they carry the
 * choices made during the postback being rendered. Custom field filter script takes one of two
 * paths: on a partial postback it is registered as a startup script holding a comma-separated list
 * of client IDs, while on a full request it is appended to the includeLBJS string field. Compare
 * dropdowns for value-box filters get an onchange handler that hides or shows their value inputs.
 * Last, the admin navigation HTML is generated with the portal's configuration settings.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvriRen.Modules.LanraVexNews.CustomFields;
using EvriRen.Modules.LanraVexNews.LinkManager;
using EvriRen.Modules.LanraVexnews.Library;
using Newtonsoft.Json;

#endregion

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// Runs in the PreRender stage, after postback and control events have been handled, so
        /// every SelectedValue read below is the final selection for this response. Each hyperlink
        /// is built from the same three query parts: a theme ID, an editor key that names which
        /// template kind to open, and a template ID. Selected values go through
        /// Uri.EscapeUriString, so a theme named "My Theme" is passed as "My%20Theme".
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // set View Templated URLs
            hlEditArticleDetailsTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey, useAdminNoSkinUrl,
                                                                         new List<string>()
                                                                             {
                                                                                 IDQueryStringKey +
                                                                                 Uri.EscapeUriString(
                                                                                     this.ddlArticleDetailsTheme.
                                                                                         SelectedValue),
                                                                                 tmpEditorQueryStringKey,
                                                                                 CFQueryString.TemplateIDQueryStringKey
                                                                                 + Uri.EscapeUriString(this.
                                                                                                           ddlArticleDetailsTemplate
                                                                                                           .SelectedValue)
                                                                             });

            // The comments template link takes its theme from the details theme dropdown, not from
            // ddlArticleCommentsTheme; only the template ID part reads ddlArticleCommentsTheme.
            // The ECS suffix on the editor key selects the comments editor.
            hlEditArticleCommentsTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey, useAdminNoSkinUrl,
                                                                          new List<string>()
                                                                              {
                                                                                  IDQueryStringKey +
                                                                                  Uri.EscapeUriString(
                                                                                      this.ddlArticleDetailsTheme.
                                                                                          SelectedValue),
                                                                                  tmpEditorQueryStringKey +
                                                                                  tmpEditorQueryStringKeyECS,
                                                                                  CFQueryString.TemplateIDQueryStringKey
                                                                                  + Uri.EscapeUriString(
                                                                                      this.ddlArticleCommentsTheme.
                                                                                          SelectedValue)
                                                                              }
                );

            // Documents, links and related articles each have a details link and a list link; the
            // pair shares the same editor suffix (EDT, EDL or EDR) and differs in the theme
            // dropdown and template dropdown read.
            hlEditDetailsDocumentsTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey,
                                                                           useAdminNoSkinUrl,
                                                                           new List<string>()
                                                                               {
                                                                                   IDQueryStringKey +
                                                                                   Uri.EscapeUriString(
                                                                                       this.ddlArticleDetailsTheme.
                                                                                           SelectedValue),
                                                                                   tmpEditorQueryStringKey +
                                                                                   tmpEditorQueryStringKeyEDT,
                                                                                   CFQueryString.TemplateIDQueryStringKey
                                                                                   + Uri.EscapeUriString(
                                                                                       this.ddlDetailsDocumentsTemplate.
                                                                                           SelectedValue)
                                                                               }
                );

            // Same shape as the documents link, with the EDL suffix and the details links template
            // dropdown; its list counterpart is the hlEditListLinksTemplate link further down.
            hlEditDetailsLinksTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey, useAdminNoSkinUrl,
                                                                       new List<string>()
                                                                           {
                                                                               IDQueryStringKey +
                                                                               Uri.EscapeUriString(
                                                                                   this.ddlArticleDetailsTheme.
                                                                                       SelectedValue),
                                                                               tmpEditorQueryStringKey +
                                                                               tmpEditorQueryStringKeyEDL,
                                                                               CFQueryString.TemplateIDQueryStringKey
                                                                               + Uri.EscapeUriString(
                                                                                   this.ddlDetailsLinksTemplate.
                                                                                       SelectedValue)
                                                                           }
                );

            // Related articles in the details view use the EDR suffix, which the list related
            // articles link reuses with the list theme instead of the details theme.
            hlDetailsRelatedArticlesTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId,
                                                                             EditTemplateControlKey, useAdminNoSkinUrl,
                                                                             new List<string>()
                                                                                 {
                                                                                     IDQueryStringKey +
                                                                                     Uri.EscapeUriString(
                                                                                         this.
                                                                                             ddlArticleDetailsTheme.
                                                                                             SelectedValue),
                                                                                     tmpEditorQueryStringKey +
                                                                                     tmpEditorQueryStringKeyEDR,
                                                                                     CFQueryString.TemplateIDQueryStringKey
                                                                                     + Uri.EscapeUriString(
                                                                                         this.
                                                                                             ddlDetailsRelatedArticlesTemplate
                                                                                             .SelectedValue)
                                                                                 }
                );

            // The gallery select template is edited in the context of the details theme, with its
            // own EDGS editor suffix.
            hlEditGravityGallerySelectTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey,
                                                                               useAdminNoSkinUrl,
                                                                               new List<string>()
                                                                                   {
                                                                                       IDQueryStringKey +
                                                                                       Uri.EscapeUriString(
                                                                                           this.
                                                                                               ddlArticleDetailsTheme.
                                                                                               SelectedValue),
                                                                                       tmpEditorQueryStringKey +
                                                                                       tmpEditorQueryStringKeyEDGS,
                                                                                       CFQueryString.
                                                                                           TemplateIDQueryStringKey
                                                                                       + Uri.EscapeUriString(
                                                                                           this.
                                                                                               ddlGravityGallerySelectTemplate
                                                                                               .SelectedValue)
                                                                                   }
                );

            // From here on the links take their theme from ddlArticleListTheme, so they open
            // templates belonging to the list theme rather than the details theme.
            hlEditHtmlTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey, useAdminNoSkinUrl,
                                                               new List<string>()
                                                                   {
                                                                       IDQueryStringKey +
                                                                       Uri.EscapeUriString(
                                                                           this.ddlArticleListTheme.SelectedValue),
                                                                       tmpEditorQueryStringKey +
                                                                       tmpEditorQueryStringKeyEH,
                                                                       CFQueryString.TemplateIDQueryStringKey
                                                                       + Uri.EscapeUriString(
                                                                           this.ddlArticleListTemplate.SelectedValue)
                                                                   }
                );

            // Shares the EDT suffix with the details documents link; the two differ only in the
            // theme dropdown and the template dropdown read.
            hlEditListDocumentsHtmlTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey,
                                                                            useAdminNoSkinUrl,
                                                                            new List<string>()
                                                                                {
                                                                                    IDQueryStringKey +
                                                                                    Uri.EscapeUriString(
                                                                                        this.ddlArticleListTheme.
                                                                                            SelectedValue),
                                                                                    tmpEditorQueryStringKey +
                                                                                    tmpEditorQueryStringKeyEDT,
                                                                                    CFQueryString.TemplateIDQueryStringKey
                                                                                    + Uri.EscapeUriString(
                                                                                        this.
                                                                                            ddlListDocumentsTemplate.
                                                                                            SelectedValue)
                                                                                }
                );

            // List counterpart of the details links link: EDL suffix, list theme, list links
            // template dropdown.
            hlEditListLinksTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId, EditTemplateControlKey, useAdminNoSkinUrl,
                                                                    new List<string>()
                                                                        {
                                                                            IDQueryStringKey +
                                                                            Uri.EscapeUriString(
                                                                                this.ddlArticleListTheme.SelectedValue),
                                                                            tmpEditorQueryStringKey +
                                                                            tmpEditorQueryStringKeyEDL,
                                                                            CFQueryString.TemplateIDQueryStringKey
                                                                            + Uri.EscapeUriString(
                                                                                this.ddlListLinksTemplate.
                                                                                    SelectedValue)
                                                                        }
                );

            // List counterpart of the details related articles link: EDR suffix, list theme, list
            // related articles template dropdown.
            hlEditListRelatedArticlesTemplate.NavigateUrl = UrlResolve.GetUrl(TabId, ModuleId,
                                                                              EditTemplateControlKey, useAdminNoSkinUrl,
                                                                              new List<string>()
                                                                                  {
                                                                                      IDQueryStringKey +
                                                                                      Uri.EscapeUriString(
                                                                                          this.ddlArticleListTheme.
                                                                                              SelectedValue),
                                                                                      tmpEditorQueryStringKey +
                                                                                      tmpEditorQueryStringKeyEDR,
                                                                                      CFQueryString.TemplateIDQueryStringKey
                                                                                      + Uri.EscapeUriString(
                                                                                          this.
                                                                                              ddlListRelatedArticlesTemplate
                                                                                              .SelectedValue)
                                                                                  }
                );

            // The style sheets and scripts below are registered through this one ResourceManager
            // instance bound to the current page.
            var RM = new ResourceManager(Page);

            // The jQuery loader runs before the plugin scripts registered below are added.
            edsJquery.loadEdsJquery(this.Page, this.ControlPath, "");
            RM.RegisterStyleSheet("~/DesktopModules/LanraVexNews/Library/plugins/jquery.jgrowl/jquery.jgrowl.min.css");

            RM.RegisterStyleSheet("~/DesktopModules/LanraVexNews/Templates/BaseTemplates/css/LanraVexNewsStandards.css");

            RM.RegisterStyleSheet(
                                  "~/DesktopModules/LanraVexNews/Library/plugins/jquery.colorpicker/jquery.colorpicker.css"
                                  );
            RM.RegisterStyleSheet(
                                  "~/DesktopModules/LanraVexNews/Library/plugins/jquery.select2/select2.css");
            RM.RegisterStyleSheet(
                                  "~/DesktopModules/LanraVexNews/Library/plugins/jquery.bootstrap/css/bootstrap.min.css");
            RM.RegisterScript("~/DesktopModules/LanraVexNews/Library/js/ejs_production.js");
            RM.RegisterScript("~/DesktopModules/LanraVexNews/Library/plugins/jquery.colorpicker/jquery.colorpicker.js");
            RM.RegisterScript(
                              "~/DesktopModules/LanraVexNews/Library/plugins/jquery.ui.elruder/jquery.ui.elruder.js");
            RM.RegisterScript("~/DesktopModules/LanraVexNews/Library/plugins/jquery.select2/select2.min.js");

            // The date picker is loaded with the control path and the active culture name, so its
            // resources follow the current culture.
            RM.LoadDatePicker(this.ControlPath, activeCultureName);

            // The second argument is true only when the portal default language, lowercased,
            // differs from "en-us"; a default of "en-US" lowercases to "en-us" and yields false.
            RM.LoadBootstrapDateTimePicker(activeCultureName,
                                           PortalSettings.DefaultLanguage.ToLower() != "en-us");

            // This select2 build is registered in addition to the select2 files registered above.
            RM.RegisterStyleSheet(
                                  "~/DesktopModules/LanraVexNews/Library/plugins/select2-4.1.0-rc.0/css/select2.min.css");
            // This build is registered after the first select2 script, so on the page it follows
            // the earlier one.
            RM.RegisterScript("~/DesktopModules/LanraVexNews/Library/plugins/select2-4.1.0-rc.0/js/select2.min.js");

            // PortalSharingJS is set only while the sharing panel is visible, so no handler is
            // produced when the panel is hidden. The emitted script checks with typeof that
            // PortalSharingUpdateDependentListBoxes exists before binding it to the change event
            // of the sharing portal list box, so the page does not throw when that function is not
            // defined.
            if (pnlPortalSharing.Visible)
                PortalSharingJS =
                    "if(typeof PortalSharingUpdateDependentListBoxes !== 'undefined'){$('#" +
                    lbSharingPortalID.ClientID +
                    "').change(function(){PortalSharingUpdateDependentListBoxes();});}";

            // A null or empty filter list skips the whole block, including the compare dropdown
            // handlers for valueBoxFieldIds further down.
            if (customFieldFilters != null && customFieldFilters.Count > 0)
            {
                // Text box filters have two value inputs. Their control IDs follow the pattern
                // "{ModuleId}_{CustomFieldID}_ValueOneBox" and "..._ValueTwoBox", so those IDs must stay
                // in step with the code that creates the controls.
                if (customFieldFilters.Exists(o => o.CustomFieldType == CFType.TextBox))
                {
                    // Where is lazy; the filter is evaluated again each time one of the loops
                    // below enumerates it.
                    var customFields =
                        customFieldFilters.Where(o => o.CustomFieldType == CFType.TextBox);

                    // On a partial postback the script is registered with
                    // ScriptManager.RegisterStartupScript so it reaches the browser as part of the
                    // partial response; on a full request the snippets are appended to includeLBJS
                    // instead.
                    if (ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
                    {
                        // Collects the client IDs of both value boxes of every text box filter as
                        // a comma-separated list.
                        var clientIdList = string.Empty;

                        foreach (var cf in customFields)
                        {
                            // Looks up the first value box by the ID pattern
                            // "{ModuleId}_{CustomFieldID}_ValueOneBox"; with ModuleId 412 and
                            // CustomFieldID 7 that is "412_7_ValueOneBox". A missing control, or
                            // one of another type, gives null and is skipped.
                            var cfFilterActionValue =
                                this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                       cf.CustomFieldID +
                                                                       "_ValueOneBox") as TextBox;
                            if (cfFilterActionValue != null) clientIdList += cfFilterActionValue.ClientID + ",";

                            // The same variable is reused for the second value box; the null check
                            // after it refers to this second lookup.
                            cfFilterActionValue =
                                this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                       cf.CustomFieldID +
                                                                       "_ValueTwoBox") as TextBox;
                            if (cfFilterActionValue != null) clientIdList += cfFilterActionValue.ClientID + ",";

                            if (cfFilterActionValue != null) cfFilterActionValue.Dispose();
                        }

                        // Removes the trailing comma left by the loop, so client IDs "a" and "b"
                        // become "a,b". An empty list stays empty and the script then sets the
                        // variable to an empty string.
                        if (!string.IsNullOrEmpty(clientIdList))
                            clientIdList = clientIdList.Remove(clientIdList.Length - 1, 1);

                        // The script is keyed "cfFilterActionJSIncludeTB" on
                        // tblDefaultArticleFilterCF's type; it calls pageLoad() and then sets the
                        // global cfActionValueExcludeFromEDNmultinput to the ID list.
                        ScriptManager.RegisterStartupScript(tblDefaultArticleFilterCF, tblDefaultArticleFilterCF.GetType(),
                                                            "cfFilterActionJSIncludeTB",
                                                            "<script type=\"text/javascript\">pageLoad();var cfActionValueExcludeFromEDNmultinput=\"" +
                                                            clientIdList + "\";</script>",
                                                            false);
                    }
                    else
                    {
                        // The text box snippets are wrapped between
                        // CustomFieldFilterJSDocumentReady and
                        // CustomFieldFilterJSDocumentReadyEnd, so each per-control snippet sits
                        // inside that opening and closing pair.
                        includeLBJS += CustomFieldFilterJSDocumentReady;
                        // For every value box found, a snippet made of CustomFieldFilterTextBoxJS,
                        // the box's client ID and CustomFieldFilterTextBoxJSExtend is appended;
                        // boxes that are not found add nothing.
                        foreach (var cf in customFields)
                        {
                            var cfFilterActionValue =
                                this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                       cf.CustomFieldID +
                                                                       "_ValueOneBox") as TextBox;
                            if (cfFilterActionValue != null) includeLBJS += CustomFieldFilterTextBoxJS + cfFilterActionValue.ClientID + CustomFieldFilterTextBoxJSExtend;

                            // The second value box gets the same snippet as the first, so a filter
                            // with both boxes contributes two snippets.
                            cfFilterActionValue =
                                this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                       cf.CustomFieldID +
                                                                       "_ValueTwoBox") as TextBox;
                            if (cfFilterActionValue != null) includeLBJS += CustomFieldFilterTextBoxJS + cfFilterActionValue.ClientID + CustomFieldFilterTextBoxJSExtend;
                        }
                        includeLBJS += CustomFieldFilterJSDocumentReadyEnd;
                    }
                }

                // Tag cloud filters use a single ListBox with the ID
                // "{ModuleId}_{CustomFieldID}_ValueOneBox".
                if (customFieldFilters.Exists(o => o.CustomFieldType == CFType.TagCloud))
                {
                    // Tag cloud filters have one ListBox each, found by the same "_ValueOneBox" ID
                    // suffix the text boxes use, but cast to ListBox instead of TextBox.
                    var customFields =
                        customFieldFilters.Where(o => o.CustomFieldType == CFType.TagCloud);


                    // Same split as for text boxes: a startup script on a partial postback,
                    // appended to includeLBJS otherwise.
                    if (ScriptManager.GetCurrent(Page).IsInAsyncPostBack)
                    {
                        var clientIdList = string.Empty;


                        foreach (var cf in customFields)
                        {
                            var lbValueOne =
                                this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                       cf.CustomFieldID +
                                                                       "_ValueOneBox") as ListBox;

                            // Builds the comma-separated client ID list the same way as the text
                            // box branch, one entry per list box found.
                            if (lbValueOne != null) clientIdList += lbValueOne.ClientID + ",";
                        }

                        // Drops the trailing comma, so "x,y," becomes "x,y".
                        if (!string.IsNullOrEmpty(clientIdList))
                            clientIdList = clientIdList.Remove(clientIdList.Length - 1, 1);

                        // Registered under the key "cfFilterActionJSinclude", which differs from
                        // the text box key, so both scripts can be registered in the same
                        // response; this one sets the global variable without calling pageLoad().
                        ScriptManager.RegisterStartupScript(tblDefaultArticleFilterCF, tblDefaultArticleFilterCF.GetType(),
                                                            "cfFilterActionJSinclude",
                                                            "<script type=\"text/javascript\">var cfActionValueExcludeFromEDNmultinput=\"" +
                                                            clientIdList + "\";</script>",
                                                            false);
                    }
                    else
                    {
                        // On a full request each list box snippet is appended to includeLBJS on
                        // its own, without the document-ready prefix and suffix used for text
                        // boxes.
                        foreach (var cf in customFields)
                        {
                            var lbValueOne =
                                this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                       cf.CustomFieldID +
                                                                       "_ValueOneBox") as ListBox;

                            // The tag cloud snippet ends with
                            // CustomFieldFilterTagCloudSelectJSExtend instead of the text box
                            // suffix.
                            if (lbValueOne != null) includeLBJS += CustomFieldFilterTextBoxJS + lbValueOne.ClientID + CustomFieldFilterTagCloudSelectJSExtend;
                        }
                    }
                }

                // For each value-box field that has a compare dropdown, an onchange handler is
                // added. It hides the value inputs when a compare option is chosen and shows them
                // again when the option is cleared.
                if (valueBoxFieldIds.Count > 0)
                    foreach (var cfID in valueBoxFieldIds)
                    {
                        // The compare dropdown ID has no underscore before "value": for ModuleId
                        // 412 and field 7 it is "412_7value_compare", while the value controls use
                        // "412_7_value", "412_7_value_popup" and "412_7_ValueTwoBox". A field
                        // whose dropdown is not found gets no handler.
                        var rblcfFilterActionValueCompare =
                            this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                   cfID +
                                                                   "value_compare") as DropDownList;
                        if (rblcfFilterActionValueCompare != null)
                        {
                            // Starts a JavaScript assignment that the handler runs to store the
                            // IDs of the elements it shows or hides; the opening quote is closed
                            // further down.
                            var includeVisualPanelIDs = "var cfFilterActionValueCompareExcludeFromEDNVisibility=\"";
                            // Both branches collect the same three IDs; they differ only in
                            // whether an attribute is added to or removed from the value controls,
                            // depending on whether a compare option is currently selected.
                            if (string.IsNullOrEmpty(rblcfFilterActionValueCompare.SelectedValue))
                            {
                                var tbcfFilterActionValue1 =
                                    this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                           cfID +
                                                                           "_value") as
                                    DropDownList;
                                if (tbcfFilterActionValue1 != null)
                                {
                                    // Each ID is wrapped as "input_{ClientID}_input," so a control
                                    // with ClientID "dnn_x" adds "input_dnn_x_input,".
                                    includeVisualPanelIDs += "input_" + tbcfFilterActionValue1.ClientID + "_input,";
                                    tbcfFilterActionValue1.Attributes.Add("", "");
                                }

                                var pcfFilterActionValue1 =
                                    this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                           cfID +
                                                                           "_value_popup") as Panel;
                                // The popup panel only adds its ID to the list; no attribute is
                                // changed on it in either branch.
                                if (pcfFilterActionValue1 != null)
                                    includeVisualPanelIDs += "input_" + pcfFilterActionValue1.ClientID + "_input,";

                                var tbcfFilterActionValue2 =
                                    this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                           cfID +
                                                                           "_ValueTwoBox") as
                                    TextBox;
                                if (tbcfFilterActionValue2 != null)
                                {
                                    includeVisualPanelIDs += "input_" + tbcfFilterActionValue2.ClientID + "_input,";
                                    tbcfFilterActionValue2.Attributes.Add("", "");
                                }
                            }
                            else
                            {
                                // Same lookups as the branch above, used when a compare option is
                                // already selected.
                                var tbcfFilterActionValue1 =
                                    this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                           cfID +
                                                                           "_value") as
                                    DropDownList;
                                if (tbcfFilterActionValue1 != null)
                                {
                                    includeVisualPanelIDs += "input_" + tbcfFilterActionValue1.ClientID + "_input,";
                                    tbcfFilterActionValue1.Attributes.Remove("");
                                }

                                var pcfFilterActionValue1 =
                                    this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                           cfID +
                                                                           "_value_popup") as Panel;
                                if (pcfFilterActionValue1 != null)
                                    includeVisualPanelIDs += "input_" + pcfFilterActionValue1.ClientID + "_input,";

                                var tbcfFilterActionValue2 =
                                    this.phCustomFieldsFilters.FindControl(this.ModuleId + "_" +
                                                                           cfID +
                                                                           "_ValueTwoBox") as TextBox;
                                if (tbcfFilterActionValue2 != null)
                                {
                                    includeVisualPanelIDs += "input_" + tbcfFilterActionValue2.ClientID + "_input,";
                                    tbcfFilterActionValue2.Attributes.Remove("");
                                }
                            }

                            // When at least one control was found, this drops the trailing comma,
                            // so "input_a_input,input_b_input," becomes
                            // "input_a_input,input_b_input" before the closing quote and semicolon
                            // are added.
                            includeVisualPanelIDs = includeVisualPanelIDs.Substring(0, includeVisualPanelIDs.Length - 1);
                            includeVisualPanelIDs += "\";";

                            // When the new value is not empty, the handler assigns the ID list to
                            // a global variable and hides those elements and the labels within
                            // their parents; it turns the list into a selector with split and
                            // join, so "p,q" becomes "#p,#q". The empty-value branch shows the
                            // elements again but does not reassign the variable, so it uses the
                            // list as last assigned.
                            rblcfFilterActionValueCompare.Attributes.Add("onchange",
                                                                         "javascript:if($(this).val()!=''){" +
                                                                         includeVisualPanelIDs +
                                                                         " $('#'+cfFilterActionValueCompareExcludeFromEDNVisibility.split(',').join(',#')).hide();$('#'+cfFilterActionValueCompareExcludeFromEDNVisibility.split(',').join(',#')).parent().find('label').hide();$('#'+cfFilterActionValueCompareExcludeFromEDNVisibility.split(',').join('_input,#')).hide();}else{$('#'+cfFilterActionValueCompareExcludeFromEDNVisibility.split(',').join(',#')).show();$('#'+cfFilterActionValueCompareExcludeFromEDNVisibility.split(',').join(',#')).parent().find('label').show();$('#'+cfFilterActionValueCompareExcludeFromEDNVisibility.split(',').join('_input,#')).show();}");
                        }
                    }
            }

            // Appended on every PreRender, independent of the filter block above.
            // popupShowPageCFFilter caps the element's max width at the window width minus 10 and
            // opens it as a modal jQuery UI dialog at the top of the window, 750 pixels wide when
            // the window is wider than 750, otherwise the window width minus 20; a 600 pixel
            // window gives a max width of 590 and a dialog width of 580.
            CustomFieldFilterJSFunctions +=
                "function popupShowPageCFFilter(popupObj, cfFilterid){document.getElementById(popupObj).style.maxWidth = ($(window).width() - 10) + 'px';var a = popupObj;$('#'+popupObj).dialog({width:($(window).width() > 750) ? 750 : ($(window).width()-20),position: { my: 'top', at: 'top', of: $(window) },modal:true, close: function(event, ui) {}});}";

            // The portal configuration settings may be null; in that case the navigation is built
            // with UseAdminNoSkinUrl taken as false.
            var pConfigSettings = new SettingsController().GetPortalSettings(PortalId);
            // The generated navigation HTML replaces the literal's text and includes
            // pendingMessage and the control path.
            liAdminNavigation.Text = AdminTopButtons.GenerateHTML(PortalSettings, ModuleId, TabId, UserInfo,
                                                                  true, true, true, pendingMessage, _ControlPath,
                                                                  pConfigSettings != null ? pConfigSettings.UseAdminNoSkinUrl : false, "");

        }
    }
}
