/*
 * Turns the edited permission grids of the module settings page into stored permission records.
 * The role grid is read first: each row with a numeric role id becomes a Permissions object filled
 * from its checkboxes, radio buttons and hidden fields. That object is saved through
 * PermissionsController, and the returned id is then used to clear and refill the row's show-in
 * and add-to category lists. When custom roles are on, the role ids just saved are joined into one
 * text list and passed to PermissionsDB.DeleteRolesIfCustomRolesEnabled. The user grid follows
 * with the same steps, keyed by user id. Per-row values are recomputed for every row, while the
 * controller and the parsed-number variable are shared across both loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvriRen.Modules.LanraVexnews.Utilities;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using DotNetNuke.Entities.Profile;
using System.IO;
using System.Collections;
using DotNetNuke.Entities.Modules;
using EvriRen.Modules.LanraVexnews.Library;
using DotNetNuke.Common.Utilities;
using EvriRen.Modules.LanraVexnews.Administration.UserControls;
using EvriRen.Modules.LanraVexnews.Utilities.LanraVexsocial;
using DotNetNuke.Entities.Host;

using Newtonsoft.Json;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// Saves the permission grids for the given module: one record per role row, then one per
        /// user row, each followed by a rebuild of its show-in and add-to category lists. moduleId
        /// is passed straight into every record, so a null value is stored as given rather than
        /// being replaced.
        /// </summary>
        void SavePermissions(int? moduleId)
        {
            // Both flags are assigned on every path of each row before they are read, so they need
            // no starting value. They carry the row's add-to-category mode into the edit-option,
            // limit and category steps further down.
            bool addsToAllCategories, cannotAddArticles;
            // Shared out target for every limit parse in both grids. Each TryParse overwrites it,
            // so no value carries over from one key to the next.
            int itemValue = 0;

            // One controller serves every insert and delete below, for role rows and user rows
            // alike.
            PermissionsController controller = new PermissionsController();
            // delete any Social Group roles that have been created  
            controller.DeleteSocialGroupsIfExist();

            // get Roles data from gridview
            ArrayList roleIds = new ArrayList();
            // Rows are handled one at a time, and each row is fully saved, category lists
            // included, before the next row is read.
            foreach (GridViewRow gvRow in gvRolePremissions.Rows)
            {
                // The role id travels in a hidden field of the row rather than in the grid's data
                // keys.
                HiddenField hdnRoleID = (HiddenField)gvRow.FindControl("hfnRoleID");
                int roleId = -1;

                // A row whose hidden value does not parse as an integer is skipped completely. It
                // gets no record and no category changes, and its id is left out of the list used
                // for the custom-role cleanup after the loop.
                if (Int32.TryParse(hdnRoleID.Value, out roleId))
                {
                    // Ids are kept as strings because they are later joined into one
                    // comma-separated text value.
                    roleIds.Add(roleId.ToString());

                    PermissionsController.Permissions permission = new PermissionsController.Permissions();
                    permission.PortalID = PortalId;
                    permission.ModuleID = moduleId;
                    permission.RoleID = roleId;
                    // Each checkbox maps straight to one flag, so these six flags are written from
                    // the row on every save whatever the radio choices are.
                    permission.ApproveArticles = ((CheckBox)gvRow.FindControl("SubmitArticleCheck")).Checked;
                    permission.DocumentDownload = ((CheckBox)gvRow.FindControl("DocumentDownloadCheck")).Checked;
                    permission.AddEditCategories = ((CheckBox)gvRow.FindControl("AddEditCategoriesCheck")).Checked;
                    permission.AllowToComment = ((CheckBox)gvRow.FindControl("AllowToCommentCheck")).Checked;
                    permission.ApproveComments = ((CheckBox)gvRow.FindControl("ApproveCommentCheck")).Checked;
                    permission.ViewPaidContent = ((CheckBox)gvRow.FindControl("AccessPaidContentCheck")).Checked;

                    // The administrator role ignores its row's radio buttons. It always gets
                    // add-to-all and show-all, and it is never treated as unable to add articles,
                    // so its edit options are still parsed below.
                    if (PortalSettings.AdministratorRoleId == roleId)
                    {
                        permission.AddArticleToAll = true;
                        permission.ShowAllCategories = true;

                        // With addsToAllCategories true the add-to-category block below is skipped. Any
                        // previous add-to entries are still deleted first, so for the
                        // administrator that list ends up empty.
                        addsToAllCategories = true;
                        cannotAddArticles = false;
                    }
                    else
                    {
                        permission.AddArticleToAll = ((RadioButton)gvRow.FindControl("rbnAddArticleAll")).Checked;
                        permission.ShowAllCategories = ((RadioButton)gvRow.FindControl("rbnShowCategoryAll")).Checked;

                        // The add-to-all radio is read twice: once for the stored flag, and once
                        // for the local flag that later decides whether add-to categories are
                        // inserted.
                        addsToAllCategories = ((RadioButton)gvRow.FindControl("rbnAddArticleAll")).Checked;
                        // When this radio is checked, the edit-option and limit steps are skipped
                        // and no add-to categories are inserted. Earlier add-to entries are still
                        // deleted.
                        cannotAddArticles = ((RadioButton)gvRow.FindControl("rbnAddToCategoryChkCheck")).Checked;
                    }

                    // Read for every row, the administrator included. It is separate from the edit
                    // option token EventRegistration below, which sets a different property,
                    // EnabledEventRegistration.
                    permission.EventRegistration = ((CheckBox)gvRow.FindControl("EventRegistrationCheck")).Checked;

                    // save access to edit options
                    if (!cannotAddArticles)
                    {
                        // The hidden field holds the selected option names as a comma-separated
                        // list of the tokens the switch below recognises.
                        HiddenField hdn = (HiddenField)gvRow.FindControl("hdnSelectedPrivileges");
                        if (hdn != null)
                        {
                            // RemoveEmptyEntries drops blanks from doubled or trailing commas, so
                            // "Text,,Tags," yields two tokens, Text and Tags.
                            string[] selectedOptions = hdn.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                            if (selectedOptions.Length > 0)
                            {
                                foreach (string option in selectedOptions)
                                {
                                    // Each known token sets one flag to true, and unknown tokens
                                    // fall through without effect. The match is case-sensitive, so
                                    // "text" is ignored. Flags are never set back to false here,
                                    // so a repeated token changes nothing. Several tokens map to
                                    // differently named properties, such as Title to SubTitle,
                                    // NoContent to None, Gallery to ArticleGallery and Alias to
                                    // AuthorAlias.
                                    switch (option)
                                    {
                                        case "DocumentUpload":
                                            permission.DocumentUpload = true;
                                            break;

                                        case "SharedGalleries":
                                            permission.ShowSharedGallery = true;
                                            break;

                                        case "CustomGalleries":
                                            permission.ShowCustomGallery = true;
                                            break;

                                        case "AddGalleryPerArticle":
                                            // The unregistered-users test is the only difference between
                                            // this case and the same case in the user grid, where
                                            // the value is set to true with no condition.
                                            permission.AddPerArticle = roleId != PermissionsController.UnregisteredUsersRoleId;
                                            break;

                                        case "PostToSocialNetwork":
                                            permission.PostToSocialNetwork = true;
                                            break;

                                        case "Title":
                                            permission.SubTitle = true;
                                            break;

                                        case "SEO":
                                            permission.SEO = true;
                                            break;

                                        case "Summary":
                                            permission.Summary = true;
                                            break;

                                        case "Text":
                                            permission.Text = true;
                                            break;

                                        case "Page":
                                            permission.Page = true;
                                            break;

                                        case "File":
                                            permission.File = true;
                                            break;

                                        case "Link":
                                            permission.Link = true;
                                            break;

                                        case "NoContent":
                                            permission.None = true;
                                            break;

                                        case "Tags":
                                            permission.Tags = true;
                                            break;

                                        case "Gallery":
                                            permission.ArticleGallery = true;
                                            break;

                                        case "GoogleMap":
                                            permission.GoogleMap = true;
                                            break;

                                        // This token sets EnabledEventRegistration, not the
                                        // EventRegistration property taken from the checkbox
                                        // above.
                                        case "EventRegistration":
                                            permission.EnabledEventRegistration = true;
                                            break;

                                        case "Event":
                                            permission.Events = true;
                                            break;

                                        case "Featured":
                                            permission.Featured = true;
                                            break;

                                        case "PublishExpire":
                                            permission.PublishExpire = true;
                                            break;

                                        case "ChangeTemplate":
                                            permission.ChangeTemplate = true;
                                            break;

                                        case "AllowComments":
                                            permission.AllowComments = true;
                                            break;

                                        case "ContactEmail":
                                            permission.ContactEmail = true;
                                            break;

                                        case "Alias":
                                            permission.AuthorAlias = true;
                                            break;
                                        case "CustomFields":
                                            permission.CustomFields = true;
                                            break;
                                        case "Links":
                                            permission.Links = true;
                                            break;
                                    }
                                }
                            }
                        }

                        // save access to limits
                        if (roleId != base.PortalSettings.AdministratorRoleId)
                        {
                            // Limits are not read for the administrator role, so its limit
                            // properties keep their starting values.
                            HiddenField hdnLimit = (HiddenField)gvRow.FindControl("hdnSelectedLimits");
                            if (hdnLimit != null)
                            {
                                // The hidden field is expected to hold a JSON object of string
                                // values keyed by limit name, for example
                                // {"ArticleLimit":"5","TagLimit":"-1"}. Json.NET turns it into a
                                // string dictionary.
                                var limits = JsonConvert.DeserializeObject<Dictionary<string, string>>(hdnLimit.Value);

                                foreach (KeyValuePair<string, string> kvp in limits)
                                {
                                    // Values that are not whole numbers, such as "abc", are
                                    // skipped, and so are keys the switch does not name.
                                    if (int.TryParse(kvp.Value, out itemValue))
                                    {
                                        // A value of -1 leaves the limit unset, so the property
                                        // keeps its starting value. For example, ArticleLimit "-1"
                                        // is ignored while "5" stores 5. CategoryLimit and
                                        // ExpireDateLimit also ignore 0, whereas the other limits
                                        // store 0 as given.
                                        switch (kvp.Key)
                                        {
                                            case "ArticleLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.ArticleLimit = itemValue;
                                                break;
                                            case "ImageLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.ImageLimit = itemValue;
                                                break;
                                            case "VideoLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.VideoLimit = itemValue;
                                                break;
                                            case "AudioLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.AudioLimit = itemValue;
                                                break;
                                            case "DocumentLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.DocumentLimit = itemValue;
                                                break;
                                            case "LinkLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.LinkLimit = itemValue;
                                                break;
                                            case "TagLimit":
                                                if (itemValue == -1)
                                                    break;
                                                permission.TagLimit = itemValue;
                                                break;
                                            case "CategoryLimit":
                                                if (itemValue == -1 || itemValue == 0)
                                                    break;
                                                permission.CategoryLimit = itemValue;
                                                break;
                                            case "ExpireDateLimit":
                                                if (itemValue == -1 || itemValue == 0)
                                                    break;
                                                permission.ExpireDateLimit = itemValue;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The save returns the record's id, which every category call below needs, so
                    // the category steps must come after this call.
                    int PermissionId = controller.InsertUpdateRolesPermission(permission);
                    // Show-in entries are deleted before any inserts, so the list is replaced
                    // rather than added to. When the row is set to all or none, the list is simply
                    // left empty.
                    controller.DeleteRoleShowCategoryPermission(PermissionId);

                    // save show in categories
                    if (!((RadioButton)gvRow.FindControl("rbnShowCategoryAll")).Checked && !((RadioButton)gvRow.FindControl("rbnShowCategoryNone")).Checked)
                    {
                        // The role grid keeps show-in ids in hfCategories. The user grid uses
                        // hfShowInCategoryIDs for the same purpose.
                        HiddenField hdnShowCategories = (HiddenField)gvRow.FindControl("hfCategories");
                        if (hdnShowCategories != null)
                        {
                            string[] selectedOptions = hdnShowCategories.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            foreach (var li in selectedOptions)
                            {
                                // Each token is converted with Convert.ToInt32, so "4,9" gives two
                                // inserts, for 4 and 9. A token that is not an integer throws, and
                                // this method does not catch it.
                                controller.InsertRoleShowCategoryPermission(PermissionId, Convert.ToInt32(li));
                            }
                        }
                    }

                    // Add-to entries are cleared on every save, even when the block below inserts
                    // nothing. Switching a row to add-to-all, or to the mode that blocks adding,
                    // therefore removes its earlier list.
                    controller.DeleteRoleAddToCategoryPermission(PermissionId);
                    // New add-to entries are written only for a row limited to chosen categories,
                    // meaning neither add-to-all nor the mode that blocks adding.
                    if (!addsToAllCategories && !cannotAddArticles)
                    {
                        // Role rows keep add-to ids in hfUseID, and user rows use
                        // hfAddInCategoryID.
                        HiddenField hdnAddToCategories = (HiddenField)gvRow.FindControl("hfUseID");

                        if (hdnAddToCategories != null)
                        {
                            string[] selectedOptions = hdnAddToCategories.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (selectedOptions.Length > 0)
                            {
                                foreach (var li in selectedOptions)
                                {
                                    if (li != string.Empty)
                                        controller.InsertRoleAddToCategoryPermission(PermissionId, Convert.ToInt32(li));
                                }
                            }
                        }
                    }
                }
            }

            // Delete unexisted roles
            if ((portalSettings.CustomRoles) && roleIds.Count > 0)
            {
                // Runs after every role row is saved, and only when portalSettings has custom
                // roles on and at least one row parsed. The ids are joined as text, so ids 3, 5
                // and 12 become "3, 5, 12, ", and then "3, 5, 12" once the last two characters are
                // removed.
                StringBuilder roles = new StringBuilder();

                foreach (string item in roleIds)
                {
                    roles.Append(item + ", ");
                }
                try
                {
                    roles.Remove(roles.Length - 2, 2);
                    // The portal, the module id and the joined role id list are passed together,
                    // so the call covers exactly the roles saved in this pass.
                    PermissionsDB.DeleteRolesIfCustomRolesEnabled(PortalId, moduleId, roles.ToString());
                }
                catch (Exception ex)
                {
                    // A failure here is logged with the current user and portal and then
                    // swallowed, so the user grid is still saved afterwards.
                    DataAccess.LogException(ex, "Deleting unexisted roles", UserId, PortalSettings);
                }
            }

            // get Users data from gridview
            foreach (GridViewRow gvRow in gvUserPremissions.Rows)
            {
                // The user id travels in a hidden field of the row, as the role id does in the
                // role grid.
                HiddenField hdnUserID = (HiddenField)gvRow.FindControl("hfnUserID");

                // Rows with an empty user id are skipped. Any other value goes to Convert.ToInt32,
                // which throws on text that is not an integer, unlike the TryParse used for roles.
                if (hdnUserID.Value != "")
                {
                    int userID = System.Convert.ToInt32(hdnUserID.Value);

                    PermissionsController.Permissions permission = new PermissionsController.Permissions();
                    permission.PortalID = PortalId;
                    permission.ModuleID = moduleId;
                    // A user record carries UserID instead of RoleID and is saved through a
                    // separate controller method below.
                    permission.UserID = userID;
                    permission.ApproveArticles = ((CheckBox)gvRow.FindControl("SubmitArticleCheck")).Checked;
                    permission.DocumentDownload = ((CheckBox)gvRow.FindControl("DocumentDownloadCheck")).Checked;
                    permission.AddEditCategories = ((CheckBox)gvRow.FindControl("AddEditCategoriesCheck")).Checked;
                    permission.AllowToComment = ((CheckBox)gvRow.FindControl("AllowToCommentCheck")).Checked;
                    permission.ApproveComments = ((CheckBox)gvRow.FindControl("ApproveCommentCheck")).Checked;
                    permission.ViewPaidContent = ((CheckBox)gvRow.FindControl("AccessPaidContentCheck")).Checked;

                    // User rows have no administrator exception, so the radio buttons are read the
                    // same way for every row.
                    permission.AddArticleToAll = ((RadioButton)gvRow.FindControl("rbnAddArticleAll")).Checked;
                    permission.ShowAllCategories = ((RadioButton)gvRow.FindControl("rbnShowCategoryAll")).Checked;

                    addsToAllCategories = ((RadioButton)gvRow.FindControl("rbnAddArticleAll")).Checked;
                    cannotAddArticles = ((RadioButton)gvRow.FindControl("rbnAddToCategoryChkCheck")).Checked;

                    permission.EventRegistration = ((CheckBox)gvRow.FindControl("EventRegistrationCheck")).Checked;

                    // save access to edit options
                    if (!cannotAddArticles)
                    {
                        // Parsed the same way as in the role grid, with one difference:
                        // AddGalleryPerArticle is always honoured here.
                        HiddenField hdn = (HiddenField)gvRow.FindControl("hdnSelectedPrivileges");
                        if (hdn != null)
                        {
                            string[] selectedOptions = hdn.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                            if (selectedOptions.Length > 0)
                            {
                                foreach (string option in selectedOptions)
                                {
                                    switch (option)
                                    {
                                        case "DocumentUpload":
                                            permission.DocumentUpload = true;
                                            break;

                                        case "SharedGalleries":
                                            permission.ShowSharedGallery = true;
                                            break;

                                        case "CustomGalleries":
                                            permission.ShowCustomGallery = true;
                                            break;

                                        case "AddGalleryPerArticle":
                                            permission.AddPerArticle = true;
                                            break;

                                        case "PostToSocialNetwork":
                                            permission.PostToSocialNetwork = true;
                                            break;

                                        case "Title":
                                            permission.SubTitle = true;
                                            break;

                                        case "SEO":
                                            permission.SEO = true;
                                            break;

                                        case "Summary":
                                            permission.Summary = true;
                                            break;

                                        case "Text":
                                            permission.Text = true;
                                            break;

                                        case "Page":
                                            permission.Page = true;
                                            break;

                                        case "File":
                                            permission.File = true;
                                            break;

                                        case "Link":
                                            permission.Link = true;
                                            break;

                                        case "NoContent":
                                            permission.None = true;
                                            break;

                                        case "Tags":
                                            permission.Tags = true;
                                            break;

                                        case "Gallery":
                                            permission.ArticleGallery = true;
                                            break;

                                        case "GoogleMap":
                                            permission.GoogleMap = true;
                                            break;

                                        case "EventRegistration":
                                            permission.EnabledEventRegistration = true;
                                            break;

                                        case "Event":
                                            permission.Events = true;
                                            break;

                                        case "Featured":
                                            permission.Featured = true;
                                            break;

                                        case "PublishExpire":
                                            permission.PublishExpire = true;
                                            break;

                                        case "ChangeTemplate":
                                            permission.ChangeTemplate = true;
                                            break;

                                        case "AllowComments":
                                            permission.AllowComments = true;
                                            break;

                                        case "ContactEmail":
                                            permission.ContactEmail = true;
                                            break;

                                        case "Alias":
                                            permission.AuthorAlias = true;
                                            break;
                                        case "CustomFields":
                                            permission.CustomFields = true;
                                            break;
                                        case "Links":
                                            permission.Links = true;
                                            break;

                                    }
                                }
                            }
                        }
                    }

                    // save access to limits
                    HiddenField hdnLimit = (HiddenField)gvRow.FindControl("hdnSelectedLimits");
                    // Unlike role rows, limits are read for every user row, outside the
                    // can-add-articles check. A user blocked from adding articles still gets any
                    // limits sent in the field.
                    if (hdnLimit != null)
                    {
                        var limits = JsonConvert.DeserializeObject<Dictionary<string, string>>(hdnLimit.Value);

                        foreach (KeyValuePair<string, string> kvp in limits)
                        {
                            if (int.TryParse(kvp.Value, out itemValue))
                            {
                                // Same rules as for roles: -1 skips a limit, 0 also skips
                                // CategoryLimit and ExpireDateLimit, and entries that are not
                                // numeric or have unknown keys are ignored.
                                switch (kvp.Key)
                                {
                                    case "ArticleLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.ArticleLimit = itemValue;
                                        break;
                                    case "ImageLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.ImageLimit = itemValue;
                                        break;
                                    case "VideoLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.VideoLimit = itemValue;
                                        break;
                                    case "AudioLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.AudioLimit = itemValue;
                                        break;
                                    case "DocumentLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.DocumentLimit = itemValue;
                                        break;
                                    case "LinkLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.LinkLimit = itemValue;
                                        break;
                                    case "TagLimit":
                                        if (itemValue == -1)
                                            break;
                                        permission.TagLimit = itemValue;
                                        break;
                                    case "CategoryLimit":
                                        if (itemValue == -1 || itemValue == 0)
                                            break;
                                        permission.CategoryLimit = itemValue;
                                        break;
                                    case "ExpireDateLimit":
                                        if (itemValue == -1 || itemValue == 0)
                                            break;
                                        permission.ExpireDateLimit = itemValue;
                                        break;
                                }
                            }
                        }
                    }

                    // The user save likewise returns the id that keys the category lists, so the
                    // deletes and inserts below must follow it.
                    int PermissionId = controller.InsertUpdateUserPremissions(permission);
                    // Cleared first, so the selection read below replaces the earlier one instead
                    // of adding to it.
                    controller.DeleteUserShowCategoryPermission(PermissionId);

                    // save show in categories
                    if (!((RadioButton)gvRow.FindControl("rbnShowCategoryAll")).Checked && !((RadioButton)gvRow.FindControl("rbnShowCategoryNone")).Checked)
                    {
                        // Show-in ids for users are read from hfShowInCategoryIDs. If the field is
                        // absent, the list stays empty after the delete above.
                        HiddenField hdnShowCategories = (HiddenField)gvRow.FindControl("hfShowInCategoryIDs");
                        if (hdnShowCategories != null)
                        {
                            string[] selectedOptions = hdnShowCategories.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            foreach (var li in selectedOptions)
                            {
                                controller.InsertUserShowCategoryPermission(PermissionId, Convert.ToInt32(li));
                            }
                        }
                    }

                    // Cleared on every save, as for roles, before the mode check decides whether
                    // anything is inserted.
                    controller.DeleteUserAddToCategoryPermission(PermissionId);
                    if (!addsToAllCategories && !cannotAddArticles)
                    {
                        HiddenField hdnAddToCategories = (HiddenField)gvRow.FindControl("hfAddInCategoryID");

                        if (hdnAddToCategories != null)
                        {
                            string[] selectedOptions = hdnAddToCategories.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (selectedOptions.Length > 0)
                            {
                                foreach (var li in selectedOptions)
                                {
                                    // Each id becomes one add-to entry for this permission id, so
                                    // "2,7" gives entries 2 and 7.
                                    controller.InsertUserAddToCategoryPermission(PermissionId, Convert.ToInt32(li));
                                }
                            }
                        }
                    }
                }
            }

        }
    }
}
