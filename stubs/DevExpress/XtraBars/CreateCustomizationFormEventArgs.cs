// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Customization;

namespace DevExpress.XtraBars
{
  /// <summary>Lets a handler put its own form in place of the bar customization form.</summary>
  public class CreateCustomizationFormEventArgs : EventArgs
  {
    public CreateCustomizationFormEventArgs( CustomizationControl control )
    {
      CustomizationControl = control;
    }

    public CustomizationControl CustomizationControl { get; }

    public Form CustomizationForm { get; set; }
  }
}
