using System.Linq;

namespace Galmevo.EVLibrary
{
    public partial class BaseEntityOwner
    {
        /// <summary>How many entities the owner holds.</summary>
        public virtual int GetCount()
        {
            return _Entities.Count;
        }

        /// <summary>Deletes the selected entities (one undo step when allowUndo).</summary>
        public virtual void Delete(bool allowUndo)
        {
            DeleteRange(_SelectedEntities.ToArray(), allowUndo);
        }
    }
}
