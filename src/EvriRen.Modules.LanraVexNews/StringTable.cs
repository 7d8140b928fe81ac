namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// The code's hidden strings. They are not decoded: each offset gives an opaque placeholder
    /// made from the offset alone, so that controls whose IDs use them stay distinct.
    /// </summary>
    public static class StringTable
    {
        public static class StringLookup
        {
            public static string F17V60guUO(int offset)
            {
                return "s" + offset;
            }
        }
    }
}
