/*
 * Holds nested data types for the fragmentation map form and routes the IFormTranslationCheck
 * interface members to the form's inherited ones. MapResult pairs a hole with a colour, an
 * optional stipple and a value. ResultsDataClass turns one named row of nine numbers into a
 * delimited text line.
 */
using Newtonsoft.Json.Linq;
using Galmevo.EVLibrary;
using Galmevo.SPCosmos;
using Galmevo.SPCosmos.Services;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using C5;
using DevExpress.XtraEditors.Controls;
using Calnoza.WinForms;
using Calnoza.Utils;
using GemBox.Spreadsheet;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace Galmevo.SPCommon.Fragmentation
{
    public partial class frmFragmentationMap : DevExpress.XtraEditors.XtraForm, IEntityOwner, IFormTranslationCheck, INotifyObserver, IDelaunayLookup
    {
        /// <summary>
        /// Stippling is nullable, so a result can carry no stipple pattern at all.
        /// </summary>
        public class MapResult
        {
            /// <summary> 
            /// Gets or sets the first Color value
            /// </summary>
            public Color Color { get; set; }
            /// <summary> 
            /// Gets or sets the second SPHole value
            /// </summary>
            public SPHole Hole { get; set; }
            /// <summary> 
            /// Gets or sets the third StippleType value
            /// </summary>
            public OpenGLPolygonStipple.StippleType? Stippling { get; set; }
            /// <summary> 
            /// Gets or sets the fourth value
            /// </summary>
            public double Value { get; set; }
        }

        /// <summary>
        /// Explicit implementations are reached only through an IFormTranslationCheck reference and
        /// call the inherited form members directly.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        /// <summary>
        /// Both accessors read and write the inherited Location, so moving through the interface
        /// moves the form itself.
        /// </summary>
        Point IFormTranslationCheck.Location

        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }
        private class ResultsDataClass

        {

            public string Name { get; set; }

            public double P10 { get; set; }

            public double P20 { get; set; }

            public double P30 { get; set; }

            public double P40 { get; set; }

            public double P50 { get; set; }

            public double P60 { get; set; }

            public double P70 { get; set; }

            public double P80 { get; set; }

            public double P90 { get; set; }


            /// <summary>
            /// A null Name gives an empty quoted field rather than failing.
            /// </summary>
            public string ToExcel(string delimiter)
            {
                // The numbers use default double formatting: Name Hole 1, delimiter ";" and P10 to
                // P90 of 1 to 9 give "Hole 1";1;2;3;4;5;6;7;8;9.
                return string.Join(delimiter, Quoted(Name), P10, P20, P30, P40, P50, P60, P70, P80, P90);
            }

            // Double quotes around the text, with any quote inside doubled.
            private static string Quoted(string text) => "\"" + (text ?? "").Replace("\"", "\"\"") + "\"";

        }
    }
}
