/*
 * Holds a model's entities together with a layer manager, an undo manager, a selection set and
 * lists of attached views and calculations, and coordinates changes to them. Cut, paste, group,
 * ungroup, transform and edit run their changes inside undo transactions, as does a range delete
 * when undo is allowed. The selection set is the shared state that copy, cut, grouping, transform,
 * edit and the layer hide/lock commands all read. Clipboard copy and XML save write the layer
 * manager before the entities, and paste and load read them back in that same order. The undo
 * manager reports commits through UpdateUndoState, which sets the dirty flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

using QuateLio;
using Galmevo.EVLibrary.Forms;

using C5;

namespace Galmevo.EVLibrary
{
	#region BaseEntityOwner
	
	[XSerializable()]
	public partial class BaseEntityOwner : IEntityOwner, IUndoOwnerState, IXmlSerializable, INotifyObserver
	{

#region INTERNAL VARIABLES

		/// <summary>
		/// Replaced by the deserialized instance in ReadXml, so a reference to it must not be
		/// cached across a load; ReadXml relinks the new instance's _Owner to this object.
		/// </summary>
		private BaseLayerManager _LayerManager;

		private UndoManager _UndoManager;

        /// <summary>
        /// Entity store that WriteXml and ReadXml serialize and that SurveyEntities and
        /// GetCollection hand out; AddEntity does not insert into it directly but calls
        /// entity.AddToLayer.
        /// </summary>
        private HashSetCollection _Entities = new HashSetCollection();

		/// <summary>
		/// AttachView and AttachCalculation keep these lists free of duplicates, and RefreshViews
		/// drives them in list order.
		/// </summary>
		private List<IDataView> _AttachedViews;

		private List<ICalculation> _AttachedCalcs;

		private bool _IsDirty;

        /// <summary>
        /// Last handle issued. GetNextHandle pre-increments, so from the constructor's 0 the first
        /// handle is 1, and ReadXml restores the saved value so numbering continues after a load.
        /// </summary>
        private int _NextHandle;

	    /// <summary>
	    /// Current selection. Being a hash set, its enumeration order is not the order of
	    /// selection, which matters to MoveToSelected and to the layer Group picks.
	    /// </summary>
	    private C5.HashSet<BaseEntity> _SelectedEntities;

	    /// <summary>
	    /// Returns the live store itself, not a copy.
	    /// </summary>
	    public HashSetCollection SurveyEntities => _Entities;

#endregion

#region CONSTRUCTOR
		
		/// <summary>
		/// Both managers receive this owner when they are built. MakeDefaultLayers runs last, after
		/// all collections exist; because it is virtual, a derived override runs here before the
		/// derived class's own constructor body.
		/// </summary>
		public BaseEntityOwner()
		{
			_LayerManager = new BaseLayerManager(this);
			_UndoManager = new UndoManager(this);

			_AttachedCalcs = new List<ICalculation>();
			_AttachedViews = new List<IDataView>();
			_SelectedEntities = new C5.HashSet<BaseEntity>();

			_NextHandle = 0;

			_IsDirty = false;

			//  Create the default layers
			MakeDefaultLayers();
		}

		#endregion

#region COMMON PROPERTIES AND METHODS

		/// <summary>
		/// Yields views one at a time instead of handing out the list, so views change only through
		/// AttachView and ReleaseView; attaching or releasing during enumeration throws, since
		/// List&lt;T&gt; rejects changes while enumerated.
		/// </summary>
		public IEnumerable<IDataView> Views()
		{
			foreach (IDataView view in _AttachedViews)
			{
				yield return view;
			}
		}
		

		/// <summary>
		/// Ensures group 1 exists, with layer 1 inside it, both named from resources. ReadXml calls
		/// this again on a freshly loaded layer manager, so an override must cope with layers that
		/// already exist.
		/// </summary>
		protected virtual void MakeDefaultLayers()
		{
			_LayerManager.EnsureGroupExists(1, Properties.strResources.stSurveyGroupName, 30);
			_LayerManager.EnsureLayerExists(1, 1, Properties.strResources.stSurveyLayerName);
		}


		internal int GetNextHandle()
		{
			_NextHandle++;
			return _NextHandle;
		}


        /// <summary>
        /// Assembly filter handed to the reader's AddDefaultClasses during Paste; the base version
        /// accepts every assembly.
        /// </summary>
        public virtual bool CheckAssemblyForLoad(Assembly asm) 
        {
            return true;
        }

		
		/// <summary>
		/// Throws when the entity or its layer is null, so callers such as Paste and UnGroup
		/// resolve a layer first. Owner is set before AddToLayer, then the entity is marked
		/// selected and its calculations and display are invalidated; silent only suppresses the
		/// add notification.
		/// </summary>
		public virtual void AddEntity(BaseEntity entity, bool silent=false)
		{
			if (entity == null)  throw new ArgumentNullException("entity");

			if (entity.Layer == null)
			{
				throw new ArgumentNullException("Added entity has null layer");
			}
			
			entity.Owner = this; // sets the entity owner property

			entity.AddToLayer();

			entity.Selected = true;

			entity.InvalidateCalculations();
			entity.InvalidateDisplay();

			if (!silent)
			{
				NotificationMgr.PostNotification(new NotificationAddDeleteEntity(entity)); // send notification message
			}

			return;
        }


		/// <summary>
		/// Only touches the selection set. When massive is false the entity is removed from it, and
		/// a NotificationAddDeleteEntity is posted only if it had been selected; with massive true
		/// nothing happens here.
		/// </summary>
		public virtual void RemoveEntity(BaseEntity entity, bool massive)
		{
			if (!massive)
			{
				if (_SelectedEntities.Remove(entity))
				{
					NotificationMgr.PostNotification(new NotificationAddDeleteEntity(entity)); // send notification message
				}
			}

			return;
		}


		/// <summary>
		/// Disposes each entity that implements IDisposable but leaves it in the store and in the
		/// selection.
		/// </summary>
		public virtual void ForceDispose()
		{
			foreach (BaseEntity itmEntity in Entities())
			{
				//  Dispose if IDisposable
				if (itmEntity is IDisposable) (itmEntity as IDisposable).Dispose();
			}

			return;
		}

		#endregion


#region PROPERTIES

		public int Count => GetCount();

        public IUndoManager UndoManager => _UndoManager;

        public ILayerManager LayerManager => _LayerManager;

        public bool IsDirty
		{
			get => _IsDirty;

            set => _IsDirty = value;
        }

		public void SetModified()
		{
			IsDirty = true;
		}

        /// <summary>
        /// Forwards the invalidation mask to the layer manager; nothing is recorded on this object.
        /// </summary>
        public void Invalidate(IInvalidationSet mask)
		{
			_LayerManager.Invalidate(mask);
		}

		/// <summary>
		/// Order matters: the layer manager updates first, so calculations and then views read its
		/// current DataState; all views update before any view redraws, and the layer manager
		/// refreshes last. Messages the calculations add to the shared list are posted only after
		/// NotifyOwnerRefreshed is sent, one NotificationInformError per message.
		/// </summary>
		public virtual void RefreshViews(bool inUndo = false)
		{
			_LayerManager.Update();

			List<string> information = new List<string>();
			foreach (ICalculation itmCalc in _AttachedCalcs)
			{
				itmCalc.Update(_LayerManager.DataState, information);
			}

			foreach (IDataView itmView in _AttachedViews)
			{
				itmView.Update(_LayerManager.DataState);
			}

			foreach (IDataView itmView in _AttachedViews)
			{
				itmView.RefreshView();
			}

			_LayerManager.Refresh();

            NotificationMgr.SendNotification(new NotifyOwnerRefreshed(this));

            if (information.Count > 0)
			{
				foreach (string itmString in information)
				{
					NotificationMgr.PostNotification(new NotificationInformError(itmString));
				}
			}
		}

		/// <summary>
		/// A view already attached is ignored, so its DataOwner is set only on the first attach.
		/// </summary>
		public virtual void AttachView(IDataView view)
		{
			if (!(_AttachedViews.Contains(view)))
			{
				_AttachedViews.Add(view);
				view.DataOwner = this;
			}
		}

		/// <summary>
		/// Unlike ReleaseAll, this leaves the view's DataOwner as it was.
		/// </summary>
		public virtual void ReleaseView(IDataView view)
		{
			_AttachedViews.Remove(view);
		}

		public virtual void AttachCalculation(ICalculation calculation)
		{
			if (!_AttachedCalcs.Contains(calculation))
			{
				_AttachedCalcs.Add(calculation);
				calculation.Owner = this;
			}
		}

		/// <summary>
		/// Leaves calculation.Owner unchanged; ReleaseAll is what clears it.
		/// </summary>
		public virtual void ReleaseCalculation(ICalculation calculation)
		{
			_AttachedCalcs.Remove(calculation);
		}

		#endregion

#region SELECTION

		/// <summary>
		/// Null is reported as not selected rather than passed to the set.
		/// </summary>
		public virtual bool IsSelected(BaseEntity entity)
		{
			bool isSelected = entity != null && _SelectedEntities.Contains(entity);
			return isSelected;
		}

		/// <summary>
		/// A null redraw means redraw, as in each method here that takes redraw. Returns true only
		/// when something was selected, and only then invalidates the selection display.
		/// </summary>
		public virtual bool SelectNone(bool? redraw = null)
		{
			if (_SelectedEntities.Any())
			{
				_SelectedEntities.Clear();
                if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the visible, selectable entities not yet selected. If none are new it returns false
		/// and requests no redraw, including when everything visible is already selected.
		/// </summary>
		public virtual bool SelectAll(bool? redraw = null)
		{
            var retList =
                _LayerManager.EnumerateVisibleEntities()
                    .Except(_SelectedEntities)
                    .Where(x => !x.UnSelectable)
                    .ToList();
            if (retList.Any())
			{
				_SelectedEntities.AddAll(retList);
				if (redraw ?? true)  LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only entities owned by this owner are accepted, and UnSelectable is not checked. An
		/// entity that is already selected makes the call return false without clearing the others,
		/// even when clearPreviousSelection is true.
		/// </summary>
		public virtual bool Select(BaseEntity entity, bool clearPreviousSelection = true, bool? redraw = null)
		{
			if (entity?.Owner == this && !_SelectedEntities.Contains(entity))
			{
				if (clearPreviousSelection) _SelectedEntities.Clear();
				_SelectedEntities.Add(entity);

				if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
				
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false for a foreign or unselected entity, and no redraw is requested then.
		/// </summary>
		public virtual bool Deselect(BaseEntity entity, bool? redraw = null)
		{
			if (entity?.Owner == this && _SelectedEntities.Remove(entity))
			{
				if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Candidates are reduced to those that are visible and selectable; with none left it
		/// returns false and keeps the old selection even when clearPreviousSelection is set.
		/// Clearing removes only entries absent from the new list. Example: selection {A,B}, input
		/// {B,C}, both visible: A is removed, B stays, C is added, giving {B,C}.
		/// </summary>
		public virtual bool SelectRange(IEnumerable<BaseEntity> entities, bool clearPreviousSelection = true, bool? redraw = null)
		{
            var retList =
                entities?.Intersect(_LayerManager.EnumerateVisibleEntities()).Where(x => !x.UnSelectable).ToList();

            if (retList != null && retList.Any())
			{
				if (clearPreviousSelection)
				{
                    var removal = _SelectedEntities.Except(retList).ToList();
					_SelectedEntities.RemoveAll(removal);
				}
				
				_SelectedEntities.AddAll(retList);
                if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);

				return true;
			}
			return false;
		}

		public virtual bool DeselectRange(IEnumerable<BaseEntity> entities, bool? redraw = null)
		{
            // No visibility or ownership filter here: any input entity that is currently selected
            // is removed. Null input returns false.
            var retList = entities?.Intersect(_SelectedEntities).ToList();

            if (retList != null && retList.Any())
			{
                _SelectedEntities.RemoveAll(retList);
                if (redraw ?? true)  LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);

                return true;
			}

			return false;
		}

		/// <summary>
		/// Replaces the selection with the visible, selectable entities that were not selected.
		/// Example: visible {A,B,C} with A selected becomes {B,C}, and a selected entity that is
		/// not visible is dropped as well. If every visible entity was already selected, retList is
		/// empty and the selection stays as it is.
		/// </summary>
		public virtual void SelectInvert(bool? redraw = null)
		{
            var retList =
                _LayerManager.EnumerateVisibleEntities()
                    .Except(_SelectedEntities)
                    .Where(x => !x.UnSelectable)
                    .ToList();

			if (retList.Any())
			{
				_SelectedEntities.Clear();
				_SelectedEntities.AddAll(retList);
				if (redraw ?? true)  LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
			}
		}

		/// <summary>
		/// Grows the selection with visible, selectable entities that IsLike any current member;
		/// with an empty selection nothing matches. Every candidate is compared against the
		/// selection as it was before this call, since all matches are collected before AddAll.
		/// </summary>
		public virtual void SelectLike(bool? redraw = null)
		{
            var retList =
                _LayerManager.EnumerateVisibleEntities()
                    .Except(_SelectedEntities)
                    .Where(x => !x.UnSelectable)
                    .Where(x => _SelectedEntities.Any(y=>x.IsLike(y))).ToList();

			if (retList.Any())
			{
				_SelectedEntities.AddAll(retList);

                if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
			}
		}

		/// <summary>
		/// Works like SelectLike but matches with IsExact.
		/// </summary>
		public virtual void SelectExact(bool? redraw = null)
		{
			var retList = _LayerManager.EnumerateVisibleEntities()
                    .Except(_SelectedEntities)
                    .Where(x => !x.UnSelectable)
                    .Where(x => _SelectedEntities.Any(y => x.IsExact(y))).ToList();

			if (retList.Any())
			{
				_SelectedEntities.AddAll(retList);

			    if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
			}
		}

		/// <summary>
		/// Toggles one entity: Remove returning false means it was not selected, so it is added.
		/// Unlike the range overload this does not check UnSelectable, and it requests a redraw
		/// whenever the owner matches.
		/// </summary>
		public void InvertSelection(BaseEntity entity, bool? redraw = null)
		{
			if (entity?.Owner == this)
			{
				if (!(_SelectedEntities.Remove(entity)))
				{
					_SelectedEntities.Add(entity);
				}
				if (redraw ?? true)
				{
                    LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
				}
			}
			return;
		}

		/// <summary>
		/// Drops nulls, foreign entities and unselectable ones, then toggles each one left; an
		/// entity listed twice is toggled twice and ends where it started.
		/// </summary>
		public void InvertSelection(IEnumerable<BaseEntity> entities, bool? redraw = null)
		{
            var retList = entities?.Where(x=>x?.Owner == this).Where(x=>!x.UnSelectable).ToList();
            if (retList != null && retList.Any())
			{
				foreach (BaseEntity itmEntity in retList)
				{
					if (!(_SelectedEntities.Remove(itmEntity)))
					{
						_SelectedEntities.Add(itmEntity);
					}
				}
			    if (redraw ?? true) LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
			}
		}

		/// <summary>
		/// Returns the origin of the selected entity at index in the set's enumeration order, or
		/// null when index lies outside 0..Count-1; with 3 selected, index 3 gives null. The whole
		/// set is copied to an array on each call.
		/// </summary>
		public T3DVector MoveToSelected(int index)
		{
			if (index < 0 || index >= _SelectedEntities.Count)
			{
				return null;
			}

			BaseEntity entity = _SelectedEntities.ToArray()[index];
			return entity.GetOrigin();
		}
            
        /// <summary>
        /// The dictionary serves only as a set of distinct layers, so a layer holding several
        /// selected entities is changed once; LockSelectLayers and UnLockSelectLayers follow the
        /// same pattern.
        /// </summary>
        public void HideSelectLayers()
        {
            var layers = new Dictionary<ILayer, bool>();

            foreach (BaseEntity itmEntity in _SelectedEntities)
            {
                if (!layers.ContainsKey(itmEntity.Layer))
                {
                    layers.Add(itmEntity.Layer, true);
                }
            }

            //  hide the layers of the selected items
            foreach (System.Collections.Generic.KeyValuePair<ILayer, bool> itmPair in layers)
            {
                itmPair.Key.Visible = false;
            }
        }

        public void LockSelectLayers()
		{
            var layers = new Dictionary<ILayer, bool>();

            foreach (BaseEntity itmEntity in _SelectedEntities)
            {
                if (!layers.ContainsKey(itmEntity.Layer))
                {
                    layers.Add(itmEntity.Layer, true);
                }
            }

            //  lock the layers of the selected items
            foreach (System.Collections.Generic.KeyValuePair<ILayer, bool> itmPair in layers)
            {
                itmPair.Key.Locked = true;
            }
        }

        public void UnLockSelectLayers()
		{
            var layers = new Dictionary<ILayer, bool>();

            foreach (BaseEntity itmEntity in _SelectedEntities)
            {
                if (!layers.ContainsKey(itmEntity.Layer))
                {
                    layers.Add(itmEntity.Layer, true);
                }
            }

            //  unlock the layers of the selected items
            foreach (System.Collections.Generic.KeyValuePair<ILayer, bool> itmPair in layers)
            {
                itmPair.Key.Locked = false;
            }
        }
            
        #endregion

#region COPY & PASTE & CUT

        /// <summary>
        /// Copy and the deletion share one undo transaction. Copy runs before Delete(true), so the
        /// clipboard holds the entities as they were before deletion.
        /// </summary>
        public void Cut()
		{
			_UndoManager.BeginTransaction(Properties.strResources.stCutSelection);

			Copy();
			Delete(true);

			_UndoManager.CommitTransaction();
		}

		/// <summary>
		/// Builds a DataObject in two formats: an XML stream under "EntityStream" and, when any
		/// selected entity returns non-empty CopyText, plain text with one line per such entity.
		/// </summary>
		public void CopyToClipboard()
		{
			DataObject doj = new DataObject();

			MemoryStream ms = new MemoryStream();
			XmlExtendedWriter xml = new XmlExtendedWriter(ms, System.Text.Encoding.UTF8);
		    xml.NullMissingReferences = true;
		    // This root name must match the one Paste sets on its reader.
		    xml.XmlRootName = "EntityClipStream";
            xml.Description = "EVLibrary clipboard stream data";

            xml.BeginDoc();
            
            CopyXml(xml);

            //  Create a list of entities sorted in rank order
            List<BaseEntity> entities = new List<BaseEntity>(_SelectedEntities.Count);
            foreach (var itmEntity in _SelectedEntities)
            {
                entities.Add(itmEntity);
            }

            // Entities are written in descending Rank, the order TransformCoordinates also uses.
            entities.Sort(new DynamicComparer<BaseEntity>("Rank DESC"));

            xml.WriteList("Entities", entities);

			xml.EndDoc();
			xml.Flush();

			// Rewinds the stream so whoever reads it from the clipboard starts at the document
			// root rather than at the end.
			ms.Position = 0;
			
			doj.SetData("EntityStream", ms);

            // Add additional text format for export
            StringBuilder exportText = new StringBuilder();
            foreach (var itmEntity in _SelectedEntities)
            {
                string itmText = itmEntity.CopyText();
                if (!string.IsNullOrEmpty(itmText))
                {
                    exportText.AppendLine(itmText);
                }
            }

            if (exportText.Length > 0)
            {
                doj.SetData(DataFormats.Text, true, exportText.ToString());
            }

            try
			{
				if (doj != null)
				{
					// copy=true keeps the data on the clipboard after this process exits; the call
					// retries up to 3 times, 1500 ms apart, before throwing.
					Clipboard.SetDataObject(doj, true, 3, 1500);
				}
			}
			catch (ExternalException)
			{
				// Reached when the clipboard stays unavailable; the user is told and nothing is
				// rethrown.
				MessageBoxEnh.Show(Properties.strResources.stCantUseClipboard, Properties.strResources.stClipboardError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		
		/// <summary>
		/// Any exception while querying the clipboard counts as nothing to paste.
		/// </summary>
		public virtual bool PasteAvailable()
		{
			bool available;
			try
			{
				available = Clipboard.ContainsData("EntityStream");
			}
			catch
			{
				available = false;
			}

			return available;
		}

		public void Copy()
		{
			// Clears the clipboard first, so no earlier format lingers beside the new data object.
			Clipboard.Clear();
			CopyToClipboard();
		}
            
        
        /// <summary>
        /// A writer that is not an XmlExtendedWriter leaves xml null, and the WriteValue call then
        /// throws. SetHasSelected runs on the layer manager before it is written.
        /// </summary>
        public virtual void CopyXml(XmlWriter writer)
        {
            XmlExtendedWriter xml = writer as XmlExtendedWriter;
            _LayerManager.SetHasSelected();
            xml.WriteValue("Layers", _LayerManager);
        }


        /// <summary>
        /// Reads the "Layers" value that CopyXml wrote and merges it into the current layer
        /// manager, passing false where Merge passes true.
        /// </summary>
        public virtual void PasteXml(XmlReader reader)
        {
            XmlExtendedReader xml = reader as XmlExtendedReader;

            BaseLayerManager layers = xml.ReadObjectValue("Layers") as BaseLayerManager;

            _LayerManager.Merge(layers, false);
        }


        /// <summary>
        /// Does nothing unless the clipboard holds "EntityStream". The read order must match
        /// CopyToClipboard: PasteXml reads Layers, then the Entities list follows.
        /// </summary>
        public virtual void Paste()
		{
			if (Clipboard.ContainsData("EntityStream"))
			{
                //  Unselect currently selected
                SelectNone();

                _UndoManager.BeginTransaction(Properties.strResources.stPasteSelection);

                MemoryStream ms = (MemoryStream)Clipboard.GetData("EntityStream");
			    XmlExtendedReader xml = new XmlExtendedReader(ms);
				// Class loading for the deserializer goes through the virtual CheckAssemblyForLoad
				// filter.
				xml.AddDefaultClasses(CheckAssemblyForLoad);
			    xml.XmlRootName = "EntityClipStream";

				xml.BeginDoc();
				PasteXml(xml);

                List<BaseEntity> entities = new List<BaseEntity>();
				xml.ReadList("Entities", entities);

                //  Add the entities to the model and label them
                foreach (BaseEntity entity in entities)
                {
                    //  Before post processing
					entity.BeforePaste();

                    //  Add the entity to the survey, on the layer it was copied from (the default one if that is gone), as a load does
					if (entity.Layer == null) entity.Layer = LayerManager.LayerByID(entity.LayerID) ?? LayerManager.DefaultLayer;
					// AddEntity throws on a null layer, which is why the layer is resolved just
					// before this call.
					AddEntity(entity);

					//  used to be in IO reader
                    entity.SetNewManager(this);

                    //  Mark for adding
                    UndoManager.MarkForAddUndo(entity);

                    entity.InvalidateCalculations();
                    entity.InvalidateDisplay();
                    entity.Selected = true;
			    }

                //  Process after load for each entity
                foreach (BaseEntity entity in entities)
                {
					// AfterLoad and then AfterPaste run in separate passes after every pasted
					// entity has been added, so each hook sees the whole pasted set already in the
					// model.
					entity.AfterLoad();
				}

				//  Process after paste for each entity
                foreach (BaseEntity entity in entities)
                {
					entity.AfterPaste();
                }

			    xml.EndDoc();

                _UndoManager.CommitTransaction();
            }
        }

        #endregion

#region GROUPS

        /// <summary>
        /// Moves each groupable selected entity into one new group entity. The selection is
        /// snapshotted with ToArray, so the loop is not disturbed if Delete changes the set. The
        /// group goes on the layer of the last groupable entity visited, in hash-set order, or on
        /// the default layer when none can group; it is added and marked for add-undo in the same
        /// transaction as the deletions.
        /// </summary>
        public virtual void Group()
        {
            ILayer entityLayer = _LayerManager.DefaultLayer;

            BaseGroupEntity group = new BaseGroupEntity();

            _UndoManager.BeginTransaction(Properties.strResources.stGroup);

            foreach (BaseEntity itmEntity in _SelectedEntities.ToArray())
            {
                if (itmEntity.CanGroup())
                {
                    entityLayer = itmEntity.Layer;
                    itmEntity.Delete(true);
                    group.AddEntity(itmEntity);
                    itmEntity.Group = group;
                }
            }

            group.Layer = entityLayer;
            AddEntity(group);
            _UndoManager.MarkForAddUndo(group);
            _UndoManager.CommitTransaction();

            return;
        }

        /// <summary>
        /// For each selected group, deletes the group, clears each member's Group link, moves
        /// members whose layer is no longer valid onto the group's layer, and re-adds them with
        /// add-undo, all in one transaction. Selected entities that are not groups are left alone.
        /// </summary>
        public virtual void UnGroup()
        {
            _UndoManager.BeginTransaction(Properties.strResources.stUnGroup);

            var entities = _SelectedEntities.ToArray();
            foreach(var itmEntity in entities)
            {
                if (itmEntity is BaseGroupEntity groupEntity)
                {
                    itmEntity.Delete(true);

                    foreach (BaseEntity entity in groupEntity.SubEntities)
                    {
                        //  remove the group
                        entity.Group = null;

                        //  verify the entity exists on a valid layer
                        if (!_LayerManager.LayerValid(entity.Layer))
                        {
                            entity.Layer = itmEntity.Layer;
                        }

                        AddEntity(entity);

                        _UndoManager.MarkForAddUndo(entity);
                    }
                }
            }

            _UndoManager.CommitTransaction();

            return;
        }
        #endregion

#region FILE I/O & MERGE

        /// <summary>
        /// Takes over another owner's layers and entities: the selection is cleared, the layers are
        /// merged with true, then each entity is added, reassigned with SetNewManager, marked for
        /// add-undo and selected. Entities keep their own Layer, so AddEntity throws on any that
        /// has none. No transaction is opened here.
        /// </summary>
        public virtual void Merge(BaseEntityOwner mergeOwner)
		{
			//  Unselect currently selected
			SelectNone();

			//  Merge the layer mananger
			_LayerManager.Merge(mergeOwner._LayerManager, true);
            
			//  Add the entities to the model and label them
			foreach (BaseEntity entity in mergeOwner.Entities())
			{
				//  Add the entity to the survey
				AddEntity(entity);

				//  used to be in IO reader
				entity.SetNewManager(this);

				//  Mark for adding
				UndoManager.MarkForAddUndo(entity);

				entity.Selected = true;
			}

		}


		#endregion

#region DELETE FUNCTIONS
		
		/// <summary>
		/// Deletes a batch with each entity deleted once. DeletedFlag is cleared for every input
		/// entity and set after its Delete, so a duplicate in the input is skipped the second time;
		/// nulls are dropped.
		/// </summary>
		protected void DeleteRange(IEnumerable<BaseEntity> entities, bool allowUndo = true, System.Action afterDelete = null)
		{
            if (entities != null && entities.Any())
			{
				//  create a sorted list so that selected entities are deleted first
				List<BaseEntity> deleteList = new List<BaseEntity>();

				foreach (BaseEntity itmEntity in entities)
				{
					if (itmEntity != null)
					{
						itmEntity.DeletedFlag = false;
						deleteList.Add(itmEntity);
					}
				}

				// Sorted ascending and walked backwards, so the highest Rank is deleted first:
				// ranks 1,3,2 sort to 1,2,3 and are deleted as 3,2,1.
				deleteList.Sort(new DynamicComparer<BaseEntity>("Rank ASC"));

				// Batches of more than 1000 pass massive=true into each Delete and finish with one
				// NotificationMassAddDelete and an INVLD_ADDDELETE invalidation; exactly 1000 is
				// still handled one by one.
				bool massiveAddDel = deleteList.Count > 1000;
				
				if (allowUndo) _UndoManager.BeginTransaction(Properties.strResources.stDeleteSelection);
				for (int i = deleteList.Count - 1; i >= 0; i--)
				{
					var entity = deleteList[i];
					if (!entity.DeletedFlag)
					{
						entity.Delete(allowUndo, massiveAddDel);
						entity.DeletedFlag = true;
					}
				}
				if (allowUndo) _UndoManager.CommitTransaction();

                // afterDelete runs after the transaction is committed and before the mass
                // notification.
                afterDelete?.Invoke();

                if (massiveAddDel)
				{
					NotificationMgr.PostNotification(new NotificationMassAddDelete());
                    Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
				}
			}
		}
        #endregion

        #region OTHER

        /// <summary>
        /// Yields the store one entity at a time; being virtual, it also governs what ForceDispose,
        /// Merge and CoordinateOrigin see.
        /// </summary>
        public virtual IEnumerable<BaseEntity> Entities()
        {
            foreach (BaseEntity entity in _Entities) {
				yield return entity;
            }
        }

		public virtual bool Contains(BaseEntity entity)
		{
			return _Entities.Contains(entity);
		}

		public IEnumerable<BaseEntity> Selected()
		{
			foreach (BaseEntity entity in _SelectedEntities)
			{
				yield return entity;
			}
		}

		/// <summary>
		/// OfType skips selected entities that are not a T.
		/// </summary>
		public IEnumerable<T> Selected<T>() where T: BaseEntity
		{
			foreach (var entity in _SelectedEntities.OfType<T>())
			{
				yield return entity;
			}
		}


		/// <summary>
		/// Shows the transform dialog seeded with origin, and nothing changes on cancel. The
		/// composite maps origin onto newLocation: translate by -origin, rotate about Z, scale
		/// uniformly, then translate to newLocation. Example with rotation 0 and scale 2, origin
		/// (10,0,0) and newLocation (0,0,0): point (11,0,0) becomes (1,0,0), then (2,0,0), and
		/// stays there.
		/// </summary>
		public virtual void TransformCoordinates(T3DVector origin)
		{
			double rotation = 0.0;
			double scale = 1.0;

			T3DVector newLocation = new T3DVector(origin);
			
			if (frmTransformCoordsDlg.Execute(AppUtils.MainForm, origin, newLocation, out rotation, out scale))
			{
				_UndoManager.BeginTransaction("Transform coordinates");

				//  Create a list of entities sorted in D/R order
				List<BaseEntity> entities = new List<BaseEntity>(_SelectedEntities.Count);
				foreach (var itmEntity in _SelectedEntities)
				{
                    // MovedFlag is reset for every selected entity, and an entity already flagged
                    // when its turn comes is skipped, so one moved during an earlier entity's
                    // TransformMove is not moved again.
                    itmEntity.MovedFlag = false;
					entities.Add(itmEntity);
				}
				entities.Sort(new DynamicComparer<BaseEntity>("Rank DESC"));
            
                //  Create the composite transform
				T3DTransform transform = new T3DTransform();
				transform.Translate(-origin.X, -origin.Y, -origin.Z);
				transform.RotateAboutZ(rotation);
				transform.Scale(scale, scale, scale);
                transform.Translate(newLocation.X, newLocation.Y, newLocation.Z);
                transform.ReadyToUse();
                
                //  Create the rotation only transform
                T3DTransform transformRotationOnly = new T3DTransform();
                transformRotationOnly.RotateAboutZ(rotation);
                transformRotationOnly.ReadyToUse();

				foreach (BaseEntity itmEntity in entities)
				{
					if (!(itmEntity.MovedFlag)) itmEntity.TransformMove(transform, scale, rotation, transformRotationOnly, true);

                    itmEntity.InvalidateDisplay();
                    itmEntity.InvalidateCalculations();
                }

				_UndoManager.CommitTransaction();
			}
		}

        public int SelectionCount => _SelectedEntities.Count;

        /// <summary>
        /// Edits the selection in runs of the same ClassName, with one undo transaction per run.
        /// Entities are sorted by Rank descending, then ClassName, and a run ends where the next
        /// entry's ClassName differs, so one class split by rank forms several runs. Example:
        /// sorted [A,A,B]: at i=1 the next entry is B, so run A,A is edited; at i=2 the end of the
        /// list closes run B.
        /// </summary>
        public void Edit(ToolManager manager, IViewObject editViewObj, int grip)
		{
            if (_SelectedEntities.Count == 0) return;

            List<BaseEntity> selList = new List<BaseEntity>();
            foreach (BaseEntity selEntity in _SelectedEntities)
            {
                selList.Add(selEntity);
            }

            //  Sort the list so that identical entities are grouped together
            selList.Sort(new DynamicComparer<BaseEntity>("Rank DESC, ClassName"));

            int activeIndex = 0;
            List<BaseEntity> activeGroup = new List<BaseEntity>();
            bool editActive = true;

            for (int i = 0; i < selList.Count; i++)
            {
                if (i == selList.Count - 1 || selList[i+1].ClassName != selList[activeIndex].ClassName)
                {
                    activeGroup.Clear();
                    for (int grpIndex = activeIndex; grpIndex <= i; grpIndex++)
                    {
                        activeGroup.Add(selList[grpIndex]);
                    }

                    // Runs of one entity and runs of several get different undo descriptions.
                    if (activeGroup.Count == 1)
                    {
                        _UndoManager.BeginTransaction(Properties.strResources.stEditSelected);
                    }
                    else
                    {
                        _UndoManager.BeginTransaction(Properties.strResources.stEditSelectedGroup);
                    }

                    //  Save the undo information
                    foreach (BaseEntity itpSelEnt in activeGroup)
                    {
                        _UndoManager.MarkForEditUndo(itpSelEnt);
                    }

                    // The grip and view object go only to the run whose class matches the clicked
                    // object's entity; other runs get null and -1. The run's first entity edits
                    // the whole run.
                    if (editViewObj != null && editViewObj.Entity.ClassName == activeGroup[0].ClassName)
                    {
                        editActive = activeGroup[0].Edit(manager, activeGroup, editViewObj, grip);
                    }
                    else
                    {
                        editActive = activeGroup[0].Edit(manager, activeGroup, null, -1);
                    }

                    //  invalidate the calcs for the entities
                    foreach (BaseEntity itmSelEnt in activeGroup)
                    {
                        itmSelEnt.Invalidate(UndoOperation.UndoOperationType.Edit);
                    }


                    activeIndex = i+1;

                    // Edit's result decides whether this run's transaction commits or aborts; a
                    // false result does not stop later runs.
                    if (editActive)
                    {
                        _UndoManager.CommitTransaction();
                    }
                    else
                    {
                        _UndoManager.AbortTransaction();
                    }
                }
            }
        }


        #endregion


		/// <summary>
		/// Clears DataOwner on every view and Owner on every calculation before emptying both
		/// lists.
		/// </summary>
		public virtual void ReleaseAll()
		{
			//  Release all attached views and calcs

			foreach (IDataView itmView in _AttachedViews)
			{
				itmView.DataOwner = null;
			}

			foreach (ICalculation itmCalc in _AttachedCalcs)
			{
				itmCalc.Owner = null;
			}

			_AttachedCalcs.Clear();
			_AttachedViews.Clear();
		}

		/// <summary>
		/// &amp;= evaluates its right side every time, so the undo manager is verified and adds its
		/// messages even when the layer check has already failed.
		/// </summary>
		public virtual bool Verify(List<string> messages)
		{
		    bool ok = true;

		    ok &= _LayerManager.Verify(messages);
		    ok &= _UndoManager.Verify(messages);

		    return ok;
		}

		/// <summary>
		/// Collects Verify's messages and joins them under a heading, one per line.
		/// </summary>
		public virtual void VerifyIntegrity()
		{
			List<string> errorMessages = new List<string>();

            Verify(errorMessages);

			if (errorMessages.Count > 0)
			{
                string messageText = "Data integrity error (This is part of the BETA testing and should always be reported. This error does not occur in production)" + Environment.NewLine;

				for (int i = 0; i < errorMessages.Count; i++)
				{
                    messageText += errorMessages[i] + Environment.NewLine;
				}
			}
		}


		/// <summary>
		/// Yields one entry per visible entity; an entity whose view object is not an
		/// EVBaseViewObject yields null in its place.
		/// </summary>
		public virtual IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            foreach (var entity in _LayerManager.EnumerateVisibleEntities())
            {
                yield return entity.GetViewObject(view) as EVBaseViewObject;
            }
        }

        public bool NeedsUpdate(IInvalidationSet mask)
        {
            // Any layer invalidation means an update is needed.
            if (mask.IsInvalid(SPInvalidationSet.INVLD_LAYERS)) return true;

            foreach (ILayer itmLayer in _LayerManager.VisibleLayers)
            {
                if (mask.IsInvalid(SPInvalidationSet.INVLD_LAYERPROPS)) return true;

            }

            return false;
        }


		/// <summary>
		/// Returns the origin of the first entity in store order that has one, or a new default
		/// T3DVector when none does, which includes an empty model.
		/// </summary>
		public virtual T3DVector CoordinateOrigin()
		{
            //  use the first entity for a location
            T3DVector newlocation = null;
            foreach(var itmEntity in Entities())
            {
                if (newlocation == null && itmEntity.GetOrigin() != null)
                {
                    newlocation = itmEntity.GetOrigin();
                    break;
                }
            }

            if (newlocation == null)
            {
                newlocation = new T3DVector();
            }

			return newlocation;
		}

		#region UNDO MANAGER INTERFACE FUNCTIONS

		/// <summary>
		/// Undo snapshot of the owner's dirty flag.
		/// </summary>
		private class ProjectState : UndoOwnerState
		{
			public ProjectState(bool isDirty)
			{
				Modified = isDirty;
			}

			public bool Modified { get; set; }
		}

		public UndoOwnerState GetSystemState()
		{
            BaseEntityOwner.ProjectState state = new BaseEntityOwner.ProjectState(_IsDirty);

            return state;
        }


        /// <summary>
        /// Expects a ProjectState obtained from GetSystemState; any other UndoOwnerState makes the
        /// cast yield null, and reading Modified then throws.
        /// </summary>
        public void SetSystemState(UndoOwnerState state)
        {
            _IsDirty = (state as BaseEntityOwner.ProjectState).Modified;
        }

        /// <summary>
        /// Only a commit marks the model dirty; other updates leave the flag as it is.
        /// </summary>
        public void UpdateUndoState(bool wasCommit)
        {
            if (wasCommit)
            {
                _IsDirty = true;
            }
        }
        #endregion

        #region SERIALIZATION FUNCTIONS

        /// <summary>
        /// Returns null, as IXmlSerializable implementations normally do.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects an XmlExtendedReader and the element order that WriteXml produces: Layers,
        /// Entities, NextHandle. Undo history and the selection are cleared first, and the layer
        /// manager is replaced by the deserialized one.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xml = reader as XmlExtendedReader;

            //  Clear the undo manager
            _UndoManager.Clear();
            _SelectedEntities.Clear();

            xml.ReadWrapper();

            _LayerManager = xml.ReadObjectValue("Layers") as BaseLayerManager;

            // Save the locked status for all layers
            Dictionary<int, bool> lockedLayers = new Dictionary<int, bool>();
            // Locked states are saved per layer ID, skipping ID 0 and keeping the first value seen
            // for a repeated ID. They are reapplied after MakeDefaultLayers, so that call cannot
            // leave a saved layer's lock changed.
            foreach (var itmLayer in _LayerManager.EnumerateLayers())
            {
                if (itmLayer.ID != 0 && !lockedLayers.ContainsKey(itmLayer.ID))
                {
                    lockedLayers.Add(itmLayer.ID, itmLayer.Locked);
                }
            }

            MakeDefaultLayers();

            foreach (var itmLayer in _LayerManager.EnumerateLayers())
            {
                if (lockedLayers.ContainsKey(itmLayer.ID))
                {
                    itmLayer.Locked = lockedLayers[itmLayer.ID];
                }
            }

            // Entities come before NextHandle, matching WriteXml.
            xml.ReadList("Entities", _Entities);

            _NextHandle = xml.ReadInt("NextHandle");

            xml.EndWrapper();

            // The deserialized manager is linked back to this owner before the full invalidation
            // and before any entity is placed on a layer.
            _LayerManager._Owner = this;

            _LayerManager.Invalidate(SPInvalidationSet.INVLD_ALL);

            // Sanity check all entities read in to ensure they have a valid layer for their entities.
            // Each is this model's, on the layer it was saved on (the default one if that is gone).
            foreach (BaseEntity itmEntity in _Entities)
            {
                // Entities do not go through AddEntity here, so there is no selection,
                // invalidation or notification; each is only given this owner and a layer, then
                // AddToLayer.
                itmEntity.Owner = this;
                if (itmEntity.Layer == null)
                {
                    itmEntity.Layer = LayerManager.LayerByID(itmEntity.LayerID) ?? LayerManager.DefaultLayer;
                }
                itmEntity.AddToLayer();
            }
        }

        /// <summary>
        /// Writes Layers, Entities and NextHandle inside a "BaseEntityOwner" wrapper, the order
        /// ReadXml depends on. The writer must be an XmlExtendedWriter.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xml = writer as XmlExtendedWriter;

            xml.WriteWrapper("BaseEntityOwner");

            xml.WriteValue("Layers", _LayerManager);

            xml.WriteList("Entities", _Entities);

            xml.WriteValue("NextHandle", _NextHandle);

            xml.EndWrapper();
        }

        #endregion

#region Notification Functions

        /// <summary>
        /// Only NotifyPreferencesUpdated is acted on, through the overridable PreferencesUpdated
        /// hook, which does nothing in this class.
        /// </summary>
        public virtual void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyPreferencesUpdated)
            {
                PreferencesUpdated();
            }
        }

		protected virtual void PreferencesUpdated()
        {
				
        }
#endregion
        /// <summary>
        /// Returns the whole store, whatever entity is passed.
        /// </summary>
        public virtual IList GetCollection(BaseEntity entity)
        {
            return _Entities;
        }


     } //  Eof Class BaseEntityOwner
	#endregion
    


} // Eof namespace
