using System.Collections;

namespace Galmevo.EVLibrary
{
    public abstract partial class BaseEntity
    {
        /// <summary>The list the entity lives in, which undo adds it back to or takes it out of.</summary>
        public IList Collection => GetCollection();

        /// <summary>The owner's list for this entity; entities kept in other lists override it.</summary>
        protected virtual IList GetCollection()
        {
            return (_Owner as BaseEntityOwner)?.GetCollection(this);
        }

        /// <summary>Puts the entity back on its layer (undo of a delete, redo of an add).</summary>
        public virtual void Link()
        {
            AddToLayer();
        }

        /// <summary>Takes the entity off its layer (undo of an add, redo of a delete).</summary>
        public virtual void Unlink()
        {
            _Layer?.Delete(this);
        }
    }
}
