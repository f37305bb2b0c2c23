using System.Windows.Input;

namespace Common.Cursors.Helpers
{
    /// <summary>
    /// The cursors the image view shows in its modules.
    /// </summary>
    public class CursorHelper
    {
        public static CursorHelper Instance { get; } = new CursorHelper();

        public Cursor Picker => System.Windows.Input.Cursors.Cross;
    }
}
