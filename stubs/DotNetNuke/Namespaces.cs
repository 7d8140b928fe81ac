// Stand-in for the DotNetNuke platform (not the real DotNetNuke): namespaces that the module's
// files import and use nothing from. A namespace needs one type to be seen from another assembly.
namespace DotNetNuke { internal class NamespaceMarker { } }
namespace DotNetNuke.Common.Utilities { internal class NamespaceMarker { } }
namespace DotNetNuke.Entities.Modules.Actions { internal class NamespaceMarker { } }
namespace DotNetNuke.Entities.Profile { internal class NamespaceMarker { } }
namespace DotNetNuke.Framework { internal class NamespaceMarker { } }
namespace DotNetNuke.Framework.JavaScriptLibraries { internal class NamespaceMarker { } }
namespace DotNetNuke.Security { internal class NamespaceMarker { } }
namespace DotNetNuke.Security.Membership { internal class NamespaceMarker { } }
namespace DotNetNuke.Security.Permissions { internal class NamespaceMarker { } }
namespace DotNetNuke.Security.Roles { internal class NamespaceMarker { } }
namespace DotNetNuke.Services { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.Cache { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.Exceptions { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.FileSystem { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.Social.Notifications { internal class NamespaceMarker { } }
namespace DotNetNuke.UI.Skins.Controls { internal class NamespaceMarker { } }
namespace DotNetNuke.UI.Utilities { internal class NamespaceMarker { } }
namespace ASP
{
    /// <summary>Stands in for the class that ASP.NET generates from the site's Global.asax.</summary>
    public class global_asax : System.Web.HttpApplication { }
}
