using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DotNetNuke.Data;
using DotNetNuke.Entities.Portals;
using EvriRen.Modules.LanraVexNews.Categories;

namespace EvriRen.Modules.LanraVexNews.Common.Settings
{
    /// <summary>
    /// The portal's categories as a checkable tree (nested lists of check boxes, or radio buttons
    /// for a single choice), built in Page_Init into the given placeholder, and the selection
    /// stored for the portal's general settings or for the module instance.
    /// </summary>
    public class CategoryTreeView
    {
        private readonly int portalId;
        private readonly int moduleId;
        private readonly PlaceHolder host;
        private readonly List<CategoryShort> categories = new List<CategoryShort>();
        private readonly List<CheckBox> boxes = new List<CheckBox>();
        private bool articleFilter;
        private TreeViewDDLSelect selectMode;

        public CategoryTreeView(int portalId, int moduleId, PlaceHolder host)
        {
            this.portalId = portalId;
            this.moduleId = moduleId;
            this.host = host;
        }

        /// <summary>
        /// Builds the tree of the sharing portals' categories (the portal's for null).
        /// articleFilter: true for the tree that edits which categories are shown (the filter
        /// tables and category news links); false for a tree whose selection is kept on its own
        /// (the forum-integration tree).
        /// </summary>
        public void Create(List<int> sharedPortalIds, TreeViewDDLSelect selectMode, bool articleFilter, PortalSettings portalSettings)
        {
            this.selectMode = selectMode;
            this.articleFilter = articleFilter;
            categories.AddRange(CategoryDB.GetCategories(DataAccess.ContentPortals(portalId, sharedPortalIds)));

            var tree = new HtmlGenericControl("div");
            tree.ID = host.ID + "_tree";
            tree.Attributes["class"] = "lvnTree lvnCategoryTree";
            host.Controls.Add(tree);

            // lists[n] is the open list of depth n; a category goes into the list of its level.
            var lists = new List<HtmlGenericControl>();
            HtmlGenericControl lastItem = null;
            foreach (CategoryShort category in categories)
            {
                if (category.Level >= lists.Count)
                {
                    var list = new HtmlGenericControl("ul");
                    (lastItem == null || lists.Count == 0 ? tree : lastItem).Controls.Add(list);
                    lists.Add(list);
                }
                else
                {
                    lists.RemoveRange(category.Level + 1, lists.Count - category.Level - 1);
                }

                CheckBox box;
                if (selectMode == TreeViewDDLSelect.Single_NotAll)
                {
                    box = new RadioButton { GroupName = host.ID + "_category" };
                }
                else
                {
                    box = new CheckBox();
                }
                box.ID = host.ID + "_c" + category.CategoryID;
                box.Text = HttpUtility.HtmlEncode(category.CategoryName);
                boxes.Add(box);

                lastItem = new HtmlGenericControl("li");
                lastItem.Controls.Add(box);
                lists[lists.Count - 1].Controls.Add(lastItem);
            }
        }

        /// <summary>
        /// Ticks the stored categories of the portal's general settings (isPortal) or of the module.
        /// The child and redirect options are kept in the settings; they do not change the ticks.
        /// </summary>
        public void SelectCategories(bool autoAddChildCategories, bool isPortal, bool redirectToAnotherInstance)
        {
            DataTable table;
            if (articleFilter)
            {
                table = isPortal
                    ? DataProvider.Instance().ExecuteTable("SELECT CategoryID FROM LanraVexNews_PortalFilterCategories WHERE PortalID = @p0", portalId)
                    : DataProvider.Instance().ExecuteTable("SELECT CategoryID FROM LanraVexNews_ModuleCategories WHERE ModuleID = @p0", moduleId);
            }
            else
            {
                table = isPortal
                    ? DataProvider.Instance().ExecuteTable("SELECT CategoryID FROM LanraVexNews_CategorySelections WHERE PortalID = @p0 AND ModuleID IS NULL", portalId)
                    : DataProvider.Instance().ExecuteTable("SELECT CategoryID FROM LanraVexNews_CategorySelections WHERE ModuleID = @p0", moduleId);
            }

            var stored = new HashSet<int>();
            foreach (DataRow row in table.Rows)
            {
                stored.Add(System.Convert.ToInt32(row["CategoryID"]));
            }
            for (int i = 0; i < boxes.Count; i++)
            {
                boxes[i].Checked = stored.Contains(categories[i].CategoryID);
            }
        }

        /// <summary>
        /// Stores the ticked categories for the portal's general settings (isPortal) or the module.
        /// The article-filter tree adds to the rows the page has just deleted: the filter rows, the
        /// category news links (with every descendant when autoAddChildCategories) and, when
        /// redirectToAnotherInstance, the same redirect links. Any other tree replaces its own
        /// selection.
        /// </summary>
        public void Save(bool autoAddChildCategories, bool isPortal, bool redirectToAnotherInstance)
        {
            var db = DataProvider.Instance();
            object linkModuleId = isPortal ? null : (object)moduleId;
            List<int> selected = GetSelectedIds(false);

            if (!articleFilter)
            {
                if (isPortal)
                {
                    db.ExecuteNonQuery("DELETE FROM LanraVexNews_CategorySelections WHERE PortalID = @p0 AND ModuleID IS NULL", portalId);
                }
                else
                {
                    db.ExecuteNonQuery("DELETE FROM LanraVexNews_CategorySelections WHERE ModuleID = @p0", moduleId);
                }
                foreach (int categoryId in selected)
                {
                    db.ExecuteNonQuery("INSERT INTO LanraVexNews_CategorySelections (PortalID, ModuleID, CategoryID) VALUES (@p0, @p1, @p2)", portalId, linkModuleId, categoryId);
                }
                return;
            }

            foreach (int categoryId in selected)
            {
                if (isPortal)
                {
                    db.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_PortalFilterCategories (PortalID, CategoryID) VALUES (@p0, @p1)", portalId, categoryId);
                }
                else
                {
                    DataAccess.InsertModuleCategory(moduleId, categoryId);
                }
            }

            foreach (int categoryId in GetSelectedIds(autoAddChildCategories))
            {
                db.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_CategoryNewsLinks (PortalID, ModuleID, CategoryID) VALUES (@p0, @p1, @p2)", portalId, linkModuleId, categoryId);
                if (redirectToAnotherInstance)
                {
                    db.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_CategoryRedirectNewsLinks (PortalID, ModuleID, CategoryID) VALUES (@p0, @p1, @p2)", portalId, linkModuleId, categoryId);
                }
            }
        }

        /// <summary>The module instance's form of Save.</summary>
        public void Save(bool autoAddChildCategories, bool redirectToAnotherInstance)
        {
            Save(autoAddChildCategories, false, redirectToAnotherInstance);
        }

        /// <summary>The ticked categories in tree order (one at most for a single choice), with their descendants when asked.</summary>
        private List<int> GetSelectedIds(bool withDescendants)
        {
            var result = new List<int>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (!boxes[i].Checked)
                {
                    continue;
                }
                if (!result.Contains(categories[i].CategoryID))
                {
                    result.Add(categories[i].CategoryID);
                }
                // In tree order the descendants are the following categories of a deeper level.
                for (int j = i + 1; withDescendants && j < categories.Count && categories[j].Level > categories[i].Level; j++)
                {
                    if (!result.Contains(categories[j].CategoryID))
                    {
                        result.Add(categories[j].CategoryID);
                    }
                }
                if (selectMode == TreeViewDDLSelect.Single_NotAll)
                {
                    break;
                }
            }
            return result;
        }
    }
}
