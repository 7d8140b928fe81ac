/*
 * Fills in and trims down the category permission controls of each row in the user permissions
 * grid, and deletes a permission row when asked. As each data row binds, the row's permission ID
 * is read from a hidden field and used to load its view and add category lists from DataAccess.
 * Each list is written twice: as comma-wrapped IDs in a hidden field and as readable names in a
 * text box. Whether any sharing portal is selected in lbSharingPortalID decides if the add options
 * stay usable or are forced to no permissions. Deleting removes the record by the row's data key
 * and then rebinds the grid.
 */
namespace EvriRen.Modules.LanraVexNews.Administration
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LanraVexNews.Administration;
    using EvriRen.Modules.LanraVexnews.Library;

    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// Runs once per bound row; header, footer and pager rows fail the RowType check and are
        /// left as rendered.
        /// </summary>
        protected void gvUserPremissions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                RadioButton rb = (RadioButton)e.Row.FindControl("rbNoPremissions");
                if (rb != null)
                {
                    // View categories are loaded only when the row's no-permissions choice is not
                    // selected.
                    if (rb.Checked == false)
                    {
                        HiddenField hfShowInCategoryIDs = (HiddenField)e.Row.FindControl("hfShowInCategoryIDs");
                        if (hfShowInCategoryIDs != null)
                        {
                            HiddenField hfPermissionID = (HiddenField)e.Row.FindControl("hfPermissionID");
                            if (hfPermissionID != null)
                            {
                                // An empty ID skips the lookup, since Convert.ToInt32 throws a
                                // FormatException on "".
                                if (hfPermissionID.Value != "")
                                {
                                    TextBox tbShowCat = (TextBox)e.Row.FindControl("tbShowCat");
                                    tbShowCat.Text = "";
                                    int iPermissionID = Convert.ToInt32(hfPermissionID.Value);
                                    DataSet dsPermissionToCatUserView = DataAccess.GetUserPremissionsShowCategoryWithNames(iPermissionID);
                                    // When at least one view category is stored, rbPermissionsView
                                    // is unchecked and both lists are rebuilt from scratch; with
                                    // no rows, hfShowInCategoryIDs keeps its bound value.
                                    if (dsPermissionToCatUserView.Tables[0].Rows.Count > 0)
                                    {
                                        RadioButton rbPermissionsView = (RadioButton)e.Row.FindControl("rbPermissionsView");
                                        if (rbPermissionsView != null)
                                        {
                                            rbPermissionsView.Checked = false;
                                        }
                                        // Every ID ends up wrapped in commas on both sides;
                                        // categories 3 and 7 named News and Sports give ",3,7,"
                                        // here and "News, Sports" in tbShowCat.
                                        hfShowInCategoryIDs.Value = ",";
                                        foreach (DataRow dr in dsPermissionToCatUserView.Tables[0].Rows)
                                        {
                                            // Columns are read by name here, while the add block
                                            // below reads them by position.
                                            hfShowInCategoryIDs.Value = hfShowInCategoryIDs.Value + dr["CategoryID"].ToString() + ",";
                                            tbShowCat.Text = tbShowCat.Text + dr["CategoryName"].ToString() + ", ";
                                        }

                                        if (tbShowCat.Text != "")
                                        {
                                            // Drops the trailing ", " left by the loop, so "News,
                                            // Sports, " becomes "News, Sports".
                                            tbShowCat.Text = tbShowCat.Text.Substring(0, tbShowCat.Text.Length - 2);
                                        }
                                    }
                                    hfPermissionID.Dispose();
                                }
                            }
                            hfShowInCategoryIDs.Dispose();
                        }
                    }
                }

                rb = (RadioButton)e.Row.FindControl("rbPermissionsView");
                if (rb != null)
                {
                    // A SelectedIndex of -1 means no sharing portal is selected; only then are the
                    // add options enabled and loaded, and otherwise they are disabled.
                    if (lbSharingPortalID.SelectedIndex == -1)
                    {
                        rb.Enabled = true;
                        // Add categories are loaded only when rbPermissionsView is not checked.
                        if (rb.Checked == false)
                        {
                            HiddenField hfAddInCategoryID = (HiddenField)e.Row.FindControl("hfAddInCategoryID");
                            if (hfAddInCategoryID != null)
                            {
                                HiddenField hfPermissionID = (HiddenField)e.Row.FindControl("hfPermissionID");
                                if (hfPermissionID != null)
                                {
                                    if (hfPermissionID.Value != "")
                                    {
                                        TextBox tbAddInCat = (TextBox)e.Row.FindControl("tbAddInCat");
                                        tbAddInCat.Text = "";
                                        int iPermissionID = Convert.ToInt32(hfPermissionID.Value);

                                        DataSet dsPermissionToCatUserAdd = DataAccess.GetUserPremissionsAddToCategoryWithNames(iPermissionID);
                                        // With stored add categories, rbNoPermissionsAdd is
                                        // enabled and cleared; with none, the add link is
                                        // underlined and hfIsSelected is set to "false".
                                        if (dsPermissionToCatUserAdd.Tables[0].Rows.Count > 0)
                                        {
                                            RadioButton rbNoPermissionsAdd = (RadioButton)e.Row.FindControl("rbNoPermissionsAdd");
                                            if (rbNoPermissionsAdd != null)
                                            {
                                                rbNoPermissionsAdd.Enabled = true;
                                                rbNoPermissionsAdd.Checked = false;
                                            }
                                        }
                                        else
                                        {
                                            LinkButton lbUserCatAdd = (LinkButton)e.Row.FindControl("lbtnUserCatAdd");
                                            if (lbUserCatAdd != null)
                                            {
                                                lbUserCatAdd.Style.Add(HtmlTextWriterStyle.TextDecoration, "underline");
                                                HiddenField hfIsSelected = (HiddenField)e.Row.FindControl("hfIsSelected");
                                                if (hfIsSelected != null)
                                                {
                                                    hfIsSelected.Value = "false";
                                                }
                                            }
                                            lbUserCatAdd.Dispose();
                                        }

                                        // rbPermissionsAdd is enabled whether or not any add
                                        // categories were found.
                                        RadioButton rbPermissionsAdd = (RadioButton)e.Row.FindControl("rbPermissionsAdd");
                                        if (rbPermissionsAdd != null)
                                        {
                                            rbPermissionsAdd.Enabled = true;
                                        }

                                        if (dsPermissionToCatUserAdd.Tables[0].Rows.Count > 0)
                                        {
                                            hfAddInCategoryID.Value = ",";
                                            foreach (DataRow dr in dsPermissionToCatUserAdd.Tables[0].Rows)
                                            {
                                                // ItemArray positions 1 and 2 are the category ID
                                                // and name, so the query's column order must keep
                                                // them there; the result has the same ",id,id,"
                                                // shape as the view list.
                                                hfAddInCategoryID.Value = hfAddInCategoryID.Value + dr.ItemArray[1].ToString() + ",";
                                                tbAddInCat.Text = tbAddInCat.Text + dr.ItemArray[2].ToString() + ", ";
                                            }

                                            if (tbAddInCat.Text != "")
                                            {
                                                // Same trailing ", " trim as for the view names.
                                                tbAddInCat.Text = tbAddInCat.Text.Substring(0, tbAddInCat.Text.Length - 2);
                                            }
                                        }
                                        hfPermissionID.Dispose();
                                    }
                                }
                                hfAddInCategoryID.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // With a sharing portal selected, the view option is disabled and cleared,
                        // and the add choice is pinned to no permissions with both add radios
                        // disabled.
                        rb.Enabled = false;
                        rb.Checked = false;
                        
                        RadioButton rbNoPermissionsAdd = (RadioButton)e.Row.FindControl("rbNoPermissionsAdd");
                        if (rbNoPermissionsAdd != null)
                        {
                            rbNoPermissionsAdd.Enabled = false;
                            rbNoPermissionsAdd.Checked = true;
                        }
                        rbNoPermissionsAdd.Dispose();

                        RadioButton rbPermissionsAdd = (RadioButton)e.Row.FindControl("rbPermissionsAdd");
                        if (rbPermissionsAdd != null)
                        {
                            rbPermissionsAdd.Enabled = false;
                            rbPermissionsAdd.Checked = false;
                        }
                        rbPermissionsAdd.Dispose();
                        
                    }
                }
                rb.Dispose();

                {
                    // The radios are looked up again here so the panels reflect their final
                    // checked state after the changes above.
                    RadioButton rbPermissionsAdd = (RadioButton)e.Row.FindControl("rbPermissionsAdd");
                    if (rbPermissionsAdd != null && rbPermissionsAdd.Checked)
                    {
                        HiddenField hfAddInCategoryID = (HiddenField)e.Row.FindControl("hfAddInCategoryID");
                        Panel pnlAddInCat = (Panel)e.Row.FindControl("pnlAddInCat");
                        // The add panel is shown only if the hidden ID list is non-empty; for
                        // example ",5," shows it and "" hides it.
                        pnlAddInCat.Attributes["style"] = string.IsNullOrEmpty(hfAddInCategoryID.Value) ? "display:none" : "display:block";
                    }
                }
                {
                    RadioButton rbPermissionsView = (RadioButton)e.Row.FindControl("rbPermissionsView");
                    if (rbPermissionsView != null && rbPermissionsView.Checked)
                    {
                        HiddenField hfShowInCategoryIDs = (HiddenField)e.Row.FindControl("hfShowInCategoryIDs");
                        Panel pnlShowCat = (Panel)e.Row.FindControl("pnlShowCat");
                        // Same rule for the view panel, driven by hfShowInCategoryIDs, which may
                        // have just been rebuilt above.
                        pnlShowCat.Attributes["style"] = string.IsNullOrEmpty(hfShowInCategoryIDs.Value) ? "display:none" : "display:block";
                    }
                }
            }
        }

        protected void gvUserPremissions_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The data key of the deleted row is unboxed as Int32, so the grid's key field must
            // hold an int or the cast throws.
            DataAccess.DeleteUserPremissionsByPremissionID((Int32)gvUserPremissions.DataKeys[e.RowIndex].Value);
            
            // Rebinds after the delete so the removed row disappears; portal permissions (not "1") are listed
            // with no module filter, others are limited to this module.
            if (rblPermisionsSource.SelectedValue != "1")
            {
                this.BindUserAndGroupPermissions(null);
            }
            else
            {
                this.BindUserAndGroupPermissions(this.ModuleId);
            }
        }
    }
}
