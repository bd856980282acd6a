/*
 * Renders one tunnel blast hole in an OpenGL view. It draws a screen-space collar circle, an
 * optional dashed tube from collar to toe with red segments for loaded charges, two stacked text
 * blocks of timing and geometry labels, and a status icon chosen from the hole's firing state.
 * Most of these choices come from the owning blast's HoleVisibilityMgr together with the option
 * set passed to the constructor. Draw returns early when the entity has no SPTBlast owner. World
 * points are either shifted by the control's Origin before going to GL or projected to screen
 * pixels first.
 */
using System;
using System.Linq;
using System.Text;

using OpenTK.Graphics.OpenGL;

using Calnoza.Utils;

using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;

using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPCommon;
using System.Drawing;

namespace Galmevo.SPTunnels {
	public class SPTTimingHoleViewObj : EVBaseViewObject {

		#region Constructors
		/// <summary>
		/// The option set is consulted alongside the blast's visibility manager. The angle line and
		/// charge plan can be switched on from either source, while status icons depend on this set
		/// alone.
		/// </summary>
		public SPTTimingHoleViewObj(BaseHole entity,IDataView viewer,Set<SPHoleVisibilityType> visibilityOptions) {
			Entity = entity;
			Viewer = viewer;
			_VisibilityOptions = visibilityOptions;
		}
		#endregion

		#region Overridden Methods
		private Set<SPHoleVisibilityType> _VisibilityOptions;
		private const string UNKNOWN_VALUE = "?";
		private const string UNASSIGNED_TIME = "-";

		private const string UNPROGRAMMED_DET = "?";
		private const string TEXT_SEPARATOR = ",";
		private const string TEXT_SEPARATOR2 = "/";

		/// <summary>
		/// This is a direct cast rather than as, so a non-SPTHole entity throws
		/// InvalidCastException on first use instead of yielding null.
		/// </summary>
		private SPTHole _Hole {
			get {
				return (SPTHole)Entity;
			}
		}
		/// <summary>
		/// Null when there is no owner or the owner is not an SPTBlast; Draw stops in that case, so
		/// its later uses can assume a blast.
		/// </summary>
		private SPTBlast Blast {
			get {
				if (Entity.Owner != null)
					return Entity.Owner as SPTBlast;
				else
					return null;
			}
		}
		private const int HOLE_RADIUS = 3;
		/// <summary>
		/// Doubles the drawn radius at 250 pixels per metre or fewer, so small holes stay visible
		/// when zoomed out. Example: Diameter 102 at 300 px/m gives 1.0 × 102 / 2000 = 0.051; at
		/// 100 px/m it gives 0.102, which DrawHole turns into about 10 pixels.
		/// </summary>
		private double RealHoleRadius() {
			double r;
			r = (glControl.PixelsPerMetre() > 250.0) ? 1.0 : 2.0;
			return (r * _Hole.Diameter / 2000);
		}
		public override void Draw(Set<ViewObjectMode> mode) {
			if(Blast == null) {
				return;
			}

			double r = RealHoleRadius();
			double realpixels = glControl.PixelsPerMetre() * r;
			int pixels = Convert.ToInt32(realpixels);
			
			// The layer colour is the default outline; a void hole's green replaces a locked
			// layer's red because that check comes second.
			Color pc = glControl.GetColor(Layer.LayerColor);
			Color bkgnd = pc;

			if(Layer.Locked) {
				pc = Color.Red;
			}
			if(_Hole.IsVoidHole()) {
				pc = Color.Green;
			}

			// Fill precedence: the per-type colour when collar colour coding is on, otherwise aqua
			// for loaded holes, otherwise the background white.
			Color fillCol = glControl.GetBackgroundColor(Color.White);

			if(SPTUserSettings.User_ColourCodeCollars) {
				fillCol = Blast.HoleTypeColor[_Hole.HoleType];
			}
			else if(_Hole.Loading.IsHoleLoaded()) {
				fillCol = glControl.GetBackgroundColor(Color.Aqua);
			}

			GL.LineWidth(1.0f);
			GL.Disable(EnableCap.LineStipple);
			DrawHole(_Hole.Coords, pc, fillCol);

			#region Hole Angle line region
			// The toe line shows when the manager enables HoleAngleLine or the constructor options
			// contain LoadedChargePlan. The charge drawing is nested inside this block, so charges
			// are drawn only together with the angle line.
			if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleAngleLine) ||
				_VisibilityOptions.Contains(SPHoleVisibilityType.LoadedChargePlan)) {
				#region Draw Hole Angle Line
				T3DVector p1 = _Hole.ToePt;

				GL.Color3(Color.Gray);

				glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);

