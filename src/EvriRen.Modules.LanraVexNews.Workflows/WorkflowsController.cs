using System.Data;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews.Workflows
{
    public static class WorkflowsController
    {
        /// <summary>The workflows a portal can choose (its own and those of every portal): WorkflowID, WorkflowName.</summary>
        public static DataTable GetAllWorkflows(int portalId)
        {
            return DataProvider.Instance().ExecuteTable(
                "SELECT WorkflowID, WorkflowName FROM LanraVexNews_Workflows WHERE PortalID IS NULL OR PortalID = @p0 ORDER BY WorkflowID",
                portalId);
        }
    }
}
