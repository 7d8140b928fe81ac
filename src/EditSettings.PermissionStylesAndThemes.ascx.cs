/*
 * Styles each row of the role and user permission grids according to which radio buttons are
 * checked, and fills three theme drop-down lists from theme folders on disk. The two style methods
 * walk the data rows of their grid, look up child controls by ID, and change only inline styles
 * and style attributes. The only data they read besides radio state is the hidden fields in each
 * row. A control that a row lacks is skipped, except hfRoleId in the role grid, so that row keeps
 * its markup style. The theme loader clears the three lists and refills them, host themes first
 * and then the themes of the current portal.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexnews.Data;

using System.IO;
using DotNetNuke.Security.Roles;



namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// Each row is resolved through a three-way choice tested in order: given, then denied,
        /// then inherited. If more than one radio were checked, only the first match would count.
        /// Each branch sets the colour of lbInherited and the underline of lbDenied, and shows the
        /// tabsGiven panel. A row with none of the three checked keeps the styles from its markup.
        /// </summary>
        private void ApplyRolePermissionStyles()
        {
            // With no bound rows the method does nothing.
            if (gvRolePremissions.Rows.Count > 0)
            {
                foreach (GridViewRow gr in gvRolePremissions.Rows)
                {
                    // Header, footer and pager rows hold no permission controls, so only data rows
                    // are styled.
                    if (gr.RowType == DataControlRowType.DataRow)
                    {
                        //Get controls from grid
                        RadioButton rbGiven = (RadioButton)gr.FindControl("rbGiven");
                        RadioButton rbDenied = (RadioButton)gr.FindControl("rbDenied");
                        RadioButton rbInherited = (RadioButton)gr.FindControl("rbInherited");
                        // Unlike the other controls, hfRoleId is used without a null check in the
                        // denied and inherited branches. Every row that reaches those branches
                        // must therefore carry it, holding integer text that Convert.ToInt32 can
                        // parse.
                        HiddenField hfRoleId = (HiddenField)gr.FindControl("hfRoleId");

                        //Get controls for Yes
                        if (rbGiven != null && rbGiven.Checked)
                        {
                            // Grey here means the choice is given.
                            LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                            if (lbInherited != null)
                            {
                                // Style.Add sets an inline CSS property that renders in the link's
                                // style attribute, so it takes precedence over class-based colour
                                // rules.
                                lbInherited.Style.Add("color", "#969696");
                            }

                            LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                            if (lbDenied != null)
                            {
                                lbDenied.Style.Add("text-decoration", "none");
                            }

                            Panel pnlTabsGiven = (Panel)gr.FindControl("tabsGiven");
                            if (pnlTabsGiven != null)
                            {
                                // Assigning the whole style attribute replaces any inline style
                                // the panel already had, leaving only display: block.
                                pnlTabsGiven.Attributes["style"] = "display: block";
                            }
                        }

                        //Get controls for No
                        else if (rbDenied != null && rbDenied.Checked)
                        {
                            // The denied state gives the inherited link the second colour, the
                            // opposite of the given case.
                            LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                            if (lbInherited != null)
                            {
                                lbInherited.Style.Add("color", "#6356ff");
                            }

                            // The administrator role's denied link gets no underline. For example,
                            // if AdministratorRoleId is 0 and hfRoleId holds "0", the underline
                            // step is skipped while the colour and panel still change.
                            if (Convert.ToInt32(hfRoleId.Value) != PortalSettings.AdministratorRoleId)
                            {
                                LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                                if (lbDenied != null)
                                {
                                    lbDenied.Style.Add("text-decoration", "underline");
                                }
                            }

                            // All three permission branches show this panel, so it becomes visible
                            // whenever any one of the three radios is checked.
                            Panel pnlTabsGiven = (Panel)gr.FindControl("tabsGiven");
                            if (pnlTabsGiven != null)
                            {
                                pnlTabsGiven.Attributes["style"] = "display: block";
                            }
                        }

                        //Get controls for Inherited
                        else if (rbInherited != null && rbInherited.Checked)
                        {
                            // An inherited row takes one of two looks, decided by hfIsDefault. Any
                            // non-empty value gives it the same look as a denied row. An empty or
                            // missing field gives it the same look as a given row.
                            HiddenField hfIsDefault = (HiddenField)gr.FindControl("hfIsDefault");
                            if (hfIsDefault != null && hfIsDefault.Value != "")
                            {
                                LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                                if (lbInherited != null)
                                {
                                    lbInherited.Style.Add("color", "#6356ff");
                                }

                                // The same administrator exception as in the denied branch applies
                                // here.
                                if (Convert.ToInt32(hfRoleId.Value) != PortalSettings.AdministratorRoleId)
                                {
                                    LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                                    if (lbDenied != null)
                                    {
                                        lbDenied.Style.Add("text-decoration", "underline");
                                    }
                                }
                            }
                            else
                            {
                                LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                                if (lbInherited != null)
                                {
                                    lbInherited.Style.Add("color", "#969696");
                                }

                                LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                                if (lbDenied != null)
                                {
                                    lbDenied.Style.Add("text-decoration", "none");
                                }

                            }

                            Panel pnlTabsGiven = (Panel)gr.FindControl("tabsGiven");
                            if (pnlTabsGiven != null)
                            {
                                pnlTabsGiven.Attributes["style"] = "display: block";
                            }
                        }

                        // approved comments
                        RadioButton rbApprovedNew = (RadioButton)gr.FindControl("rbApprovedNew");
                        // The approval radios are tested apart from the permission radios, so a
                        // row can match one branch in each group.
                        RadioButton rbApprovedEdited = (RadioButton)gr.FindControl("rbApprovedEdited");
                        RadioButton rbApprovedNothing = (RadioButton)gr.FindControl("rbApprovedNothing");
                        // Each of the three approval choices shows the tabsApproved panel in the
                        // same way. When none is checked, the panel keeps its markup style.
                        if (rbApprovedNew != null && rbApprovedNew.Checked)
                        {
                            Panel pnlTabsApproved = (Panel)gr.FindControl("tabsApproved");
                            if (pnlTabsApproved != null)
                            {
                                pnlTabsApproved.Attributes["style"] = "display: block";
                            }
                        }
                        else if (rbApprovedEdited != null && rbApprovedEdited.Checked)
                        {
                            Panel pnlTabsApproved = (Panel)gr.FindControl("tabsApproved");
                            if (pnlTabsApproved != null)
                            {
                                pnlTabsApproved.Attributes["style"] = "display: block";
                            }
                        }
                        else if (rbApprovedNothing != null && rbApprovedNothing.Checked)
                        {
                            Panel pnlTabsApproved = (Panel)gr.FindControl("tabsApproved");
                            if (pnlTabsApproved != null)
                            {
                                pnlTabsApproved.Attributes["style"] = "display: block";
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Mirrors ApplyRolePermissionStyles for the user grid, with radio IDs prefixed rbUser and
        /// the default flag read from hfUserIsDefault. It has no hfRoleId and no administrator
        /// test, so every denied row and every default-inherited row gets the underline. The link
        /// and panel IDs are the same unprefixed ones used in the role grid.
        /// </summary>
        private void ApplyUserPermissionStyles()
        {
            if (gvUserPremissions.Rows.Count > 0)
            {
                foreach (GridViewRow gr in gvUserPremissions.Rows)
                {
                    if (gr.RowType == DataControlRowType.DataRow)
                    {
                        //Get controls from grid
                        RadioButton rbGiven = (RadioButton)gr.FindControl("rbUserGiven");
                        RadioButton rbDenied = (RadioButton)gr.FindControl("rbUserDenied");
                        // No role ID is read here, so a user row has no required control; every
                        // lookup is null-checked.
                        RadioButton rbInherited = (RadioButton)gr.FindControl("rbUserInherited");

                        //Get controls for Yes
                        if (rbGiven != null && rbGiven.Checked)
                        {
                            LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                            if (lbInherited != null)
                            {
                                lbInherited.Style.Add("color", "#969696");
                            }

                            LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                            if (lbDenied != null)
                            {
                                lbDenied.Style.Add("text-decoration", "none");
                            }

                            Panel pnlTabsGiven = (Panel)gr.FindControl("tabsGiven");
                            if (pnlTabsGiven != null)
                            {
                                pnlTabsGiven.Attributes["style"] = "display: block";
                            }
                        }

                        //Get controls for No
                        else if (rbDenied != null && rbDenied.Checked)
                        {
                            LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                            if (lbInherited != null)
                            {
                                lbInherited.Style.Add("color", "#6356ff");
                            }

                            // Without the administrator test of the role grid, the underline is
                            // applied to every denied user row.
                            LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                            if (lbDenied != null)
                            {
                                lbDenied.Style.Add("text-decoration", "underline");
                            }

                            Panel pnlTabsGiven = (Panel)gr.FindControl("tabsGiven");
                            if (pnlTabsGiven != null)
                            {
                                pnlTabsGiven.Attributes["style"] = "display: block";
                            }
                        }

                        //Get controls for Inherited
                        else if (rbInherited != null && rbInherited.Checked)
                        {
                            // A non-empty hfUserIsDefault gives the denied look; an empty or
                            // missing field gives the given look.
                            HiddenField hfUserIsDefault = (HiddenField)gr.FindControl("hfUserIsDefault");
                            if (hfUserIsDefault != null && hfUserIsDefault.Value != "")
                            {
                                LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                                if (lbInherited != null)
                                {
                                    lbInherited.Style.Add("color", "#6356ff");
                                }

                                LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                                if (lbDenied != null)
                                {
                                    lbDenied.Style.Add("text-decoration", "underline");
                                }
                            }
                            else
                            {
                                LinkButton lbInherited = (LinkButton)gr.FindControl("lbInherited");
                                if (lbInherited != null)
                                {
                                    lbInherited.Style.Add("color", "#969696");
                                }

                                LinkButton lbDenied = (LinkButton)gr.FindControl("lbDenied");
                                if (lbDenied != null)
                                {
                                    lbDenied.Style.Add("text-decoration", "none");
                                }
                            }

                            Panel pnlTabsGiven = (Panel)gr.FindControl("tabsGiven");
                            if (pnlTabsGiven != null)
                            {
                                pnlTabsGiven.Attributes["style"] = "display: block";
                            }
                        }

                        // approved comments
                        RadioButton rbApprovedNew = (RadioButton)gr.FindControl("rbUserApprovedNew");
                        RadioButton rbApprovedEdited = (RadioButton)gr.FindControl("rbUserApprovedEdited");
                        RadioButton rbApprovedNothing = (RadioButton)gr.FindControl("rbUserApprovedNothing");
                        // The approval radio IDs carry the rbUserApproved prefix, but the panel
                        // keeps the same ID as in the role grid.
                        if (rbApprovedNew != null && rbApprovedNew.Checked)
                        {
                            Panel pnlTabsApproved = (Panel)gr.FindControl("tabsApproved");
                            if (pnlTabsApproved != null)
                            {
                                pnlTabsApproved.Attributes["style"] = "display: block";
                            }
                        }
                        else if (rbApprovedEdited != null && rbApprovedEdited.Checked)
                        {
                            Panel pnlTabsApproved = (Panel)gr.FindControl("tabsApproved");
                            if (pnlTabsApproved != null)
                            {
                                pnlTabsApproved.Attributes["style"] = "display: block";
                            }
                        }
                        else if (rbApprovedNothing != null && rbApprovedNothing.Checked)
                        {
                            Panel pnlTabsApproved = (Panel)gr.FindControl("tabsApproved");
                            if (pnlTabsApproved != null)
                            {
                                pnlTabsApproved.Attributes["style"] = "display: block";
                            }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the article list, article details and AMP article theme lists from two folder
        /// scans: host themes under App_Themes and the current portal's themes under
        /// App_Themes/Portals/{PortalId}. Each item's value is a virtual folder path, and its text
        /// is the folder name tagged as host or site.
        /// </summary>
        private void LoadThemeDropDowns()
        {
            // Clearing first lets the method run again without doubling the items.
            ddlArticleDetailsTheme.Items.Clear();
            ddlArticleListTheme.Items.Clear();
            ddlAMPArticleTheme.Items.Clear();

            // _ControlPath is used only to find the physical folder; the item values below are
            // built from a fixed virtual path instead.
            DirectoryInfo path = new DirectoryInfo(Server.MapPath(_ControlPath + "App_Themes/"));

            // If the host folder is missing, no host items are added, and the portal folder is
            // still checked below.
            if (path.Exists)
            {
                // Only subfolders count as themes, less "Portals" (the site themes); loose files
                // in App_Themes are ignored.
                DirectoryInfo[] folders = path.GetDirectories().Where(d => d.Name != "Portals").ToArray();

                // With no host subfolders, the Default preselection below is skipped as well.
                if (folders.Length > 0)
                {
                    foreach (DirectoryInfo item in folders)
                    {
                        // Each theme folder becomes an item whose text is the folder name plus "
                        // (host)" and whose value is its virtual path. For example, a folder
                        // "Dark" gives the text "Dark (host)" and the value
                        // "/DesktopModules/LanraVexNews/App_Themes/Dark". The same item goes into
                        // all three lists.
                        ddlArticleDetailsTheme.Items.Add(new ListItem(item.Name + " (host)", "/DesktopModules/LanraVexNews/App_Themes/" + item.Name));
                        ddlArticleListTheme.Items.Add(new ListItem(item.Name + " (host)", "/DesktopModules/LanraVexNews/App_Themes/" + item.Name));
                        ddlAMPArticleTheme.Items.Add(new ListItem(item.Name + " (host)", "/DesktopModules/LanraVexNews/App_Themes/" + item.Name));
                    }

                    // ListItemCollection.Contains compares items by both text and value, so this
                    // matches only a host folder named exactly "Default". The AMP list gets no
                    // preselection and falls back to its first item.
                    if(ddlArticleListTheme.Items.Contains(new ListItem("Default (host)", "/DesktopModules/LanraVexNews/App_Themes/Default")))
                    {
                        // Setting SelectedValue works here because a matching item was just
                        // confirmed to exist in the list.
                        ddlArticleListTheme.SelectedValue = "/DesktopModules/LanraVexNews/App_Themes/Default";
                    }

                    if (ddlArticleDetailsTheme.Items.Contains(new ListItem("Default (host)", "/DesktopModules/LanraVexNews/App_Themes/Default")))
                    {
                        ddlArticleDetailsTheme.SelectedValue = "/DesktopModules/LanraVexNews/App_Themes/Default";
                    }
                    
                }
            }
            
            // Site themes sit in a subfolder named by the portal ID and are appended after the
            // host items. Adding them leaves the Default selection made above in place.
            path = new DirectoryInfo(Server.MapPath(_ControlPath + "App_Themes/Portals/" + PortalId.ToString()));

            if (path.Exists)
            {
                // Every subfolder here counts, with no name excluded. They are added in the order
                // GetDirectories returns them.
                DirectoryInfo[] folders = path.GetDirectories();

                if (folders.Length > 0)
                {
                    foreach (DirectoryInfo item in folders)
                    {
                        // Site themes carry the full path of their folder, for example
                        // "/DesktopModules/LanraVexNews/App_Themes/Portals/3/Blue" for portal 3,
                        // as host themes carry "/DesktopModules/LanraVexNews/App_Themes/Name", so
                        // code that reads these values maps them as they are.
                        ddlArticleDetailsTheme.Items.Add(new ListItem(item.Name + " (site)", "/DesktopModules/LanraVexNews/App_Themes/Portals/" + PortalId + "/" + item.Name));
                        // Site items get the " (site)" tag, so a host theme and a site theme with
                        // the same folder name stay distinct in both text and value.
                        ddlArticleListTheme.Items.Add(new ListItem(item.Name + " (site)", "/DesktopModules/LanraVexNews/App_Themes/Portals/" + PortalId + "/" + item.Name));
                        ddlAMPArticleTheme.Items.Add(new ListItem(item.Name + " (site)", "/DesktopModules/LanraVexNews/App_Themes/Portals/" + PortalId + "/" + item.Name));
                    }
                }
            }
        }
    }
}
