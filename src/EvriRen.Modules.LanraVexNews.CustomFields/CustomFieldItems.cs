namespace EvriRen.Modules.LanraVexNews.CustomFields
{
    /// <summary>A custom-field template in a list.</summary>
    public class CfTemplateItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A custom field in a list.</summary>
    public class CustomFieldItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>One option of a list, check-box-list or radio-list field.</summary>
    public class CFFieldElement
    {
        public int FieldElementID { get; set; }
        public string Text { get; set; }
    }
}
