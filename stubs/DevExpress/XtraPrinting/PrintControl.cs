// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
  /// <summary>The page view of a print preview; remembers the commands run on it.</summary>
  public class PrintControl
  {
    private readonly List<PrintingSystemCommand> _Executed = new List<PrintingSystemCommand>();

    public IList<PrintingSystemCommand> ExecutedCommands { get { return _Executed; } }

    public void ExecCommand( PrintingSystemCommand command )
    {
      _Executed.Add( command );
    }
  }
}
