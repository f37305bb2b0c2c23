/*
 * Dialog result, button-set and overwrite-answer enums; OK/Ok and OKCancel/OkCancel are
 * equal-valued aliases.
 */
using System;

namespace Common.Infrastructure.Enums.Dialogs
{
    /// <summary>
    /// Keeps the numbers of System.Windows.Forms.DialogResult.
    /// </summary>
    public enum DialogResult
    {
        None = 0,
        OK = 1,
        Ok = OK,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public enum CustomMessageBoxButton
    {
        OK,
        OKCancel,
        OkCancel = OKCancel,
        YesNo,
        YesNoCancel
    }

    /// <summary>
    /// Powers of two let ApplyToAll combine with an answer, e.g. Skip | ApplyToAll is 10.
    /// </summary>
    [Flags]
    public enum FileOverwriteEnum
    {
        Cancel = 0,
        Overwrite = 1,
        Skip = 2,
        KeepBoth = 4,
        ApplyToAll = 8
    }
}
