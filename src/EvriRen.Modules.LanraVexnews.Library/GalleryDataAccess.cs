using System;
using System.IO;
using System.Linq;
using OtherModules;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>What the gallery integration reads of the gallery module (through its stand-in).</summary>
    public static class GalleryDataAccess
    {
        /// <summary>The gallery version that the album (gravity) display and the current integration need.</summary>
        private static readonly Version AlbumVersion = new Version(6, 6, 0);

        /// <summary>The name of the gallery category that news galleries go into.</summary>
        private const string NewsGalleryCategoryName = "News";

        /// <summary>Whether the gallery module is installed on the portal.</summary>
        public static bool CheckForGallery(int portalId)
        {
            return GalleryModule.InstalledVersion(portalId) != null;
        }

        /// <summary>Whether the gallery module is installed on the portal in at least the given version.</summary>
        public static bool isGalleryVersionInstalled(int portalId, int major, int minor, int build)
        {
            Version version = GalleryModule.InstalledVersion(portalId);
            return version != null && version >= new Version(major, minor, build);
        }

        /// <summary>
        /// The id of the portal's news gallery category, created when missing; null when the gallery
        /// module is not installed on the portal.
        /// </summary>
        public static int? GetOrCreateDefaultNewsGalleryCategoryID(int portalId)
        {
            if (!CheckForGallery(portalId)) return null;
            var category = GalleryModule.GetCategories(portalId).Rows.Cast<System.Data.DataRow>()
                .FirstOrDefault(r => (string)r["Name"] == NewsGalleryCategoryName);
            return category != null ? Convert.ToInt32(category["Id"]) : GalleryModule.AddCategory(portalId, NewsGalleryCategoryName);
        }

        /// <summary>
        /// The state of the gallery integration, read by position: [0] it works (the gallery is
        /// installed and its folder is found beside this module's folder, the physical path given);
        /// [1] the gallery has a full licence (false: demo); [2] the installed version is older than
        /// the integration needs; [3] the gallery module is not installed at all.
        /// </summary>
        public static bool[] isGalleryInstaledIsDemo(string physicalPath)
        {
            Version version = GalleryModule.InstalledVersion();
            bool installed = version != null;
            bool works = installed && FindDirectoryIgnoringCase(Path.Combine(physicalPath.TrimEnd('/', '\\'), "..", GalleryModule.ModuleName)) != null;
            return new[] { works, GalleryModule.HasFullLicence, installed && version < AlbumVersion, !installed };
        }

        /// <summary>
        /// The directory at the path, its names matched without regard to case: the caller hands in
        /// a lower-cased path, which a case-sensitive file system would not find.
        /// </summary>
        private static DirectoryInfo FindDirectoryIgnoringCase(string path)
        {
            string full = Path.GetFullPath(path);
            var dir = new DirectoryInfo(Path.GetPathRoot(full));
            foreach (string name in full.Substring(dir.FullName.Length).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                dir = dir.GetDirectories().FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            return dir;
        }
    }
}
