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
        AppEditPsPlugin
    }
}
