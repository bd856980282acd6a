// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraPrinting.BrickExporters
{
  /// <summary>Names the BrickExporter class that draws a brick class.</summary>
  [AttributeUsage( AttributeTargets.Class )]
  public class BrickExporterAttribute : Attribute
  {
    public BrickExporterAttribute( Type exporterType )
    {
      ExporterType = exporterType;
    }

    public Type ExporterType { get; }
  }
}
