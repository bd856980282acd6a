/*
 * Declares the model that holds entities together with their layers, selection, undo manager, and
 * attached views and calculations. Views that implement IDataView are attached here and redrawn
 * through RefreshViews. ucLayerManager uses this path: after changing a layer's visibility, it
 * invalidates the LayerManager with an SPInvalidationSet mask and then calls RefreshViews.
 */
using System.Collections.Generic;
using QuateLio;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The model that holds entities: their layers, selection, undo history, and the views and
    /// calculations attached to it.
    /// </summary>
    public interface IEntityOwner
    {
        int Count { get; }
        IUndoManager UndoManager { get; }
        ILayerManager LayerManager { get; }
        bool IsDirty { get; set; }
        int SelectionCount { get; }

        void SetModified();
        /// <summary>
        /// The mask is an IInvalidationSet. With SPInvalidationSet, each bit names one kind of
        /// changed data.
        /// </summary>
        void Invalidate(IInvalidationSet mask);
        bool NeedsUpdate(IInvalidationSet mask);
        void RefreshViews(bool inUndo = false);

        /// <summary>
        /// Default values declared here apply to calls made through the interface, whatever
        /// defaults an implementation declares.
        /// </summary>
        void AddEntity(BaseEntity entity, bool silent = false);
        void RemoveEntity(BaseEntity entity, bool massive);
        IEnumerable<BaseEntity> Entities();
        bool Contains(BaseEntity entity);

        void AttachView(IDataView view);
        void ReleaseView(IDataView view);
        void AttachCalculation(ICalculation calculation);
        void ReleaseCalculation(ICalculation calculation);
        IEnumerable<EVBaseViewObject> ViewObjects(IDataView view);

        bool IsSelected(BaseEntity entity);
        IEnumerable<BaseEntity> Selected();
        bool SelectNone(bool? redraw = null);
        bool SelectAll(bool? redraw = null);
        bool Select(BaseEntity entity, bool clearPreviousSelection = true, bool? redraw = null);
        bool Deselect(BaseEntity entity, bool? redraw = null);
        bool SelectRange(IEnumerable<BaseEntity> entities, bool clearPreviousSelection = true, bool? redraw = null);
        void SelectInvert(bool? redraw = null);
        /// <summary>
        /// A single-entity form of InvertSelection follows further down.
        /// </summary>
        void InvertSelection(IEnumerable<BaseEntity> entities, bool? redraw = null);
        void Delete(bool allowUndo);
        void SelectLike(bool? redraw = null);
        void SelectExact(bool? redraw = null);
        void InvertSelection(BaseEntity entity, bool? redraw = null);
        void HideSelectLayers();
        void LockSelectLayers();
        void UnLockSelectLayers();

        void Cut();
        void Copy();
        void Paste();
        bool PasteAvailable();
        void Group();
        void UnGroup();
        void TransformCoordinates(T3DVector origin);
        void Edit(ToolManager manager, IViewObject editViewObj, int grip);
        T3DVector CoordinateOrigin();
    }
}
