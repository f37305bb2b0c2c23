namespace Luminar.UI.Enums
{
    /// <summary>
    /// Four outcomes a reload dialog reports, from removing one state up to closing the app.
    /// </summary>
    public enum ReloadDialogResultEnum
    {
        RemoveCurrentState,
        RemoveAllStates,
        MoveImageToTrash,
        CloseApp
    }
}
