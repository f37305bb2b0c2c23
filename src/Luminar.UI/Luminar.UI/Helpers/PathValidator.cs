namespace Luminar.UI.Helpers
{
    public class PathValidator
    {
        public PathValidator()
        {
        }
    }
}
