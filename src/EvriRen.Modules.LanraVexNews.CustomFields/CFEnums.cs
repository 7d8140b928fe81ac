namespace EvriRen.Modules.LanraVexNews.CustomFields
{
    /// <summary>What a custom-field template is for.</summary>
    public enum CFTemplateType
    {
        /// <summary>Article template: its fields filter and order articles.</summary>
        Article = 0,
        /// <summary>The same list as <see cref="Article"/> (the filter's field list reads the template chosen there).</summary>
        ArticleTemplate = Article,
        /// <summary>Category template: the custom-field groups.</summary>
        Category = 1
    }

    /// <summary>
    /// A custom field's input control. The filter rows are built with the first names of each pair
    /// and saved with the second; both name the same control kind, so they share a value.
    /// </summary>
    public enum CFControlType
    {
        TextBox = 0,
        TextArea = 1,
        RichTextEditor = 2,
        Integer = 3,
        InputBox = Integer,
        Decimal = 4,
        InputDecimalBox = Decimal,
        /// <summary>Built as a currency box, saved on the decimal path.</summary>
        ID = 5,
        InputCurrencyBox = ID,
        Date = 6,
        DateTimeCalendarBox = Date,
        Bool = 7,
        CheckBox = Bool,
        DropDown = 8,
        ListBox = DropDown,
        MultiSelect = 9,
        CheckBoxList = MultiSelect,
        RadioButton = 10,
        RadioButtonList = RadioButton,
        UserPicker = 11
    }

    /// <summary>How a filter's values are entered on the page: value boxes or a tag-cloud list.</summary>
    public enum CFType
    {
        TextBox = 0,
        TagCloud = 1
    }
}
