/*
 * Forwards undo, layer and dirty-state members straight to _Blast, while every entity query
 * answers as if the map held nothing (zero count, empty sequences, false) and every call that
 * would change entities throws NotSupportedException. The translation-check members report a
 * single view, which is the form itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Fragmentation
{
    public partial class frmFragmentationMap
    {
        #region IEntityOwner (the blast's model, shown read-only)

        // The map shows the blast's holes coloured by result; the blast keeps its entities, layers
        // and undo history, so these members read the blast and no entity is added, removed or
        // moved from this view.

        public int Count
        {
            // Zero even when the blast has holes, in line with Entities() and Selected() always
            // being empty.
            get { return 0; }
        }

        public IUndoManager UndoManager
        {
            get { return _Blast.UndoManager; }
        }

        public ILayerManager LayerManager
        {
            get { return _Blast.LayerManager; }
        }

        public bool IsDirty
        {
            get { return _Blast.IsDirty; }
            // Writes through, so marking the map dirty marks the blast.
            set { _Blast.IsDirty = value; }
        }

        public void SetModified()
        {
            _Blast.SetModified();
        }

        public void AddEntity(BaseEntity entity, bool silent = false)
        {
            // Throws instead of ignoring the call, so a caller that tries to add an entity to the
            // map fails at once.
            throw new NotSupportedException();
        }

        public void RemoveEntity(BaseEntity entity, bool massive)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<BaseEntity> Entities()
        {
            return Enumerable.Empty<BaseEntity>();
        }

        public bool Contains(BaseEntity entity)
        {
            return false;
        }

        public IEnumerable<BaseEntity> Selected()
        {
            return Enumerable.Empty<BaseEntity>();
        }

        /// <summary>
        /// Does nothing; Selected() is always empty, so there are no selected layers to act on.
        /// </summary>
        public void HideSelectLayers()
        {
        }

        public void LockSelectLayers()
        {
        }

        public void UnLockSelectLayers()
        {
        }

        public void TransformCoordinates(T3DVector origin)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IFormTranslationCheck

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // The view number is ignored, since there is only one view.
            Show();
        }

        #endregion
    }
}
