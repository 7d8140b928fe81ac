// Stand-in for the gallery module (another program, installed under DesktopModules/SLCPhotoGallery):
// whether and which version is installed, its licence, its gallery instances and its categories.
// It holds no licence, so it never reports a full licence.
using System;
using System.Data;
using DotNetNuke.Data;

namespace OtherModules
{
    public static class GalleryModule
    {
        /// <summary>The gallery's desktop module name, also its folder under DesktopModules.</summary>
        public const string ModuleName = "SLCPhotoGallery";

        /// <summary>The version installed on the host; null when the gallery is not installed.</summary>
        public static Version InstalledVersion()
        {
            return InstalledModules.OnHost(ModuleName);
        }

        /// <summary>The version installed on a portal; null when the gallery is not installed there.</summary>
        public static Version InstalledVersion(int portalId)
        {
            return InstalledModules.OnPortal(ModuleName, portalId);
        }

        /// <summary>Always false: the stand-in runs without a full licence.</summary>
        public static bool HasFullLicence
        {
            get { return false; }
        }

        /// <summary>The portal's gallery instances: GalleryInstanceID, GalleryName, AccountOwner, PortalID, TabID, ModuleID.</summary>
        public static DataSet GetInstances(int portalId)
        {
            return DataProvider.Instance().ExecuteDataSet(
                "SELECT g.GalleryInstanceID, g.GalleryName, g.AccountOwner, m.PortalID, m.TabID, m.ModuleID " +
                "FROM Gallery_Instances g JOIN Modules m ON m.ModuleID = g.ModuleID WHERE m.PortalID = @p0 ORDER BY g.GalleryName",
                portalId);
        }

        /// <summary>The portal's gallery categories: Id, Name.</summary>
        public static DataTable GetCategories(int portalId)
        {
            return DataProvider.Instance().ExecuteTable(
                "SELECT CategoryID AS Id, Name FROM Gallery_Categories WHERE PortalID = @p0 ORDER BY Name", portalId);
        }

        /// <summary>Adds a category to the portal's gallery and returns its id.</summary>
        public static int AddCategory(int portalId, string name)
        {
            return Convert.ToInt32(DataProvider.Instance().ExecuteScalar(
                "INSERT INTO Gallery_Categories (PortalID, Name) VALUES (@p0, @p1); SELECT last_insert_rowid();", portalId, name));
        }
    }
}
