/*
 * Pairs a display name with the numeric zoom value of one menu entry.
 */
namespace Luminar.UI.DataModels
{
    public class ZoomMenuItem
    {
        public string Name { get; set; }
        public double Value { get; set; }
    }
}
