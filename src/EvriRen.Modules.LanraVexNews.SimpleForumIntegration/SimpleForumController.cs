using System;
using System.Data;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using OtherModules;

namespace EvriRen.Modules.LanraVexNews.SimpleForumIntegration
{
    public static class SimpleForumController
    {
        /// <summary>Adds the portal's forum categories to the list: text the name, value the category id.</summary>
        public static void FillInSimpleForumDefaultCategories(PortalSettings portalSettings, UserInfo user, DropDownList list)
        {
            foreach (DataRow row in ForumModule.GetCategories(portalSettings.PortalId).Rows)
            {
                list.Items.Add(new ListItem((string)row["Name"], Convert.ToString(row["CategoryID"])));
            }
        }
    }
}
