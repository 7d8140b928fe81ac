namespace EvriRen.Modules.LanraVexNews.Common
{
    /// <summary>The same data access reached as Common.DataAccess (EditSettings file 2).</summary>
    public class DataAccess : EvriRen.Modules.LanraVexNews.DataAccess
    {
    }
}
