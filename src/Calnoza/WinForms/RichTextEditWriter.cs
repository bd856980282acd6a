using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
  /// <summary>
  /// Template class to write to a Rich EditBox.
  /// </summary>
  public class RichTextEditWriter
  {
    /// <summary>
    /// A null box raises ArgumentException, not ArgumentNullException.
    /// </summary>
    public RichTextEditWriter(RichTextBox aBox)
    {
      if (aBox == null)
        throw new System.ArgumentException("RichTextEditWriter attached rich edit box may not be null");

      _RichEdit = aBox;
      _Margin = 5;
      // Read once here, so later changes to the box's BulletIndent do not affect bullets from this
      // instance.
      _Indent = aBox.BulletIndent;
      _NormalFont = new Font(aBox.Font, FontStyle.Regular);
      _HeadingFont = new Font(_NormalFont, FontStyle.Bold);
    }

    /// <summary>
    /// Sets or gets the left margin value for all writen text.
    /// </summary>
    public int Margin
    {
      get { return _Margin; }
      set { _Margin = value; }
    }

    /// <summary>
    /// Called when writing to the rich edit box should start.
    /// </summary>
    public void Begin()
    {
      _RichEdit.Clear();
      // AppendText uses the formatting of the current selection, so every Add method sets font,
      // indent and bullet again before writing.
      _RichEdit.SelectionIndent = _Margin;
      _RichEdit.SelectionFont = _NormalFont;
      _RichEdit.SelectionBullet = false;
    }

    /// <summary>
    /// Called when writing to the rich edit box should end.
    /// </summary>
    public void End()
    {

    }

    /// <summary>
    /// Add a heading
    /// </summary>
    public void AddHeading(string heading)
    {
      _RichEdit.SelectionFont = _HeadingFont;
      _RichEdit.SelectionIndent = _Margin;
      _RichEdit.SelectionBullet = false;
      _RichEdit.AppendText(heading);
      _RichEdit.AppendText(Environment.NewLine);
      // Headings and paragraphs end with a blank line. Bullets get one newline only, so
      // consecutive bullets stay together.
      _RichEdit.AppendText(Environment.NewLine);
    }

    /// <summary>
    /// Add a paragraph
    /// </summary>
    public void AddParagraph(string para)
    {
      _RichEdit.SelectionFont = _NormalFont;
      _RichEdit.SelectionIndent = _Margin;
      _RichEdit.SelectionBullet = false;
      _RichEdit.AppendText(para);
      _RichEdit.AppendText(Environment.NewLine);
      _RichEdit.AppendText(Environment.NewLine);
    }

    /// <summary>
    /// Add a bullet item.
    /// </summary>
    public void AddBullet(string para)
    {
      _RichEdit.SelectionFont = _NormalFont;
      // Bullet text sits one BulletIndent right of the margin, e.g. margin 5 and BulletIndent 10
      // give an indent of 15.
      _RichEdit.SelectionIndent = _Margin + _Indent;
      _RichEdit.SelectionBullet = true;
      _RichEdit.AppendText(para);
      _RichEdit.AppendText(Environment.NewLine);
    }

    /// <summary>
    /// Insert blank line into rich edit text box.
    /// </summary>
    public void EmptyLine()
    {
      _RichEdit.SelectionFont = _NormalFont;
      _RichEdit.SelectionIndent = _Margin;
      _RichEdit.SelectionBullet = false;
      _RichEdit.AppendText(Environment.NewLine);
    }

    // Fields
    private RichTextBox _RichEdit;
    private Font _HeadingFont;
    private Font _NormalFont;
    private int _Margin;
    private int _Indent;
  }
}
