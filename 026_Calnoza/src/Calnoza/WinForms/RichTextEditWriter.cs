/*
 * Builds formatted text in a RichTextBox by setting the selection's font, indent and bullet just
 * before each append, so every appended run takes the formatting chosen for it. Begin clears the
 * box, and the Add methods then write headings in bold, paragraphs followed by a blank line, and
 * bulleted lines indented past the margin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    public class RichTextEditWriter
    {
        private RichTextBox _RichEdit;
        private Font _HeadingFont;
        private Font _NormalFont;

        private int _Margin;
        private int _Indent;

        public RichTextEditWriter( RichTextBox aBox )
        {
            if ( aBox == null )
            {
                throw new ArgumentException( "RichTextEditWriter attached rich edit box may not be null" );
            }

            _RichEdit = aBox;
            _Margin = 5;
            // BulletIndent is read once here, so a later change on the box does not affect bullets
            // written by this writer.
            _Indent = aBox.BulletIndent;

            // Both fonts are derived from the box's font at construction: Regular drops any style
            // it had, and the heading adds Bold.
            _NormalFont = new Font( aBox.Font, FontStyle.Regular );
            _HeadingFont = new Font( _NormalFont, FontStyle.Bold );
        }

        /// <summary>
        /// The indent used by later writes; text already written keeps the margin it was written
        /// with.
        /// </summary>
        public int Margin
        {
            get
            {
                return _Margin;
            }
            set
            {
                _Margin = value;
            }
        }

        public void Begin()
        {
            _RichEdit.Clear();

            _RichEdit.SelectionIndent = _Margin;
            _RichEdit.SelectionFont = _NormalFont;
            _RichEdit.SelectionBullet = false;
        }

        /// <summary>
        /// Nothing needs finishing, because each Add call formats and appends its own text.
        /// </summary>
        public void End()
        {
        }

        public void AddHeading( string heading )
        {
            // The selection settings are made before AppendText so that they apply to the text
            // added at the end of the box.
            _RichEdit.SelectionFont = _HeadingFont;
            _RichEdit.SelectionIndent = _Margin;
            _RichEdit.SelectionBullet = false;

            _RichEdit.AppendText( heading );
            // Two line breaks leave a blank line after the heading; AddParagraph does the same.
            _RichEdit.AppendText( Environment.NewLine );
            _RichEdit.AppendText( Environment.NewLine );
        }

        public void AddParagraph( string para )
        {
            _RichEdit.SelectionFont = _NormalFont;
            _RichEdit.SelectionIndent = _Margin;
            _RichEdit.SelectionBullet = false;

            _RichEdit.AppendText( para );
            _RichEdit.AppendText( Environment.NewLine );
            _RichEdit.AppendText( Environment.NewLine );
        }

        public void AddBullet( string para )
        {
            _RichEdit.SelectionFont = _NormalFont;
            // Example: with Margin 5 and a BulletIndent of 10, bullet text is indented by 15.
            _RichEdit.SelectionIndent = _Margin + _Indent;
            _RichEdit.SelectionBullet = true;

            _RichEdit.AppendText( para );
            // Only one line break is added, so consecutive bullets form a list with no gaps.
            _RichEdit.AppendText( Environment.NewLine );
        }

        public void EmptyLine()
        {
            _RichEdit.SelectionFont = _NormalFont;
            _RichEdit.SelectionIndent = _Margin;
            _RichEdit.SelectionBullet = false;
            _RichEdit.AppendText( Environment.NewLine );
        }
    }
}
