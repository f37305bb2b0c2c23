namespace Common.Infrastructure.Logics.Special
{
    public enum AnalyticsEventsEnum
    {
        ExportToDeviceConnected,
        PluginCancelButtonPress,
        PluginDoneButtonPress,
        ViewPurchaseScreenTopBar,
        EnterLibrary,
        EnterDetails,
        EnterPresets,
        AppExit,
        ZoomInButtonClicked,
        ZoomOutButtonClicked,
        ZoomComboboxChanged,
        ResetAdjustment,
        CompareButton
    }
}
