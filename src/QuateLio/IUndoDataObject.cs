/*
 * Defines what an undoable object must offer: data assignment, cloning, linking, edit marking,
 * invalidation and a size.
 */
using System.Collections;

namespace QuateLio;

/// <summary>
/// Collection is the list the object belongs to.
/// </summary>
public interface IUndoDataObject
{
	IList Collection { get; }
	void AssignData(object anObj, UndoManager.AssignDataType assignType);
	object Clone();
	void Link();
	void Unlink();
	void MarkEdit();
	void Invalidate(UndoOperation.UndoOperationType utype);
	int UndoSize();
}
