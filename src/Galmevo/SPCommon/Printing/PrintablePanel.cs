/*
 * Prints one custom brick through the DevExpress printing system. Initialize must come first: it
 * stores the printing system, applies the default printer's paper kind and forces landscape.
 * CreateArea then stores the brick graphics and, for the "Detail" area only, draws a single
 * PrintablePanelBrick. That brick carries _Data and _Viewport, which must be set beforehand, and
 * renders them itself when the page is painted or exported.
 */
using DevExpress.XtraPrinting;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// Represents a printable panel that is handled by the PrintingSystem.
    /// </summary>
    /// <remarks>
    /// Please refer to the <see cref="T:DevExpress.XtraPrinting.IPrintable"/> interface html topic for more information.
    /// </remarks>
    /// <seealso cref="T:DevExpress.XtraPrinting.IPrintable"/>
    public class PrintablePanel : IPrintable {
        /// <summary>
        /// Indicates whether this <see cref="PrintablePanel"/> contains intersections.
        /// </summary>
        /// <remarks>
        /// Please refer to the <see cref="P:DevExpress.XtraPrinting.IPrintable.CreatesIntersectedBricks"/> html topic for more information.
        /// </remarks>
        /// <seealso cref="P:DevExpress.XtraPrinting.IPrintable.CreatesIntersectedBricks"/>
        public bool CreatesIntersectedBricks {
            get { return false; }
        }
        bool IPrintable.HasPropertyEditor() {
            return true;
        }
        UserControl IPrintable.PropertyEditorControl {
            get { return new UserControl(); }
        }
        bool IPrintable.SupportsHelp() { return false; }
        void IPrintable.ShowHelp() { }
        void IPrintable.AcceptChanges() { }
        void IPrintable.RejectChanges() { }

        //IPrintable implementation
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IPrintingSystem _PrintingSystem;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IBrickGraphics brickGraph;

        /// <summary>
        /// The string-based overloads depend on _PrintingSystem, so they only work after Initialize
        /// has run.
        /// </summary>
        private IBrick DrawBrick( string typeName, RectangleF rect ) {
            IBrick brick = _PrintingSystem.CreateBrick( typeName );
            return brickGraph.DrawBrick( brick, rect );
        }
        private IBrick DrawBrick( string typeName, object[,] properties, RectangleF rect ) {
            IBrick brick = _PrintingSystem.CreateBrick( typeName );
            brick.SetProperties( properties );
            return brickGraph.DrawBrick( brick, rect );
        }
        private IBrick DrawBrick( RectangleF rect ) {
            // The two-argument constructor leaves the before and after paint handlers null, so
            // only _Data is rendered; the brick keeps the current _Data and _Viewport references.
            IBrick brick = new PrintablePanelBrick(_Data,_Viewport);
            return brickGraph.DrawBrick( brick, rect );
        }
        /// <summary>
        /// Left at RectangleF.Empty, the brick fills the page's client area; any other value is
        /// used as the brick bounds unchanged.
        /// </summary>
        [System.NonSerialized]
        public RectangleF _PrintDimensions = RectangleF.Empty;

        public void Initialize(PrintingSystemBase printingSystem, LinkBase link) {
            _PrintingSystem = printingSystem;
            // The casts below throw if the printing system is not a DevExpress PrintingSystem.
            DevExpress.XtraPrinting.PrinterSettingsUsing ps=new DevExpress.XtraPrinting.PrinterSettingsUsing();
            ps.UsePaperKind=true;
            (_PrintingSystem as DevExpress.XtraPrinting.PrintingSystem).PageSettings.AssignDefaultPrinterSettings(ps); 
            (_PrintingSystem as DevExpress.XtraPrinting.PrintingSystem).PageSettings.Landscape=true;
        }

        public void Finalize(PrintingSystemBase ps, LinkBase link) {
            //Not Used Here
        }


        public IScalePrint _Data;
        public IScalePrintViewport _Viewport;

        public void CreateArea(string areaName, BrickGraphics graph) {
            // Saved before drawing because DrawBrick reads the field rather than taking the
            // graphics as an argument.
            brickGraph = graph;
            if (areaName.Equals("Detail")) {
                // For example, a client page size of 1000 by 700 gives the bounds (0, 0, 1000,
                // 700).
                if (this._PrintDimensions == RectangleF.Empty) {
                    SizeF size = (graph as BrickGraphics).ClientPageSize;
                    DrawBrick(new RectangleF(0, 0, size.Width, size.Height));
                } else
                    DrawBrick(_PrintDimensions);
            }
        }


    }
}
