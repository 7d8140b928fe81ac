using System;
using System.Collections.Generic;
using System.Data;
using DotNetNuke.Data;
using DotNetNuke.Entities.Portals;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// The module's data access: static members only. It is not static so that
    /// Common.DataAccess can derive from it and reach the same members under its name.
    /// </summary>
    public partial class DataAccess
    {
        protected DataAccess() { }

        private static DataProvider Db
        {
            get { return DataProvider.Instance(); }
        }

        #region Logging and stored values

        /// <summary>Writes the error to the module's log table.</summary>
        public static void LogException(Exception ex, string message, int userId, PortalSettings ps)
        {
            Db.ExecuteNonQuery(
                "INSERT INTO LanraVexNews_Log (PortalID, UserID, Message, Exception) VALUES (@p0, @p1, @p2, @p3)",
                ps != null ? (object)ps.PortalId : null, userId, message, ex.ToString());
        }

        /// <summary>
        /// Hands the stored value on as it is. The keys are hidden strings; nothing is decoded here.
        /// </summary>
        public static string DecodeData(string data, string key1, string key2, string key3, int keyNumber, string key4, int keySize)
        {
            return data;
        }

        #endregion

        #region Category, author and group filters

        public static void DeletePortalAuthorItems(int portalId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_PortalFilterAuthors WHERE PortalID = @p0", portalId);
        }

        public static void DeletePortalGroupItems(int portalId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_PortalFilterGroups WHERE PortalID = @p0", portalId);
        }

        public static void DeletePortalFilterCategories(int portalId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_PortalFilterCategories WHERE PortalID = @p0", portalId);
        }

        public static void DeleteModuleAuthorItems(int moduleId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_ModuleFilterAuthors WHERE ModuleID = @p0", moduleId);
        }

        public static void DeleteModuleGroupItems(int moduleId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_ModuleFilterGroups WHERE ModuleID = @p0", moduleId);
        }

        public static void DeleteModuleCategories(int moduleId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_ModuleCategories WHERE ModuleID = @p0", moduleId);
        }

        public static void InsertModuleCategory(int moduleId, int categoryId)
        {
            Db.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_ModuleCategories (ModuleID, CategoryID) VALUES (@p0, @p1)", moduleId, categoryId);
        }

        #endregion

        #region Category news links

        public static void DelCategoryNewsLinksByPortalID(int portalId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_CategoryNewsLinks WHERE PortalID = @p0 AND ModuleID IS NULL", portalId);
        }

        public static void DelCategoryRedirectNewsLinksByPortalID(int portalId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_CategoryRedirectNewsLinks WHERE PortalID = @p0 AND ModuleID IS NULL", portalId);
        }

        public static void DelCategoryNewsLinksByModuleID(int moduleId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_CategoryNewsLinks WHERE ModuleID = @p0", moduleId);
        }

        public static void DelCategoryRedirectNewsLinksByModuleID(int moduleId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_CategoryRedirectNewsLinks WHERE ModuleID = @p0", moduleId);
        }

        #endregion

        #region Tag filters

        public static void RemoveAllFilterTagsByPortal(int portalId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_PortalFilterTags WHERE PortalID = @p0", portalId);
        }

        public static void InsertPortalFilterTagByInstance(int portalId, int tagId)
        {
            Db.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_PortalFilterTags (PortalID, TagID) VALUES (@p0, @p1)", portalId, tagId);
        }

        public static void RemoveAllFilterTagsByInstance(int moduleId)
        {
            Db.ExecuteNonQuery("DELETE FROM LanraVexNews_ModuleFilterTags WHERE ModuleID = @p0", moduleId);
        }

        public static void InsertFilterTagByInstance(int moduleId, int tagId)
        {
            Db.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_ModuleFilterTags (ModuleID, TagID) VALUES (@p0, @p1)", moduleId, tagId);
        }

        /// <summary>
        /// The tags of a hidden-field id list such as "#3#12#" (or "-3-12-"), in the list's order;
        /// columns TagID, Title. Tokens that are not numbers and unknown ids are left out.
        /// </summary>
        public static DataSet GetAllFilterTagsByTagIDList(string ids)
        {
            var args = new List<object>();
            List<int> idList = ParseIdList(ids);
            return Db.ExecuteDataSet(
                "SELECT TagID, Title FROM LanraVexNews_Tags WHERE TagID IN (" + InList(idList, args) + ") ORDER BY " + ListOrder("TagID", idList, args),
                args.ToArray());
        }

        /// <summary>The portal's filter tags in the order they were stored; columns TagID, Title.</summary>
        public static DataSet GetAllFilterTagsByPortal(int portalId)
        {
            return Db.ExecuteDataSet(
                "SELECT t.TagID, t.Title FROM LanraVexNews_PortalFilterTags f JOIN LanraVexNews_Tags t ON t.TagID = f.TagID " +
                "WHERE f.PortalID = @p0 ORDER BY f.rowid", portalId);
        }

        /// <summary>The module's filter tags in the order they were stored; columns TagID, Title.</summary>
        public static DataSet GetAllFilterTagsByInstance(int moduleId)
        {
            return Db.ExecuteDataSet(
                "SELECT t.TagID, t.Title FROM LanraVexNews_ModuleFilterTags f JOIN LanraVexNews_Tags t ON t.TagID = f.TagID " +
                "WHERE f.ModuleID = @p0 ORDER BY f.rowid", moduleId);
        }

        #endregion

        #region SEO-URL character list

        public static void AddCharToList(int portalId, string oldChar, string newChar)
        {
            Db.ExecuteNonQuery("INSERT INTO LanraVexNews_CharList (PortalID, OldChar, NewChar) VALUES (@p0, @p1, @p2)", portalId, oldChar, newChar);
        }

        /// <summary>Select method of odsGetCharList: the portal's pairs; columns CharID, OldChar, NewChar.</summary>
        public static DataTable GetCharList(int portalId)
        {
            return Db.ExecuteTable("SELECT CharID, OldChar, NewChar FROM LanraVexNews_CharList WHERE PortalID = @p0 ORDER BY CharID", portalId);
        }

        #endregion

        /// <summary>Removes the indexed article records of one portal, or of every portal for null.</summary>
        public static void DeleteAllIndexedArticles(int? portalId)
        {
            if (portalId.HasValue)
            {
                Db.ExecuteNonQuery("DELETE FROM LanraVexNews_SearchIndex WHERE PortalID = @p0", portalId.Value);
            }
            else
            {
                Db.ExecuteNonQuery("DELETE FROM LanraVexNews_SearchIndex");
            }
        }

        #region Helpers for the module's queries

        /// <summary>The numbers of an id list whose ids are separated by '#', '-' or ',' ("#7#40#" gives 7, 40).</summary>
        internal static List<int> ParseIdList(string ids)
        {
            var result = new List<int>();
            int id;
            foreach (string token in (ids ?? string.Empty).Split(new[] { '#', '-', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(token, out id))
                {
                    result.Add(id);
                }
            }
            return result;
        }

        /// <summary>"@pN, @pN+1, ..." for the ids, added to args; "NULL" (matches nothing) for none.</summary>
        internal static string InList(IEnumerable<int> ids, List<object> args)
        {
            var names = new List<string>();
            foreach (int id in ids)
            {
                names.Add("@p" + args.Count);
                args.Add(id);
            }
            return names.Count > 0 ? string.Join(", ", names) : "NULL";
        }

        /// <summary>An ORDER BY expression that keeps the order of the ids.</summary>
        internal static string ListOrder(string column, List<int> ids, List<object> args)
        {
            if (ids.Count == 0)
            {
                return column;
            }
            var sql = new System.Text.StringBuilder("CASE " + column);
            for (int i = 0; i < ids.Count; i++)
            {
                sql.Append(" WHEN @p" + args.Count + " THEN " + i);
                args.Add(ids[i]);
            }
            return sql.Append(" END").ToString();
        }

        /// <summary>The portals whose content is listed: the sharing portals when any are given, else the portal.</summary>
        internal static List<int> ContentPortals(int portalId, List<int> sharedPortalIds)
        {
            return sharedPortalIds != null && sharedPortalIds.Count > 0 ? sharedPortalIds : new List<int> { portalId };
        }

        #endregion
    }
}
