using System.Data;
using OtherModules;

namespace EvriRen.Modules.LanraVexnews.Library
{
    public static class GravityGalleryDB
    {
        /// <summary>
        /// The gallery module's gravity gallery instances on the portal, one table with GalleryName,
        /// AccountOwner, GalleryInstanceID, PortalID and the instance's TabID and ModuleID.
        /// </summary>
        public static DataSet GetGravityGalleryInstances(int portalId)
        {
            return GalleryModule.GetInstances(portalId);
        }
    }
}
