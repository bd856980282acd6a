namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// The tunnel hole types, in the order of the hole type tables of a tunnel blast (the value
    /// indexes SPTHoleTypeNames, HoleTypeColor and HoleTypeVoid).
    /// </summary>
    public enum SPTHoleType
    {
        Production,
        Tunnel,
        ProductionLifter,
        Cutoff,
        Towhole,
        Burden,
        Cut,
        Stoping,
        AuxilaryCoreHole,
        RaiseBoring
    }
}
