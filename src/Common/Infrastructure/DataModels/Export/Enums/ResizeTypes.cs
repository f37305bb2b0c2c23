namespace Common.Infrastructure.DataModels.Export.Enums
{
    /// <summary>
    /// The export dialog's resize choices. ResizeParametersViewModel names them ActualSize, LongEdge, ShortEdge and
    /// Dimensions; ParametersViewModel names the same four Original, FitToWidth, FitToHeight and LongerEdge.
    /// </summary>
    public enum ResizeTypes
    {
        ActualSize,
        LongEdge,
        ShortEdge,
        Dimensions,
        Original = ActualSize,
        FitToWidth = LongEdge,
        FitToHeight = ShortEdge,
        LongerEdge = Dimensions
    }
}
