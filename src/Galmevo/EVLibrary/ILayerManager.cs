/*
 * Contract for the component that holds layer groups and their layers. It finds layers by ID, name
 * or index, creates them on demand, and drives visibility and invalidation.
 */
using System.Drawing;
using System.Collections;

namespace  Galmevo.EVLibrary
{
	public interface ILayerManager
	{

		IList				Groups {get;}
		IInvalidationSet	DataState {get;}

		ILayerGroup	CreateGroup (int id, string groupName, int sortOrder);
		ILayer LayerByID(int id);
		ILayer LayerByName(string name);
		ILayerGroup GroupByID (int gid);
		ILayerGroup EnsureGroupExists (int gid, string groupName, int sortOrder);
		/// <summary>
		/// The three overloads differ only in their trailing arguments: the second adds showText,
		/// and the third also adds an IInvalidationSet mask.
		/// </summary>
		ILayer EnsureLayerExists (int gid, int id, string layerName, Color aColor, BaseLayer.LayerLineStyle lineStyle, BaseLayer.LayerPointStyle pointStyle, BaseLayer.LayerBrushStyle brushStyle, bool inFillPolys);
		ILayer EnsureLayerExists (int gid, int id, string layerName, Color aColor, BaseLayer.LayerLineStyle lineStyle, BaseLayer.LayerPointStyle pointStyle, BaseLayer.LayerBrushStyle brushStyle, bool inFillPolys, bool showText);
		ILayer EnsureLayerExists (int gid, int id, string layerName, Color aColor, BaseLayer.LayerLineStyle lineStyle, BaseLayer.LayerPointStyle pointStyle, BaseLayer.LayerBrushStyle brushStyle, bool inFillPolys, bool showText, IInvalidationSet mask);
		ILayer DefaultLayer { get; set; }
		IEntityOwner Owner {get;}
		IList VisibleLayers { get; }
		/// <summary>The layers whose entities may be picked (not locked).</summary>
		System.Collections.Generic.IEnumerable<ILayer> SelectableLayers();

		/// <summary>
		/// Indexer keyed by an integer layer ID, alongside LayerByID.
		/// </summary>
		ILayer this [int id] { get;}

		/// <summary>
		/// Takes a mask of the same IInvalidationSet type that DataState exposes.
		/// </summary>
		void Invalidate (IInvalidationSet	mask);
		void Update ();
		void Refresh ();
		void ShowAll ();
		void HideAll ();
		void Add (ILayerGroup group);
		bool IsLayerVisible (int id);
		ILayer CreateNewLayer ();
		bool LayerValid (ILayer aLayer);
		ILayer GetVisibleLayer ();
	}
}
