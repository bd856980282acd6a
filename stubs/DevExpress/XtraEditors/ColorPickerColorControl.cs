// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraEditors
{
  /// <summary>A colour picker panel: Color is the colour chosen; EditValueChanged fires when it changes.</summary>
  public class ColorPickerColorControl : XtraUserControl
  {
    private Color _Color = Color.Empty;

    public Color Color
    {
      get { return _Color; }
      set
      {
        if( _Color == value ) return;
        _Color = value;
        BackColor = value.IsEmpty ? SystemColors.Control : value;
        EditValueChanged?.Invoke( this, EventArgs.Empty );
      }
    }

    public event EventHandler EditValueChanged;
  }
}
