/*
 * Runs an interactive design tool that ties blast nodes together by clicking, dragging or swiping
 * across them, and adds connection points when the palette has no selector. Mouse presses go to
 * DelayedMouseDown, which either starts a tie at a node or passes the start and end nodes to
 * Connect; Connect builds the ties inside one undo transaction and may chain on through
 * AutoConnect. Start-node state (_Node1, _Coords, _XStart/_YStart) is shared with MouseMove and
 * AfterRender, which draw the rubber-band line. The auto, multi and swipe flags are mirrored
 * between the popup menu, the palette and BlastContext.Context.SPDefaultValues.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;
using ToolMode = Galmevo.EVLibrary.ToolMode;

namespace Galmevo.SPCommon
{
	public class SPTieTool : BaseTool, INotifyObserver
	{
		private const int DRAG_TOLERANCE = 5;

		/// <summary>
		/// True once a first node has been picked and the tool waits for the node at the other end
		/// of the tie.
		/// </summary>
		private bool _Started;

		private bool _SwipeMode;

		/// <summary>
		/// The node the next tie starts from; after each connection it moves on to the node just
		/// tied to, so ties can be chained.
		/// </summary>
		private BaseNode _Node1;

		private ucISPalette _Palette;

		protected BarCheckItem _mnuPalette;

		protected BarCheckItem _mnuMulti;

		protected BarCheckItem _mnuAuto;

		protected BarCheckItem _mnuSwipe;

		protected BarButtonItem _mnuCancel;

		private Cursor _TieCursor;

		private Cursor _TieCursor2;

		private Cursor _TieCursor3;

		private Cursor _DummyCursor;

		/// <summary>
		/// True when the palette has a current selector; false means clicks add connection points
		/// instead of ties.
		/// </summary>
		private bool _TieMode;

		private bool _Dragging;

		private bool _AutoTie;

		private bool _MultiTie;

		/// <summary>
		/// Screen position of the start node; set to -1 while Connect runs, and MouseMove starts a
		/// drag only when this is above -1.
		/// </summary>
		private int _XStart;

		private int _YStart;

		/// <summary>
		/// Mouse position at the press, used as the origin of the 5-pixel drag threshold.
		/// </summary>
		private int _XStartD;

		private int _YStartD;

		/// <summary>
		/// Latest mouse position, the free end of the rubber-band line drawn by AfterRender.
		/// </summary>
		private int _X;

		private int _Y;

		/// <summary>
		/// Set when the user answers the height prompt with the "All" button, so later height
		/// problems are adjusted without asking; mnuAuto_Click clears it.
		/// </summary>
		private bool _AdjustHeight;

		/// <summary>
		/// World coordinates of the start node, or of its grade point when toes are checked;
		/// AfterRender projects this to draw the line.
		/// </summary>
		private T3DVector _Coords = new T3DVector();

		public override Cursor Cursor
		{
			// Picks the cursor by state: dummy cursor outside tie mode, the first tie cursor
			// before a start node, then the second or third depending on whether a drag is in
			// progress.
			get
			{
				if (_TieMode)
				{
					if (_Started)
					{
						if (!_Dragging)
						{
							return _TieCursor2;
						}
						return _TieCursor3;
					}
					return _TieCursor;
				}
				return _DummyCursor;
			}
		}

		public SPTieTool()
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stTieTool;
			_ToolHint = StrResources.stTieToolHint;
			_TieCursor = new Cursor(new MemoryStream(Resources.SPTieTool));
			_TieCursor2 = new Cursor(new MemoryStream(Resources.SPTieTool2));
			_TieCursor3 = new Cursor(new MemoryStream(Resources.SPTieTool3));
			_DummyCursor = new Cursor(new MemoryStream(Resources.DummyHoleTool));
			NotificationMgr.RegisterObserver(this);
		}

		/// <summary>
		/// Tie mode starts on only if the palette already has a selector; the palette's change
		/// event resets this tool whenever it is the current tool.
		/// </summary>
		public SPTieTool(BarButtonItem button, ucISPalette palette)
			: base(button)
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stTieTool;
			_ToolHint = StrResources.stTieToolHint;
			_TieCursor = new Cursor(new MemoryStream(Resources.SPTieTool));
			_TieCursor2 = new Cursor(new MemoryStream(Resources.SPTieTool2));
			_TieCursor3 = new Cursor(new MemoryStream(Resources.SPTieTool3));
			_DummyCursor = new Cursor(new MemoryStream(Resources.DummyHoleTool));
			_Palette = palette;
			_Palette.ucISPaletteItemChanged += PaletteItemChanged;
			_TieMode = _Palette.CurrentSelector != null;
			NotificationMgr.RegisterObserver(this);
		}

		public override void PopulatePopupMenu(PopupMenu popup)
		{
			popup.ClearLinks();
			BarItem barItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
			barItem.ItemClick += mnuClose_Click;
			popup.AddItem(barItem);
			_mnuPalette = new BarCheckItem(_Manager._BarManager, true);
			_mnuPalette.Caption = StrResources.stShowPalette;
			_mnuPalette.ItemClick += mnuData_Click;
			popup.AddItem(_mnuPalette);
			_mnuAuto = new BarCheckItem(_Manager._BarManager, true);
			_mnuAuto.Caption = StrResources.stAutoConnect;
			_mnuAuto.ItemClick += mnuAuto_Click;
			popup.AddItem(_mnuAuto);
			_mnuMulti = new BarCheckItem(_Manager._BarManager, true);
			_mnuMulti.Caption = StrResources.stMultiConnect;
			_mnuMulti.ItemClick += mnuMulti_Click;
			popup.AddItem(_mnuMulti);
			_mnuSwipe = new BarCheckItem(_Manager._BarManager, false);
			_mnuSwipe.Caption = StrResources.stTieToolSwipeMode;
			_mnuSwipe.ItemClick += _mnuSwipe_ItemClick;
			popup.AddItem(_mnuSwipe);
			SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
			SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
			_mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
			_mnuCancel.ItemClick += mnuCancelEntry_Click;
			popup.AddItem(_mnuCancel);
			barItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
			popup.AddItem(barItem);
		}

		/// <summary>
		/// Swipe can only be enabled when the current selector is of type STHole, and it shows as
		/// checked only when it is both enabled and active.
		/// </summary>
		public override void BeforePopup(PopupMenu menu)
		{
			_mnuPalette.Checked = (((_Palette.Parent.Parent as DockPanel).Visibility == DockVisibility.Visible) ? true : false);
			_mnuCancel.Enabled = _Started;
			if (_mnuAuto != null)
			{
				_mnuAuto.Checked = _AutoTie;
			}
			if (_mnuMulti != null)
			{
				_mnuMulti.Checked = _MultiTie;
			}
			if (_mnuSwipe != null)
			{
				BarCheckItem mnuSwipe = _mnuSwipe;
				SelectorType? obj;
				if (_Palette == null)
				{
					obj = null;
				}
				else
				{
					RMISSelector currentSelector = _Palette.CurrentSelector;
					obj = ((currentSelector != null) ? new SelectorType?(currentSelector.ItemType) : ((SelectorType?)null));
				}
				mnuSwipe.Enabled = obj == SelectorType.STHole;
				_mnuSwipe.Checked = _mnuSwipe.Enabled && _SwipeMode;
			}
		}

		private void mnuCancelEntry_Click(object sender, EventArgs e)
		{
			ResetTool();
		}

		public void PaletteItemChanged()
		{
			if (base.Manager.CurrentTool == this)
			{
				ResetTool();
			}
		}

		/// <summary>
		/// Drops any tie in progress and reloads the auto, multi and swipe flags from the palette.
		/// In swipe mode the hole target radius is set to AutoConnectDist so nodes are hit from
		/// farther away; otherwise it is zero.
		/// </summary>
		private void ResetTool()
		{
			_TieMode = _Palette.CurrentSelector != null;
			_Started = false;
			_Dragging = false;
			_Node1 = null;
			_Manager.EditView.ViewCursor = Cursor;
			_AutoTie = _Palette.AutoConnect;
			_MultiTie = _Palette.MultiConnect;
			_SwipeMode = _Palette.SwipeMode;
			BlastContext.Context.HoleTargetRadius = (_SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0.0);
			if (_TieMode)
			{
				BaseTool.SetProgressStatus(0.0, string.Format(StrResources.stStartTie, _Palette.CurrentSelector.Abbreviation));
			}
			else
			{
				BaseTool.SetProgressStatus(0.0, StrResources.stAddDummyMode);
			}
			_Manager.EditView.RefreshViewImmediate(null);
		}

		/// <summary>
		/// The palette's change handler is detached while its flags are set from the saved
		/// defaults, so any change event raised by these setters does not reach PaletteItemChanged;
		/// ResetTool then runs once explicitly.
		/// </summary>
		public override void OnClick()
		{
			BaseTool.SetProgressStatus(0.0, StrResources.stTieTool);
			_Palette.Sync(BlastContext.Context.Resources);
			_MultiTie = BlastContext.Context.SPDefaultValues.AllowMultiTieConnect;
			_AutoTie = BlastContext.Context.SPDefaultValues.AutoTieConnect;
			_Palette.ucISPaletteItemChanged -= PaletteItemChanged;
			_Palette.AutoConnect = _AutoTie;
			_Palette.MultiConnect = _MultiTie;
			_Palette.SwipeMode = _SwipeMode;
			_Palette.ucISPaletteItemChanged += PaletteItemChanged;
			ResetTool();
			(_Palette.Parent.Parent as DockPanel).Visibility = DockVisibility.Visible;
			_Manager.EditView.ViewMode.Add(ViewObjectMode.TieUp);
			EnsureLayerVisible(8, true);
		}

		public override void OnCancelEntry(bool esc)
		{
			if (esc)
			{
				ResetTool();
			}
		}

		public override void NotifyPrefsUpdate()
		{
			_MultiTie = BlastContext.Context.SPDefaultValues.AllowMultiTieConnect;
			_AutoTie = BlastContext.Context.SPDefaultValues.AutoTieConnect;
		}

		private void mnuData_Click(object sender, EventArgs e)
		{
			if (_mnuPalette.Checked)
			{
				(_Palette.Parent.Parent as DockPanel).Visibility = DockVisibility.Visible;
				return;
			}
			(_Palette.Parent.Parent as DockPanel).Visibility = DockVisibility.Hidden;
		}

		/// <summary>
		/// Turning multi-connect off also cancels a drag, because a drag is one of the conditions
		/// that makes the next click finish with intermediate nodes.
		/// </summary>
		private void mnuMulti_Click(object sender, EventArgs e)
		{
			_MultiTie = _mnuMulti.Checked;
			BlastContext.Context.SPDefaultValues.AllowMultiTieConnect = _MultiTie;
			if (!_MultiTie)
			{
				_Dragging = false;
				_Manager.EditView.RefreshViewImmediate(null);
			}
			_Palette.ucISPaletteItemChanged -= PaletteItemChanged;
			_Palette.MultiConnect = _MultiTie;
			_Palette.ucISPaletteItemChanged += PaletteItemChanged;
		}

		private void mnuAuto_Click(object sender, EventArgs e)
		{
			_AutoTie = _mnuAuto.Checked;
			BlastContext.Context.SPDefaultValues.AutoTieConnect = _AutoTie;
			_AdjustHeight = false;
			_Palette.ucISPaletteItemChanged -= PaletteItemChanged;
			_Palette.AutoConnect = _AutoTie;
			_Palette.ucISPaletteItemChanged += PaletteItemChanged;
		}

		private void _mnuSwipe_ItemClick(object sender, ItemClickEventArgs e)
		{
			_SwipeMode = _mnuSwipe.Checked;
			BlastContext.Context.HoleTargetRadius = (_SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0.0);
			BlastContext.Context.RefreshViews();
			_Palette.ucISPaletteItemChanged -= PaletteItemChanged;
			_Palette.SwipeMode = _SwipeMode;
			_Palette.ucISPaletteItemChanged += PaletteItemChanged;
		}

		/// <summary>
		/// Writes the current multi and auto flags back to the defaults and clears the hole target
		/// radius that swipe mode may have set.
		/// </summary>
		public override void Closing()
		{
			_Started = false;
			_Dragging = false;
			BaseTool.SetProgressStatus(0.0, "");
			(_Palette.Parent.Parent as DockPanel).Visibility = DockVisibility.Hidden;
			_Manager.EditView.ViewMode.Remove(ViewObjectMode.TieUp);
			if (BlastContext.Context != null)
			{
				BlastContext.Context.SPDefaultValues.AllowMultiTieConnect = _MultiTie;
				BlastContext.Context.SPDefaultValues.AutoTieConnect = _AutoTie;
				BlastContext.Context.HoleTargetRadius = 0.0;
			}
		}

		/// <summary>
		/// Only a single left press is handled. In tie mode the first hit node becomes the start
		/// and the next hit node ends the tie; a press on empty space cancels. Outside tie mode a
		/// connection point is added at the snapped world position.
		/// </summary>
		public override void DelayedMouseDown(MouseEventArgs e, bool doubleClick)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (e.Clicks > 1)
			{
				return;
			}
			if (_TieMode)
			{
				SPBaseBlast blast = _Manager.EntityOwner as SPBaseBlast;
				// When grade points are shown and collars hidden, holes are picked and drawn from
				// their grade point rather than their collar.
				bool checkToes = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
				BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, holesOnly: false, checkToes);
				if (node == null)
				{
					if (!_Started)
					{
						blast.SelectNone();
					}
					ResetTool();
					return;
				}
				bool failed = false;
				if (!_Started)
				{
					// A gold-det tie can only start at a hole that still has an unassigned gold
					// det for this selector; otherwise the tool resets and reports why.
					if (_Palette.CurrentSelector.ItemType == SelectorType.ISPAL_GOLDDET)
					{
						if (node is BaseHole)
						{
							InitiationPoint unassignedGolddet = (node as BaseHole).GetUnassignedGolddet(_Palette.CurrentSelector);
							if (unassignedGolddet == null)
							{
								blast.SelectNone();
								ResetTool();
								BaseTool.SetProgressStatus(0.0, StrResources.stNoGoldetAtHole);
								failed = true;
							}
						}
						else
						{
							blast.SelectNone();
							ResetTool();
							BaseTool.SetProgressStatus(0.0, StrResources.stNoGoldetAtConnPt);
							failed = true;
						}
					}
					if (!failed)
					{
						_Started = true;
						_Manager.EditView.ViewCursor = Cursor;
						BaseTool.SetProgressStatus(0.0, StrResources.stEndTie);
						_XStart = e.Location.X;
						_YStart = e.Location.Y;
						_XStartD = e.Location.X;
						_YStartD = e.Location.Y;
						_Node1 = node;
						T3DVector coords = node.Coords;
						BaseHole hole = node as BaseHole;
						if (checkToes && hole != null)
						{
							coords = hole.GradePt;
						}
						WorldToScreen(coords, ref _XStart, ref _YStart);
						_Coords.AssignData(coords);
						SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
						SoundManager.PlaySound("StartTie.WAV", node.Coords.ToSoundLocation());
						blast.SelectNone();
						return;
					}
				}
				else
				{
					// The tie picks up intermediate nodes when a drag, a double click or
					// multi-connect is in effect; a plain single click without multi-connect ties
					// only the two nodes and keeps chaining from the end node.
					bool finish = _Dragging;
					if (doubleClick || _MultiTie)
					{
						finish = true;
					}
					_Dragging = false;
					// Parks the start at -1 while Connect may show message boxes, so mouse moves
					// in the meantime cannot start a drag.
					_XStart = -1;
					bool multiConnected = Connect(_Node1, node, finish, _AutoTie, (SPTie.BendType)_Palette.BendIndex);
					_Manager.EditView.RefreshViewImmediate(null);
					_Node1 = node;
					_XStart = e.Location.X;
					_YStart = e.Location.Y;
					_XStartD = e.Location.X;
					_YStartD = e.Location.Y;
					T3DVector nodeCoords = node.Coords;
					BaseHole nodeHole = node as BaseHole;
					if (checkToes && nodeHole != null)
					{
						nodeCoords = nodeHole.GradePt;
					}
					WorldToScreen(nodeCoords, ref _XStart, ref _YStart);
					_Coords.AssignData(nodeCoords);
					// Holding Control keeps the chain open after a finishing click; without it the
					// tool goes back to waiting for a new start node.
					if (finish && !IsControlDown())
					{
						ResetTool();
					}
					if (multiConnected)
					{
						SoundManager.PlaySound("MultiTie.WAV", node.Coords.ToSoundLocation());
					}
					else
					{
						SoundManager.PlaySound("EndTie.WAV", node.Coords.ToSoundLocation());
					}
					_Manager.EntityOwner.RefreshViews();
					return;
				}
			}
			else
			{
				T3DVector worldPt = new T3DVector();
				_Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, worldPt);
				SnapToTarget(e.Location, worldPt);
				_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddDummyHole);
				try
				{
					SPConnectionPoint entity = new SPConnectionPoint(worldPt, _Manager.EntityOwner.LayerManager.LayerByID(91));
					_Manager.EntityOwner.AddEntity(entity);
					_Manager.EntityOwner.UndoManager.MarkForAddUndo(entity);
					_Manager.EntityOwner.UndoManager.CommitTransaction();
					_Manager.EntityOwner.RefreshViews();
				}
				catch
				{
					_Manager.EntityOwner.UndoManager.AbortTransaction();
					throw;
				}
				finally
				{
					// If the transaction is still open at this point it is committed, so a started
					// add is never left pending.
					if (_Manager.EntityOwner.UndoManager.InTransaction())
					{
						_Manager.EntityOwner.UndoManager.CommitTransaction();
					}
				}
				ResetTool();
				_Manager.EntityOwner.RefreshViews();
			}
		}

		/// <summary>
		/// Draws the rubber-band line from the start node's screen position to the last mouse
		/// position, red while dragging and navy otherwise.
		/// </summary>
		public override void AfterRender(EVOpenGLControl glcontrol)
		{
			if (!_Started)
			{
				return;
			}
			List<Point> line = new List<Point>
			{
				_Manager.EditView.WorldToScreen(_Coords),
				new Point(_X, _Y)
			};
			if (_Dragging)
			{
				_Manager.EditView.DrawPolyline(line, 1, Color.Red);
			}
			else
			{
				_Manager.EditView.DrawPolyline(line, 1, Color.Navy);
			}
		}

		public override void MouseMove(MouseEventArgs e)
		{
			if (!_Started)
			{
				return;
			}
			// Swipe mode ties each newly touched node to the previous one with neither multi nor
			// auto, then makes it the new start, so one sweep of the mouse lays a chain of ties.
			if (_SwipeMode)
			{
				SPBaseBlast blast = _Manager.EntityOwner as SPBaseBlast;
				bool checkToes = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
				BaseNode baseNode = FindFirstNearestNode(_Manager, e.Location, holesOnly: false, checkToes);
				if (baseNode != null && baseNode != _Node1)
				{
					Connect(_Node1, baseNode, multi: false, auto: false, (SPTie.BendType)_Palette.BendIndex);
					_Node1 = baseNode;
					_Manager.EditView.RefreshViewImmediate(null);
					_XStart = e.Location.X;
					_YStart = e.Location.Y;
					_XStartD = e.Location.X;
					_YStartD = e.Location.Y;
					_X = e.Location.X;
					_Y = e.Location.Y;
					T3DVector coords = baseNode.Coords;
					if (checkToes && baseNode is BaseHole baseHole)
					{
						coords = baseHole.GradePt;
					}
					WorldToScreen(coords, ref _XStart, ref _YStart);
					_Coords.AssignData(coords);
					SoundManager.PlaySound("EndTie.WAV", baseNode.Coords.ToSoundLocation());
					_Manager.EntityOwner.RefreshViews();
				}
				return;
			}
			// A drag begins only with the left button held, a start position set, and more than 5
			// pixels of movement on either axis from the press point.
			if (!_Dragging && e.Button == MouseButtons.Left && _XStart > -1 && (Math.Abs(e.Location.X - _XStartD) > 5 || Math.Abs(e.Location.Y - _YStartD) > 5))
			{
				_Dragging = true;
				_Manager.EditView.ViewCursor = Cursor;
			}
			_X = e.Location.X;
			_Y = e.Location.Y;
			_Manager.EditView.RefreshViewImmediate(null);
		}

		public override void MouseStill(MouseEventArgs e)
		{
			// Snapping feedback only applies when adding connection points, and not in swipe mode.
			if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null && !_TieMode)
			{
				base.MouseStill(e);
				if (!_SwipeMode)
				{
					SnapToTarget(e.Location);
				}
			}
		}

		public override void MouseUp(MouseEventArgs e)
		{
		}

		public override void MouseClick(MouseEventArgs e)
		{
		}

		public override void DoubleClick(EventArgs e)
		{
		}

		/// <summary>
		/// Ties node1 to node2 and, when multi is set, to visible nodes lying along the way.
		/// Returns true only when at least one intermediate node was included, and false straight
		/// away when both nodes are the same.
		/// </summary>
		private bool Connect(BaseNode node1, BaseNode node2, bool multi, bool auto, SPTie.BendType bend)
		{
			if (node1 == node2)
			{
				return false;
			}
			_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddTie);
			try
			{
				SPBaseBlast blast = _Manager.EntityOwner as SPBaseBlast;
				int count = blast.Nodes.Count;
				double[] distances = new double[count];
				List<BaseNode> nodes = new List<BaseNode>();
				int nodeCount = 1;
				// The direction is horizontal only: Z differences are ignored, so nodes are
				// matched by their plan position.
				double dirX = node2.Coords.X - node1.Coords.X;
				double dirY = node2.Coords.Y - node1.Coords.Y;
				double dirZ = 0.0;
				double length = Math.Sqrt(dirX * dirX + dirY * dirY + dirZ * dirZ);
				if (length != 0.0)
				{
					dirX /= length;
					dirY /= length;
					dirZ /= length;
				}
				else
				{
					dirX = 0.0;
					dirY = 0.0;
					dirZ = 0.0;
				}
				nodes.Add(node1);
				distances[nodeCount - 1] = 0.0;
				if (multi)
				{
					double maxDistSq = BlastContext.Context.SPDefaultValues.AutoConnectDist * BlastContext.Context.SPDefaultValues.AutoConnectDist;
					for (int i = 0; i < count; i++)
					{
						BaseNode baseNode = blast.Nodes[i];
						if (baseNode != node1 && baseNode != node2 && baseNode.IsVisible())
						{
							double dx = baseNode.Coords.X - node1.Coords.X;
							double dy = baseNode.Coords.Y - node1.Coords.Y;
							double dz = 0.0;
							// With a unit direction this is the squared sideways distance of the
							// node from the line through node1. Example: node1 at (0,0), node2 at
							// (10,0), AutoConnectDist 1 and a node at (4,0.5) give 0.25, so it
							// passes.
							double measure = Math.Pow(dx * dirY - dy * dirX, 2.0) + Math.Pow(dz * dirX - dx * dirZ, 2.0) + Math.Pow(dy * dirZ - dz * dirY, 2.0);
							if (!(measure > maxDistSq))
							{
								// Projection along the line; it must lie strictly between the two
								// ends. The node at (4,0.5) gives 4 and is kept, while one at
								// (12,0) gives 12 and is dropped.
								measure = dx * dirX + dy * dirY + dz * dirZ;
								if (measure > 0.0 && measure < length)
								{
									nodeCount++;
									nodes.Add(baseNode);
									distances[nodeCount - 1] = measure;
								}
							}
						}
					}
				}
				nodeCount++;
				nodes.Add(node2);
				distances[nodeCount - 1] = length;
				// Selection sort by distance along the line, moving the node list in step, so ties
				// are laid from node1 outwards in order.
				if (nodeCount > 2)
				{
					for (int j = 0; j < nodeCount - 1; j++)
					{
						int minIndex = j;
						for (int k = j + 1; k < nodeCount; k++)
						{
							if (distances[minIndex] > distances[k])
							{
								minIndex = k;
							}
						}
						length = distances[j];
						distances[j] = distances[minIndex];
						distances[minIndex] = length;
						BaseNode value = nodes[j];
						nodes[j] = nodes[minIndex];
						nodes[minIndex] = value;
					}
				}
				for (int l = 0; l < nodeCount - 1; l++)
				{
					// Two consecutive nodes within 0.01 of each other stop the run with a warning;
					// ties already added stay and are committed.
					if (nodes[l].Coords.Equals(nodes[l + 1].Coords, 0.01))
					{
						XtraMessageBox.Show(StrResources.stTieDuplHoles, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;
					}
					SPTie tie = SPTie.AddTie(nodes[l], nodes[l + 1], _Palette.CurrentSelector, bend);
					if (tie == null)
					{
						XtraMessageBox.Show(StrResources.stTieInvalidTie, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;
					}
					// With auto on, each other forward tie leaving the current node serves as a
					// pattern for continuing from the node just reached.
					if (auto)
					{
						List<SPTie> otherTies = new List<SPTie>();
						foreach (SPTie forwardTie in nodes[l].ForwardTies)
						{
							if (forwardTie != tie)
							{
								otherTies.Add(forwardTie);
							}
						}
						foreach (SPTie otherTie in otherTies)
						{
							AutoConnect(blast, nodes[l + 1], otherTie);
						}
					}
					// A connection point tied to a node with a height problem can have its height
					// adjusted; the answer 6 or the "All" button value 7 adjusts, and 7 also stops
					// later prompts.
					if (nodes[l] is SPConnectionPoint && !(nodes[l + 1] is SPConnectionPoint) && (nodes[l] as SPConnectionPoint).HasHeightProblem(nodes[l + 1]))
					{
						bool adjust = false;
						if (!_AdjustHeight)
						{
							int result = MessageBoxEnh.Show(string.Format(StrResources.stAdjustDummyZ, UnitsMgr.DisplayStrWithUnits(nodes[l].Coords.Z, UnitType.Length, "F1")), StrResources.stDummyZErr, MessageBoxButtons.YesNo, MessageBoxIcon.Question, new MessageBoxEnhButton[] { new MessageBoxEnhButton(StrResources.stAll, 7, StrResources.stAll, false, false) });
							if (result == 7)
							{
								_AdjustHeight = true;
							}
							if (result == 6 || result == 7)
							{
								adjust = true;
							}
						}
						else
						{
							adjust = true;
						}
						if (adjust)
						{
							_Manager.EntityOwner.UndoManager.MarkForEditUndo(nodes[l]);
							(nodes[l] as SPConnectionPoint).AdjustHeight(nodes[l + 1]);
						}
					}
					// The same height check for the far end, which applies whether or not the near
					// node is a connection point.
					if (nodes[l + 1] is SPConnectionPoint && (nodes[l + 1] as SPConnectionPoint).HasHeightProblem(nodes[l]))
					{
						bool adjustNext = false;
						if (!_AdjustHeight)
						{
							int result = MessageBoxEnh.Show(string.Format(StrResources.stAdjustDummyZ, UnitsMgr.DisplayStrWithUnits(nodes[l + 1].Coords.Z, UnitType.Length, "F1")), StrResources.stDummyZErr, MessageBoxButtons.YesNo, MessageBoxIcon.Question, new MessageBoxEnhButton[] { new MessageBoxEnhButton(StrResources.stAll, 7, StrResources.stAll, false, false) });
							if (result == 7)
							{
								_AdjustHeight = true;
							}
							if (result == 6 || result == 7)
							{
								adjustNext = true;
							}
						}
						else
						{
							adjustNext = true;
						}
						if (adjustNext)
						{
							_Manager.EntityOwner.UndoManager.MarkForEditUndo(nodes[l + 1]);
							(nodes[l + 1] as SPConnectionPoint).AdjustHeight(nodes[l]);
						}
					}
				}
				return nodeCount > 2;
			}
			catch
			{
				_Manager.EntityOwner.UndoManager.AbortTransaction();
				throw;
			}
			finally
			{
				if (_Manager.EntityOwner.UndoManager.InTransaction())
				{
					_Manager.EntityOwner.UndoManager.CommitTransaction();
				}
			}
		}

		/// <summary>
		/// Extends ties from startNode by copying the pattern of exampleTie. It first follows
		/// forward ties from exampleTie while each next tie turns by less than about 41 degrees
		/// (dot product above 0.75), collecting that chain.
		/// </summary>
		private void AutoConnect(SPBaseBlast blast, BaseNode startNode, SPTie exampleTie)
		{
			List<T3DVector> offsets = new List<T3DVector>();
			List<BaseNode> candidates = new List<BaseNode>();
			List<SPTie> chain = new List<SPTie>();
			SPTie currentTie = exampleTie;
			T3DVector direction = new T3DVector();
			T3DVector nextDirection = new T3DVector();
			bool done;
			do
			{
				done = true;
				chain.Add(currentTie);
				direction.AssignData(currentTie.Node2.Coords);
				direction.SubVector(currentTie.Node1.Coords);
				direction.Normalize();
				for (int i = 0; i < currentTie.Node2.ForwardTies.Count; i++)
				{
					nextDirection.AssignData(currentTie.Node2.ForwardTies[i].Node2.Coords);
					nextDirection.SubVector(currentTie.Node2.ForwardTies[i].Node1.Coords);
					nextDirection.Normalize();
					if (currentTie.Node2.ForwardTies[i] is SPTie && direction.DotProduct(nextDirection) > 0.75)
					{
						currentTie = (SPTie)currentTie.Node2.ForwardTies[i];
						done = false;
						break;
					}
				}
			}
			while (!done);
			// Moves startNode to the origin and rotates about Z by the example tie's horizontal
			// angle, so a node's local Y measures how far along it lies and local X how far to the
			// side.
			T3DTransform transform = new T3DTransform();
			transform.Translate(0.0 - startNode.Coords.X, 0.0 - startNode.Coords.Y, 0.0 - startNode.Coords.Z);
			T3DVector local = new T3DVector(exampleTie.Node2.Coords);
			local.SubVector(exampleTie.Node1.Coords);
			transform.RotateAboutZ(local.HorzAngle());
			transform.ReadyToUse();
			foreach (BaseNode node in blast.Nodes)
			{
				local = new T3DVector();
				local.AssignValues(transform.Transform(node.Coords));
				// startNode itself lands at Y = 0 and is never a candidate; only nodes more than
				// 0.1 ahead and within AutoConnectDist sideways qualify.
				if (local.Y > 0.1 && Math.Abs(local.X) < BlastContext.Context.SPDefaultValues.AutoConnectDist)
				{
					candidates.Add(node);
					offsets.Add(local);
				}
			}
			if (candidates.Count > 1)
			{
				for (int j = 0; j < offsets.Count - 1; j++)
				{
					int minIndex = j;
					for (int k = j + 1; k < offsets.Count; k++)
					{
						if (offsets[minIndex].Y > offsets[k].Y)
						{
							minIndex = k;
						}
					}
					T3DVector swapOffset = offsets[j];
					offsets[j] = offsets[minIndex];
					offsets[minIndex] = swapOffset;
					BaseNode swapCandidate = candidates[j];
					candidates[j] = candidates[minIndex];
					candidates[minIndex] = swapCandidate;
				}
			}
			candidates.Insert(0, startNode);
			// Ties the candidates in order of distance and stops at the first one that already has
			// ties. The k-th new tie takes the selector of the k-th tie in the collected chain,
			// and the last one is reused once the chain runs out.
			for (int l = 0; l < candidates.Count - 1 && candidates[l + 1].CountTies() <= 0; l++)
			{
				SPTie addedTie = SPTie.AddTie(candidates[l], candidates[l + 1], chain[Math.Min(l, chain.Count - 1)].Selector, exampleTie.Bent);
			}
		}

		public void Notification(NotificationMessage anObject)
		{
			if (anObject is NotifyEBSPrefsChanged)
			{
				_Palette.Sync(BlastContext.Context.Resources);
			}
		}

		/// <summary>
		/// Returns the first visible node in enumeration order whose screen position, or grade
		/// point when checkToes is set, is within 5 pixels on both axes; it is not necessarily the
		/// closest. A projected point of (0,0) counts as empty and is skipped.
		/// </summary>
		public static BaseNode FindFirstNearestNode(ToolManager mgr, Point pt, bool holesOnly, bool checkToes)
		{
			foreach (BaseNode node in (mgr.EntityOwner as INodeOwner).Nodes().Where((BaseNode x) => x.IsVisible()))
			{
				if (node is BaseHole || !holesOnly)
				{
					Point point = mgr.EditView.WorldToScreen(node.Coords);
					if (!point.IsEmpty && Math.Abs(point.X - pt.X) < 6 && Math.Abs(point.Y - pt.Y) < 6)
					{
						return node;
					}
				}
				if (node is BaseHole baseHole && checkToes)
				{
					Point toePoint = mgr.EditView.WorldToScreen(baseHole.GradePt);
					if (!toePoint.IsEmpty && Math.Abs(toePoint.X - pt.X) < 6 && Math.Abs(toePoint.Y - pt.Y) < 6)
					{
						return node;
					}
				}
			}
			return null;
		}
	}
}
