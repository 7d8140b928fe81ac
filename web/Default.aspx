<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Entities.Portals" %>
<%@ Import Namespace="DotNetNuke.Entities.Users" %>
<%@ Import Namespace="DotNetNuke.Data" %>
<script runat="server">
    // The platform's part: the portal, page, module and signed-in user of the request, then the
    // module's settings control, loaded as the platform loads a module control. Another control
    // of the module (ctl=...) is not part of this example: a notice names it.
    protected void Page_Init(object sender, EventArgs e)
    {
        int tabId, moduleId;
        if (!int.TryParse(Request.QueryString["tabid"], out tabId)) tabId = 1;
        if (!string.IsNullOrEmpty(Request.QueryString["ctl"]))
        {
            ContentPane.Controls.Add(new LiteralControl("<p>The module's control \"" + HttpUtility.HtmlEncode(Request.QueryString["ctl"]) + "\" is not part of this example.</p>"));
            return;
        }
        // With no module id, the first news module placed on the page.
        if (!int.TryParse(Request.QueryString["mid"], out moduleId))
            moduleId = Convert.ToInt32(DataProvider.Instance().ExecuteScalar("SELECT MIN(ModuleID) FROM Modules WHERE TabID = @p0 AND FriendlyName = 'LanraVexNews'", tabId) ?? 1);
        ModuleInfo module = new ModuleController().GetModule(moduleId, tabId, false);
        PortalSettings.Current = new PortalSettings(module.TabID, module.PortalID);
        UserController.SetCurrentUser(UserController.GetUserByName(module.PortalID, ConfigurationManager.AppSettings["SignedInUser"]));
        var control = (PortalModuleBase)LoadControl("~/DesktopModules/LanraVexNews/Administration/EditSettings.ascx");
        control.ID = "EditSettings";
        control.ModuleConfiguration = module;
        ContentPane.Controls.Add(control);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>News settings</title></head>
<body>
    <form id="Form" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
