// Needed by CustomFieldsDB (the yes/no filter's element name); written by the base part (issue 3).
namespace EvriRen.Modules.LanraVexNews
{
    public static partial class StringTable
    {
        public static partial class StringLookup
        {
            public static string F17V60guUO(int offset) { return "s" + offset; }
        }
    }
}
