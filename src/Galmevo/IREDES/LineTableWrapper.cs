/*
 * Wraps an IREDES drill plan's line table or point table so callers can fill a list of 3D vectors
 * from either. Each wrapper keeps its table in the inherited _Root, reads it back through a typed
 * Root property, and offers a static Create that builds the table from an XmlDocument.
 */
using System.Collections.Generic;
using System.Xml;

using Galmevo.EVLibrary;
namespace Galmevo.IREDES
{
  #region LineTableWrapper
  public class LineTableWrapper : BaseWrapper
  {
    private LineTable Root { get { return _Root as LineTable; } }

    public LineTableWrapper ( LineTable root )
    {
      _Name = "LineTable";
      _Root = root;
    }

    public static LineTableWrapper Create ( XmlDocument doc )
    {
      // Line tables are read from the DrillPlan child of the root element, whereas
      // PointTableWrapper.Create passes the root element itself to PointTable.Create.
      XmlElement drillPlan = IredesHelpers.Get ( doc.DocumentElement, "DrillPlan" );
      return new LineTableWrapper ( LineTable.Create ( drillPlan ) );
    }


    public bool PolylineFromLineTable ( List<T3DVector> aPoly )
    {
      return Root.PolylineFromLineTable ( aPoly );
    }


  }

  #endregion

    #region PointTableWrapper
    public class PointTableWrapper : BaseWrapper
    {
        private PointTable Root
        {
            get
            {
                return _Root as PointTable;
            }
        }

        public PointTableWrapper(PointTable root)
        {
            _Name = "PointTable";
            _Root = root;
        }


        public static PointTableWrapper Create(XmlDocument doc)
        {
            return new PointTableWrapper(PointTable.Create(doc.DocumentElement));
        }

        public bool PolylineFromPointTable(List<T3DVector> aPoly)
        {
            return Root.PolylineFromPointTable(aPoly);
        }
    }

    #endregion

}
