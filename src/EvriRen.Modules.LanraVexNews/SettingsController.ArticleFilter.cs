using System.Collections.Generic;
using System.Data;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>The article filter: the articles a portal or a module instance is limited to.</summary>
    public partial class SettingsController
    {
        public void DelAtricleIDsFromPortalFilter(int portalId)
        {
            DataProvider.Instance().ExecuteNonQuery("DELETE FROM LanraVexNews_PortalFilterArticles WHERE PortalID = @p0", portalId);
        }

        public void InsertArticleIDToPortalFilter(int portalId, int articleId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT OR IGNORE INTO LanraVexNews_PortalFilterArticles (PortalID, ArticleID) VALUES (@p0, @p1)", portalId, articleId);
        }

        public void DelAtricleIDsFromModuleFilter(int moduleId)
        {
            DataProvider.Instance().ExecuteNonQuery("DELETE FROM LanraVexNews_ModuleFilterArticles WHERE ModuleID = @p0", moduleId);
        }

        public void InsertArticleIDToModuleFilter(int moduleId, int articleId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT OR IGNORE INTO LanraVexNews_ModuleFilterArticles (ModuleID, ArticleID) VALUES (@p0, @p1)", moduleId, articleId);
        }

        /// <summary>
        /// The articles of a hidden-field id list such as "#7#40#" (or "-7-40-"), in the list's
        /// order; columns ArticleID, ArticleTitle. Tokens that are not numbers and unknown ids are
        /// left out.
        /// </summary>
        public DataSet GetAllFilterArticlesByArticleIDList(string ids)
        {
            var args = new List<object>();
            List<int> idList = DataAccess.ParseIdList(ids);
            return DataProvider.Instance().ExecuteDataSet(
                "SELECT ArticleID, Title AS ArticleTitle FROM LanraVexNews_Articles WHERE ArticleID IN (" + DataAccess.InList(idList, args) + ") " +
                "ORDER BY " + DataAccess.ListOrder("ArticleID", idList, args),
                args.ToArray());
        }

        /// <summary>The portal's filter articles in the order they were stored; columns ArticleID, ArticleTitle.</summary>
        public DataSet GetArticleIDsTitleFromPortalFilter(int portalId)
        {
            return DataProvider.Instance().ExecuteDataSet(
                "SELECT a.ArticleID, a.Title AS ArticleTitle FROM LanraVexNews_PortalFilterArticles f " +
                "JOIN LanraVexNews_Articles a ON a.ArticleID = f.ArticleID WHERE f.PortalID = @p0 ORDER BY f.rowid", portalId);
        }

        /// <summary>The module's filter articles in the order they were stored; columns ArticleID, ArticleTitle.</summary>
        public DataSet GetArticleIDsTitleFromModuleFilter(int moduleId)
        {
            return DataProvider.Instance().ExecuteDataSet(
                "SELECT a.ArticleID, a.Title AS ArticleTitle FROM LanraVexNews_ModuleFilterArticles f " +
                "JOIN LanraVexNews_Articles a ON a.ArticleID = f.ArticleID WHERE f.ModuleID = @p0 ORDER BY f.rowid", moduleId);
        }
    }
}
