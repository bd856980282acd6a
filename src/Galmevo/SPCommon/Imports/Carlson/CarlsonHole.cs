namespace Galmevo.SPCommon.Imports.Carlson
{
    /// <summary>
    /// A hole read from a Carlson drill file: its definition (the name the file gives it) as
    /// paired with a design hole by CarlsonConnections.
    /// </summary>
    public class CarlsonHole
    {
        public CarlsonHoleDefinition _Definition = new CarlsonHoleDefinition();

        public CarlsonHole(string name)
        {
            _Definition.name = name ?? "";
        }
    }

    /// <summary>The definition block of a Carlson hole.</summary>
    public class CarlsonHoleDefinition
    {
        public string name = "";
    }
}
