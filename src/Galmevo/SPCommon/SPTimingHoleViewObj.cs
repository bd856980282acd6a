/*
 * Renders one blast hole in an OpenGL view. It draws a collar circle, an optional dashed track
 * with red charge segments, and left and right blocks of label text beside the collar. When timing
 * flash is requested, it also draws a state texture at the collar or along the charges. Elements
 * are switched on by the owning blast's HoleVisibilityMgr, by the visibility set given to the
 * constructor, or by either, depending on the element. Draw needs the hole's owner to be an
 * SPBaseBlast and returns at once otherwise, while DrawForPicking draws a pick square and the
 * design track for hit testing. The private helpers wrap screen-space drawing in Prepare2DGraphics
 * and End2DGraphics, and turn blending and texturing off again after use.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Entity must hold a BaseHole before any draw or extents call, because every method reads the
    /// hole through the _Hole cast.
    /// </summary>
    public class SPTimingHoleViewObj : EVBaseViewObject, IViewObject
    {
        #region Constants
        /// <summary>
        /// Shown where a value is undefined, such as a sequence below its valid range, a null
        /// temperature, a hole with no charges, an undefined initiation time or an undefined
        /// detonator ID.
        /// </summary>
        private const string UNKNOWN_VALUE = "?";
        /// <summary>
        /// Shown where a time is at or above BaseHole.MAX_FIRING_TIME, which keeps an unassigned
        /// time visibly different from an undefined one shown as UNKNOWN_VALUE.
        /// </summary>
        private const string UNASSIGNED_TIME = "-";
        private const string UNPROGRAMMED_DET = "?";
        /// <summary>
        /// Joins per-charge weights and per-charge sequences; two charges with sequences 3 and 4
        /// give "3,4".
        /// </summary>
        private const string TEXT_SEPARATOR = ",";
        /// <summary>
        /// Joins in-hole delay numbers; charges with delay numbers 5 and 7 give "5/7".
        /// </summary>
        private const string TEXT_SEPARATOR2 = "/";
        /// <summary>
        /// Used in screen pixels, both as the radius of the collar circle and as half the side of
        /// the pick square; 3 gives a 6 by 6 square.
        /// </summary>
        private const int HOLE_RADIUS = 3;
        #endregion

        #region Hole Property
        /// <summary>
        /// Direct cast, so an Entity that is not a BaseHole throws InvalidCastException on first
        /// use instead of yielding null.
        /// </summary>
        private BaseHole _Hole { get { return (BaseHole)Entity; } }
        /// <summary>
        /// Yields null when the hole has no owner or the owner is not an SPBaseBlast; Draw checks
        /// this first and draws nothing in that case.
        /// </summary>
        private SPBaseBlast Blast
        {
            get
            {
                if (null != Entity.Owner)
                {
                    return Entity.Owner as SPBaseBlast;
                }
                return null;
            }
        }
        #endregion
        #region Member variables
        /// <summary>
        /// Per-object visibility set, checked alongside the blast's HoleVisibilityMgr; TimingFlash
        /// is read only from here, and Charges and HoleDesignTrack are read from both.
        /// </summary>
        private Set<SPHoleVisibilityType> _VisibilityOptions;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructs a new instance of this class
        /// </summary>
        /// <param name="entity">BaseEntity being viewed.</param>
        /// <param name="viewer">IDataView that the view object belongs to.</param>
        /// <param name="visibilityOptions">Blast visibility options to display</param>
        public SPTimingHoleViewObj(BaseHole entity, IDataView viewer, Set<SPHoleVisibilityType> visibilityOptions)
        {
            // _Hole and Blast both read Entity, so it is set here before any draw call can run.
            Entity = entity;
            Viewer = viewer;
            _VisibilityOptions = visibilityOptions;
        }
        #endregion
        #region IViewObject Members
        /// <summary>
        /// Draws the item for selection when picking is active in a 3D view.
        /// </summary>
        public override void DrawForPicking()
        {
            // Filled by WorldToGLScreen and used only when that projection succeeds.
            Point location = new Point();

            // Holes on a frozen layer register no selection name and draw nothing, so they cannot
            // be picked.
            if (_Hole.Layer.Frozen)
            {
                return;
            }
            // Registers this object before anything is drawn, so the pick square and design track
            // below follow the registration.
            glControl.AddSelectName(this, null);
            if (glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out location))
            {
                // Centres the square on the projected collar; a collar at screen (100, 50) gives
                // the rectangle (97, 47, 6, 6).
                Rectangle rect = new Rectangle(location.X - HOLE_RADIUS, location.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                glControl.DrawSelectionRectangle(rect);
            }
            // The design track is pickable when either this object's set or the blast's manager
            // asks for it; with no owning blast, only the object's own set counts.
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.HoleDesignTrack) || (null != Blast && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack)))
            {
                // draw the design track for this hole
                GL.Begin(PrimitiveType.Lines);
                // Falls back to the actual collar and toe when the design points are null, so a
                // hole without design data still gets a pickable track.
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords ?? _Hole.Coords));
                var toe = _Hole.DesignToe ?? _Hole.ToePt;
                GL.Vertex3(glControl.WorldToVector3(toe));
                GL.End();
            }
        }
        /// <summary>
        /// Draws the item in a 3D view.
        /// </summary>
        /// <param name="mode">ViewObjectMode containing information about how this item is to be drawn</param>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Every later step reads Blast.HoleVisibilityMgr, so without an owning blast nothing,
            // not even the collar, is drawn.
            if (null == Blast)
            {
                return;
            }

            GL.Color3(glControl.GetColor(_Hole.Layer.LayerColor));
            GL.LineWidth(1);
            // Clears any stipple left by earlier drawing so the collar circle is solid.
            GL.Disable(EnableCap.LineStipple);
            // The circle is always drawn when a blast exists; the labels, track and textures below
            // are optional.
            DrawHole(_Hole.Coords);

            // The track is drawn when design tracks are shown, or when dipped tracks are shown and
            // the hole has no measured length, or when charges are shown by the blast or by this object's options.
            if ((Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) || (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack) && (MathUtils.MathUtils.DoubleEquals(_Hole.MeasuredLength ?? 0.0, 0)))) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges) || _VisibilityOptions.Contains(SPHoleVisibilityType.Charges))
            {
                // draw the track for this hole
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
                // The dashed track runs from the actual collar to the actual toe, with each vertex
                // expressed relative to glControl.Origin like the charge segments below.
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(_Hole.Coords.X - glControl.Origin.X, _Hole.Coords.Y - glControl.Origin.Y, _Hole.Coords.Z - glControl.Origin.Z);
                GL.Vertex3(_Hole.ToePt.X - glControl.Origin.X, _Hole.ToePt.Y - glControl.Origin.Y, _Hole.ToePt.Z - glControl.Origin.Z);
                GL.End();
                // Resets the line style so later lines, including the charge segments, are not
                // dashed.
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

                // draw explosive charges
                var masks = int.MaxValue;
                // masks starts at int.MaxValue, so when strata timing is off, any charge whose
                // horizon mask has one of the low 31 bits set passes the test below.
                if (Blast != null)
                {
                    // Only when both the design data and the feature flag allow strata timing does
                    // the blast's horizon mask limit which charges are drawn.
                    if (Blast.SPDesignData.EBSStrataTiming && SPFeatures.StrataBlasting)
                        masks = Blast.HorizonCalculationMask;
                }

                if (_Hole.Charges.Length > 0)
                {
                    // This is checked again because the outer condition can also be met by design
                    // or dipped tracks alone, and those tracks show no charge segments.
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges) || _VisibilityOptions.Contains(SPHoleVisibilityType.Charges))
                    {
                        GL.Color3(glControl.GetColor(Color.Red));
                        GL.Disable(EnableCap.LineStipple);
                        GL.LineWidth(2);
                        for (int charge=0; charge<_Hole.Charges.Length; charge ++)
                        {
                            // Skips charges on horizons outside the active mask; a charge whose
                            // horizon mask shares no bit with masks is not drawn.
                            if ((masks & SPBlast.GetHorizonMask(_Hole.Charges[charge].Horizon)) == 0)
                                continue;
                            // Each charge is drawn as a straight red segment between the points at
                            // its start and end depth along the hole.
                            var start = _Hole.GetPointDownHole(_Hole.Charges[charge].StartDepth, true);
                            var end = _Hole.GetPointDownHole(_Hole.Charges[charge].EndDepth, true);
                            GL.Begin(PrimitiveType.Lines);
                            GL.Vertex3(start.X - glControl.Origin.X, start.Y - glControl.Origin.Y, start.Z - glControl.Origin.Z);
                            GL.Vertex3(end.X - glControl.Origin.X, end.Y - glControl.Origin.Y, end.Z - glControl.Origin.Z);
                            GL.End();
                        }
                        // Restores the default width so later lines are not drawn 2 wide.
                        GL.LineWidth(1);
                    }
                }
            }
            // Labels are skipped in thumbnails even when the layer shows them.
            if (_Hole.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail))
            {
                // The left block holds explosive and timing values; the right block, built below,
                // holds hole geometry.
                TextBlock leftBlock = TextBlock.CreateLeftBlock();
                Color fg = glControl.GetColor(Color.Black);
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerHole))
                {
                    leftBlock.Add(UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT", _Hole.ExplWeight, UnitType.DeckWeight), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Sequence))
                {
                    // Firing sequences below 1, including 0, are shown as "?".
                    if (_Hole.HoleFiringSequence < 1)
                    {
                        leftBlock.Add(UNKNOWN_VALUE, glControl.GetColor(_Hole.Layer.LayerColor), glControl.BackColor);
                    }
                    else
                    {
                        leftBlock.Add(_Hole.HoleFiringSequence.ToString(), glControl.GetColor(_Hole.Layer.LayerColor), glControl.BackColor);
                    }
                }

                // All three strings are built in one pass over the charges and added only if their
                // visibility option is on.
                string explosiveCharge = "";
                string chargeSequence = "";
                string innholeDelayNumbers = "";

                for (int i = 0; i < _Hole.Charges.Length; i++)
                {
                    if (i != 0)
                    {
                        explosiveCharge += TEXT_SEPARATOR;
                    }
                    // Each weight is converted to the deck-weight unit and formatted with the
                    // DECK_WEIGHT format before joining.
                    explosiveCharge += _Hole.Charges[i].ExplWeight.Convert(UnitType.DeckWeight).ToString(UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT"));
                    if (i != 0)
                    {
                        chargeSequence += TEXT_SEPARATOR;
                    }
                    // Unlike the hole sequence, a charge sequence of 0 is shown as "0"; only
                    // negative values become "?".
                    if (_Hole.Charges[i].Sequence < 0)
                    {
                        chargeSequence += UNKNOWN_VALUE;
                    }
                    else
                    {
                        chargeSequence += _Hole.Charges[i].Sequence.ToString();
                    }
                    if (i != 0)
                    {
                        innholeDelayNumbers += TEXT_SEPARATOR2;
                    }
                    innholeDelayNumbers += _Hole.Charges[i].DelayNum;
                }

                // With no charges the loop leaves all three strings empty, so each is replaced by
                // "?" to keep a visible entry.
                if (_Hole.Charges.Length == 0)
                {
                    explosiveCharge = UNKNOWN_VALUE;
                    chargeSequence = UNKNOWN_VALUE;
                    innholeDelayNumbers = UNKNOWN_VALUE;
                }

                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck))
                {
                    leftBlock.Add(explosiveCharge, fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ChargeSequence))
                {
                    leftBlock.Add(chargeSequence, fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeDelayNumbers))
                {
                    leftBlock.Add(innholeDelayNumbers, fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
                {
                    // The design data chooses between the hole's nominal and mean time; either
                    // way, "F0" rounds to a whole number, so 123.6 shows as "124", and values at
                    // or above MAX_FIRING_TIME show as "-".
                    if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                    {
                        if (_Hole.NominalTime < BaseHole.MAX_FIRING_TIME)
                        {
                            leftBlock.Add(_Hole.NominalTime.ToString("F0"), Color.Red, glControl.BackColor);
                        }
                        else
                        {
                            leftBlock.Add(UNASSIGNED_TIME, Color.Red, glControl.BackColor);
                        }
                    }
                    else
                    {
                        if (_Hole.MeanTime < BaseHole.MAX_FIRING_TIME)
                        {
                            leftBlock.Add(_Hole.MeanTime.ToString("F0"), Color.Red, glControl.BackColor);
                        }
                        else
                        {
                            leftBlock.Add(UNASSIGNED_TIME, Color.Red, glControl.BackColor);
                        }
                    }
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeNominal))
                {
                    // In first-time mode a single value is shown: the smallest positive charge
                    // mean time. Charges with mean times 0, 120 and 80 give "80", because 0 is
                    // excluded.
                    if (BlastContext.Context.SPDesignData.ShowFirstTimeOnly)
                    {
                        // show first time in hole
                        double firstTimeOnly = BaseHole.MAX_FIRING_TIME;
                        for (int i = 0; i < _Hole.Charges.Length; i++)
                        {
                            if (_Hole.Charges[i].MeanTime > 0 && _Hole.Charges[i].MeanTime < firstTimeOnly)
                            {
                                firstTimeOnly = _Hole.Charges[i].MeanTime;
                            }
                        }
                        if (firstTimeOnly < BaseHole.MAX_FIRING_TIME)
                        {
                            leftBlock.Add(firstTimeOnly.ToString("F0"), fg, glControl.BackColor);
                        }
                        else
                        {
                            // When no charge has a usable time, a hole whose loading contains EBS
                            // shows "?", and other holes show "-".
                            if (_Hole.Loading.ContainsEBS())
                            {
                                leftBlock.Add(UNKNOWN_VALUE, fg, glControl.BackColor);
                            }
                            else
                            {
                                leftBlock.Add(UNASSIGNED_TIME, fg, glControl.BackColor);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise one line is added per initiation point, in array order.
                        for (int i = 0; i < _Hole.InitPoints.Length; i++)
                        {
                            var timeVal = 0.0;
                            var foreground = Color.Black;
                            var manualTime = "";
                            if (_Hole.InitPoints[i].EBS)
                            {
                                // EBS point
                                timeVal = _Hole.InitPoints[i].MeanTime;
                                // The "*" marks an EBS point whose time was not set automatically,
                                // and only when the design data asks for manual times to be
                                // marked.
                                if (!_Hole.InitPoints[i].AutoTime && BlastContext.Context.SPDesignData.MarkManualTimes)
                                {
                                    manualTime = "*";
                                }
                            }
                            else if (_Hole.InitPoints[i].CordInit)
                            {
                                // display the time for this point as being the cordReference point time plus the topOfCharge time
                                // if the CordRef time is undefined, then treat the time for the point as undefined
                                // (as we don't know when/if that point will get initiated from the cord line)
                                if (_Hole.InitPoints[i].MeanTime == ISResource.EBS_UNDEF_TIME)
                                {
                                    // An undefined point time stays undefined, rather than being
                                    // added to the hole's time, so it still reads as "?".
                                    timeVal = ISResource.EBS_UNDEF_TIME;
                                }
                                else
                                {
                                    // Cord-initiated points are offset from the hole's mean time;
                                    // a point at 25 in a hole at 100 shows "125".
                                    timeVal = _Hole.InitPoints[i].MeanTime + _Hole.MeanTime;
                                }
                            }
                            else
                            {
                                timeVal = _Hole.InitPoints[i].MeanTime + _Hole.MeanTime;
                            }
                            // Safety points are drawn purple and all others blue, whatever their
                            // time.
                            if (_Hole.InitPoints[i].Safety)
                            {
                                foreground = Color.Purple;
                            }
                            else
                            {
                                foreground = Color.Blue;
                            }

                            // The undefined check runs before the range check, so an undefined
                            // time shows "?" rather than "-".
                            if (timeVal == ISResource.EBS_UNDEF_TIME)
                            {
                                // no time - display as ?
                                leftBlock.Add(UNKNOWN_VALUE, foreground, glControl.BackColor);
                            }
                            else if (timeVal >= BaseHole.MAX_FIRING_TIME)
                            {
                                // unassigned time - display as -
                                leftBlock.Add(UNASSIGNED_TIME, foreground, glControl.BackColor);
                            }
                            else
                            {
                                leftBlock.Add(timeVal.ToString("F0") + manualTime, foreground, glControl.BackColor);
                            }
                        }
                    }
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.IkonDetonatorIds))
                {
                    for (int entryPointIndex = 0; entryPointIndex < _Hole.InitPoints.Length; entryPointIndex++)
                    {
                        // Only EBS points list an ID; other initiation points add no line here.
                        if (_Hole.InitPoints[entryPointIndex].EBS)
                        {
                            if (_Hole.InitPoints[entryPointIndex].IkonID == ISResource.EBS_UNDEF_ID)
                            {
                                leftBlock.Add("#" + UNKNOWN_VALUE, fg, glControl.BackColor);
                            }
                            else
                            {
                                // The ID is printed as eight upper-case hex digits; an ID of 255
                                // gives "#000000FF".
                                leftBlock.Add("#" + _Hole.InitPoints[entryPointIndex].IkonID.ToString("X8"), fg, glControl.BackColor);
                            }
                        }
                    }
                }

                // assign our right justified block of text - anything to do with hole parameters goes here
                TextBlock rightBlock = TextBlock.CreateRightBlock();
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                {
                    rightBlock.Add(_Hole.HoleID, fg, glControl.BackColor);
                }
                // Front-row mode adds the angle only for front-row holes, while the Angle option
                // below adds it for every hole.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleAngleFrontRow) && _Hole.IsFrontRowHole())
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", _Hole.Angle, UnitType.Angle), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Angle))
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", _Hole.Angle, UnitType.Angle), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Elevation))
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("COORD", _Hole.Coords.Z, UnitType.Length), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleToeRL))
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("COORD", _Hole.ToePt.Z, UnitType.Length), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Diameter))
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("DIAMETER", _Hole.Diameter, UnitType.Diameter), fg, glControl.BackColor);
                }

                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Depth))
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", _Hole.Length, UnitType.Length), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Bearing))
                {
                    rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("BEARING", _Hole.Bearing, UnitType.Bearing), fg, glControl.BackColor);
                }
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Subdrill) )
                {
                    // With no design subdrill, an empty string is added in place of a value.
                    rightBlock.Add((_Hole.DesignSubDrill.HasValue ? UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", _Hole.DesignSubDrill.Value, UnitType.Length) : ""), fg, glControl.BackColor);
                }

                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Temperature))
                {
                    if (_Hole.Temperature != null)
                    {
                        rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("TEMPERATURE", _Hole.Temperature.Value, UnitType.Temperature), fg, glControl.BackColor);
                    }
                    else
                    {
                        rightBlock.Add(UNKNOWN_VALUE, fg, glControl.BackColor);
                    }
                }

                Point location = new Point();
                bool haveLocation;
                // Labels are anchored at the grade point only when the collar is hidden and the
                // grade point is shown; every other combination anchors them at the collar.
                if (!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
                {
                    haveLocation = glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z, out location);
                }
                else
                {
                    haveLocation = glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out location);
                }
                // If the anchor does not project to the screen, neither block is drawn.
                if (haveLocation)
                {
                    var size = glControl.MeasureString("A");
                    // Offsets are measured in halves of a character cell; a cell 8 pixels wide
                    // with TextXOffset 2 gives 8 * 2 / 2 = 8 pixels.
                    int xOFfset = System.Convert.ToInt32(size.Width * System.Convert.ToSingle(Blast.HoleVisibilityMgr.TextXOffset) / 2);
                    int yOFfset = System.Convert.ToInt32(size.Height * System.Convert.ToSingle(Blast.HoleVisibilityMgr.TextYOffset) / 2);
                    leftBlock.Draw(glControl, location, xOFfset, yOFfset, Blast.HoleVisibilityMgr.TextAngle);
                    // The right block gets the negated x offset, so the two blocks move apart on
                    // either side of the anchor by the same distance.
                    rightBlock.Draw(glControl, location, -xOFfset, yOFfset, Blast.HoleVisibilityMgr.TextAngle);
                }
            }

            // Timing flash is read only from this object's own set, and it needs a texture
            // provider, because each case looks up a texture by index.
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.TimingFlash) && glControl.TextureProvider != null)
            {
                HoleFiringType tst = _Hole.HoleFiringState;
                // Each state picks one texture drawn centred on the collar, except M1, which draws
                // one texture per charge; any state not listed draws nothing.
                switch (tst)
                {
                    
                    case HoleFiringType.E:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleExists), _Hole.Coords);
                        break;
                    case HoleFiringType.C:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleCharged), _Hole.Coords);
                        break;
                    case HoleFiringType.H:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleHeadded), _Hole.Coords);
                        break;
                    case HoleFiringType.L:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleLoaded), _Hole.Coords);
                        break;
                    case HoleFiringType.M:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleMeasured), _Hole.Coords);
                        break;
                    case HoleFiringType.S:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleStemmed), _Hole.Coords);
                        break;
                    case HoleFiringType.M1:
                        // Counts charges whose mean time is at or before the context's
                        // VisualiseToTime; charges are drawn only when at least one is in that
                        // window.
                        int ChargesInWindow = 0;
                        foreach (ChargeInfo c1 in _Hole.Charges)
                        {
                            if (c1.MeanTime <= BlastContext.Context.VisualiseToTime)
                            {
                                ChargesInWindow++;
                            }
                        }
                        if (ChargesInWindow > 0)
                        {
                            int i1 = 0;
                        foreach (ChargeInfo c in _Hole.Charges)
                        {
                                // The same window test is repeated, so only charges fired by
                                // VisualiseToTime are shown, for example 2 of 3 charges timed 50,
                                // 150 and 400 when VisualiseToTime is 200.
                                if (c.MeanTime <= BlastContext.Context.VisualiseToTime)
                                {
                                    if (BlastContext.Context != null && BlastContext.Context.SPDefaultValues.VisualizeAtCollar)
                                    {
                                        // In collar mode the same bitmap is drawn at the collar
                                        // once for each charge in the window.
                                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleDetonating), _Hole.Coords);
                                    }
                                    else
                                    {
                                        // Otherwise a textured cross spans the charge between its
                                        // design top and bottom points, so it follows the design
                                        // track rather than the actual one.
                                        DrawBitmap(glControl.TextureProvider.GetTexture(-1), _Hole.GetDesignPointDownHole(c.StartDepth, true), _Hole.GetDesignPointDownHole(c.EndDepth, true));
                                    }
                                    i1++;
                                }
                            }
                        }

                        break;
                    case HoleFiringType.M2:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.HoleMissedOneHole), _Hole.Coords);
                        break;
                    case HoleFiringType.M23:
                        DrawBitmap(glControl.TextureProvider.GetTexture((int)SPHoleBitmapType.RedTriangle), _Hole.Coords);
                        break;
                }
            }
        }
       
        /// <summary>
        /// Draws the outline of the item in 3D view sketch mode, when its entity being stretched.
        /// </summary>
        /// <param name="gripIndex">Index of the grip being used to stretch this item.</param>
        /// <param name="offset">T3DVector containing the relative offset from the item's original position to stretch to.</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Hole.Layer.LayerColor));
            GL.LineWidth(1);
            DrawHole(T3DVector.Add(_Hole.Coords, offset));
        }
        /// <summary>
        /// Draws the outline of the item in 3D view sketch mode, when its entity being dragged.
        /// </summary>
        /// <param name="offset">T3DVector containing the relative offset from the item's original position being dragged to.</param>
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Hole.Layer.LayerColor));
            GL.LineWidth(1);
            DrawHole(T3DVector.Add(_Hole.Coords, offset));
        }
        /// <summary>
        /// gets the extents occupied by this view object
        /// </summary>
        /// <param name="rect">the extents of this view object are added to the rectangular prism passed as a parameter.</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Hole.Coords);
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Draws a screen-aligned textured quad centred on the projection of coords, with alpha
        /// blending.
        /// </summary>
        private void DrawBitmap(int texture, T3DVector coords)
        {
            // White means the current colour does not tint the texture under the default modulate
            // mode.
            GL.Color3(Color.White);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            GL.Enable(EnableCap.Blend);
            // Standard alpha blending, so transparent texels let the scene behind show through.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, texture);

            // preparing for rendering the surface
            glControl.Prepare2DGraphics();
            float sx, sy;
            // If coords do not project to the screen, no quad is drawn, but the 2D state is still
            // ended and blending and texturing are still turned off.
            if (glControl.WorldToGLScreen(coords, out sx, out sy))
            {
                GL.Begin(BeginMode.Quads);
                // The quad is CollarBitmapSize wide and high around (sx, sy); a width of 16 spans
                // sx - 8 to sx + 8.
                GL.TexCoord2(0, 1); GL.Vertex2(sx - (SPHoleBitmaps.CollarBitmapSize.Width / 2), sy - (SPHoleBitmaps.CollarBitmapSize.Height / 2));
                GL.TexCoord2(1, 1); GL.Vertex2(sx + (SPHoleBitmaps.CollarBitmapSize.Width / 2), sy - (SPHoleBitmaps.CollarBitmapSize.Height / 2));
                GL.TexCoord2(1, 0); GL.Vertex2(sx + (SPHoleBitmaps.CollarBitmapSize.Width / 2), sy + (SPHoleBitmaps.CollarBitmapSize.Height / 2));
                GL.TexCoord2(0, 0); GL.Vertex2(sx - (SPHoleBitmaps.CollarBitmapSize.Width / 2), sy + (SPHoleBitmaps.CollarBitmapSize.Height / 2));
                GL.End();
            }
            glControl.End2DGraphics();
            // Blending and texturing are turned off again so later untextured drawing is
            // unaffected.
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Texture2D);
        }

        /// <summary>
        /// Draws a textured cross between two world points, with no blending and no 2D setup, so it
        /// stays in world space.
        /// </summary>
        private void DrawBitmap(int texture, T3DVector deckTop, T3DVector deckBottom)
        {
            GL.Color3(Color.White);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, texture);

            // Both ends are expressed relative to glControl.Origin, matching the other world-space
            // vertices in Draw.
            OpenGLHelperClass.CreateCross(deckTop.Sub(glControl.Origin), deckBottom.Sub(glControl.Origin), 1);

            GL.Disable(EnableCap.Texture2D);
        }


        /// <summary>
        /// Draws an unfilled screen-space circle of HOLE_RADIUS pixels at the projection of p, and
        /// draws nothing if p does not project.
        /// </summary>
        private void DrawHole(T3DVector p)
        {
            var topLeft = new Point();
            // The 2D state is begun and ended whether or not the projection succeeds, so the
            // matrix setup stays balanced.
            glControl.Prepare2DGraphics();
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out topLeft))
            {
                glControl.DrawCircle2D(topLeft.X, topLeft.Y, HOLE_RADIUS, false);
            }
            glControl.End2DGraphics();
        }

        /// <summary>
        /// Draws a small plus sign at the projection of p, with each arm reaching 2.5 pixels from
        /// the centre, so 5 pixels across in total.
        /// </summary>
        private void DrawGrade(T3DVector p)
        {
            var topLeft = new Point();
            glControl.Prepare2DGraphics();
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out topLeft))
            {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2((double)topLeft.X - 2.5, (double)topLeft.Y);
                GL.Vertex2((double)topLeft.X + 2.5, (double)topLeft.Y);
                GL.Vertex2((double)topLeft.X, (double)topLeft.Y - 2.5);
                GL.Vertex2((double)topLeft.X, (double)topLeft.Y + 2.5);
                GL.End();
            }
            glControl.End2DGraphics();
        }
        #endregion
    }
}
