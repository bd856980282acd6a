// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// Joins the documents of several links: CreateDocument makes each link's pages in turn in the
  /// printing system and keeps them all, one after the other, numbered through.
  /// </summary>
  public class CompositeLink : LinkBase
  {
    public CompositeLink() { }

    public CompositeLink( PrintingSystemBase ps ) : base( ps ) { }

    /// <summary>The links whose pages make up the document, in order.</summary>
    public LinkCollection Links { get; } = new LinkCollection();

    public override void CreateDocument()
    {
      if( PrintingSystemBase == null ) PrintingSystemBase = new PrintingSystem();
      List<Page> pages = new List<Page>();
      foreach( LinkBase link in Links )
      {
        if( link.PrintingSystemBase == null ) link.PrintingSystemBase = PrintingSystemBase;
        link.CreateDocument();
        pages.AddRange( link.PrintingSystemBase.Pages );
      }
      PageList all = PrintingSystemBase.Pages;
      all.Clear();
      all.AddRange( pages );
      for( int i = 0; i < all.Count; i++ )
      {
        all[i].Number = i + 1;
        all[i].Count = all.Count;
      }
    }
  }
}
