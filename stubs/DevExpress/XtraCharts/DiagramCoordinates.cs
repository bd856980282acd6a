// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A place on the diagram, in axis units.</summary>
  public class DiagramCoordinates
  {
    internal DiagramCoordinates( double argument, double value, bool empty )
    {
      NumericalArgument = argument;
      NumericalValue = value;
      IsEmpty = empty;
    }

    public double NumericalArgument { get; }

    public double NumericalValue { get; }

    public DateTime DateTimeArgument { get { return DateTime.FromOADate( NumericalArgument ); } }

    public bool IsEmpty { get; }
  }
}
