/*
 * Lets an undo owner save and restore its system state and be notified through a commit flag.
 */
namespace QuateLio;

public interface IUndoOwnerState
{
	UndoOwnerState GetSystemState();
	void SetSystemState(UndoOwnerState state);
	void UpdateUndoState(bool wasCommit);
}
