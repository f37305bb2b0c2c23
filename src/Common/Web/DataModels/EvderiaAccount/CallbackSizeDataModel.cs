namespace Common.Web.DataModels.EvderiaAccount
{
    /// <summary>
    /// The size that an account page asks its browser for.
    /// </summary>
    public class CallbackSizeDataModel
    {
        public double Width { get; set; }

        public double Height { get; set; }
    }
}