				//draw the hole angle line
				GL.Begin(PrimitiveType.Lines);
				double dbx = _Hole.Coords.X - glControl.Origin.X;
				double p1x = p1.X - glControl.Origin.X;
				double dby = _Hole.Coords.Y - glControl.Origin.Y;
				double p1y = p1.Y - glControl.Origin.Y;
				int n = EVOpenGLControl.NUM_CIRCLE_SEGMENTS;
				// Pairs vertex i on a circle of radius r around the collar with the same angle on
				// a circle around the toe, giving parallel segments that outline a tube. i runs up
				// to n inclusive, so the first angle is repeated at the end.
				for(int i = 0; i <= n; i++) {
					double theta = i * 2 * Math.PI / n;
					GL.Vertex3(dbx + r * Math.Cos(theta), dby + r * Math.Sin(theta), _Hole.Coords.Z - glControl.Origin.Z);
					GL.Vertex3(p1x + r * Math.Cos(theta), p1y + r * Math.Sin(theta), p1.Z - glControl.Origin.Z);
				}
				GL.End(); //PrimitiveType.Lines
				glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
				#endregion

				#region Draw Loaded Charges
				if(_Hole.Charges.Length > 0) {
					if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LoadedChargePlan) ||
						_VisibilityOptions.Contains(SPHoleVisibilityType.LoadedChargePlan)) {
						GL.Color3(glControl.GetColor(Color.Red));
						GL.Disable(EnableCap.LineStipple);
						GL.LineWidth(2.0f);

						for(int ii = 0; ii < _Hole.Charges.Length; ii++) {
							// Depths become 3D points along the hole, and each charge is drawn as
							// its own red two-point strip from start depth to end depth.
							T3DVector pts = _Hole.GetPointDownHole(_Hole.Charges[ii].StartDepth, true);
							T3DVector pte = _Hole.GetPointDownHole(_Hole.Charges[ii].EndDepth, true);

							GL.Begin(PrimitiveType.LineStrip);
							GL.Vertex3(pts.X - glControl.Origin.X, pts.Y - glControl.Origin.Y, pts.Z - glControl.Origin.Z);
							GL.Vertex3(pte.X - glControl.Origin.X, pte.Y - glControl.Origin.Y, pte.Z - glControl.Origin.Z);
							GL.End();
						}
						GL.LineWidth(1.0f);
					}
				}
				#endregion

			}
			#endregion

			#region Draw Hole Info Text Block from Hole and Charge/InitPoint objects
			// Labels are skipped in thumbnails. Block b gathers explosive and timing values and t1
			// gathers the ID and geometry values; both are drawn from the same screen anchor. A
			// CurrentDeck of -1 means decking is off; otherwise only the charge or init point
			// whose index equals the deck is listed.
			if(Entity.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail)) {
				var t = Entity.Owner as IBaseTunnelOwner;
				var m = Entity.Owner as IEdevOwner;
				var decking = m.EdevManager.CurrentDeck != -1;
				var deck = m.EdevManager.CurrentDeck;

				TextBlock b = new TextBlock();
				Color bc = glControl.GetColor(Color.Blue);
				b.LeftBox = true;

				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerHole)) {
					b.Add(UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT", _Hole.ExplWeight, UnitType.DeckWeight), bc, glControl.BackColor);
				}

				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Sequence)) {
					if(_Hole.HoleFiringSequence < 1) {
						b.Add(UNKNOWN_VALUE, glControl.GetColor(Entity.Layer.LayerColor), glControl.BackColor);
					}
					else {
						b.Add(_Hole.HoleFiringSequence.ToString(), glControl.GetColor(Entity.Layer.LayerColor), glControl.BackColor);
					}
				}


				string cwstr = "";
				string cstr = "";
				// Builds comma-joined per-charge weights and sequences; a negative sequence prints
				// as ?, so sequences 1, -1, 2 give "1,?,2".
				for(int i = 0; i < _Hole.Charges.Length; i++) {
					if(i != 0) {
						cwstr += TEXT_SEPARATOR;
					}
					cwstr += UnitsMgr.Convert(_Hole.Charges[i].ExplWeight, UnitType.DeckWeight).ToString(UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT"));
					if(i != 0) {
						cstr += TEXT_SEPARATOR;
					}
					if(_Hole.Charges[i].Sequence < 0) {
						cstr += UNKNOWN_VALUE;
					}
					else {
						cstr += _Hole.Charges[i].Sequence.ToString();
					}
				}

				string withDecksStr;
				withDecksStr = _Hole.HoleDelayNumStr();
				// With no charges, all three strings collapse to ?, which also replaces the hole's
				// delay string.
				if(_Hole.Charges.Length == 0) {
					//For holes with no charges
					cwstr = UNKNOWN_VALUE;
					cstr = UNKNOWN_VALUE;
					withDecksStr = UNKNOWN_VALUE;
				}

				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck)) {
					b.Add(cwstr, bc, glControl.BackColor);
				}
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ChargeSequence)) {
					b.Add(cstr, bc, glControl.BackColor);
				}
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FiringTimesDeck)) {
					b.Add(withDecksStr, bc, glControl.BackColor);
				}

				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.NominalFiringTime)) {
					// Times at or above MAX_FIRING_TIME count as unassigned and are shown as -.
					if(_Hole.NominalTime < BaseNode.MAX_FIRING_TIME) {
						b.Add(_Hole.NominalTime.ToString("F0"), Color.Red, glControl.BackColor);
					}
					else {
						b.Add(UNASSIGNED_TIME, Color.Red, glControl.BackColor);
					}
				}

				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FiringTimes)) {
					if(BlastContext.Context.SPDesignData.ShowFirstTimeOnly) {
						//find the minimum firing time
						double displayTime = BaseNode.MAX_FIRING_TIME;
						for(int i = 0; i < _Hole.Charges.Length; i++) {
							if(!decking || deck == i) {
								if(_Hole.Charges[i].NomTime > 0 && _Hole.Charges[i].NomTime < displayTime) {
									displayTime = _Hole.Charges[i].NomTime;
								}
							}
						}
						if(displayTime < BaseNode.MAX_FIRING_TIME) {
							b.Add(displayTime.ToString("F0"), bc, glControl.BackColor);
						}
						else {
							if(_Hole.Loading.ContainsEBS())
								b.Add(UNKNOWN_VALUE, bc, glControl.BackColor);
							else
								b.Add(UNASSIGNED_TIME, bc, glControl.BackColor);
						}
					}
					else {
						for(int i = 0; i < _Hole.InitPoints.Length; i++) {
							if(!decking || deck == i) {
								double friprognomtime;
								Color cl;
								string mstr = "";
								// EBS points show their programmed time, with a * suffix when
								// auto-timed. Other points show their own offset plus the hole's
								// nominal time; for example, offset 8 on a hole at 100 shows 108.
								// Cord initiation with an undefined mean time passes the undefined
								// marker through instead.
								if(_Hole.InitPoints[i].EBS) {
									friprognomtime = _Hole.InitPoints[i].InitPt.ProgramTime;
									if(_Hole.InitPoints[i].AutoTime)
										mstr = "*";
								}
								else if(_Hole.InitPoints[i].CordInit) {
									if(_Hole.InitPoints[i].MeanTime == ISResource.EBS_UNDEF_TIME) {
										friprognomtime = (ISResource.EBS_UNDEF_TIME);
									}
									else {
										friprognomtime = _Hole.InitPoints[i].NomTime + _Hole.NominalTime;
									}

								}
								else {
									friprognomtime = _Hole.InitPoints[i].NomTime + _Hole.NominalTime;
								}
								// Safety points are drawn in purple so they stand apart from the
								// blue ones.
								if(_Hole.InitPoints[i].Safety) {
									cl = Color.Purple;
								}
								else {
									cl = Color.Blue;
								}

								// The undefined marker is tested before the ceiling, so it shows ?
								// rather than -.
								if(friprognomtime == ISResource.EBS_UNDEF_TIME) {
									b.Add(UNKNOWN_VALUE, cl, glControl.BackColor);
								}
								else if(friprognomtime >= BaseNode.MAX_FIRING_TIME) {
									b.Add(UNASSIGNED_TIME, cl, glControl.BackColor);
								}
								else {
									b.Add((friprognomtime.ToString("F0") + mstr), cl, glControl.BackColor);
								}
							}
						}
					}
				}

				TextBlock t1 = new TextBlock();
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels)) {
					t1.Add(_Hole.HoleID, bc, glControl.BackColor);
				}
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Angle)) {
					// Use either opposite angles or normal
					t1.Add((SPTUserSettings.User_DisplayAnglesHorizontalVertical) ? UIEditControlsMgr.DecimalFormatStr("BEARING", _Hole.HorizontalAngle, UnitType.Angle) : UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", _Hole.Angle, UnitType.Angle), bc, glControl.BackColor);
				}
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Elevation)) {
					t1.Add(UIEditControlsMgr.DecimalFormatStr("COORD", _Hole.Coords.Z, UnitType.Length), bc, glControl.BackColor);
				}

				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Diameter)) {
					t1.Add(UIEditControlsMgr.DecimalFormatStr("DIAMETER", _Hole.Diameter, UnitType.Diameter), bc, glControl.BackColor);
				}
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Depth)) {
					t1.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", _Hole.Length, UnitType.Length), bc, glControl.BackColor);
				}
				if(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Bearing)) {
					t1.Add((SPTUserSettings.User_DisplayAnglesHorizontalVertical) ? UIEditControlsMgr.DecimalFormatStr("BEARING", _Hole.VerticalAngle, UnitType.Bearing) : UIEditControlsMgr.DecimalFormatStr("BEARING", _Hole.Bearing, UnitType.Bearing), bc, glControl.BackColor);
				}

				bool b1;
				System.Drawing.Point sp = new System.Drawing.Point();
				// Anchors the labels at the planned grade point only when that is shown and
				// drilling grade is not; otherwise they sit at the collar. Nothing is drawn if the
				// projection fails.
				if(!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DrillingGradeHoleStart) &&
					Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.PlannedGradeHoleStart)) {
					b1 = glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z, out sp);
				}
				else {
					b1 = glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out sp);
				}

				if(b1) {
					b.Draw(glControl, sp, 0, 0, 0d);
					t1.Draw(glControl, sp, 0, 0, 0);
				}
			}
			#endregion

			#region Draw Holes images
			// Icons need both the status option and a texture provider; firing states not listed
			// below draw nothing.
			if(_VisibilityOptions.Contains(SPHoleVisibilityType.HoleStatusFlags) &&
				glControl.TextureProvider != null) {
				switch(_Hole.HoleFiringState) {
					case HoleFiringType.eCharged:
						DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.Charged), _Hole.Coords);
						break;
					case HoleFiringType.eTagged:
						DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.Tagged), _Hole.Coords);
						break;
					case HoleFiringType.eFired:
						DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.Fired), _Hole.Coords);
						break;
					case HoleFiringType.eDestroyed:
						DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.Destroyed), _Hole.Coords);
						break;
					case HoleFiringType.eVented:
						// Counts charges whose mean time is at or before VisualiseToTime, then
						// draws one vented icon per such charge. In decking mode only charges
						// accepted by ShowEdevDeck are shown.
						int deckCount = 0;

						foreach(Galmevo.CommonDesign.Classes.ChargeInfo charge in _Hole.Charges) {
							if(charge.MeanTime <= BlastContext.Context.VisualiseToTime)
								deckCount++;
						}
						if(deckCount > 0) {

							foreach(Galmevo.CommonDesign.Classes.ChargeInfo charge in _Hole.Charges) {
								if(charge.MeanTime <= BlastContext.Context.VisualiseToTime) {

									// When this flag is true the icon goes at the charge's
									// mid-depth point, otherwise at the collar. It is true in
									// decking mode or when the blast's VisualizeAtCollar default
									// is off.
									bool visualizeAtCollar = (Blast is not null && Blast.EdevManager.DeckingMode || !Blast.SPDefaultValues.VisualizeAtCollar);

									if(Blast is null ||
										!Blast.EdevManager.DeckingMode ||
										_Hole.ShowEdevDeck(charge)) {
										if(visualizeAtCollar) {
											DrawBitmap(
												glControl.TextureProvider.GetTexture((int)HoleBitmap.Vented),
												_Hole.GetPointDownHole(charge.MidDepth, true));

										}
										else {
											DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.Vented), _Hole.Coords);
										}
									}

								}
							}
						}
						break;
					case HoleFiringType.eMeasureUp:
						DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.MeasureUp), _Hole.Coords);
						break;
					case HoleFiringType.eMeasureDown:
						DrawBitmap(glControl.TextureProvider.GetTexture((int)HoleBitmap.MeasureDown), _Hole.Coords);
						break;
				}
			}
			#endregion

		}

		public override void DrawStretchOutline(int gripIndex,T3DVector offset) {
			GL.Color3(glControl.GetColor(Entity.Layer.LayerColor));
			GL.LineWidth(1.0f);
			// Passing Color.Empty skips the fill, so only the outline is drawn, at the collar
			// moved by the offset.
			DrawHole(T3DVector.Add(_Hole.Coords,offset), Color.Black, Color.Empty);
		}

		public override void DrawDragOutline(T3DVector offset) {
			GL.Color3(glControl.GetColor(Entity.Layer.LayerColor));
			GL.LineWidth(1.0f);
			DrawHole(T3DVector.Add(_Hole.Coords, offset), Color.Black, Color.Empty);
		}

		/// <summary>
		/// Only the collar is included, so the toe and the charges do not widen the extents.
		/// </summary>
		public override void GetExtents(T3DRectPrism rect) {
			rect.Include(_Hole.Coords);
		}

		#region Bitmap Drawing
		/// <summary>
		/// Draws the texture as a screen-aligned, alpha-blended quad of CollarBitmapSize centred on
		/// the projected point. Blending and texturing are switched off afterwards so later line
		/// drawing is not textured.
		/// </summary>
		private void DrawBitmap(int texture ,T3DVector coords) {
			GL.Color3(Color.White);
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			GL.Enable(EnableCap.Texture2D);
			GL.BindTexture(TextureTarget.Texture2D, texture);

			glControl.Prepare2DGraphics();
			float x, y;
			if(glControl.WorldToGLScreen(coords, out x, out y)) {
				GL.Begin(PrimitiveType.Quads);

				GL.TexCoord2(0.0f, 1.0f);
				GL.Vertex2(x - SPHoleBitmaps.CollarBitmapSize.Width / 2, y - SPHoleBitmaps.CollarBitmapSize.Height / 2);

				GL.TexCoord2(1.0f, 1.0f);
				GL.Vertex2(x + SPHoleBitmaps.CollarBitmapSize.Width / 2, y - SPHoleBitmaps.CollarBitmapSize.Height / 2);

				GL.TexCoord2(1.0f, 0.0f);
				GL.Vertex2(x + SPHoleBitmaps.CollarBitmapSize.Width / 2, y + SPHoleBitmaps.CollarBitmapSize.Height / 2);

				GL.TexCoord2(0.0f, 0.0f);
				GL.Vertex2(x - SPHoleBitmaps.CollarBitmapSize.Width / 2, y + SPHoleBitmaps.CollarBitmapSize.Height / 2);
				
				GL.End();
			}
			glControl.End2DGraphics();
			GL.Disable(EnableCap.Blend);
			GL.Disable(EnableCap.Texture2D);
		}

		/// <summary>
		/// Binds the texture and hands the two deck points, each shifted by Origin, to CreateCross.
		/// </summary>
		private void DrawBitmap(int texture, T3DVector deckTop, T3DVector deckBottom) {
			GL.Color3(Color.White);
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			GL.Enable(EnableCap.Texture2D);
			GL.BindTexture(TextureTarget.Texture2D, texture);

			OpenGLHelperClass.CreateCross(deckTop.Sub(glControl.Origin), deckBottom.Sub(glControl.Origin), 1);

			GL.Disable(EnableCap.Texture2D);
		}
		#endregion
		#endregion
		#region DrawHole
		// ModelPoint is point in world space of hole
		private void DrawHole(T3DVector p, Color holeColor, Color fillColor) {
			// Depth testing is off so the circle draws over 3D geometry, and it is restored at the
			// end. The fill goes first so the outline stays on top; Color.Empty means outline
			// only.
			GL.Disable(EnableCap.DepthTest);

			glControl.Prepare2DGraphics();
			
			System.Drawing.Point p1 = new System.Drawing.Point();
			if(glControl.WorldToGLScreen(p.X, p.Y, p.Z, out p1)) {

				float r_Pixels = (float)(glControl.PixelsPerMetre() * RealHoleRadius());

				if(fillColor != System.Drawing.Color.Empty) {
					GL.Color3(fillColor);
					glControl.DrawCircle2D(p1.X, p1.Y, r_Pixels, true);
				}

				GL.Color3(holeColor);
				glControl.DrawCircle2D(p1.X, p1.Y, r_Pixels, false);
			}

			glControl.End2DGraphics();

			GL.Enable(EnableCap.DepthTest);
		}
		#endregion
		#region IDisposable Implementation
		protected void Dispose(bool disposing) {}

		#endregion

	}
}
