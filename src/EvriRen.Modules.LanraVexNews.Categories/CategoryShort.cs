namespace EvriRen.Modules.LanraVexNews.Categories
{
    /// <summary>A category as the lists show it.</summary>
    public class CategoryShort
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }

        /// <summary>Depth in the category tree: 0 for a top-level category, 1 for its children, ...</summary>
        public int Level { get; set; }
    }
}
