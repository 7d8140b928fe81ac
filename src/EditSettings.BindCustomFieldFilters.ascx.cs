/*
 * Builds an HTML table of filter inputs for custom fields inside the phCustomFieldsFilters
 * placeholder, with one block of rows per field chosen by its control type. On a postback the
 * field list is rebuilt from a dash-separated id list posted in the hidden field hfAddedFields,
 * extended by the id picked in ddlFilterByCustomField when the add button was clicked. On a first
 * load the list comes from the portal-wide or module-level stored filter settings. Stored filter
 * values are written into the new controls only on a first load. The method fills the class
 * members customFieldFilters and valueBoxFieldIds, so other members of the class see the list it
 * settled on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvriRen.Modules.LanraVexNews;
using EvriRen.Modules.LanraVexNews.CustomFields;
using EvriRen.Modules.LanraVexNews.CommonHelper;
using EvriRen.Modules.LanraVexnews.Library;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
	{
        #region Show CF Filters Methods

        /// <summary>
        /// Returns nothing; its result is the assigned customFieldFilters member and the controls
        /// added to phCustomFieldsFilters. Controls are added only after the list check near the
        /// end, so every early return leaves the placeholder with no filter table at all.
        /// </summary>
        private void BindCustomFieldFilters()
        {
            // With more than one sharing portal selected no filter section is built at all; with
            // exactly one, that portal's id is used as the lookup key on postback, and with none the
            // portal id is used instead.
            if (sharingPortalIds.Count > 1)
                return;

            // On a postback the list is rebuilt from what the browser posted rather than from
            // stored settings, so fields added or removed on the page keep showing across round
            // trips.
            if (IsPostBack) {
                //let's check what's requested
                bool lcRefresh = true;
                // A posted value of "lcRefresh" on this control turns off reading the added-fields
                // list, so addedFieldIds stays null and the method returns without rendering
                // filters.
                if (Request.Form[cbFilterByCustomFields.UniqueID] != null && Request.Form[cbFilterByCustomFields.UniqueID].ToString() == "lcRefresh") {
                    lcRefresh = false;
                }

                // Stays null unless one of the two branches below parses a list; a null or empty
                // result ends the method without rendering.
                string[] addedFieldIds = null;
                if (lcRefresh) {//if user clicked on the add button
                    // A submit button's name appears in the posted form only when that button
                    // caused the submit, so a non-null entry here means the add button was
                    // clicked.
                    if (Request.Form[btnAddCFFilter.UniqueID] != null) {
                        // The add path needs both the picked field id and the current list. If
                        // either is missing from the post, or the picked value is not an integer,
                        // the method returns and no filters are built.
                        if (Request.Form[ddlFilterByCustomField.UniqueID] == null)
                            return;

                        int fieldId;
                        if (!int.TryParse(Request.Form[ddlFilterByCustomField.UniqueID].ToString(), out fieldId))
                            return;

                        //items on the list
                        if (Request.Form[hfAddedFields.UniqueID] == null)
                            return;

                        string itemList = Request.Form[hfAddedFields.UniqueID].ToString();

                        // Appends the new id only when it is not already in the list wrapped in
                        // dashes. Example: with fieldId 5, "-3-7-" becomes "-3-7-5-", "3-7" (no
                        // trailing dash) becomes "3-7-5-", and an empty list becomes "-5-". With
                        // fieldId 7, "-3-7-" is left as it is.
                        if (!itemList.Contains("-" + fieldId + "-")) {//let's add this one
                            if (itemList.EndsWith("-"))
                                itemList = itemList + fieldId + "-";
                            else
                                itemList = itemList + "-" + fieldId + "-";
                        }
                        // Splitting on '-' with empty entries removed turns "-3-7-5-" into
                        // ["3","7","5"], so leading, trailing or doubled dashes never produce
                        // empty tokens.
                        addedFieldIds = itemList.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                    else if (Request.Form.AllKeys.Contains(hfAddedFields.UniqueID)) //refresh after remove button click
                    {
                        // This is the path taken when the add button was not posted but the hidden
                        // field was. The list is taken exactly as posted, and an empty value
                        // leaves addedFieldIds null.
                        var itemList = Request.Form[hfAddedFields.UniqueID].ToString();
                        if (!string.IsNullOrEmpty(itemList))
                            addedFieldIds = itemList.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                }

                // Null here means one of three things: the "lcRefresh" marker turned reading off,
                // neither the add button nor the hidden field was posted, or the hidden field was
                // empty.
                if (addedFieldIds == null)
                    return;
                // An empty array after splitting happens when the posted list held only dashes,
                // for example "--".
                if (addedFieldIds.Length == 0)
                    return;

                //validate passed items
                string validFieldIds = string.Empty;
                // Rebuilds the list from the tokens that parse as 32-bit integers and drops the
                // rest. Example: ["3","x","7"] gives "3-7-". A token too large for Int32, such as
                // "99999999999", also fails TryParse and is dropped.
                foreach (string item in addedFieldIds) {
                    int parsedId;
                    if (Int32.TryParse(item, out parsedId)) {
                        validFieldIds += item + "-";
                    }
                }
                //review last char
                if (validFieldIds.Length == 0)
                    return;
                // Removes the trailing dash, so "3-7-" becomes "3-7", the form passed to
                // GetFilterCustomFieldsByList below. The length check above guarantees there is a
                // character to remove.
                validFieldIds = validFieldIds.Remove((validFieldIds.Length - 1), 1);
                //Load PostBack Data

                customFieldFilters = CustomFieldsDB.GetFilterCustomFieldsByList(sharingPortalIds.Count == 0 ? PortalId : sharingPortalIds[0], validFieldIds);
            }//end postback
            else if (GetInGeneralSettingsFlag()) {
                // In the general settings context the portal-wide filter fields are loaded, with
                // null passed for the module argument.
                customFieldFilters = CustomFieldsDB.GetFilterCustomFields(PortalId, null);
            }
            else {
                // Outside general settings, the module's own filter settings decide the source.
                // IsPortalFilterSettingsSource picks the portal-wide list; otherwise the
                // module-level list keyed by ModuleId is used. If no settings object comes back,
                // customFieldFilters is not assigned here and keeps whatever value the member
                // already holds.
                var cfFilterSettingsInicialization = SettingsDB.GetCfFilterSettingsInicialization(PortalId, ModuleId);

                if (cfFilterSettingsInicialization != null) {
                    if (cfFilterSettingsInicialization.IsPortalFilterSettingsSource) {
                        customFieldFilters = CustomFieldsDB.GetFilterCustomFields(PortalId, null);
                    }
                    else {
                        customFieldFilters = CustomFieldsDB.GetFilterCustomFields(null, ModuleId);
                    }
                }
            }

            // When the list is null or empty, nothing is added to the placeholder, not even the
            // table tags.
            if (customFieldFilters != null && customFieldFilters.Count > 0) {
                // Lists rebuilt on a postback are sorted by Name before rendering. First-load
                // lists keep the order in which the data layer returned them.
                if (IsPostBack)
                    customFieldFilters = customFieldFilters.OrderBy(x => x.Name).ToList();

                phCustomFieldsFilters.Controls.Add(new LiteralControl("<table>"));

                // Each field writes its cells after a looked-up opening fragment, followed by a
                // spacer row. Because the switch has no default branch, a control type not listed
                // below produces only the spacer row.
                foreach (var cf in customFieldFilters) {
                    switch (cf.ControlType) {
                        // These four single-value types share one layout: a first operator list
                        // and value box, a logical operator list, then a second operator list and
                        // value box in their own panel.
                        case CFControlType.InputBox:
                        case CFControlType.InputDecimalBox:
                        case CFControlType.InputCurrencyBox:
                        case CFControlType.DateTimeCalendarBox:
                            {
                                // Every control ID in this block starts with ModuleId and
                                // CustomFieldID; for example, module 412 and field 9 give
                                // "412_9_cfFilterPanel". This keeps IDs unique when several fields
                                // share the placeholder and the same from one request to the next,
                                // so posted data can be matched back to rebuilt controls.
                                var panelID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterPanel";
                                // The panel id is spliced between two looked-up fragments. The
                                // same panelID is spliced again into the literal in the last cell,
                                // so both must be built from the same value.
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(12652) + panelID + StringTable.StringLookup.F17V60guUO(2178)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>" + cf.Name + "</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));

                                var ddlCFOperator = new DropDownList();
                                ddlCFOperator.ID = ModuleId + "_" + cf.CustomFieldID + "_ValueOneComparisonOperator";
                                // Each entry's Value becomes the visible text and its Key the item
                                // value; the stored "op" setting is matched against the Key when
                                // it is restored.
                                foreach (var item in comparisonOperatorTexts) {
                                    ddlCFOperator.Items.Add(new ListItem(item.Value, item.Key));
                                }
                                phCustomFieldsFilters.Controls.Add(ddlCFOperator);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                var tbCFVal = new TextBox();
                                tbCFVal.ID = ModuleId + "_" + cf.CustomFieldID + "_ValueOneBox";
                                phCustomFieldsFilters.Controls.Add(tbCFVal);

                                //validators
                                var cftbValidator = new CompareValidator();
                                // With Operator set to DataTypeCheck, the validator only checks
                                // that the text converts to the chosen type and compares it
                                // against no other value. An empty box passes, as with any
                                // validator other than a required-field one.
                                cftbValidator.ID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterBoxValidator";
                                cftbValidator.ControlToValidate = tbCFVal.ID;
                                cftbValidator.Display = ValidatorDisplay.Dynamic;

                                if (cf.ControlType == CFControlType.InputBox) {
                                    cftbValidator.Type = ValidationDataType.Integer;
                                    cftbValidator.ErrorMessage = StringTable.StringLookup.F17V60guUO(12786);
                                }
                                else if (cf.ControlType == CFControlType.InputDecimalBox) {
                                    cftbValidator.Type = ValidationDataType.Double;
                                    cftbValidator.ErrorMessage = StringTable.StringLookup.F17V60guUO(12846);
                                }
                                else if (cf.ControlType == CFControlType.InputCurrencyBox) {
                                    cftbValidator.Type = ValidationDataType.Currency;
                                    cftbValidator.ErrorMessage = StringTable.StringLookup.F17V60guUO(12906);
                                }
                                cftbValidator.Operator = ValidationCompareOperator.DataTypeCheck;
                                cftbValidator.CssClass = "normalRed";
                                cftbValidator.SetFocusOnError = true;
                                // The validation group limits these validators to validation
                                // triggered for the "LanraVexNewsFilterSettings" group.
                                cftbValidator.ValidationGroup = "LanraVexNewsFilterSettings";

                                phCustomFieldsFilters.Controls.Add(cftbValidator);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                var ddlCFFilterOp = new DropDownList();
                                ddlCFFilterOp.ID = ModuleId + "_" + cf.CustomFieldID + "_LogicalOperator";
                                // The first item carries an empty value, so leaving this list at
                                // its first entry posts "" rather than one of the logical
                                // operators.
                                ddlCFFilterOp.Items.Add(new ListItem(StringTable.StringLookup.F17V60guUO(13022), ""));
                                // valueBoxFieldIds is a class member, not a local, so the ids stay
                                // available after this call. Only these four control types append
                                // to it, and nothing here removes entries.
                                valueBoxFieldIds.Add(cf.CustomFieldID.ToString());
                                //load op
                                foreach (var item in logicalOperatorOptions) {
                                    ddlCFFilterOp.Items.Add(new ListItem(item.Value, item.Key));
                                }
                                phCustomFieldsFilters.Controls.Add(ddlCFFilterOp);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                // The second operator list and value box are grouped in a Panel
                                // with its own ID, so they render inside one container element.
                                var pnCFContainer = new Panel();
                                pnCFContainer.ID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterContainerPanel";
                                var ddlCFOperatorContainer = new DropDownList();
                                ddlCFOperatorContainer.ID = ModuleId + "_" + cf.CustomFieldID + "_ValueTwoComparisonOperator";
                                //load op
                                foreach (var item in comparisonOperatorTexts) {
                                    ddlCFOperatorContainer.Items.Add(new ListItem(item.Value, item.Key));
                                }

                                pnCFContainer.Controls.Add(ddlCFOperatorContainer);
                                pnCFContainer.Controls.Add(new LiteralControl("&nbsp;"));
                                var tbCFValContainer = new TextBox();
                                tbCFValContainer.ID = ModuleId + "_" + cf.CustomFieldID + "_ValueTwoBox";
                                pnCFContainer.Controls.Add(tbCFValContainer);
                                phCustomFieldsFilters.Controls.Add(pnCFContainer);

                                //validators
                                if (cf.ControlType == CFControlType.InputBox || cf.ControlType == CFControlType.InputDecimalBox || cf.ControlType == CFControlType.InputCurrencyBox) {
                                    var cftbContainerValidator = new CompareValidator();
                                    cftbContainerValidator.ID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterContainerBoxValidator";
                                    cftbContainerValidator.ControlToValidate = tbCFValContainer.ID;
                                    cftbContainerValidator.Display = ValidatorDisplay.Dynamic;

                                    if (cf.ControlType == CFControlType.InputBox) {
                                        cftbContainerValidator.Type = ValidationDataType.Integer;
                                        cftbContainerValidator.ErrorMessage = StringTable.StringLookup.F17V60guUO(12786);
                                    }
                                    else if (cf.ControlType == CFControlType.InputDecimalBox) {
                                        cftbContainerValidator.Type = ValidationDataType.Double;
                                        cftbContainerValidator.ErrorMessage = StringTable.StringLookup.F17V60guUO(12846);
                                    }
                                    else if (cf.ControlType == CFControlType.InputCurrencyBox) {
                                        cftbContainerValidator.Type = ValidationDataType.Currency;
                                        cftbContainerValidator.ErrorMessage = StringTable.StringLookup.F17V60guUO(12906);
                                    }
                                    cftbContainerValidator.Operator = ValidationCompareOperator.DataTypeCheck;
                                    cftbContainerValidator.CssClass = "normalRed";
                                    cftbContainerValidator.SetFocusOnError = true;
                                    cftbContainerValidator.ValidationGroup = "LanraVexNewsFilterSettings";

                                    phCustomFieldsFilters.Controls.Add(cftbContainerValidator);
                                }

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                // The last cell has the same shape in all five cases: looked-up
                                // fragments joined with "ModuleId_CustomFieldID", the panelID and
                                // the bare CustomFieldID. A change to this shape has to be made in
                                // every case.
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13096) + ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13244) + panelID + StringTable.StringLookup.F17V60guUO(7432) + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13404)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));

                                // Stored values are written in only on a first load. On a postback
                                // the controls are left to the posted data matched to them by ID.
                                if (!IsPostBack) {
                                    if (cf.ControlType == CFControlType.DateTimeCalendarBox) {

                                        DateTime dt;
                                        // Casting an absent element to string yields null, and
                                        // TryParse rejects null, so a missing "CFValue" leaves the
                                        // box empty instead of throwing.
                                        if (DateTime.TryParse((string)cf.Values.Root.Element("CFValue"), out dt)) {
                                            // The stored date is passed through
                                            // ConvertDateTimeFromUTC with the portal settings and
                                            // printed with DateTime.ToString(), which uses the
                                            // current culture's default format.
                                            dt = dt.ConvertDateTimeFromUTC(PortalSettings);
                                            tbCFVal.Text = dt.ToString();
                                        }

                                        // The lookup guards the assignment, because SelectedValue
                                        // rejects a value that is not in the list. An unknown or
                                        // missing "op" leaves the first item selected.
                                        if (ddlCFOperator.Items.FindByValue((string)cf.Values.Root.Element("op")) != null)
                                            ddlCFOperator.SelectedValue = (string)cf.Values.Root.Element("op");

                                        // The second comparison is restored only when
                                        // "CFValueContainerMin" is present and parses. Otherwise
                                        // the second operator list and the logical operator list
                                        // keep their defaults, even if their own values were
                                        // stored.
                                        if (!string.IsNullOrEmpty((string)cf.Values.Root.Element("CFValueContainerMin")) && DateTime.TryParse((string)cf.Values.Root.Element("CFValueContainerMin"), out dt)) {
                                            dt = dt.ConvertDateTimeFromUTC(PortalSettings);
                                            tbCFValContainer.Text = dt.ToString();

                                            if (ddlCFOperatorContainer.Items.FindByValue((string)cf.Values.Root.Element("ValContainerConditionContainer")) != null)
                                                ddlCFOperatorContainer.SelectedValue = (string)cf.Values.Root.Element("ValContainerConditionContainer");

                                            if (ddlCFFilterOp.Items.FindByValue((string)cf.Values.Root.Element("OpContainer")) != null)
                                                ddlCFFilterOp.SelectedValue = (string)cf.Values.Root.Element("OpContainer");
                                        }
                                    }
                                    else if (cf.ControlType == CFControlType.InputDecimalBox) {

                                        decimal value;
                                        // decimal.TryParse and ToString both use the current
                                        // culture, so how the stored text is read depends on that
                                        // culture's number format.
                                        if (decimal.TryParse((string)cf.Values.Root.Element("CFValue"), out value)) {
                                            tbCFVal.Text = value.ToString(CultureInfo.CurrentCulture);
                                        }

                                        if (ddlCFOperator.Items.FindByValue((string)cf.Values.Root.Element("op")) != null)
                                            ddlCFOperator.SelectedValue = (string)cf.Values.Root.Element("op");

                                        if (!string.IsNullOrEmpty((string)cf.Values.Root.Element("CFValueContainerMin")) && decimal.TryParse((string)cf.Values.Root.Element("CFValueContainerMin"), out value)) {
                                            tbCFValContainer.Text = value.ToString(CultureInfo.CurrentCulture);

                                            if (ddlCFOperatorContainer.Items.FindByValue((string)cf.Values.Root.Element("ValContainerConditionContainer")) != null)
                                                ddlCFOperatorContainer.SelectedValue = (string)cf.Values.Root.Element("ValContainerConditionContainer");

                                            if (ddlCFFilterOp.Items.FindByValue((string)cf.Values.Root.Element("OpContainer")) != null)
                                                ddlCFFilterOp.SelectedValue = (string)cf.Values.Root.Element("OpContainer");
                                        }
                                    }
                                    else if (cf.ControlType == CFControlType.InputCurrencyBox) {

                                        decimal value;
                                        if (decimal.TryParse((string)cf.Values.Root.Element("CFValue"), out value)) {
                                            // "{0:c}" formats with the current culture's currency
                                            // pattern; for example, 12.5 shows as "$12.50" under
                                            // en-US.
                                            tbCFVal.Text = string.Format("{0:c}", value);
                                        }

                                        if (ddlCFOperator.Items.FindByValue((string)cf.Values.Root.Element("op")) != null)
                                            ddlCFOperator.SelectedValue = (string)cf.Values.Root.Element("op");

                                        if (!string.IsNullOrEmpty((string)cf.Values.Root.Element("CFValueContainerMin")) && decimal.TryParse((string)cf.Values.Root.Element("CFValueContainerMin"), out value)) {
                                            tbCFValContainer.Text = string.Format("{0:c}", value);

                                            if (ddlCFOperatorContainer.Items.FindByValue((string)cf.Values.Root.Element("ValContainerConditionContainer")) != null)
                                                ddlCFOperatorContainer.SelectedValue = (string)cf.Values.Root.Element("ValContainerConditionContainer");

                                            if (ddlCFFilterOp.Items.FindByValue((string)cf.Values.Root.Element("OpContainer")) != null)
                                                ddlCFFilterOp.SelectedValue = (string)cf.Values.Root.Element("OpContainer");
                                        }
                                    }
                                    else {
                                        // Within this block the remaining type is InputBox, whose
                                        // stored text is shown as is without parsing. A missing
                                        // element gives null, which leaves the box empty.
                                        tbCFVal.Text = (string)cf.Values.Root.Element("CFValue");

                                        if (ddlCFOperator.Items.FindByValue((string)cf.Values.Root.Element("op")) != null)
                                            ddlCFOperator.SelectedValue = (string)cf.Values.Root.Element("op");

                                        // For InputBox the second value is copied as stored text
                                        // whenever it is non-empty, with no parse check.
                                        if (!string.IsNullOrEmpty((string)cf.Values.Root.Element("CFValueContainerMin"))) {
                                            tbCFValContainer.Text = (string)cf.Values.Root.Element("CFValueContainerMin");

                                            if (ddlCFOperatorContainer.Items.FindByValue((string)cf.Values.Root.Element("ValContainerConditionContainer")) != null)
                                                ddlCFOperatorContainer.SelectedValue = (string)cf.Values.Root.Element("ValContainerConditionContainer");

                                            if (ddlCFFilterOp.Items.FindByValue((string)cf.Values.Root.Element("OpContainer")) != null)
                                                ddlCFFilterOp.SelectedValue = (string)cf.Values.Root.Element("OpContainer");
                                        }
                                    }

                                }

                                break;
                            }
                        // The check box layout has no operator lists. It writes the name cell,
                        // looked-up fragments around cf.Token, the check box, a closing fragment
                        // and the shared last cell.
                        case CFControlType.CheckBox:
                            {
                                var panelID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterPanel";

                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(12652) + panelID + StringTable.StringLookup.F17V60guUO(2178)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>" + cf.Name + "</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13618)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13656) + cf.Token + StringTable.StringLookup.F17V60guUO(13770)));

                                var cbCFFilter = new CheckBox();
                                cbCFFilter.ID = ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13886);
                                // The bool cast requires the looked-up element to be present and
                                // hold a boolean value; if it does not, the cast throws instead of
                                // leaving the box clear.
                                if (!IsPostBack)
                                    cbCFFilter.Checked = (bool)cf.Values.Root.Element(StringTable.StringLookup.F17V60guUO(13906));

                                phCustomFieldsFilters.Controls.Add(cbCFFilter);
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13920)));

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13096) + ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13244) + panelID + StringTable.StringLookup.F17V60guUO(7432) + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13404)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                break;
                            }
                        // The list box shows every element of the field as an item whose value is
                        // its FieldElementID, and it allows several items to be selected.
                        case CFControlType.ListBox:
                            {
                                var panelID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterPanel";

                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(12652) + panelID + StringTable.StringLookup.F17V60guUO(2178)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>" + cf.Name + "</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(14010)));

                                var lbCFFilter = new ListBox
                                {
                                    ID = ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(6900),
                                    SelectionMode = ListSelectionMode.Multiple
                                };

                                var elements = CustomFieldsDB.GetMultiControlsElementsLocEditArticlesWithValue(0, cf.CustomFieldID, string.Empty);
                                if (elements.Any()) {
                                    foreach (var element in elements)
                                        lbCFFilter.Items.Add(new ListItem(element.Text, element.FieldElementID.ToString()));
                                }

                                // Each stored child element's "id" attribute names an item to
                                // preselect, and ids with no matching item are skipped. A child
                                // without an "id" attribute throws at .Value.
                                if (!IsPostBack && cf.Values.Root.Elements().Any()) {
                                    foreach (var fieldElement in cf.Values.Root.Elements()) {
                                        if (lbCFFilter.Items.FindByValue(fieldElement.Attribute("id").Value) != null)
                                            lbCFFilter.Items.FindByValue(fieldElement.Attribute("id").Value).Selected = true;
                                    }
                                }

                                phCustomFieldsFilters.Controls.Add(lbCFFilter);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13096) + ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13244) + panelID + StringTable.StringLookup.F17V60guUO(7432) + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13404)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                break;
                            }
                        // Unlike the other list types, the check box list gets its own logical
                        // operator list, restored from cf.LogicalOperator rather than from the
                        // stored values document.
                        case CFControlType.CheckBoxList:
                            {
                                var panelID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterPanel";

                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(12652) + panelID + StringTable.StringLookup.F17V60guUO(2178)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>" + cf.Name + "</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));

                                var ddLogicalOperatorCtrl = new DropDownList();
                                ddLogicalOperatorCtrl.ID = ModuleId + "_" + cf.CustomFieldID + "_LogicalOperator";
                                foreach (var item in logicalOperatorOptions) {
                                    ddLogicalOperatorCtrl.Items.Add(new ListItem(item.Value, item.Key));
                                }
                                phCustomFieldsFilters.Controls.Add(ddLogicalOperatorCtrl);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(14054)));

                                var cblCFFilter = new CheckBoxList();
                                cblCFFilter.ID = ModuleId + "_" + cf.CustomFieldID + "_ValueOneBox";
                                // With two columns and horizontal direction, items fill left to
                                // right two per row; for example, five elements give three rows,
                                // the last holding one item.
                                cblCFFilter.RepeatDirection = RepeatDirection.Horizontal;
                                cblCFFilter.RepeatLayout = RepeatLayout.Table;
                                cblCFFilter.RepeatColumns = 2;

                                var elements = CustomFieldsDB.GetMultiControlsElementsLocEditArticlesWithValue(0, cf.CustomFieldID, string.Empty);
                                if (elements.Any()) {
                                    foreach (var element in elements) {
                                        var cblElement = new ListItem();
                                        // Each item's text is wrapped in two looked-up fragments
                                        // and carries a looked-up onClick script. Its value is the
                                        // FieldElementID that stored selections are matched
                                        // against.
                                        cblElement.Text = StringTable.StringLookup.F17V60guUO(14112) + element.Text + StringTable.StringLookup.F17V60guUO(14128);
                                        cblElement.Value = element.FieldElementID.ToString();
                                        cblElement.Attributes.Add("onClick", StringTable.StringLookup.F17V60guUO(14162));
                                        cblCFFilter.Items.Add(cblElement);
                                    }
                                }

                                if (!IsPostBack) {
                                    if (cf.Values.Root.Elements().Any()) {
                                        foreach (var fieldElement in cf.Values.Root.Elements()) {
                                            if (cblCFFilter.Items.FindByValue(fieldElement.Attribute("id").Value) != null)
                                                cblCFFilter.Items.FindByValue(fieldElement.Attribute("id").Value).Selected = true;
                                        }
                                    }

                                    if (ddLogicalOperatorCtrl.Items.FindByValue(cf.LogicalOperator) != null)
                                        ddLogicalOperatorCtrl.SelectedValue = cf.LogicalOperator;
                                }
                                phCustomFieldsFilters.Controls.Add(cblCFFilter);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13096) + ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13244) + panelID + StringTable.StringLookup.F17V60guUO(7432) + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13404)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));

                                break;
                            }
                        // The radio list is built like the check box list but without the logical
                        // operator list or item scripts. Its items come from the same element
                        // query.
                        case CFControlType.RadioButtonList:
                            {
                                var panelID = ModuleId + "_" + cf.CustomFieldID + "_cfFilterPanel";

                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(12652) + panelID + StringTable.StringLookup.F17V60guUO(2178)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>" + cf.Name + "</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(14010)));

                                var rblCFFilter = new RadioButtonList();
                                rblCFFilter.ID = ModuleId + "_" + cf.CustomFieldID + "_ValueOneBox";
                                rblCFFilter.RepeatDirection = RepeatDirection.Horizontal;
                                rblCFFilter.RepeatLayout = RepeatLayout.Table;
                                rblCFFilter.RepeatColumns = 2;

                                var elements = CustomFieldsDB.GetMultiControlsElementsLocEditArticlesWithValue(0, cf.CustomFieldID, string.Empty);
                                if (elements.Any()) {
                                    foreach (var element in elements) {
                                        rblCFFilter.Items.Add(new ListItem(element.Text, element.FieldElementID.ToString()));
                                    }
                                }

                                // Preselection uses the same "id" attribute matching as the list
                                // box, and only on a first load.
                                if (!IsPostBack && cf.Values.Root.Elements().Any()) {
                                    foreach (var fieldElement in cf.Values.Root.Elements()) {
                                        if (rblCFFilter.Items.FindByValue(fieldElement.Attribute("id").Value) != null)
                                            rblCFFilter.Items.FindByValue(fieldElement.Attribute("id").Value).Selected = true;
                                    }
                                }

                                phCustomFieldsFilters.Controls.Add(rblCFFilter);

                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("<td>"));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl(StringTable.StringLookup.F17V60guUO(13096) + ModuleId + "_" + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13244) + panelID + StringTable.StringLookup.F17V60guUO(7432) + cf.CustomFieldID + StringTable.StringLookup.F17V60guUO(13404)));
                                phCustomFieldsFilters.Controls.Add(new LiteralControl("</td>"));
                                break;
                            }
                    }

                    // After every field, including one of an unlisted control type, a spacer row
                    // spanning five columns separates it from the next.
                    phCustomFieldsFilters.Controls.Add(new LiteralControl("<tr><td colspan=\"5\"><br /></td></tr>"));
                }
                phCustomFieldsFilters.Controls.Add(new LiteralControl("</table>"));
            }
        }
        #endregion
    }
}
