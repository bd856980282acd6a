/*
 * Owner state is read and restored as an UndoOwnerState, and UpdateUndoState receives a commit
 * flag.
 */
namespace QuateLio
{
    public interface IUndoOwnerState
    {
        UndoOwnerState GetSystemState();

        void SetSystemState(UndoOwnerState state);

        void UpdateUndoState(bool wasCommit);
    }
}
