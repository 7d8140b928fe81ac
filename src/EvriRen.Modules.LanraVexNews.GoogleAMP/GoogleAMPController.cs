using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews.GoogleAMP
{
    public static class GoogleAMPController
    {
        /// <summary>Deletes the AMP pages created for the articles of a module.</summary>
        public static void DeleteCreatedAMPPages(int moduleId)
        {
            DataProvider.Instance().ExecuteNonQuery("DELETE FROM LanraVexNews_AMPPages WHERE ModuleID = @p0", moduleId);
        }
    }
}
