<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Entities.Portals" %>
<%@ Import Namespace="DotNetNuke.Entities.Users" %>
<script runat="server">
    // The platform's part: the portal, page, module and signed-in user of the request, then the
    // module's settings control, loaded as the platform loads a module control.
    protected void Page_Init(object sender, EventArgs e)
    {
        int tabId, moduleId;
        if (!int.TryParse(Request.QueryString["tabid"], out tabId)) tabId = 1;
        if (!int.TryParse(Request.QueryString["mid"], out moduleId)) moduleId = 1;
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
<head runat="server"><title>News settings</title></head>
<body>
    <form id="Form" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
