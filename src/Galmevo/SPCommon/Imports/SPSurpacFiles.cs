/*
 * Reads string files and DTM files, each in a text or a binary layout, and turns them into
 * polylines or connected meshes on a BaseEntityOwner. ImportFile goes through ReadSurpacStrings,
 * which probes the layout with IsTextStrFile and then calls the text or binary reader.
 * ImportDTMFile goes through ReadDTMFile in the same way, then loads the strings file named in the
 * DTM header to supply the mesh vertices. Both import methods set _Owner, put each new entity on a
 * layer from SetLayer, and wrap the adds in one undo transaction. The static readers return plain
 * lists and touch no owner, and every binary number is read big-endian through ReadInt32 and
 * ReadDouble.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;


namespace Galmevo.SPCommon.Imports
{
  public class SPSurpacFiles
  {
    /// <summary>
    /// Null until ImportFile or ImportDTMFile assigns it, and SetLayer dereferences it, so SetLayer
    /// must only run after one of those assignments.
    /// </summary>
    private BaseEntityOwner _Owner = null;
    /// <summary>
    /// Counts names added to _LayerTable and picks the next palette colour by modulo, so colours
    /// cycle once the palette runs out.
    /// </summary>
    private int _NewLayers = 0;


    /// <summary>
    /// Returns false with the reader's message before any undo transaction is opened, so a failed
    /// read changes nothing on the owner. Otherwise each string becomes one entity, and strings
    /// that share a code land on the same layer.
    /// </summary>
    public bool ImportFile(string filename, BaseEntityOwner owner, bool reverseCoordinates, out string errorMsg)
    {
      List<SurpacString> strings;
      if (!ReadSurpacStrings(filename, reverseCoordinates, out strings, out errorMsg))
        return false;

      _Owner = owner;
      // Every AddEntity below sits between BeginTransaction and CommitTransaction, so the whole
      // import undoes as one step.
      _Owner.UndoManager.BeginTransaction(StrResources.stImportSurpacEntities); // Start Undo Wrapper
      foreach (SurpacString s in strings)
      {
        PolylineClass pl = new PolylineClass();
        // A string whose first and last points lie within 0.01 of each other is treated as closed,
        // and the repeated end point is dropped so the closed polyline does not hold a duplicate
        // vertex. A string with a single point stays an open polyline.
        if (s._Points.Count > 1 && T3DVector.Distance3D(s._Points[0], s._Points[s._Points.Count - 1]) < 0.01)
        {
          pl.PolylineType = PolylineClassType.Polygon;
          s._Points.RemoveAt(s._Points.Count - 1);
        }
        else
          pl.PolylineType = PolylineClassType.Polyline;
        // For example, code 5 gives layer "Surpac_5". SetLayer returns the existing layer on a
        // second string with the same code.
        pl.Layer = SetLayer("Surpac_" + s._Code.ToString());
        pl.CoordsList.AddRange(s._Points);

        _Owner.AddEntity(pl, false);
        _Owner.UndoManager.MarkForAddUndo(pl);
      }
      // The owner parameter and _Owner are the same object here, so the commit closes the
      // transaction opened on _Owner.
      owner.UndoManager.CommitTransaction(); // End Undo Wrapper
      errorMsg = "";
      return true;
    }


    /// <summary>
    /// A missing file returns false with stFileDoesNotExist. Any exception thrown while parsing is
    /// caught and its message is appended to stSTRFileError, and strings is then null.
    /// </summary>
    public static bool ImportDeviShotFile(string filename, out List<DeviShotSurpacString> strings, out string errorMsg)
    {
      if (!File.Exists(filename))
      {
        strings = null;
        errorMsg = StrResources.stFileDoesNotExist;
        return false;
      }
      try
      {
        errorMsg = "";
        return ReadDeviShotSurpacStrings(filename, out strings, out errorMsg);
      }
      catch (Exception ex)
      {
        strings = null;
        errorMsg = StrResources.stSTRFileError + ex.Message;
        return false;
      }
    }






    /// <summary>
    /// Expects a file holding one string only: the header line and the title line are passed over
    /// and records start on the third line. Parsing stops at the first record with code 0. A record
    /// whose code differs from the first record's code fails with stSTRMultipleLinesInFile. An
    /// empty file makes lines[0] throw, which lands in the catch.
    /// </summary>
    public static bool ReadPolyline(String filename, out List<T3DVector> line, out string errorMsg)
    {
      if (!File.Exists(filename))
      {
        line = null;
        errorMsg = StrResources.stFileDoesNotExist;
        return false;
      }
      try
      {
        String[] lines = File.ReadAllLines(filename);
        String[] splits = lines[0].Split(',');
        String temp;
        String _Version = splits.Length >= 1 ? splits[0] : "";
        String tempA = splits.Length > 1 ? splits[1] : "";
        String tempB = splits.Length > 2 ? splits[2] : "";
        String tempC = splits.Length > 3 ? splits[3] : "";
        temp = lines[1];
        line = new List<T3DVector>();
        int code;
        int numPrev = -1;
        Double x, y, z;
        for (int iR = 2; iR < lines.Length; iR++)
        {
          String s = lines[iR];
          if (s.Trim() == "")
            continue;
          splits = s.Split(',');
          // A first field that is not an integer throws here, and the catch turns that into an
          // error result.
          code = int.Parse(splits[0]);
          if (code == 0)
          {
            break;  // End of File
          }
          if (numPrev == -1)
            numPrev = code;
          else
          {
            if (code != numPrev)
            {
              line = null;
              errorMsg = StrResources.stSTRMultipleLinesInFile;
              return false;
            }
          }
          // Column 1 holds y and column 2 holds x. For example, "1,200,100,5" becomes (100,200,5).
          // No coordinate swap flag applies in this method.
          x = double.Parse(splits[2], CultureInfo.InvariantCulture);
          y = double.Parse(splits[1], CultureInfo.InvariantCulture);
          z = double.Parse(splits[3], CultureInfo.InvariantCulture);
          line.Add(new T3DVector(x, y, z));
        }
        errorMsg = "";
        return true;
      }
      catch (Exception ex)
      {
        line = null;
        errorMsg = StrResources.stSTRFileError + ex.Message;
        return false;
      }
    }


    /// <summary>
    /// Collects records into polylines, each one finished by a code-0 record. Only points followed
    /// by a code-0 record reach the result. Unlike ReadPolyline, differing codes are accepted and
    /// the code value itself is not kept.
    /// </summary>
    public static bool ReadPolylines(String filename, out List<EVPolyline> lines, out string errorMsg)
    {
      if (!File.Exists(filename))
      {
        lines = null;
        errorMsg = StrResources.stFileDoesNotExist;
        return false;
      }
      try
      {
        String[] fileLines = File.ReadAllLines(filename);
        String[] splits = fileLines[0].Split(',');
        String temp;
        String _Version = splits.Length >= 1 ? splits[0] : "";
        String tempA = splits.Length > 1 ? splits[1] : "";
        String tempB = splits.Length > 2 ? splits[2] : "";
        String tempC = splits.Length > 3 ? splits[3] : "";
        temp = fileLines[1];
        lines = new List<EVPolyline>();
        List<T3DVector> nutline = new List<T3DVector>();
        for (int iR = 2; iR < fileLines.Length; iR++)
        {
          String s = fileLines[iR];
          if (s.Trim() == "")
            continue;
          splits = s.Split(',');
          int code = int.Parse(splits[0]);
          if (code == 0)
          {
            lines.Add(new EVPolyline(false, nutline));
            nutline = new List<T3DVector>();
            continue;
          }
          else
          {
            double x = double.Parse(splits[2], CultureInfo.InvariantCulture);
            double y = double.Parse(splits[1], CultureInfo.InvariantCulture);
            double z = double.Parse(splits[3], CultureInfo.InvariantCulture);
            nutline.Add(new T3DVector(x, y, z));
          }
        }
        errorMsg = "";
        return true;
      }
      catch (Exception ex)
      {
        lines = null;
        errorMsg = StrResources.stSTRFileError + ex.Message;
        return false;
      }
    }



    // **********************************
    // *          private stuff         *
    // **********************************

    

    private Dictionary<String, EVDxfHelper.DXFLayerDef> _LayerTable = new Dictionary<String, EVDxfHelper.DXFLayerDef>();
    
    /// <summary>
    /// Looks up the layer by its trimmed, space-decoded name and creates it in group 101 when
    /// absent. The colour comes from a _LayerTable entry when one exists and is not white;
    /// otherwise the next palette colour is used, and the name is recorded in the table. For
    /// example, with an 8-colour palette and _NewLayers at 9, index 1 is used. The table is keyed
    /// by the raw name, not the decoded one.
    /// </summary>
    private ILayer SetLayer(string layerName)
    {
      ILayer layer = _Owner.LayerManager.LayerByName(EVDxfHelper.DecodeSpaces(layerName.Trim()));
      if (layer == null)
      {
        // Checked before EnsureGroupExists, because afterwards the group always exists. This tells
        // whether the group was just created and so needs to be made visible.
        bool groupExists = _Owner.LayerManager.GroupByID(101) != null;
        ILayerGroup lg = _Owner.LayerManager.EnsureGroupExists(101, StrResources.stImportLayerGroupName, 800);
        layer = lg.CreateLayer(0, EVDxfHelper.DecodeSpaces(layerName.Trim()));
        layer.PointStyle = BaseLayer.LayerPointStyle.Cross;
        layer.ShowLabels = false;
        EVDxfHelper.DXFLayerDef layerdef;
        if (_LayerTable.TryGetValue(layerName, out layerdef))
        {
          layer.LineStyle = layerdef.LineStyle;
          // Pure white is treated as "no colour set", so the layer takes a palette colour instead.
          if (!layerdef.Color.Equals(System.Drawing.Color.FromArgb(255, 255, 255)))
            layer.LayerColor = layerdef.Color;
          else
            layer.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
        }
        else
        {
          layer.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
          // The entry stores the same colour just assigned, with a solid line style and the
          // default weight. The counter is advanced only after this use, so the layer and its
          // entry match.
          _LayerTable.Add(layerName, new EVDxfHelper.DXFLayerDef(BaseLayer.LayerLineStyle.Solid, EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length], EVDxfHelper.DEF_LAYER_LINE_WEIGHT));
          _NewLayers++;
        }
        layer.Visible = true;
        if (!groupExists)
          layer.Group.Visible = true;
      }
      return layer;
    }



    #region -------------------- Read Surpac FILE ----------------------------
    // Surpac documentation suggests there are 2 possible formats = binary and text
    // tests suggest that indeed there are 2 formats


    private bool EOF(string s)
    {
      // True only for a line with exactly five comma fields whose first field is "0" and last is
      // "END", as in "0,0,0,0,END".
      Char[] delimiterChars = { ',' };
      string[] splits = s.Split(delimiterChars);
      return (splits.Length == 5 && splits[0] == "0" && splits[4] == "END");
    }




    /// <summary>
    /// The layout probe runs inside the try block too, so a file that cannot be opened during
    /// probing still yields an error result rather than an exception.
    /// </summary>
    private static bool ReadSurpacStrings(string filename, bool reverseCoordinates, out List<SurpacString> strings, out string errorMsg)
    {
      if (!File.Exists(filename))
      {
        strings = null;
        errorMsg = StrResources.stFileDoesNotExist;
        return false;
      }

      try
      {
        if (IsTextStrFile(filename))
          return ReadTextSurpacStrings(filename, reverseCoordinates, out strings, out errorMsg);
        else
          return ReadBinarySurpacStrings(filename, reverseCoordinates,out strings, out errorMsg);
      }
      catch (Exception ex)
      {
        strings = null;
        errorMsg = StrResources.stSTRFileError + ex.Message;
        return false;
      }
    }


    /// <summary>
    /// Only the first line is treated as a header; no title line is skipped here. Each string is
    /// numbered by position, so the first string gets code 1. A record with four integer fields
    /// that are all zero closes the current string, and only strings with points are kept.
    /// Exceptions reach the caller, which is ImportDeviShotFile.
    /// </summary>
    private static bool ReadDeviShotSurpacStrings(string filename, out List<DeviShotSurpacString> strings, out string errorMsg)
    {
      Char[] delimiterChars = { ',' };

      errorMsg = "";
      strings = new List<DeviShotSurpacString>();

      using (StreamReader reader = new StreamReader(filename))
      {
        string sVersion = reader.ReadLine();

        String[] splits = sVersion.Split(delimiterChars);
        String _Version = splits.Length >= 1 ? splits[0] : "";
        String tempA = splits.Length > 1 ? splits[1] : "";
        String tempB = splits.Length > 2 ? splits[2] : "";
        String tempC = splits.Length > 3 ? splits[3] : "";

        //read STR file
        string sLine;
        string[] splitsLine;
        int code;
        DeviShotSurpacString surpacString;
        double x, y, z;

        surpacString = new DeviShotSurpacString(strings.Count + 1);

        while ((sLine = reader.ReadLine()) != null)
        {
          if (sLine.Trim() == "")
            continue;

          splitsLine = sLine.Split(delimiterChars);
          // Every non-blank line after the first must start with an integer, or the exception ends
          // the read.
          code = int.Parse(splitsLine[0]);

          if (splitsLine.Length >= 4)
          {
            int val;
            if (int.TryParse(splitsLine[0], out val))
            {
              int val1, val2, val3;
              if (int.TryParse(splitsLine[1], out val1))
              {
                if (int.TryParse(splitsLine[2], out val2))
                {
                  if (int.TryParse(splitsLine[3], out val3))
                  {
                    // Only integer zeros count as a separator. "0,0,0,0" closes a string, but
                    // "0,0.000,0.000,0.000" fails the integer parses and is read as a point.
                    if (val == 0 && val1 == 0 && val2 == 0 && val3 == 0)
                    {
                      if (surpacString._Points.Count > 0)
                        strings.Add(surpacString);
                      // Numbered from the kept count, so numbers stay consecutive even when empty
                      // strings are dropped.
                      surpacString = new DeviShotSurpacString(strings.Count + 1);
                      continue;
                    }
                  }
                }
              }
            }
          }

          x = double.Parse(splitsLine[2], CultureInfo.InvariantCulture);
          y = double.Parse(splitsLine[1], CultureInfo.InvariantCulture);
          z = double.Parse(splitsLine[3], CultureInfo.InvariantCulture);
          surpacString._Points.Add(new T3DVector(x, y, z));
          if (splitsLine.Length > 4)
          {
            // A fifth field sets the hole ID, and the last such record in a string decides the
            // value.
            surpacString._HoleID = splitsLine[4];
          }
        }
        reader.Close();
      }
      return true;
    }





    /// <summary>
    /// Skips the header and title lines. Each non-zero record adds a point, and a code-0 record
    /// closes the current string under the code of its last point. Repeated code-0 lines add no
    /// empty strings. For example, "3,200,100,5" gives (100,200,5), or (200,100,5) when
    /// reverseCoordinates is set.
    /// </summary>
    private static bool ReadTextSurpacStrings(string filename, bool reverseCoordinates, out List<SurpacString> strings, out string errorMsg)
    {
      Char[] delimiterChars = { ',' };

      errorMsg = "";
      strings = new List<SurpacString>();

      using (StreamReader reader = new StreamReader(filename))
      {
        string sVersion = reader.ReadLine();

        String[] splits = sVersion.Split(delimiterChars);
        String _Version = splits.Length >= 1 ? splits[0] : "";
        String tempA = splits.Length > 1 ? splits[1] : "";
        String tempB = splits.Length > 2 ? splits[2] : "";
        String tempC = splits.Length > 3 ? splits[3] : "";

        string sTitle = reader.ReadLine();  

        //read STR file
        string sLine;
        string[] splitsLine;
        int code;
        int nPrevPrevCode = 0;
        List<T3DVector> list = new List<T3DVector>();
        double x, y, z;
        

        while ((sLine = reader.ReadLine()) != null)
        {
          if (sLine.Trim() == "")
            continue;

          splitsLine = sLine.Split(delimiterChars);
          code = int.Parse(splitsLine[0]);
          
          if (code == 0)   // End of Section
          {
            if (list.Count > 0)
            {
              strings.Add(new SurpacString(nPrevPrevCode, list));
              list = new List<T3DVector>();
            }
          }
          else
          {
            // Remembers the latest non-zero code, because the closing record carries 0 and cannot
            // supply the string's code.
            nPrevPrevCode = code;
            x = double.Parse(splitsLine[2], CultureInfo.InvariantCulture);
            y = double.Parse(splitsLine[1], CultureInfo.InvariantCulture);
            z = double.Parse(splitsLine[3], CultureInfo.InvariantCulture);

            list.Add(reverseCoordinates ? new T3DVector(y, x, z) : new T3DVector(x, y, z));
          }
        }
      
        reader.Close();
      }
      return true;
    }


    /// <summary>
    /// The header ends at a line break, the title ends at a null character, and a 4-byte integer
    /// follows before the vertex records. A code-0 record closes a non-empty string. A code-0
    /// record with no pending points ends the loop, so the codes 1,1,0,0 give one two-point string
    /// and then stop.
    /// </summary>
    private static bool ReadBinarySurpacStrings(string filename, bool reverseCoordinates, out List<SurpacString> strings, out string errorMsg)
    {
      Char[] delimiterChars = { ',' };

      errorMsg = "";
      strings = new List<SurpacString>();

      using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
      {
        using (BinaryReader reader = new BinaryReader(stream))
        {
          string sVersion = ReadLine(reader);
          String[] splits = sVersion.Split(delimiterChars);
          String _Version = splits.Length >= 1 ? splits[0] : "";
          String tempA = splits.Length > 1 ? splits[1] : "";
          String tempB = splits.Length > 2 ? splits[2] : "";
          String tempC = splits.Length > 3 ? splits[3] : "";
          string sTitle = ReadToNull(reader);
          // Read to move the stream onto the first vertex record.
          int nLastCode = ReadInt32(reader);
          int nPrevPrevCode = 0;
          List<T3DVector> list = new List<T3DVector>();
          while (true)
          {
            int code;
            T3DVector p;
            string layer;
            ReadVertexLine(reader, reverseCoordinates, out code, out p, out layer);
            if (code == 0)
            {
              if (list.Count <= 0)
                break;
              strings.Add(new SurpacString(nPrevPrevCode, list));
              list = new List<T3DVector>();
            }
            else
            {
              nPrevPrevCode = code;
              list.Add(p);
            }
          }
          reader.Close();
        }
        stream.Close();
      }
      return true;
    }
    #endregion


    #region -------------------- Read Surpac DTM FILE ----------------------------


    /// <summary>
    /// nPoints and nEntities stay 0 on every failure path. The strings file is named in the DTM
    /// header and resolved against the DTM file's folder. If it is missing, the method returns
    /// stImportSurpacDtmMissingStrFile and adds nothing.
    /// </summary>
    public bool ImportDTMFile(string filename, BaseEntityOwner owner, bool reverseCoordinates, out string errorMsg, out int nPoints, out int nEntities)
    {
      nPoints = 0;
      nEntities = 0;

      string strFilename;
      List<SurpacTriangulation> surfaces;
      if (!ReadDTMFile(filename, out strFilename, out surfaces, out errorMsg))
        return false;

      //open the DTM strings file
      string sFilename = Path.Combine(Path.GetDirectoryName(filename), strFilename);
      if (!File.Exists(sFilename))
      {
        errorMsg = StrResources.stImportSurpacDtmMissingStrFile;
        return false;
      }
      List<SurpacString> strings;
      if (!ReadSurpacStrings(sFilename, reverseCoordinates, out strings, out errorMsg))
        return false;

      //convert strings into single vertex list
      List<T3DVector> vertex = new List<T3DVector>();
      foreach (SurpacString s in strings)
      {
        vertex.AddRange(s._Points);
        // Appends one vertex from the parameterless constructor after each string. For example,
        // strings of 3 and 2 points give 3+1+2+1 = 7 vertices, and the first point of the second
        // string sits at index 4.
        vertex.Add(new T3DVector());
      }

      //update mesh references
      foreach (SurpacTriangulation sFace in surfaces)
      {
        foreach (EVMeshTriRef resFace in sFace._Tri)
        {
          for (int i = 0; i < 3; i++)
          {
            // Shifts 1-based edge and vertex indices to 0-based, so file index 5 becomes list
            // index 4. The triangulations are changed in place before any mesh is built.
            resFace._Edges[i]--;
            resFace._Vertices[i]--;
          }
        }
      }

      //import the triangulation
      nPoints = vertex.Count;
      _Owner = owner;
      _Owner.UndoManager.BeginTransaction(StrResources.stImportSurpacEntities); // Start Undo Wrapper
      foreach (SurpacTriangulation sFace in surfaces)
      {
        // Each surface's mesh is built from the same vertex list, with only its own triangles, on
        // a layer such as "Surpac_Mesh_2".
        EVConnectedMesh face = new EVConnectedMesh(vertex, sFace._Tri);
        face.Layer = SetLayer("Surpac_Mesh_" + sFace._Code.ToString());
        
        _Owner.AddEntity(face, false);
        _Owner.UndoManager.MarkForAddUndo(face);

        nEntities++;
      }
      owner.UndoManager.CommitTransaction(); // End Undo Wrapper


      errorMsg = "";
      return true;
    }






    /// <summary>
    /// Uses the same layout probe and error handling as ReadSurpacStrings, but for DTM files.
    /// </summary>
    private bool ReadDTMFile(string filename, out string strFilename, out List<SurpacTriangulation> surfaces, out string errorMsg)
    {
      if (!File.Exists(filename))
      {
        strFilename = "";
        surfaces = null;
        errorMsg = StrResources.stFileDoesNotExist;
        return false;
      }
      try
      {
        if (IsTextDtmFile(filename))
          return ReadTextDTMFile(filename, out strFilename, out surfaces, out errorMsg);
        else
          return ReadBinaryDTMFile(filename, out strFilename, out surfaces, out errorMsg);
      }
      catch (Exception ex)
      {
        strFilename = "";
        surfaces = null;
        errorMsg = StrResources.stSTRFileError + ex.Message;
        return false;
      }
    }





    /// <summary>
    /// The strings file name is the text before the first comma of the first ';' part of the
    /// header, so "pit.str,12;x" gives "pit.str". After a skipped second line, "OBJECT,n" starts
    /// surface n and the next line must begin "TRISOLATION". Triangle lines follow until "END". A
    /// surface with no triangles is not added.
    /// </summary>
    private bool ReadTextDTMFile(string filename, out string strFilename, out List<SurpacTriangulation> surfaces, out string errorMsg)
    {
      Char[] delimiterChars = { ',' };

      strFilename = "";
      errorMsg = "";
      surfaces = new List<SurpacTriangulation>();

      using (StreamReader reader = new StreamReader(filename))
      {
        //read header line with strings file
        string sFileInfo = reader.ReadLine();
        string[] strInfo = sFileInfo.Split(";".ToCharArray());                          //split header
        if (strInfo.Length >= 1)
        {
          string[] strStrings = strInfo[0].Split(delimiterChars);
          strFilename = strStrings.Length >= 1 ? strStrings[0] : "";             //get strings file name
          string strSizes = strStrings.Length > 1 ? strStrings[1] : "";          //get strings file sizes
        }

        // second header line with version answer
        reader.ReadLine();  

        //read DTM file

        string sLine;

        List<EVMeshTriRef> triangulation = new List<EVMeshTriRef>();
        int nSurface = 0;

        while ((sLine = reader.ReadLine()) != null)
        {
          if (sLine.Trim() == "")
            continue;

          // A line such as "OBJECTX,1" passes this prefix test but fails the exact field check
          // below and throws.
          if (sLine.StartsWith("OBJECT"))    //start of new surface
          {
            if (triangulation.Count > 0)
            {
              surfaces.Add(new SurpacTriangulation(nSurface, triangulation));
            }
            triangulation = new List<EVMeshTriRef>();
            string[] objStrings = sLine.Split(delimiterChars);
            if (objStrings[0] != "OBJECT")
              throw new InvalidDataException("Expecting keyword 'OBJECT'"); 
            nSurface = int.Parse(objStrings[1]);
            sLine = reader.ReadLine();
            objStrings = sLine.Split(delimiterChars);
            if (objStrings[0] != "TRISOLATION")
              throw new InvalidDataException("Expecting keyword 'TRISOLATION'");

          }
          else
          {
            if (sLine.Trim() == "END")   //end of file
            {
              if (triangulation.Count > 0)
              {
                surfaces.Add(new SurpacTriangulation(nSurface, triangulation));
              }
              break;
            }

            //Create triangles
            string[] triStrings = sLine.Split(delimiterChars);
            // Field 0 is ignored. Four fields give three vertex indices, and any other count reads
            // fields 1 to 6, so a line with fewer than seven fields throws.
            if (triStrings.Length == 4)
              triangulation.Add(new EVMeshTriRef(int.Parse(triStrings[1], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[2], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[3], CultureInfo.InvariantCulture)));
            else
              triangulation.Add(new EVMeshTriRef(int.Parse(triStrings[1], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[2], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[3], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[4], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[5], CultureInfo.InvariantCulture),
                                            int.Parse(triStrings[6], CultureInfo.InvariantCulture)));
          }
        }

        reader.Close();
      }
      return true;
    }


    /// <summary>
    /// Reads characters through the reader's decoding until CR or LF, takes a CR followed by LF as
    /// one break, and returns the trimmed text. Reaching the end of the stream before a break makes
    /// ReadChar throw.
    /// </summary>
    private static string ReadLine(BinaryReader br)
    {
      string res = "";
      while (true)
      {
        char c = br.ReadChar();
        if (c == '\r' || c == '\n')
        {
          // PeekChar returns -1 at the end of the stream, which is not '\n', so nothing more is
          // read.
          int next = br.PeekChar();
          if (c == '\r' && next == '\n')
            br.ReadChar();
          return res.Trim(); 
        }
        res = res + c;
      }
    }

    /// <summary>
    /// Reads until a null character and returns the trimmed text without it. There is no
    /// end-of-stream check, so a missing terminator ends in an exception.
    /// </summary>
    private static string ReadToNull(BinaryReader br)
    {
      string res = "";
      while (true)
      {
        char c = br.ReadChar();
        if (c == 0)
        {
          return res.Trim();
        }
        res = res + c;
      }
    }

    /// <summary>
    /// Compares single bytes with the char and leaves the stream just after the first match.
    /// Returns false once the stream is used up.
    /// </summary>
    private static bool ReadToChar(BinaryReader br, char c)
    {
      while (br.BaseStream.Position < br.BaseStream.Length)
      {
        if (br.ReadByte() == c)
          return true;
      }
      return false; // end of file reached or failed to find it
    }

    /// <summary>
    /// Looks for 'E', 'N', 'D' and a null and leaves the stream right after them. On a mismatch the
    /// search resumes after the byte that failed.
    /// </summary>
    private static bool ReadUntilEND(BinaryReader br)
    {
      while (br.BaseStream.Position < br.BaseStream.Length)
      {
        if (ReadToChar(br, 'E'))
        {
          if (br.ReadByte() == 'N' && br.ReadChar() == 'D' && br.ReadChar() == '\0')
            return true;
        }
      }

      return false; // end of file reached or failed to find it
    }

    /// <summary>
    /// Consumes 32 bytes: one 8-byte integer and three doubles, read in the reader's native byte
    /// order. An all-zero check gives the same answer in either byte order.
    /// </summary>
    private static bool ReadZeroSeparator(BinaryReader br)
    {
      long lZero = br.ReadInt64();                                                   //8 byte integer 0
      double zero1 = br.ReadDouble(); double zero2 = br.ReadDouble(); double zero3 = br.ReadDouble();     //3 doubles = coordinates
      return (lZero == 0 && zero1 == 0 && zero2 == 0 && zero3 == 0);                  //check they are zero
    }
 
    /// <summary>
    /// Compares the next four bytes with a fixed marker. If fewer than four bytes remain, ReadBytes
    /// returns a shorter array and the indexing throws.
    /// </summary>
    private static bool ReadEndString(BinaryReader br)
    {
      byte[] bytes = br.ReadBytes(4);
      return (bytes[0] == 0x45 && bytes[1] == 0x4e && bytes[2] == 0x44 && bytes[3] == 0x00);
    }


    /// <summary>
    /// Values are stored big-endian, so the bytes are reversed before BitConverter, which reads the
    /// host order. For example, 00 00 00 03 gives 3. A short read makes ToInt32 throw.
    /// </summary>
    private static int ReadInt32(BinaryReader br)
    {
      byte[] bytes = br.ReadBytes(4);
      Array.Reverse(bytes);
      return BitConverter.ToInt32(bytes, 0);
    }

    /// <summary>
    /// Same byte reversal as ReadInt32, applied to 8 bytes.
    /// </summary>
    private static double ReadDouble(BinaryReader br)
    {
      byte[] bytes = br.ReadBytes(8);
      Array.Reverse(bytes);
      return BitConverter.ToDouble(bytes, 0);
    }

    /// <summary>
    /// A 17-byte record: a leading integer that is read past, three vertex indices, then a zero
    /// byte, which is checked. C# evaluates the constructor arguments left to right, so they keep
    /// file order.
    /// </summary>
    private static EVMeshTriRef ReadTriangleLine(BinaryReader br)
    {
      int layer = ReadInt32(br);
      EVMeshTriRef item = new EVMeshTriRef(ReadInt32(br), ReadInt32(br), ReadInt32(br));
      byte d = br.ReadByte();
      if (d != 0)
        throw new Exception("ReadTriangleLine: bad format");
      return item;
    }

    /// <summary>
    /// The 29-byte form used when the surface declares neighbours: three more indices follow the
    /// three vertex indices.
    /// </summary>
    private static EVMeshTriRef ReadFullTriangleLine(BinaryReader br)
    {
      int layer = ReadInt32(br);
      EVMeshTriRef item = new EVMeshTriRef(ReadInt32(br), ReadInt32(br), ReadInt32(br), ReadInt32(br), ReadInt32(br), ReadInt32(br));
      byte d = br.ReadByte();
      if (d != 0)
        throw new Exception("ReadTriangleLine: bad format");
      return item;
    }

    /// <summary>
    /// A record holds the code, big-endian x, y and z, then null-terminated text. With
    /// reverseCoordinates, x and y swap places in the point.
    /// </summary>
    private static void ReadVertexLine(BinaryReader br, bool reverseCoordinates, out int code, out T3DVector p, out string layer)
    {
      code = ReadInt32(br);
      double x = ReadDouble(br);
      double y = ReadDouble(br);
      double z = ReadDouble(br);
      p = reverseCoordinates ? new T3DVector(y, x, z) : new T3DVector(x, y, z);
      layer = ReadToNull(br);
    }


    /// <summary>
    /// Splits at the first '=' only, so "closed=yes" gives "closed" and "yes". Text without '='
    /// gives two empty strings.
    /// </summary>
    private static void SplitKeyValue(string s, out string key, out string value)
    {
      int i = s.IndexOf("=");
      if (i == -1)
      {
        key = "";
        value = "";
        return;
      }
      key = s.Substring(0, i);
      value = s.Substring(i + 1, s.Length - i - 1);
    }

    /// <summary>
    /// Each comma field is matched by prefix, and its value counts as true for "true" or "yes" in
    /// any letter case. A later field overrides an earlier one. The binary DTM reader uses only
    /// neighbours, which picks the triangle record size.
    /// </summary>
    private static void SplitAttributes(string attributes, out bool neighbours, out bool validated, out bool closed)
    {
      neighbours = false;
      validated = false;
      closed = false;
      string[] all = attributes.Split(new char[] { ',' });
      string key, value;
      foreach (string s in all)
      {
        if (s.StartsWith("neighbours"))
        {
          SplitKeyValue(s, out key, out value);
          neighbours = value.ToLower() == "true" || value.ToLower() == "yes";
        }
        if (s.StartsWith("validated"))
        {
          SplitKeyValue(s, out key, out value);
          validated = (value.ToLower() == "true" || value.ToLower()== "yes");
        }
        if (s.StartsWith("closed"))
        {
          SplitKeyValue(s, out key, out value);
          closed = (value.ToLower() == "true" || value.ToLower()== "yes");
        }
      }
    }


    /// <summary>
    /// After the null-terminated header, the stream is moved past the END marker. Each surface then
    /// holds its number, attribute text and records that each begin with code 3. Any other code
    /// ends the surface: -1 ends the file, and a different value starts the next surface. Every
    /// surface is added even without triangles, so the codes 3,3,-1 give one two-triangle surface
    /// and stop.
    /// </summary>
    private static bool ReadBinaryDTMFile(string filename, out string strFilename, out List<SurpacTriangulation> surfaces, out string errorMsg)
    {
      Char[] delimiterChars = { ',' };

      strFilename = "";
      errorMsg = "";
      surfaces = new List<SurpacTriangulation>();

      using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
      {
        using (BinaryReader reader = new BinaryReader(stream))
        {
          //read header line with strings file
          string sFileInfo = ReadToNull(reader);
          string[] strInfo = sFileInfo.Split(";".ToCharArray());                          //split header
          if (strInfo.Length >= 1)
          {
            string[] strStrings = strInfo[0].Split(delimiterChars);
            strFilename = strStrings.Length >= 1 ? strStrings[0] : "";             //get strings file name
            string strSizes = strStrings.Length > 1 ? strStrings[1] : "";          //get strings file sizes
          }

          // second header line with version answer
          if (!ReadUntilEND(reader))
            throw new Exception("Format error: zero separator");

          //read DTM file

          int preamble, nSurface;
          byte objMarker;
          List<EVMeshTriRef> triangulation = new List<EVMeshTriRef>();
          bool done;

          // These four fields are read to move past the block before the first surface. The loop
          // below reads its own values.
          preamble = ReadInt32(reader);
          nSurface = ReadInt32(reader);                      //surface Number
          objMarker = reader.ReadByte();
          preamble = ReadInt32(reader); 

          triangulation = new List<EVMeshTriRef>();
          done = false;

          do
          {
            nSurface = ReadInt32(reader);
            string attributes = ReadToNull(reader);
            bool neighbours, validated, closed;
            SplitAttributes(attributes, out neighbours, out validated, out closed);
            int code;
            do // 03 marks the start of triangle list  for current surface
            {
              code = ReadInt32(reader);
              if (code == 3)
                triangulation.Add(neighbours ? ReadFullTriangleLine(reader): ReadTriangleLine(reader));
            }
            while (code == 3);

            surfaces.Add(new SurpacTriangulation(nSurface, triangulation));
            triangulation = new List<EVMeshTriRef>();
            done = (code == -1);
            preamble = code;
          }
          while (!done);

          reader.Close();
        }
        stream.Close();
      }
      return true;
    }
    #endregion




#region ******* FILE TYPE DETECTION *******

    /// <summary>
    /// Reports binary when the first character after the second line break is null. A file with
    /// nothing there leaves the buffer at '\0' and is also reported as binary.
    /// </summary>
    private static bool IsTextStrFile(string filename)
    {
      Char[] buffer = new Char[1];

      using (StreamReader reader = new StreamReader(filename))
      {
        reader.ReadLine();  // get past the 1st line
        reader.ReadLine();   // skip over the title line holding a variable number of characters
        reader.Read(buffer, 0, 1);
        reader.Close();
      }


      bool bIsText = buffer[0] != 0;
      return bIsText;
    }


    /// <summary>
    /// Same test as IsTextStrFile, made on the first character after the first line break.
    /// </summary>
    private static bool IsTextDtmFile(string filename)
    {
      Char[] buffer = new Char[1];

      using (StreamReader reader = new StreamReader(filename))
      {
        reader.ReadLine();  // get past the 1st line
        reader.Read(buffer, 0, 1);
        reader.Close();
      }

      return buffer[0] != 0;
    }

    #endregion
  }


  /// <summary>
  /// The parameterless constructor leaves _Points null. ImportFile removes the closing point from
  /// this list in place.
  /// </summary>
  public class SurpacString
  {
    public int _Code;
    public List<T3DVector> _Points;

    public SurpacString()
    {
    }

    public SurpacString(int code, List<T3DVector> points)
    {
      _Code = code;
      _Points = points;
    }
  }

  /// <summary>
  /// The code constructor starts with an empty point list, and _HoleID stays null until a record
  /// carries a fifth field.
  /// </summary>
  public class DeviShotSurpacString : SurpacString
  {
    public string _HoleID;
    
    public DeviShotSurpacString()
    {
    }

    public DeviShotSurpacString(int code) : base(code, new List<T3DVector>())
    {
    }
  }


  /// <summary>
  /// Holds the surface number and its triangle references. ImportDTMFile decrements these
  /// references in place before building meshes.
  /// </summary>
  internal class SurpacTriangulation
  {
    public int _Code;
    public List<EVMeshTriRef> _Tri;

    public SurpacTriangulation()
    {
    }

    public SurpacTriangulation(int code, List<EVMeshTriRef> tri)
    {
      _Code = code;
      _Tri = tri;
    }

  }
}
