/*
 * Supplies the shared picker cursor from CursorHelper, read once when the object is constructed.
 */
using System;
using Common.Cursors.Helpers;
using Common.Infrastructure.Interfaces.Cursors;

namespace Luminar.UI.Helpers
{
    public class PickerCursor : IDynamicCursor
    {
        public IDisposable Cursor { get; } = CursorHelper.Instance.Picker;
    }
}
