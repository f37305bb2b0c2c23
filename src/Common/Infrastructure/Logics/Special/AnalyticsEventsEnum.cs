namespace Common.Infrastructure.Logics.Special
{
    public enum AnalyticsEventsEnum
    {
        ExportToDeviceConnected,
        Export,
        ExportCancel,
        ExportWindowClose,
        ExportWindowExport,
        MultipleExportAbort,
        AppEditPsPlugin,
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
