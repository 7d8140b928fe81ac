namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// Pager type of the article list. The rblPaginationType items carry these ints; "-1" is the
    /// classical pager, the only type that keeps its own number of pager links.
    /// </summary>
    public enum MainNewsPaginationType
    {
        ClassicalPagination = -1
    }

    /// <summary>
    /// Editor of the article forms. The rblTextEditorType items carry the ints of TextBox and
    /// ExtendedTextBox; the save stores the two provider names, which mean the same two choices
    /// (no character limits / character limits).
    /// </summary>
    public enum TextEditorType
    {
        TextBox = 0,
        ExtendedTextBox = 1,
        tinymce4_htmleditorprovider = TextBox,
        telerikEditor = ExtendedTextBox
    }

    /// <summary>Crop or resize of article images; the rblCropResizeMode items carry the ints (default 0).</summary>
    public enum CropResizeMode
    {
    }

    /// <summary>Form opened by default when events are added or edited; the list items carry the ints (default 0).</summary>
    public enum EventsAddEditFormDefault
    {
    }

    /// <summary>Default state of a directly published article; the list items carry the ints (default 0).</summary>
    public enum DirectPublishState
    {
    }

    /// <summary>What related articles are matched by; the rblFilterRelatedArticles items carry the byte values (default 0).</summary>
    public enum FilterRelatedArticlesBy : byte
    {
    }
}
