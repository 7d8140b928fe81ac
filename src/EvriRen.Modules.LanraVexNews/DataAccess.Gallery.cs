using System.Data;
using OtherModules;

namespace EvriRen.Modules.LanraVexNews
{
    public partial class DataAccess
    {
        /// <summary>The gallery module's categories on the portal (columns Id, Name); empty without the gallery.</summary>
        public static DataTable GetGalleryCategories(int portalId)
        {
            return GalleryModule.GetCategories(portalId);
        }
    }
}
