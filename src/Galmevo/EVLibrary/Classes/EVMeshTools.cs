namespace Galmevo.EVLibrary.Classes
{
    /// <summary>Static helpers for the connected mesh (imported by EVConnectedMesh with using static).</summary>
    public static class EVMeshTools
    {
    }
}
