/*
 * Describes one blast hole as a flat report record: identity and row, drilling geometry and
 * coordinates, image bytes, detonator and booster names, two firing times and eight numbered deck
 * slots, plus Decks and Initiators lists of child items. The constructor blanks the main strings.
 * SamplePopulate derives placeholder values from seq and appends five RPTHoleDeck and three
 * RPTInitiator children, each filled by its own SamplePopulate. SampleSize reports 30, which the
 * seq arithmetic spreads over rows of ten holes. Disposal runs through Dispose(bool) from both
 * Dispose() and the finalizer.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using Calnoza.Utils;

using QuateLio;

namespace Galmevo.SPReporting.Classes
{
  [ReportDataSet()]
  public class RPTTunHole : BaseReportItem, IDisposable
  {
    #region Public Properties

    /// <summary>
    /// Returns the live list, not a copy, so callers that add or remove decks change this hole.
    /// With no setter, outside code can change the list's contents but cannot replace the list.
    /// </summary>
    public List<RPTHoleDeck>  Decks
    {
      get { return _Decks; }
    }
    /// <summary>
    /// Same arrangement as Decks: the single _Initiators list is handed out directly.
    /// </summary>
    public List<RPTInitiator> Initiators
    {
        get { return _Initiators; }
    }

    /// <summary>
    /// In sample data HoleID is always RowID followed by HoleNumber, for example "C4".
    /// </summary>
    public string  HoleID { get; set; }
    public string  HoleNumber { get; set; }
    public string  RowID { get; set; }

    /// <summary>
    /// Sample data sets both orders to seq, so the two coincide there.
    /// </summary>
    public int     DipOrder { get; set; }
    public int     LoadOrder { get; set; }

    public double  Depth { get; set; }
    public double  Diameter { get; set; }
    public string  DrillName { get; set; }
    public double  Stemming { get; set; }
    public double  Water { get; set; }
    public double  WetSides { get; set; }
    public double  DesignDepth { get; set; }
    public double  PowderFactor { get; set; }

    public string HoleType { get; set; }
    public string Comments { get; set; }

    public double XCoord { get; set; }
    public double YCoord { get; set; }
    public double ZCoord { get; set; }

    public double DrillAngle { get; set; }
    public double DrillBearing { get; set; }
    public double BlastedVolume { get; set; }

    public byte[] HoleDiagram { get; set; }

    public double  ExplosiveEnergy { get; set; }

    public string Detonator1 { get; set; }
    public string Detonator2 { get; set; }
    public string Detonator3 { get; set; }
    public string Detonator4 { get; set; }

    public string Booster1 { get; set; }
    public string Booster2 { get; set; }
    public string Booster3 { get; set; }
    public string Booster4 { get; set; }

    public double FiringTime1 { get; set; }
    public double FiringTime2 { get; set; }

    /// <summary>
    /// Each numbered deck slot is a separate group of properties, not an element of Decks. The
    /// slots and the list are filled independently, and nothing keeps them in step.
    /// </summary>
    public string Deck1Product     { get; set; }
    public string Deck1Abbrv       { get; set; }
    public double Deck1Amount      { get; set; }
    public string Deck1AmountUnit  { get; set; }
    public double Deck1AltAmount      { get; set; }
    public string Deck1AltAmountUnit  { get; set; }
    public double Deck1Length      { get; set; }
    public double Deck1Horizon     { get; set; }
    public bool   Deck1IsStemming  { get; set; }
    public bool Deck1IsPillow { get; set; }
    public bool Deck1IsPackage { get; set; }
    public string Deck2Product     { get; set; }
    public string Deck2Abbrv       { get; set; }
    public double Deck2Amount      { get; set; }
    public string Deck2AmountUnit { get; set; }
    public double Deck2AltAmount      { get; set; }
    public string Deck2AltAmountUnit  { get; set; }
    public double Deck2Length      { get; set; }
    public double Deck2Horizon     { get; set; }
    public bool   Deck2IsStemming  { get; set; }
    public bool Deck2IsPillow { get; set; }
    public bool Deck2IsPackage { get; set; }
    public string Deck3Product     { get; set; }
    public string Deck3Abbrv { get; set; }
    public double Deck3Amount      { get; set; }
    public string Deck3AmountUnit  { get; set; }
    public double Deck3AltAmount      { get; set; }
    public string Deck3AltAmountUnit { get; set; }
    public double Deck3Length      { get; set; }
    public double Deck3Horizon     { get; set; }
    public bool   Deck3IsStemming  { get; set; }
    public bool Deck3IsPillow { get; set; }
    public bool Deck3IsPackage { get; set; }
    public string Deck4Product     { get; set; }
    public string Deck4Abbrv { get; set; }
    public double Deck4Amount      { get; set; }
    public string Deck4AmountUnit  { get; set; }
    public double Deck4AltAmount      { get; set; }
    public string Deck4AltAmountUnit  { get; set; }
    public double Deck4Length      { get; set; }
    public double Deck4Horizon     { get; set; }
    public bool   Deck4IsStemming  { get; set; }
    public bool Deck4IsPillow { get; set; }
    public bool Deck4IsPackage { get; set; }
    public string Deck5Product     { get; set; }
    public string Deck5Abbrv { get; set; }
    public double Deck5Amount      { get; set; }
    public string Deck5AmountUnit { get; set; }
    public double Deck5AltAmount   { get; set; }
    public string Deck5AltAmountUnit { get; set; }
    public double Deck5Length      { get; set; }
    public double Deck5Horizon     { get; set; }
    public bool   Deck5IsStemming  { get; set; }
    public bool Deck5IsPillow { get; set; }
    public bool Deck5IsPackage { get; set; }
    public string Deck6Product     { get; set; }
    public string Deck6Abbrv { get; set; }
    public double Deck6Amount      { get; set; }
    public string Deck6AmountUnit { get; set; }
    public double Deck6AltAmount   { get; set; }
    public string Deck6AltAmountUnit { get; set; }
    public double Deck6Length      { get; set; }
    public double Deck6Horizon     { get; set; }
    public bool   Deck6IsStemming  { get; set; }
    public bool Deck6IsPillow { get; set; }
    public bool Deck6IsPackage { get; set; }
    public string Deck7Product     { get; set; }
    public string Deck7Abbrv { get; set; }
    public double Deck7Amount      { get; set; }
    public string Deck7AmountUnit { get; set; }
    public double Deck7AltAmount   { get; set; }
    public string Deck7AltAmountUnit { get; set; }
    public double Deck7Length      { get; set; }
    public double Deck7Horizon     { get; set; }
    public bool   Deck7IsStemming  { get; set; }
    public bool Deck7IsPillow { get; set; }
    public bool Deck7IsPackage { get; set; }
    public string Deck8Product     { get; set; }
    public string Deck8Abbrv { get; set; }
    public double Deck8Amount      { get; set; }
    public string Deck8AmountUnit { get; set; }
    public double Deck8AltAmount  { get; set; }
    public string Deck8AltAmountUnit { get; set; }
    public double Deck8Length      { get; set; }
    public bool   Deck8IsStemming  { get; set; }
    public bool Deck8IsPillow { get; set; }
    public bool Deck8IsPackage { get; set; }

    #endregion Public Properties

    #region Attributes

    /// <summary>
    /// Both lists are created with the object, so Decks and Initiators are empty, never null,
    /// before SamplePopulate runs.
    /// </summary>
    private List<RPTHoleDeck>  _Decks       = new List<RPTHoleDeck>();
    private List<RPTInitiator>  _Initiators       = new List<RPTInitiator>();
    /// <summary>
    /// Deck1Product cycles through these names by seq modulo the array length, which is five.
    /// </summary>
    private string[]                  _SampleProducts = new string[] {"ANFO", "Fortan 10", "Fortan 12", "Fortis 10", "Fortis 12"};

    #endregion Attributes


    /// <summary>
    /// Gives the identifying and main deck strings an empty value so bound fields start blank.
    /// String properties not listed here, such as the Abbrv and AltAmountUnit ones and the
    /// detonator and booster names, start null.
    /// </summary>
    public RPTTunHole()
    {
      HoleID      = "";
      HoleNumber  = "";
      RowID       = "";
      DrillName   = "";

      HoleType    = "";
      Comments    = "";

      Deck1Product     = "";
      Deck1AmountUnit  = "";

      Deck2Product     = "";
      Deck2AmountUnit  = "";

      Deck3Product     = "";
      Deck3AmountUnit  = "";

      Deck4Product     = "";
      Deck4AmountUnit  = "";

      Deck5Product     = "";
      Deck5AmountUnit  = "";

      Deck6Product     = "";
      Deck6AmountUnit  = "";

      Deck7Product     = "";
      Deck7AmountUnit  = "";

      Deck8Product     = "";
      Deck8AmountUnit  = "";
    }
    /// <summary>
    /// Passing false tells Dispose(bool) that the call comes from garbage collection rather than
    /// from Dispose().
    /// </summary>
    ~RPTTunHole()
    {
        Dispose(false);
    }
    public override void SamplePopulate(int seq)
    {
      // With seq = 23, HoleNumber is 23 % 10 + 1 = 4 and RowID is (char)(65 + 23 / 10) = 'C', so
      // HoleID becomes "C4". If seq runs 0 to 29, rows A to C each get holes 1 to 10.
      HoleNumber = (seq % 10 + 1).ToString();
      RowID      = Convert.ToChar(65 + seq / 10).ToString();
      HoleID     = RowID + HoleNumber;

      DipOrder  = seq;
      LoadOrder = seq;

      // The modulo is applied before the multiply, so seq 23 gives 3 * 0.1 + 10.1, about 10.4.
      // Depth rises by 0.1 per hole within a row and restarts in the next row.
      Depth      = seq % 10 * 0.1 + 10.1;
      Diameter   = 102;
      DrillName  = "Generic";
      Stemming   = 2.4;
      // Dividing by 10.0 keeps the result fractional (0.3 for seq 23); dividing by the integer 10
      // would give 0 for every hole.
      Water      = seq % 10 / 10.0;

      WetSides      = 0;
      // This relies on Depth being assigned above: 10.4 + 0.3 = 10.7 for seq 23.
      DesignDepth   = Depth + 0.3;
      PowderFactor  = 2.45;

      HoleType    = "Hole type 1";
      Comments    = "hole comment";

      // X steps by 4 and Y by 3 per hole within a row, so seq 23 gives X 45690.9 and Y 687.9.
      // Holes at the same position in different rows, such as seq 3 and 13, share coordinates.
      XCoord = 45678.9 + (seq % 10 * 4);
      YCoord = 678.9 + (seq % 10 * 3);
      ZCoord = 99.9;

      DrillAngle   = 12.5;
      DrillBearing = 20.3;
      BlastedVolume = 225;

      // Loads a logo JPEG from the Reports folder beside the executable, passes the bitmap and 95
      // to Utilities.SaveJpeg, and stores the result as a byte array. The Bitmap constructor
      // throws if the file is missing, which aborts the whole call before any deck is filled.
      HoleDiagram = Utilities.SaveJpeg(new Bitmap(Path.GetDirectoryName(Application.ExecutablePath) + @"\Reports\Oricalogo.jpg"), 95).ToArray();

      ExplosiveEnergy = 100;

      // seq 23 picks index 23 % 5 = 3, the fourth name in _SampleProducts.
      Deck1Product     = _SampleProducts[seq % _SampleProducts.Length];
      Deck1Amount      = 200;
      Deck1AmountUnit  = "kg";
      Deck1Length      = 10.4;
      // Uses Depth and Stemming assigned above: 10.4 - 2.4 = 8.0 for seq 23.
      Deck1Horizon     = Depth - Stemming;

      // Slots 2 to 8 all carry the same stemming entry, reusing Stemming (2.4) as both amount and
      // length with unit "m".
      Deck2Product    = "Stemming";
      Deck2Amount     = Stemming;
      Deck2AmountUnit = "m";
      Deck2Length     = Stemming;
      Deck2Horizon    = 0;

      Deck3Product    = "Stemming";
      Deck3Amount     = Stemming;
      Deck3AmountUnit = "m";
      Deck3Length     = Stemming;
      Deck3Horizon    = 0;

      Deck4Product    = "Stemming";
      Deck4Amount     = Stemming;
      Deck4AmountUnit = "m";
      Deck4Length     = Stemming;
      Deck4Horizon    = 0;

      Deck5Product    = "Stemming";
      Deck5Amount     = Stemming;
      Deck5AmountUnit = "m";
      Deck5Length     = Stemming;
      Deck5Horizon    = 0;

      Deck6Product    = "Stemming";
      Deck6Amount     = Stemming;
      Deck6AmountUnit = "m";
      Deck6Length     = Stemming;
      Deck6Horizon    = 0;

      Deck7Product    = "Stemming";
      Deck7Amount     = Stemming;
      Deck7AmountUnit = "m";
      Deck7Length     = Stemming;
      Deck7Horizon    = 0;

      Deck8Product    = "Stemming";
      Deck8Amount     = Stemming;
      Deck8AmountUnit = "m";
      Deck8Length     = Stemming;

      // The loops append without clearing, so a second call on the same object leaves ten decks
      // and six initiators. Each child is populated with its loop index, not this hole's seq.
      for (int i = 0; i < 5; i++)
      {
        RPTHoleDeck hd = new RPTHoleDeck();

        hd.SamplePopulate(i);

        _Decks.Add(hd);
      }
      for (int i = 0; i < 3; i++)
      {
          RPTInitiator init = new RPTInitiator();

          init.SamplePopulate(i);

          _Initiators.Add(init);
      }
    }
    /// <summary>
    /// Thirty items fill three rows of ten holes when seq runs 0 to 29, per the arithmetic in
    /// SamplePopulate.
    /// </summary>
    public override int SampleSize()
    {
      return 30;
    }
    public void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// After Dispose(true), GC.SuppressFinalize stops the finalizer from running again for an
    /// object that is already disposed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
  }
}
