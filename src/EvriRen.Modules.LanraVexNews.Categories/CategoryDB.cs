/*
 * Reads the categories of one or more portals and returns them as one flat list in tree order,
 * each with its depth. Both public methods turn their input into a list of portal ids for
 * GetCategories. GetCategories runs one query, groups the rows under their parents in memory, and
 * walks each root depth first through AddWithChildren.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews.Categories
{
    public static class CategoryDB
    {
        /// <summary>The portal's categories in tree order (each category followed by its children).</summary>
        public static List<CategoryShort> GetCategoriesByPortal(int portalId)
        {
            return GetCategories(new List<int> { portalId });
        }

        /// <summary>The categories of the portals in a comma-separated id list ("0,3"), portal by portal, in tree order.</summary>
        public static List<CategoryShort> GetCategoriesByPortals(string csvPortalIds)
        {
            var portalIds = new List<int>();
            int id;
            // Empty tokens and tokens that are not integers are dropped: "0,,x,3" gives [0, 3],
            // and null gives an empty list.
            foreach (string token in (csvPortalIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(token, out id))
                {
                    portalIds.Add(id);
                }
            }
            return GetCategories(portalIds);
        }

        internal static List<CategoryShort> GetCategories(List<int> portalIds)
        {
            var args = new List<object>();
            // The grouping below keeps rows in the order read, so this sort sets the sibling
            // order: by portal, then SortOrder, then name ignoring case, with the id as the last
            // tie-break.
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT CategoryID, ParentCategoryID, CategoryName FROM LanraVexNews_Categories WHERE PortalID IN (" + DataAccess.InList(portalIds, args) + ") " +
                "ORDER BY PortalID, SortOrder, CategoryName COLLATE NOCASE, CategoryID",
                args.ToArray());

            // Children by parent id, in sibling order; a category whose parent is not listed is a root.
            var ids = new HashSet<int>();
            foreach (DataRow row in table.Rows)
            {
                // All ids are collected first, so a child that is read before its parent is still
                // grouped under that parent.
                ids.Add(Convert.ToInt32(row["CategoryID"]));
            }
            var roots = new List<DataRow>();
            var children = new Dictionary<int, List<DataRow>>();
            foreach (DataRow row in table.Rows)
            {
                if (row["ParentCategoryID"] == DBNull.Value || !ids.Contains(Convert.ToInt32(row["ParentCategoryID"])))
                {
                    roots.Add(row);
                }
                else
                {
                    int parentId = Convert.ToInt32(row["ParentCategoryID"]);
                    if (!children.ContainsKey(parentId))
                    {
                        children[parentId] = new List<DataRow>();
                    }
                    children[parentId].Add(row);
                }
            }

            var result = new List<CategoryShort>();
            foreach (DataRow root in roots)
            {
                // Example: rows A (root), B (child of A) and C (root), read in that order, give A
                // at level 0, B at level 1 and C at level 0.
                AddWithChildren(root, 0, children, result);
            }
            return result;
        }

        private static void AddWithChildren(DataRow row, int level, Dictionary<int, List<DataRow>> children, List<CategoryShort> result)
        {
            int id = Convert.ToInt32(row["CategoryID"]);
            result.Add(new CategoryShort { CategoryID = id, CategoryName = (string)row["CategoryName"], Level = level });
            List<DataRow> list;
            // A category without children has no entry in the dictionary.
            if (children.TryGetValue(id, out list))
            {
                foreach (DataRow child in list)
                {
                    AddWithChildren(child, level + 1, children, result);
                }
            }
        }
    }
}
