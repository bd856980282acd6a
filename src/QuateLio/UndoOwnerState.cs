namespace QuateLio
{
	/// <summary>
	/// Saves the state of the plot prior to performing an undo operation, so that
	/// highlights can be restored etc.
	/// </summary>
	public class UndoOwnerState
	{

	}
}
