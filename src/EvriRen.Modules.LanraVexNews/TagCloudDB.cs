using System;
using System.Collections.Generic;
using System.Data;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// The tag cloud: the tags of the portal, or of the sharing portals when given, one page at a
    /// time. Rows fromRow to toRow are 1-based and inclusive. Columns TagID, Title, HitCount,
    /// LastModifiedOnDate.
    /// </summary>
    public static class TagCloudDB
    {
        /// <summary>Alphabetical (case-insensitive).</summary>
        public static DataSet GetCloudTagsSortByName(int portalId, int fromRow, int toRow, List<int> sharedPortalIds)
        {
            return GetPage(portalId, fromRow, toRow, sharedPortalIds, "Title COLLATE NOCASE, TagID");
        }

        /// <summary>Last modified first.</summary>
        public static DataSet GetCloudTagsSortByModified(int portalId, int fromRow, int toRow, List<int> sharedPortalIds)
        {
            return GetPage(portalId, fromRow, toRow, sharedPortalIds, "LastModifiedOnDate DESC, TagID DESC");
        }

        /// <summary>Most hits first.</summary>
        public static DataSet GetCloudTagsSortByPopular(int portalId, int fromRow, int toRow, List<int> sharedPortalIds)
        {
            return GetPage(portalId, fromRow, toRow, sharedPortalIds, "HitCount DESC, Title COLLATE NOCASE, TagID");
        }

        /// <summary>The number of all tags the cloud pages through; the row range is not used.</summary>
        public static int GetCloudTagsSortByNameCount(int portalId, int fromRow, int toRow, List<int> sharedPortalIds)
        {
            var args = new List<object>();
            return Convert.ToInt32(DataProvider.Instance().ExecuteScalar(
                "SELECT COUNT(*) FROM LanraVexNews_Tags WHERE PortalID IN (" + DataAccess.InList(DataAccess.ContentPortals(portalId, sharedPortalIds), args) + ")",
                args.ToArray()));
        }

        private static DataSet GetPage(int portalId, int fromRow, int toRow, List<int> sharedPortalIds, string orderBy)
        {
            var args = new List<object>();
            string portals = DataAccess.InList(DataAccess.ContentPortals(portalId, sharedPortalIds), args);
            int limitArg = args.Count;
            args.Add(Math.Max(0, toRow - fromRow + 1));
            args.Add(Math.Max(0, fromRow - 1));
            return DataProvider.Instance().ExecuteDataSet(
                "SELECT TagID, Title, HitCount, LastModifiedOnDate FROM LanraVexNews_Tags WHERE PortalID IN (" + portals + ") " +
                "ORDER BY " + orderBy + " LIMIT @p" + limitArg + " OFFSET @p" + (limitArg + 1),
                args.ToArray());
        }
    }
}
