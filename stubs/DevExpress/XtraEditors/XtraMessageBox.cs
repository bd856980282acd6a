// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>Shows a message box and returns the answer.</summary>
  public static class XtraMessageBox
  {
    /// <summary>Icons the program registers in place of the standard message box icons.</summary>
    public static readonly Dictionary<MessageBoxIcon, Icon> Icons = new Dictionary<MessageBoxIcon, Icon>();

    /// <summary>Shows a box with the given icon and one button a result; returns the result of the button pressed.</summary>
    public static DialogResult Show( XtraMessageBoxArgs args )
    {
      using( Form form = new Form() )
      {
        form.Text = args.Caption ?? "";
        form.FormBorderStyle = FormBorderStyle.FixedDialog;
        form.MinimizeBox = false;
        form.MaximizeBox = false;
        form.ShowInTaskbar = false;
        form.StartPosition = args.Owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
        form.AutoSize = true;
        form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        form.Padding = new Padding( 12 );
        TableLayoutPanel table = new TableLayoutPanel();
        table.AutoSize = true;
        table.ColumnCount = 2;
        table.RowCount = 2;
        if( args.Icon != null )
        {
          PictureBox picture = new PictureBox();
          picture.Image = new Icon( args.Icon, 32, 32 ).ToBitmap();
          picture.SizeMode = PictureBoxSizeMode.AutoSize;
          table.Controls.Add( picture, 0, 0 );
        }
        // AllowHtmlText Default counts as False here, while DevExpress then follows the static
        // XtraMessageBox.AllowHtmlText setting.
        Label label = args.AllowHtmlText == DevExpress.Utils.DefaultBoolean.True ? HtmlLabel( args ) : new Label { Text = args.Text ?? "" };
        label.AutoSize = true;
        label.MaximumSize = new Size( 600, 0 );
        label.Margin = new Padding( 8 );
        table.Controls.Add( label, 1, 0 );
        FlowLayoutPanel buttons = new FlowLayoutPanel();
        buttons.AutoSize = true;
        buttons.FlowDirection = FlowDirection.RightToLeft;
        buttons.Dock = DockStyle.Fill;
        DialogResult[] results = args.Buttons != null && args.Buttons.Length > 0 ? args.Buttons : new[] { DialogResult.OK };
        for( int i = results.Length - 1; i >= 0; i-- )
        {
          Button b = new Button();
          // Captions are the DialogResult names, not the localized captions DevExpress takes from
          // its localizer.
          b.Text = results[i].ToString();
          b.DialogResult = results[i];
          buttons.Controls.Add( b );
          if( i == 0 ) form.AcceptButton = b;
          if( results[i] == DialogResult.Cancel || results[i] == DialogResult.No ) form.CancelButton = b;
        }
        table.Controls.Add( buttons, 0, 1 );
        table.SetColumnSpan( buttons, 2 );
        form.Controls.Add( table );
        return form.ShowDialog( args.Owner );
      }
    }

    private static readonly Regex Link = new Regex( @"<href\s*=\s*([^>]*)>(.*?)</href>", RegexOptions.IgnoreCase | RegexOptions.Singleline );
    private static readonly Regex AnyTag = new Regex( "<[^>]*>" );

    /// <summary>A label of the text without its tags (br ends a line), whose href parts are links raising the args' HyperlinkClick.</summary>
    private static Label HtmlLabel( XtraMessageBoxArgs args )
    {
      // Only br and href are kept, and other tags such as b, i or color are dropped, where
      // DevExpress renders them.
      LinkLabel label = new LinkLabel();
      string html = Regex.Replace( args.Text ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase );
      var text = new StringBuilder();
      var links = new List<Tuple<int, int, string>>();
      int at = 0;
      foreach( Match m in Link.Matches( html ) )
      {
        text.Append( AnyTag.Replace( html.Substring( at, m.Index - at ), "" ) );
        string shown = AnyTag.Replace( m.Groups[2].Value, "" );
        links.Add( Tuple.Create( text.Length, shown.Length, m.Groups[1].Value.Trim( '"', '\'', ' ' ) ) );
        text.Append( shown );
        at = m.Index + m.Length;
      }
      text.Append( AnyTag.Replace( html.Substring( at ), "" ) );
      label.Text = text.ToString();
      label.Links.Clear();
      foreach( var l in links ) label.Links.Add( l.Item1, l.Item2, l.Item3 );
      label.LinkClicked += ( s, e ) => args.RaiseHyperlinkClick( label, new DevExpress.Utils.HyperlinkClickEventArgs
      {
        Link = (string)e.Link.LinkData,
        Text = label.Text.Substring( e.Link.Start, e.Link.Length )
      } );
      return label;
    }

    /// <summary>
    /// This overload and the other string overloads show the plain Windows message box, not a
    /// DevExpress-styled form, and they ignore Icons.
    /// </summary>
    public static DialogResult Show( IWin32Window owner, string text, string caption )
    {
      return MessageBox.Show( owner, text, caption );
    }

    public static DialogResult Show( IWin32Window owner, string text )
    {
      return MessageBox.Show( owner, text );
    }

    public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons )
    {
      return MessageBox.Show( owner, text, caption, buttons );
    }

    public static DialogResult Show( string text )
    {
      return MessageBox.Show( text );
    }

    public static DialogResult Show( string text, string caption )
    {
      return MessageBox.Show( text, caption );
    }

    public static DialogResult Show( string text, string caption, MessageBoxButtons buttons )
    {
      return MessageBox.Show( text, caption, buttons );
    }

    public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
    {
      return MessageBox.Show( text, caption, buttons, icon );
    }

    public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
    {
      return MessageBox.Show( owner, text, caption, buttons, icon );
    }
  }
}
