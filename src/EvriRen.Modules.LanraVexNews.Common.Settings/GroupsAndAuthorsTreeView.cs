/*
 * Builds a check-box tree of author groups and their authors for the portals whose content the
 * module shows, then ticks or stores the selection for the portal or the module. Create runs three
 * queries: the groups, the group members, and the authors in no group of those portals. It nests
 * each group's members under the group's item and records every box it makes in groupBoxes and
 * authorBoxes. The Init methods and Save work only through these two collections, so Create must
 * run first. Save reads Checked, which holds the posted ticks only because the boxes exist before
 * the postback data is loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews.Common.Settings
{
    /// <summary>
    /// The portal's author groups, each with its authors, followed by the authors in no group, as
    /// nested lists of check boxes built in Page_Init into the given placeholder; the ticked groups
    /// and authors are stored for the portal's general settings or for the module instance.
    /// </summary>
    public class GroupsAndAuthorsTreeView
    {
        private readonly int portalId;
        private readonly int moduleId;
        private readonly PlaceHolder host;
        /// <summary>
        /// Keyed by group id, with one box for each group row.
        /// </summary>
        private readonly Dictionary<int, CheckBox> groupBoxes = new Dictionary<int, CheckBox>();
        // An author in several groups has a box under each of them.
        private readonly List<KeyValuePair<int, CheckBox>> authorBoxes = new List<KeyValuePair<int, CheckBox>>();

        public GroupsAndAuthorsTreeView(int portalId, int moduleId, PlaceHolder host)
        {
            this.portalId = portalId;
            this.moduleId = moduleId;
            this.host = host;
        }

        /// <summary>Builds the tree of the sharing portals' groups and authors (the portal's for null); showAuthors false lists the groups only.</summary>
        public void Create(List<int> sharedPortalIds, bool showAuthors)
        {
            List<int> portals = DataAccess.ContentPortals(portalId, sharedPortalIds);
            var db = DataProvider.Instance();

            // Each query gets its own args list, which InList fills with the values behind the IN
            // text it returns.
            var args = new List<object>();
            DataTable groups = db.ExecuteTable(
                "SELECT GroupID, GroupName FROM LanraVexNews_Groups WHERE PortalID IN (" + DataAccess.InList(portals, args) + ") " +
                "ORDER BY GroupName COLLATE NOCASE, GroupID", args.ToArray());

            args = new List<object>();
            DataTable members = db.ExecuteTable(
                "SELECT ga.GroupID, u.UserID, u.DisplayName FROM LanraVexNews_GroupAuthors ga " +
                "JOIN LanraVexNews_Groups g ON g.GroupID = ga.GroupID JOIN Users u ON u.UserID = ga.UserID " +
                "WHERE g.PortalID IN (" + DataAccess.InList(portals, args) + ") ORDER BY u.DisplayName COLLATE NOCASE, u.UserID", args.ToArray());

            // This query holds two IN lists, so both InList calls write into one args list, in the
            // order the lists appear in the text.
            args = new List<object>();
            string authorPortals = DataAccess.InList(portals, args);
            string groupPortals = DataAccess.InList(portals, args);
            // DISTINCT keeps one row for an author who has author rows in several of the portals.
            // NOT EXISTS leaves out anyone in a group of those portals, so grouped authors appear
            // only under their groups.
            DataTable ungrouped = db.ExecuteTable(
                "SELECT DISTINCT u.UserID, u.DisplayName FROM LanraVexNews_Authors a JOIN Users u ON u.UserID = a.UserID " +
                "WHERE a.PortalID IN (" + authorPortals + ") AND NOT EXISTS (SELECT 1 FROM LanraVexNews_GroupAuthors ga " +
                "JOIN LanraVexNews_Groups g ON g.GroupID = ga.GroupID WHERE ga.UserID = a.UserID AND g.PortalID IN (" + groupPortals + ")) " +
                "ORDER BY u.DisplayName COLLATE NOCASE, u.UserID", args.ToArray());

            var tree = new HtmlGenericControl("div");
            tree.ID = host.ID + "_tree";
            tree.Attributes["class"] = "lvnTree lvnGroupsAndAuthorsTree";
            host.Controls.Add(tree);
            var list = new HtmlGenericControl("ul");
            tree.Controls.Add(list);

            foreach (DataRow group in groups.Rows)
            {
                int groupId = Convert.ToInt32(group["GroupID"]);
                // Controls[0] is the check box that AddItem has just put in the item.
                HtmlGenericControl item = AddItem(list, host.ID + "_g" + groupId, (string)group["GroupName"]);
                groupBoxes[groupId] = (CheckBox)item.Controls[0];

                if (showAuthors)
                {
                    HtmlGenericControl authors = null;
                    // Only this group's members come back, so an author in three groups gets three
                    // boxes.
                    foreach (DataRow member in members.Select("GroupID = " + groupId))
                    {
                        // The inner list is made on the first member, so a group without authors
                        // gets no empty ul.
                        if (authors == null)
                        {
                            authors = new HtmlGenericControl("ul");
                            item.Controls.Add(authors);
                        }
                        // The ids stay unique because they carry the group: host "ph", group 5 and
                        // user 12 give "ph_g5_a12", while an ungrouped user 12 gets "ph_a12".
                        AddAuthor(authors, host.ID + "_g" + groupId + "_a", member);
                    }
                }
            }

            // With showAuthors false, authorBoxes stays empty, so Select and Save then handle
            // groups only.
            if (showAuthors)
            {
                foreach (DataRow author in ungrouped.Rows)
                {
                    AddAuthor(list, host.ID + "_a", author);
                }
            }
        }

        /// <summary>Ticks the groups and authors stored for the portal's general settings.</summary>
        public void InitByPortalSettings()
        {
            Select(
                DataProvider.Instance().ExecuteTable("SELECT GroupID FROM LanraVexNews_PortalFilterGroups WHERE PortalID = @p0", portalId),
                DataProvider.Instance().ExecuteTable("SELECT UserID FROM LanraVexNews_PortalFilterAuthors WHERE PortalID = @p0", portalId));
        }

        /// <summary>Ticks the groups and authors stored for the module instance.</summary>
        public void InitByModuleSettings()
        {
            Select(
                DataProvider.Instance().ExecuteTable("SELECT GroupID FROM LanraVexNews_ModuleFilterGroups WHERE ModuleID = @p0", moduleId),
                DataProvider.Instance().ExecuteTable("SELECT UserID FROM LanraVexNews_ModuleFilterAuthors WHERE ModuleID = @p0", moduleId));
        }

        /// <summary>
        /// Stores the ticked groups and authors for the portal's general settings (isPortal) or the
        /// module, adding to the rows the page has just deleted.
        /// </summary>
        public void Save(bool isPortal = false)
        {
            var db = DataProvider.Instance();
            // One insert text per scope serves both cases; ownerId fills the first column,
            // PortalID or ModuleID.
            int ownerId = isPortal ? portalId : moduleId;
            foreach (KeyValuePair<int, CheckBox> group in groupBoxes)
            {
                if (group.Value.Checked)
                {
                    db.ExecuteNonQuery(isPortal
                        ? "INSERT OR IGNORE INTO LanraVexNews_PortalFilterGroups (PortalID, GroupID) VALUES (@p0, @p1)"
                        : "INSERT OR IGNORE INTO LanraVexNews_ModuleFilterGroups (ModuleID, GroupID) VALUES (@p0, @p1)", ownerId, group.Key);
                }
            }
            foreach (KeyValuePair<int, CheckBox> author in authorBoxes)
            {
                // Any ticked box of an author stores that author, even when the author's boxes
                // under other groups are clear.
                if (author.Value.Checked)
                {
                    db.ExecuteNonQuery(isPortal
                        ? "INSERT OR IGNORE INTO LanraVexNews_PortalFilterAuthors (PortalID, UserID) VALUES (@p0, @p1)"
                        : "INSERT OR IGNORE INTO LanraVexNews_ModuleFilterAuthors (ModuleID, UserID) VALUES (@p0, @p1)", ownerId, author.Key);
                }
            }
        }

        private void AddAuthor(HtmlGenericControl list, string idPrefix, DataRow author)
        {
            int userId = Convert.ToInt32(author["UserID"]);
            HtmlGenericControl item = AddItem(list, idPrefix + userId, (string)author["DisplayName"]);
            authorBoxes.Add(new KeyValuePair<int, CheckBox>(userId, (CheckBox)item.Controls[0]));
        }

        private static HtmlGenericControl AddItem(HtmlGenericControl list, string id, string text)
        {
            var item = new HtmlGenericControl("li");
            // The name is HTML-encoded because the CheckBox writes its Text as markup.
            item.Controls.Add(new CheckBox { ID = id, Text = HttpUtility.HtmlEncode(text) });
            list.Controls.Add(item);
            return item;
        }

        private void Select(DataTable groups, DataTable authors)
        {
            var groupIds = new HashSet<int>();
            foreach (DataRow row in groups.Rows)
            {
                groupIds.Add(Convert.ToInt32(row["GroupID"]));
            }
            var userIds = new HashSet<int>();
            foreach (DataRow row in authors.Rows)
            {
                userIds.Add(Convert.ToInt32(row["UserID"]));
            }
            // Every box is set, not only the stored ones, so clear boxes overwrite any earlier
            // ticks.
            foreach (KeyValuePair<int, CheckBox> group in groupBoxes)
            {
                group.Value.Checked = groupIds.Contains(group.Key);
            }
            foreach (KeyValuePair<int, CheckBox> author in authorBoxes)
            {
                // Authors are matched by user id, so each box of a stored author is ticked, under
                // every one of the author's groups.
                author.Value.Checked = userIds.Contains(author.Key);
            }
        }
    }
}
