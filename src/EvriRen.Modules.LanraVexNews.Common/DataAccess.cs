namespace EvriRen.Modules.LanraVexNews.Common
{
    /// <summary>The same data access reached as Common.DataAccess (as Page_Load calls it).</summary>
    public class DataAccess : EvriRen.Modules.LanraVexNews.DataAccess
    {
    }
}
