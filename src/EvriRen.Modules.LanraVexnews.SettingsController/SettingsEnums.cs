namespace EvriRen.Modules.LanraVexnews.SettingsController
{
    /// <summary>Publish date mode of ddlPublishDateSettings; "1" is a fixed date and time.</summary>
    public enum PublishDateTypeEnum
    {
        SelectedDate = 1
    }

    /// <summary>Expire date mode of ddlExpireDateSettings; "4" is a fixed date and time, the others add days.</summary>
    public enum ExpireDateTypeEnum
    {
        SelectedDate = 4
    }
}
