/*
 * Saves the custom-field filter form on the settings page into storage for either the portal or
 * this module. It first runs the two DeleteUnused calls for the chosen scope. It then walks
 * customFieldFilters, reads each field's controls from phCustomFieldsFilters by id, and builds
 * either a typed filter object or an "a"-joined list of ids. It writes each result through
 * CustomFieldsDB for the same scope it used for the deletes. The code depends on members of the
 * partial EditSettings class: customFieldFilters, comparisonOperatorTexts,
 * acceptedLogicalOperators and the scope controls. When filtering is on, the returned flag is read
 * back from storage.
 */
namespace EvriRen.Modules.LanraVexNews.Administration {
    using EvriRen.Modules.LanraVexnews.Library;
    using EvriRen.Modules.LanraVexNews.CustomFields;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    
    
    public partial class EditSettings : AdminModuleBase {
        
        /// <summary>
        /// Saves the custom-field filters entered in phCustomFieldsFilters and returns true only
        /// when at least one filter remains stored for the chosen scope. When inGeneralSettings
        /// is set, filters are stored under PortalId with a null module; otherwise, when
        /// articleSettingsFromModule is set, they are stored under ModuleId with a null portal. When
        /// neither is set, stale filters are deleted but nothing new is written. The method returns false whenever
        /// filtering is off or there are no filters.
        /// </summary>
        private bool SaveCustomFieldFilters() {
            // articleSettingsFromModule is true only when the article settings source is "1" (this
            // module). Otherwise this module does not keep its own filters, so no insert below runs
            // for the module scope.
            bool articleSettingsFromModule = rblArticleSettingsSource.SelectedValue == "1";
            // The scope is chosen in the same order at every later step: inGeneralSettings is
            // tested before articleSettingsFromModule. When both are true, every delete, insert
            // and the final check use PortalId, and no module-scoped call is made.
            bool inGeneralSettings = GetInGeneralSettingsFlag();
            // Filtering counts as on only when the box is ticked and customFieldFilters holds at
            // least one entry. A null or empty list takes the else branch, which only deletes and
            // returns false.
            if (cbFilterByCustomFields.Checked && customFieldFilters != null && customFieldFilters.Count > 0) {
                if (inGeneralSettings) {
                    // Deletes run before any insert, so rows from earlier saves are handled before
                    // the loop writes the current form values. The first two branches pass the
                    // current filter list; the third passes null instead.
                    CustomFieldsDB.DeleteUnusedFiltersByMultiCF(PortalId, null, customFieldFilters);
                }
                else if (articleSettingsFromModule) {
                    CustomFieldsDB.DeleteUnusedFiltersByMultiCF(null, ModuleId, customFieldFilters);
                }
                else {
                    // With neither scope flag set, the module scope gets null in place of the
                    // list. No insert below runs for this case, so the final check reads back only
                    // what these deletes leave for ModuleId.
                    CustomFieldsDB.DeleteUnusedFiltersByMultiCF(null, ModuleId, null);
                }
                // A second delete runs against the single-field store with the same three-way
                // scope choice. The list types below write through InsertUpdateFilterByMultiCF,
                // while the typed ones use the InsertUpdateCFFilter calls.
                if (inGeneralSettings) {
                    CustomFieldsDB.DeleteUnusedFiltersBySingleCF(PortalId, null, customFieldFilters);
                }
                else if (articleSettingsFromModule) {
                    CustomFieldsDB.DeleteUnusedFiltersBySingleCF(null, ModuleId, customFieldFilters);
                }
                else {
                    CustomFieldsDB.DeleteUnusedFiltersBySingleCF(null, ModuleId, null);
                }
                // Each control is found by the id pattern ModuleId_CustomFieldID_suffix; for
                // example, module 12 and field 5 give "12_5_ValueOneBox". A missing control, an
                // unparsable value or an operator not found in comparisonOperatorTexts skips that field
                // silently. Because the stale rows were already deleted, a skipped field leaves no
                // stored filter at all.
                foreach (EvriRen.Modules.LanraVexNews.CustomFields.CFFilter filter in customFieldFilters) {
                    // Each case builds its own object or string. A control type with no matching
                    // case falls out of the switch with nothing written, and so do the four
                    // text-like types at the end.
                    switch (filter.ControlType) {
                        case CFControlType.Integer:
                            EvriRen.Modules.LanraVexNews.CustomFields.CFFilterInteger cfFilterInteger = new EvriRen.Modules.LanraVexNews.CustomFields.CFFilterInteger();
                            cfFilterInteger.CustomFieldID = filter.CustomFieldID;
                            // FindControl gives null when no control has the id. An explicit cast
                            // of a control of another type would throw InvalidCastException
                            // instead of yielding null.
                            TextBox tbValueOne = ((TextBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            DropDownList ddlOperatorOne = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneComparisonOperator")));
                            int valueOne;
                            // The first condition needs all four checks to pass: both controls
                            // present, the trimmed text parsing as an int, and the chosen operator
                            // being a key of comparisonOperatorTexts. Text such as "12.5" or an
                            // empty box fails TryParse.
                            if (((tbValueOne != null) 
                                        && ((ddlOperatorOne != null) 
                                        && (int.TryParse(tbValueOne.Text.Trim(), out valueOne) && comparisonOperatorTexts.ContainsKey(ddlOperatorOne.SelectedValue))))) {
                                cfFilterInteger.ValueOne = valueOne;
                                cfFilterInteger.ComparisonOperatorOne = ddlOperatorOne.SelectedValue;
                                // QueryRule is built as text: "x.", then the operator value, a
                                // space and the number. With an operator value of ">" and a value
                                // of 5, the rule is "x.> 5".
                                cfFilterInteger.QueryRule = ("x." +
                                    (cfFilterInteger.ComparisonOperatorOne + (" " +
                                    (cfFilterInteger.ValueOne))));
                                // The second condition is optional. It is read only when a
                                // logical-operator control exists and its value is a key of
                                // acceptedLogicalOperators.
                                DropDownList ddlLogicalOperator = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_LogicalOperator")));
                                if (((ddlLogicalOperator != null) 
                                            && acceptedLogicalOperators.ContainsKey(ddlLogicalOperator.SelectedValue))) {
                                    // tbValueOne and valueOne are reused for the second box. The
                                    // first value was already copied into cfFilterInteger, so
                                    // overwriting them loses nothing.
                                    tbValueOne = ((TextBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueTwoBox")));
                                    DropDownList ddlOperatorTwo = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueTwoComparisonOperator")));
                                    if (((tbValueOne != null) 
                                                && (int.TryParse(tbValueOne.Text.Trim(), out valueOne) && comparisonOperatorTexts.ContainsKey(ddlOperatorTwo.SelectedValue)))) {
                                        cfFilterInteger.LogicalOperator = ddlLogicalOperator.SelectedValue;
                                        cfFilterInteger.ValueTwo = valueOne;
                                        cfFilterInteger.ComparisonOperatorTwo = ddlOperatorTwo.SelectedValue;
                                        // Continuing the example, a logical operator "AND", a
                                        // second operator "<=" and a value of 10 give "x.> 5 AND
                                        // x.<= 10". If the second value or operator fails its
                                        // check, the two-value fields stay unset and the
                                        // one-condition rule is saved.
                                        cfFilterInteger.QueryRule = (
                                            (cfFilterInteger.QueryRule + (" " +
                                            (cfFilterInteger.LogicalOperator + (" x." +
                                            (cfFilterInteger.ComparisonOperatorTwo + (" " +
                                            (cfFilterInteger.ValueTwo.Value))))))));
                                    }
                                }
                                // The insert sits inside the first-condition check, so only a
                                // field with a valid first value and operator is written. With
                                // neither scope flag set, nothing is written.
                                if (inGeneralSettings) {
                                    CustomFieldsDB.InsertUpdateCFFilterInteger(PortalId, null, cfFilterInteger);
                                }
                                else if (articleSettingsFromModule) {
                                    CustomFieldsDB.InsertUpdateCFFilterInteger(null, ModuleId, cfFilterInteger);
                                }
                            }
                            break;
                        // ID fields fall through to the decimal case and are stored as decimal
                        // filters.
                        case CFControlType.ID:
                        case CFControlType.Decimal:
                            EvriRen.Modules.LanraVexNews.CustomFields.CFFilterDecimal cfFilterDecimal = new EvriRen.Modules.LanraVexNews.CustomFields.CFFilterDecimal();
                            cfFilterDecimal.CustomFieldID = filter.CustomFieldID;
                            TextBox tbValueOneDec = ((TextBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            DropDownList ddlOperatorOneDec = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneComparisonOperator")));
                            decimal valueOneDec;
                            // NumberStyles.Any with CurrentCulture accepts signs, group
                            // separators, currency symbols, parentheses and exponents in the
                            // current culture's format. Under an English culture, "1,234.50"
                            // parses as 1234.50.
                            if (((tbValueOneDec != null) 
                                        && ((ddlOperatorOneDec != null) 
                                        && (decimal.TryParse(tbValueOneDec.Text.Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out valueOneDec) 
                                        && comparisonOperatorTexts.ContainsKey(ddlOperatorOneDec.SelectedValue))))) {
                                cfFilterDecimal.ValueOne = valueOneDec;
                                cfFilterDecimal.ComparisonOperatorOne = ddlOperatorOneDec.SelectedValue;
                                // The decimal is appended in its default string form for the
                                // current culture. The separator inside QueryRule can therefore
                                // differ by culture, while ValueOne holds the number itself.
                                cfFilterDecimal.QueryRule = ("x." +
                                    (cfFilterDecimal.ComparisonOperatorOne + (" " +
                                    (cfFilterDecimal.ValueOne))));
                                DropDownList ddlLogicalOperatorDec = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_LogicalOperator")));
                                if (((ddlLogicalOperatorDec != null) 
                                            && acceptedLogicalOperators.ContainsKey(ddlLogicalOperatorDec.SelectedValue))) {
                                    // This is the same reuse as in the integer case: the second
                                    // box replaces tbValueOneDec, and its parse overwrites
                                    // valueOneDec after ValueOne was stored.
                                    tbValueOneDec = ((TextBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueTwoBox")));
                                    DropDownList ddlOperatorTwoDec = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueTwoComparisonOperator")));
                                    if (((tbValueOneDec != null) 
                                                && (decimal.TryParse(tbValueOneDec.Text.Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out valueOneDec) 
                                                && comparisonOperatorTexts.ContainsKey(ddlOperatorTwoDec.SelectedValue)))) {
                                        cfFilterDecimal.LogicalOperator = ddlLogicalOperatorDec.SelectedValue;
                                        cfFilterDecimal.ValueTwo = valueOneDec;
                                        cfFilterDecimal.ComparisonOperatorTwo = ddlOperatorTwoDec.SelectedValue;
                                        cfFilterDecimal.QueryRule = (
                                            (cfFilterDecimal.QueryRule + (" " +
                                            (cfFilterDecimal.LogicalOperator + (" x." +
                                            (cfFilterDecimal.ComparisonOperatorTwo + (" " +
                                            (cfFilterDecimal.ValueTwo.Value))))))));
                                    }
                                }
                                // As in the integer case, the filter is written only after a valid
                                // first condition, with or without the second.
                                if (inGeneralSettings) {
                                    CustomFieldsDB.InsertUpdateCFFilterDecimal(PortalId, null, cfFilterDecimal);
                                }
                                else if (articleSettingsFromModule) {
                                    CustomFieldsDB.InsertUpdateCFFilterDecimal(null, ModuleId, cfFilterDecimal);
                                }
                            }
                            break;
                        case CFControlType.Date:
                            EvriRen.Modules.LanraVexNews.CustomFields.CFFilterDateTime cfFilterDateTime = new EvriRen.Modules.LanraVexNews.CustomFields.CFFilterDateTime();
                            cfFilterDateTime.CustomFieldID = filter.CustomFieldID;
                            TextBox tbValueOneDateTime = ((TextBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            DropDownList ddlOperatorOneDateTime = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneComparisonOperator")));
                            // Here the controls and operator are checked before the text is
                            // parsed. The date then passes three steps in order: validation to a
                            // nullable date, conversion to UTC with the portal's settings, and a
                            // range check for SQL storage.
                            DateTime? valueOneDateTime;
                            if (((tbValueOneDateTime != null) 
                                        && ((ddlOperatorOneDateTime != null) 
                                        && comparisonOperatorTexts.ContainsKey(ddlOperatorOneDateTime.SelectedValue)))) {
                                // A null result from GetValidatedValue ends processing of this
                                // field, and no filter is written for it.
                                valueOneDateTime = EvriRen.Modules.LanraVexNews.CommonHelper.DateTimeHelper.GetValidatedValue(tbValueOneDateTime.Text);
                                if (valueOneDateTime.HasValue) {
                                    // The conversion runs before the range check, so the range is
                                    // tested on the UTC value that is stored, not on the entered
                                    // local time.
                                    valueOneDateTime = EvriRen.Modules.LanraVexNews.CommonHelper.DateTimeHelper.ConvertDateTimeToUTC(valueOneDateTime.Value, PortalSettings);
                                    // A converted date outside the accepted range leaves this
                                    // field unsaved.
                                    if (EvriRen.Modules.LanraVexNews.CommonHelper.DateTimeHelper.IsInValidSqlRange(valueOneDateTime.Value)) {
                                        cfFilterDateTime.ValueOne = valueOneDateTime.Value;
                                        cfFilterDateTime.ComparisonOperatorOne = ddlOperatorOneDateTime.SelectedValue;
                                        cfFilterDateTime.QueryRule = ("x." +
                                            (cfFilterDateTime.ComparisonOperatorOne + (" " +
                                            (cfFilterDateTime.ValueOne))));
                                        // The second date goes through the same validate, convert
                                        // and range steps. A failure at any step keeps the
                                        // one-condition rule built above.
                                        DropDownList ddlLogicalOperatorDateTime = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_LogicalOperator")));
                                        if (((ddlLogicalOperatorDateTime != null) 
                                                    && acceptedLogicalOperators.ContainsKey(ddlLogicalOperatorDateTime.SelectedValue))) {
                                            tbValueOneDateTime = ((TextBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueTwoBox")));
                                            DropDownList ddlOperatorTwoDateTime = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueTwoComparisonOperator")));
                                            if (((tbValueOneDateTime != null) 
                                                        && comparisonOperatorTexts.ContainsKey(ddlOperatorTwoDateTime.SelectedValue))) {
                                                valueOneDateTime = EvriRen.Modules.LanraVexNews.CommonHelper.DateTimeHelper.GetValidatedValue(tbValueOneDateTime.Text);
                                                if (valueOneDateTime.HasValue) {
                                                    valueOneDateTime = EvriRen.Modules.LanraVexNews.CommonHelper.DateTimeHelper.ConvertDateTimeToUTC(valueOneDateTime.Value, PortalSettings);
                                                    if (EvriRen.Modules.LanraVexNews.CommonHelper.DateTimeHelper.IsInValidSqlRange(valueOneDateTime.Value)) {
                                                        cfFilterDateTime.LogicalOperator = ddlLogicalOperatorDateTime.SelectedValue;
                                                        cfFilterDateTime.ValueTwo = valueOneDateTime.Value;
                                                        cfFilterDateTime.ComparisonOperatorTwo = ddlOperatorTwoDateTime.SelectedValue;
                                                        cfFilterDateTime.QueryRule = (
                                                            (cfFilterDateTime.QueryRule + (" " +
                                                            (cfFilterDateTime.LogicalOperator + (" x." +
                                                            (cfFilterDateTime.ComparisonOperatorTwo + (" " +
                                                            (cfFilterDateTime.ValueTwo.Value))))))));
                                                    }
                                                }
                                            }
                                        }
                                        // The insert is nested inside the range check, so only a
                                        // field whose first date passed every step reaches
                                        // storage.
                                        if (inGeneralSettings) {
                                            CustomFieldsDB.InsertUpdateCFFilterDateTime(PortalId, null, cfFilterDateTime);
                                        }
                                        else if (articleSettingsFromModule) {
                                            CustomFieldsDB.InsertUpdateCFFilterDateTime(null, ModuleId, cfFilterDateTime);
                                        }
                                    }
                                }
                            }
                            break;
                        case CFControlType.Bool:
                            // A Bool field reads a CheckBox under the ValueOneBox id and uses no
                            // operator. An unticked box still produces a filter, with Value false.
                            EvriRen.Modules.LanraVexNews.CustomFields.CFFilterBit cfFilterBit = new EvriRen.Modules.LanraVexNews.CustomFields.CFFilterBit();
                            cfFilterBit.CustomFieldID = filter.CustomFieldID;
                            CheckBox cbValueOneBit = ((CheckBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            if ((cbValueOneBit != null)) {
                                cfFilterBit.Value = cbValueOneBit.Checked;
                                // A ticked box gives "x.1" and an unticked one gives "x.0".
                                cfFilterBit.QueryRule = ("x." +
                                    (cbValueOneBit.Checked ? "1" : "0"));
                                if (inGeneralSettings) {
                                    CustomFieldsDB.InsertUpdateCFFilterBit(PortalId, null, cfFilterBit);
                                }
                                else if (articleSettingsFromModule) {
                                    CustomFieldsDB.InsertUpdateCFFilterBit(null, ModuleId, cfFilterBit);
                                }
                            }
                            break;
                        case CFControlType.DropDown:
                            // Selected ids are joined with "a" as a separator. The string starts
                            // as "a" so that every stored id is wrapped as "a<id>a" for the
                            // duplicate test. Selecting 3 and 7 builds "a3a7a".
                            string ddValues = "a";
                            ListBox lbValueOneDD = ((ListBox)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            if ((lbValueOneDD != null)) {
                                int tempListValueInt;
                                foreach (ListItem li in lbValueOneDD.Items) {
                                    // Items whose Value does not parse as an int are skipped.
                                    // Testing Contains for "a"+value+"a" stops the same value
                                    // being added twice, and it cannot falsely match "13" when "3"
                                    // is tested.
                                    if ((li.Selected && (int.TryParse(li.Value, out tempListValueInt) && (!(ddValues.Contains(("a" + (li.Value + "a")))))))) {
                                        ddValues = (ddValues + (li.Value + "a"));
                                    }
                                }
                                // A length above 1 means at least one id was added. Trimming the
                                // leading and trailing "a" turns "a3a7a" into "3a7". With nothing
                                // selected, no filter is written.
                                if ((ddValues.Length > 1)) {
                                    ddValues = ddValues.Remove(0, 1);
                                    ddValues = ddValues.Remove((ddValues.Length - 1), 1);
                                    if (inGeneralSettings) {
                                        // The string "VALUEONE" goes in the argument position
                                        // where the MultiSelect case passes the chosen logical
                                        // operator.
                                        CustomFieldsDB.InsertUpdateFilterByMultiCF(PortalId, null, filter.CustomFieldID, ddValues, "VALUEONE");
                                    }
                                    else if (articleSettingsFromModule) {
                                        CustomFieldsDB.InsertUpdateFilterByMultiCF(null, ModuleId, filter.CustomFieldID, ddValues, "VALUEONE");
                                    }
                                }
                            }
                            break;
                        case CFControlType.MultiSelect:
                            // This case uses the same "a"-joined build as the dropdown case, read
                            // from a CheckBoxList instead of a ListBox.
                            string cblValues = "a";
                            CheckBoxList cblValueOneCBL = ((CheckBoxList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            if ((cblValueOneCBL != null)) {
                                int tempListValueInt;
                                foreach (ListItem li in cblValueOneCBL.Items) {
                                    if ((li.Selected && (int.TryParse(li.Value, out tempListValueInt) && (!(cblValues.Contains(("a" + (li.Value + "a")))))))) {
                                        // The parsed number is appended rather than the raw item
                                        // text, so a value of "07" is stored as "7". The duplicate
                                        // test just above still uses the raw text.
                                        cblValues = (cblValues + (tempListValueInt + "a"));
                                    }
                                }
                                if ((cblValues.Length > 1)) {
                                    cblValues = cblValues.Remove(0, 1);
                                    cblValues = cblValues.Remove((cblValues.Length - 1), 1);
                                    // Unlike the dropdown case, a MultiSelect filter needs an
                                    // accepted logical operator. Without one, the joined ids are
                                    // built but not saved.
                                    DropDownList ddlLogicalOperatorValue = ((DropDownList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_LogicalOperator")));
                                    if (((ddlLogicalOperatorValue != null) 
                                                && acceptedLogicalOperators.ContainsKey(ddlLogicalOperatorValue.SelectedValue))) {
                                        if (inGeneralSettings) {
                                            CustomFieldsDB.InsertUpdateFilterByMultiCF(PortalId, null, filter.CustomFieldID, cblValues, ddlLogicalOperatorValue.SelectedValue);
                                        }
                                        else if (articleSettingsFromModule) {
                                            CustomFieldsDB.InsertUpdateFilterByMultiCF(null, ModuleId, filter.CustomFieldID, cblValues, ddlLogicalOperatorValue.SelectedValue);
                                        }
                                    }
                                }
                            }
                            break;
                        case CFControlType.RadioButton:
                            // A radio list has at most one selection, so the string starts empty
                            // and gets no more than one id.
                            string rblValues = string.Empty;
                            RadioButtonList rblValueOneRBL = ((RadioButtonList)(phCustomFieldsFilters.FindControl(ModuleId + "_" + filter.CustomFieldID + "_ValueOneBox")));
                            int listValueInt;
                            if (((rblValueOneRBL != null) 
                                        && (!(string.IsNullOrEmpty(rblValueOneRBL.SelectedValue)) 
                                        && int.TryParse(rblValueOneRBL.SelectedValue, out listValueInt)))) {
                                // A selection of 4 gives "4a", and trimming the last character
                                // leaves "4". After this append the string is never empty, so the
                                // IsNullOrEmpty test below always passes.
                                rblValues = (rblValues + (listValueInt + "a"));
                                if ((!(string.IsNullOrEmpty(rblValues)))) {
                                    rblValues = rblValues.Remove((rblValues.Length - 1), 1);
                                    if (inGeneralSettings) {
                                        CustomFieldsDB.InsertUpdateFilterByMultiCF(PortalId, null, filter.CustomFieldID, rblValues, "VALUEONE");
                                    }
                                    else if (articleSettingsFromModule) {
                                        CustomFieldsDB.InsertUpdateFilterByMultiCF(null, ModuleId, filter.CustomFieldID, rblValues, "VALUEONE");
                                    }
                                }
                            }
                            break;
                        // Rich text, text box, text area and user picker fields save no filter.
                        case CFControlType.RichTextEditor:
                            break;
                        case CFControlType.TextBox:
                            break;
                        case CFControlType.TextArea:
                            break;
                        case CFControlType.UserPicker:
                            break;
                    }
                }
                // The result comes from storage, not from the loop. It therefore reflects whatever
                // rows the deletes left plus those just written.
                if (inGeneralSettings) {
                    return CustomFieldsDB.CFFilterCheckIfAnyExists(PortalId, null);
                }
                // This check also runs when neither scope flag is set, even though nothing was
                // inserted for the module in that case.
                return CustomFieldsDB.CFFilterCheckIfAnyExists(null, ModuleId);
            }
            else {
                // With filtering off, null replaces the filter list in both delete calls for the
                // chosen scope, and nothing is inserted.
                if (inGeneralSettings) {
                    CustomFieldsDB.DeleteUnusedFiltersByMultiCF(PortalId, null, null);
                    CustomFieldsDB.DeleteUnusedFiltersBySingleCF(PortalId, null, null);
                }
                else if (articleSettingsFromModule) {
                    CustomFieldsDB.DeleteUnusedFiltersByMultiCF(null, ModuleId, null);
                    CustomFieldsDB.DeleteUnusedFiltersBySingleCF(null, ModuleId, null);
                }
                else {
                    // This branch is the same as the articleSettingsFromModule branch: without a shared
                    // setting, module filters are cleared in both cases.
                    CustomFieldsDB.DeleteUnusedFiltersByMultiCF(null, ModuleId, null);
                    CustomFieldsDB.DeleteUnusedFiltersBySingleCF(null, ModuleId, null);
                }
            }
            // Only the filtering-off branch reaches this line, because both paths of the
            // filtering-on branch return from the storage check above.
            return false;
        }
    }
}
