namespace Common.Infrastructure.Logics.Special
{
    public enum AnalyticsEventsEnum
    {
        ExportToDeviceConnected
    }
}
