/*
 * Runs the module's data-access calls against a test database that each test rebuilds with
 * TestDatabase.Create, then seeds with raw SQL. The tag cloud test checks sort orders, 1-based
 * inclusive paging and portal scope. The category test checks newest-first paging with a total.
 * The filter test saves tag and article selections per portal and per module, turns them into the
 * delimited lists the page keeps, and resolves them back.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DotNetNuke.Data;
using EvriRen.Modules.LanraVexNews;
using Xunit;

namespace LanraVexNews.Tests
{
    public class ContentDataTests
    {
        private static void Sql(string sql, params object[] args)
        {
            DataProvider.Instance().ExecuteNonQuery(sql, args);
        }

        /// <summary>
        /// Every cell goes through ToString, so ids compare as text and a null cell becomes an
        /// empty string.
        /// </summary>
        private static List<string> Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToList();
        }

        [Fact]
        public void TagCloudIsSortedAndPagedOverThePortalOrItsSharingPortals()
        {
            TestDatabase.Create();
            Sql("INSERT INTO LanraVexNews_Tags (TagID, PortalID, Title, HitCount, LastModifiedOnDate) VALUES " +
                "(1, 0, 'delta', 5, '2024-01-04 00:00:00'), (2, 0, 'Alpha', 1, '2024-01-02 00:00:00'), " +
                "(3, 0, 'charlie', 9, '2024-01-01 00:00:00'), (4, 0, 'bravo', 3, '2024-01-03 00:00:00'), " +
                "(5, 7, 'echo', 20, '2024-01-05 00:00:00')");

            // Rows 1-2 and 3-4 (1-based, inclusive) of each order; portal 7's tag stays out.
            Assert.Equal(new[] { "Alpha", "bravo" }, Column(TagCloudDB.GetCloudTagsSortByName(0, 1, 2, null).Tables[0], "Title"));
            Assert.Equal(new[] { "charlie", "delta" }, Column(TagCloudDB.GetCloudTagsSortByName(0, 3, 4, new List<int>()).Tables[0], "Title"));
            // Popular order is by hit count, highest first: charlie with 9, then delta with 5.
            Assert.Equal(new[] { "charlie", "delta" }, Column(TagCloudDB.GetCloudTagsSortByPopular(0, 1, 2, null).Tables[0], "Title"));
            // Modified order is newest first: delta on 2024-01-04, then bravo on 2024-01-03.
            Assert.Equal(new[] { "delta", "bravo" }, Column(TagCloudDB.GetCloudTagsSortByModified(0, 1, 2, null).Tables[0], "Title"));
            // A page past the fourth row is an empty table, not an error.
            Assert.Equal(0, TagCloudDB.GetCloudTagsSortByName(0, 5, 6, null).Tables[0].Rows.Count);
            // The count ignores the two paging arguments and counts the four portal-0 tags.
            Assert.Equal(4, TagCloudDB.GetCloudTagsSortByNameCount(0, 0, 0, null));

            // With sharing portals the cloud covers exactly those portals.
            var shared = new List<int> { 0, 7 };
            // echo from portal 7, with hit count 20, now leads the popular order ahead of charlie.
            Assert.Equal(new[] { "echo", "charlie" }, Column(TagCloudDB.GetCloudTagsSortByPopular(0, 1, 2, shared).Tables[0], "Title"));
            Assert.Equal(5, TagCloudDB.GetCloudTagsSortByNameCount(0, 0, 0, shared));
        }

        [Fact]
        public void ArticlesOfACategoryArePagedNewestFirstWithTheTotalCount()
        {
            TestDatabase.Create();
            for (int i = 1; i <= 5; i++)
            {
                // Article i is published on 2024-02-0i, so article 5 is the newest and article 1
                // the oldest.
                Sql("INSERT INTO LanraVexNews_Articles (ArticleID, PortalID, Title, PublishDate) VALUES (@p0, 0, @p1, @p2)",
                    i, "Article " + i, "2024-02-0" + i + " 10:00:00");
                Sql("INSERT INTO LanraVexNews_ArticleCategories (ArticleID, CategoryID) VALUES (@p0, 10)", i);
            }
            // Article 6 belongs to category 11 and must not appear in category 10's total or
            // pages.
            Sql("INSERT INTO LanraVexNews_Articles (ArticleID, PortalID, Title) VALUES (6, 0, 'Other category')");
            Sql("INSERT INTO LanraVexNews_ArticleCategories (ArticleID, CategoryID) VALUES (6, 11)");

            var controller = new NewsDataController(null, null, false);
            // Newest first the order is 5, 4, 3, 2, 1; rows 3 to 4 give articles 3 and 2, while
            // the total stays 5.
            NewsDataController.ArticleFilterData page2 = controller.GetArticlesByCategoryWithoutPermissions(0, 3, 4, 10, null);
            Assert.Equal(5, page2.AllItemsCountForPageing);
            Assert.Equal(new[] { "3", "2" }, Column(page2.articleFilterList, "ArticleID"));
            Assert.Equal(new[] { "Article 3", "Article 2" }, Column(page2.articleFilterList, "ArticleTitle"));

            // Rows 5 to 6 exist only in part, so the last page holds article 1 alone.
            NewsDataController.ArticleFilterData last = controller.GetArticlesByCategoryWithoutPermissions(0, 5, 6, 10, null);
            Assert.Equal(new[] { "1" }, Column(last.articleFilterList, "ArticleID"));
        }

        [Fact]
        public void FilterIdListsRoundTripAndPortalAndModuleRowsStayApart()
        {
            TestDatabase.Create();
            Sql("INSERT INTO LanraVexNews_Tags (TagID, PortalID, Title) VALUES (3, 0, 'three'), (12, 0, 'twelve'), (13, 0, 'thirteen')");
            Sql("INSERT INTO LanraVexNews_Articles (ArticleID, PortalID, Title) VALUES (7, 0, 'seven'), (40, 0, 'forty')");

            // Saved as the page saves a "-"-joined selection, in the order picked.
            DataAccess.InsertPortalFilterTagByInstance(0, 12);
            DataAccess.InsertPortalFilterTagByInstance(0, 3);
            DataAccess.InsertFilterTagByInstance(1, 13);
            var settings = new SettingsController();
            settings.InsertArticleIDToPortalFilter(0, 40);
            settings.InsertArticleIDToPortalFilter(0, 7);
            settings.InsertArticleIDToModuleFilter(1, 7);

            // Read back, joined into the hidden-field list and resolved again: the same ids and names.
            DataTable portalTags = DataAccess.GetAllFilterTagsByPortal(0).Tables[0];
            // Rows come back in the order they were saved, 12 before 3, not sorted by id.
            Assert.Equal(new[] { "12", "3" }, Column(portalTags, "TagID"));
            // Builds "#12#3#", the '#'-wrapped form that the id list lookup reads.
            string tagList = "#" + string.Join("#", Column(portalTags, "TagID")) + "#";
            Assert.Equal(Column(portalTags, "Title"), Column(DataAccess.GetAllFilterTagsByTagIDList(tagList).Tables[0], "Title"));
            Assert.Equal(new[] { "thirteen" }, Column(DataAccess.GetAllFilterTagsByInstance(1).Tables[0], "Title"));

            DataTable portalArticles = settings.GetArticleIDsTitleFromPortalFilter(0).Tables[0];
            Assert.Equal(new[] { "forty", "seven" }, Column(portalArticles, "ArticleTitle"));
            // Builds "-40-7-"; article lists use '-' where tag lists use '#'.
            string articleList = "-" + string.Join("-", Column(portalArticles, "ArticleID")) + "-";
            Assert.Equal(new[] { "40", "7" }, Column(settings.GetAllFilterArticlesByArticleIDList(articleList).Tables[0], "ArticleID"));
            // Article 7 is also in module 1's filter, and that row is kept apart from the
            // portal's.
            Assert.Equal(new[] { "7" }, Column(settings.GetArticleIDsTitleFromModuleFilter(1).Tables[0], "ArticleID"));

            // An empty list ("#" or "##") gives an empty table with the columns; clearing one scope keeps the other.
            Assert.Equal(0, DataAccess.GetAllFilterTagsByTagIDList("##").Tables[0].Rows.Count);
            DataAccess.RemoveAllFilterTagsByPortal(0);
            settings.DelAtricleIDsFromModuleFilter(1);
            Assert.Equal(0, DataAccess.GetAllFilterTagsByPortal(0).Tables[0].Rows.Count);
            // Instance 1's tag survives the portal-wide removal, and the portal's two articles
            // survive the module delete.
            Assert.Equal(1, DataAccess.GetAllFilterTagsByInstance(1).Tables[0].Rows.Count);
            Assert.Equal(2, settings.GetArticleIDsTitleFromPortalFilter(0).Tables[0].Rows.Count);
        }
    }
}
