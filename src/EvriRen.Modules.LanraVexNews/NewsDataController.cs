using System;
using System.Collections.Generic;
using System.Data;
using DotNetNuke.Data;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Article queries of the module.</summary>
    public class NewsDataController
    {
        /// <summary>
        /// The platform context of the queries. The one query the settings page runs lists
        /// articles without permission checks, so it needs none of them.
        /// </summary>
        public NewsDataController(PortalSettings portalSettings, UserInfo userInfo, bool editMode)
        {
        }

        /// <summary>One page of articles and the number of all articles the query matches.</summary>
        public class ArticleFilterData
        {
            public ArticleFilterData()
            {
                articleFilterList = new DataTable();
            }

            /// <summary>Columns ArticleID, ArticleTitle, PublishDate, HitCount.</summary>
            public DataTable articleFilterList { get; set; }

            public int AllItemsCountForPageing { get; set; }
        }

        /// <summary>
        /// The articles filed under the category, newest first, rows fromRow to toRow (1-based,
        /// inclusive), from the sharing portals when given, else from the portal.
        /// </summary>
        public ArticleFilterData GetArticlesByCategoryWithoutPermissions(int portalId, int fromRow, int toRow, int categoryId, List<int> sharedPortalIds)
        {
            var args = new List<object> { categoryId };
            string where = "FROM LanraVexNews_Articles a JOIN LanraVexNews_ArticleCategories ac ON ac.ArticleID = a.ArticleID " +
                "WHERE ac.CategoryID = @p0 AND a.PortalID IN (" + DataAccess.InList(DataAccess.ContentPortals(portalId, sharedPortalIds), args) + ")";

            var result = new ArticleFilterData();
            result.AllItemsCountForPageing = Convert.ToInt32(DataProvider.Instance().ExecuteScalar("SELECT COUNT(*) " + where, args.ToArray()));

            int limitArg = args.Count;
            args.Add(Math.Max(0, toRow - fromRow + 1));
            args.Add(Math.Max(0, fromRow - 1));
            result.articleFilterList = DataProvider.Instance().ExecuteTable(
                "SELECT a.ArticleID, a.Title AS ArticleTitle, a.PublishDate, a.HitCount " + where +
                " ORDER BY a.PublishDate DESC, a.ArticleID DESC LIMIT @p" + limitArg + " OFFSET @p" + (limitArg + 1),
                args.ToArray());
            return result;
        }
    }
}
