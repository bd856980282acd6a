// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors
{
  /// <summary>When an empty editor shows its NullValuePrompt; only stored.</summary>
  [Flags]
  public enum ShowNullValuePromptOptions
  {
    Default = 0,
    NullValue = 1,
    EmptyValue = 2,
    EditorFocused = 4,
    EditorReadOnly = 8,
    EditModeOnly = 16
  }
}
