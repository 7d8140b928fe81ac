// Namespaces that the settings page's files import and use nothing from (each needs a type to
// exist).
namespace EvriRen.Modules.LanraVexNews.Controllers { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.Settings { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.Tools { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.Services { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.Social { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.WebShare { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.PluginSDK { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexNews.Library { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexnews.Utilities { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexnews.Utilities.LanraVexsocial { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexnews.Administration.UserControls { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexnews.Data { internal class NamespaceMarker { } }
namespace EvriRen.Modules.LanraVexnews.DataAccess { internal class NamespaceMarker { } }
namespace EvriRen.Utilities { internal class NamespaceMarker { } }
namespace LanraVexNews.Library { internal class NamespaceMarker { } }
namespace LanraVexNews.Controllers { internal class NamespaceMarker { } }
