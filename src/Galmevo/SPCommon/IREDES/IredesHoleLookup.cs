namespace Galmevo.SPCommon.IREDES
{
    /// <summary>
    /// Function type used to look up a hole to relate to the
    /// specified name or ID.
    /// </summary>
	public delegate SPHole IredesHoleLookup(string holeId, string holeName);
}
