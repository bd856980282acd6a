/*
 * Plain data records for burden results: a per-profile summary, a per-distance burden sample and a
 * depth-located exceedance point. Each record copies itself through Clone, which builds an empty
 * instance and fills it with AssignData. AssignData throws if given any other type and never reads
 * its assign type. The properties ending in X return stored lengths passed through
 * UnitsMgr.Convert for display, leaving the fields unchanged.
 */
using System;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
   public class SPProfileRecord : ICloneable
   {
      public double MinPBurden;
      public double MinPBDepth;
      public double MaxPBurden;
      public double MaxPBDepth;
      public double AvgBurden;
      public double AngleCorr;
      public double Area;

      public SPProfileRecord()
      {
      }

      public object Clone()
      {
         SPProfileRecord mySPProfileRecord = new SPProfileRecord();
         mySPProfileRecord.AssignData(this, UndoManager.AssignDataType.Clone);
         return mySPProfileRecord;
      }

      /// <summary>
      /// assignType is not read, so clones, undo copies and other assignments all copy all seven
      /// fields alike.
      /// </summary>
      public void AssignData(object anObj, UndoManager.AssignDataType assignType)
      {
         SPProfileRecord myObj = anObj as SPProfileRecord;
         if (myObj == null)
         {
            throw new Exception("SPProfileRecord.AssignData anObj is not a SPProfileRecord");
         }
         MinPBurden = myObj.MinPBurden;
         MinPBDepth = myObj.MinPBDepth;
         MaxPBurden = myObj.MaxPBurden;
         MaxPBDepth = myObj.MaxPBDepth;
         AvgBurden = myObj.AvgBurden;
         AngleCorr = myObj.AngleCorr;
         Area = myObj.Area;
      }
   }

   public class BurdenValRec : ICloneable
   {
      public double Dist;
      public double Burden;
      public double VertMinDist;
      public double AbsVertMinDist;

      public BurdenValRec()
      {
      }

      /// <summary>
      /// Each X property converts on every read, so changing the unit setting changes what these
      /// return without touching Dist, Burden or the vertical distances.
      /// </summary>
      public double DistX => UnitsMgr.Convert(Dist, UnitType.Length);

      public double BurdenX => UnitsMgr.Convert(Burden, UnitType.Length);

      public double VertMinDistX => UnitsMgr.Convert(VertMinDist, UnitType.Length);

      public double AbsVertMinDistX => UnitsMgr.Convert(AbsVertMinDist, UnitType.Length);

      public enum BurdenType
      {
         Perpendicular,
         Absolute,
         ThreeD,
         Unspecified
      }

      public object Clone()
      {
         BurdenValRec myBurdenValRec = new BurdenValRec();
         myBurdenValRec.AssignData(this, UndoManager.AssignDataType.Clone);
         return myBurdenValRec;
      }

      public void AssignData(object anObj, UndoManager.AssignDataType assignType)
      {
         BurdenValRec myObj = anObj as BurdenValRec;
         if (myObj == null)
         {
            throw new Exception("BurdenValRec.AssignData anObj is not a BurdenValRec");
         }
         Dist = myObj.Dist;
         Burden = myObj.Burden;
         VertMinDist = myObj.VertMinDist;
         AbsVertMinDist = myObj.AbsVertMinDist;
      }

      /// <summary>
      /// The labels follow GetBurden's mapping: "Abs" shows VertMinDist and "3D" shows
      /// AbsVertMinDist, each to one decimal.
      /// </summary>
      public override string ToString()
      {
         return String.Format("Distance:{0:f1}, Burden:{1:f1}, Abs:{2:f1}, 3D:{3:f1}", Dist, Burden,
            VertMinDist, AbsVertMinDist);
      }

      /// <summary>
      /// Perpendicular returns Burden, Absolute returns VertMinDist and ThreeD returns
      /// AbsVertMinDist; Unspecified falls to the default branch and also returns Burden.
      /// </summary>
      public double GetBurden(BurdenType burdenType)
      {
         switch (burdenType)
         {
            case BurdenType.Perpendicular:
               return Burden;
            case BurdenType.Absolute:
               return VertMinDist;
            case BurdenType.ThreeD:
               return AbsVertMinDist;
            default:
               return Burden;
         }
      }
   }


   public class BurdenExceedanceRec : ICloneable, IComparable
   {
      public double Depth;
      public double Burden;
      public T3DVector BurdenPoint;

      public BurdenExceedanceRec()
      {
      }

      public double DepthX => UnitsMgr.Convert(Depth, UnitType.Length);

      public double BurdenX => UnitsMgr.Convert(Burden, UnitType.Length);



      public object Clone()
      {
         BurdenExceedanceRec myBurdenExceedanceRec = new BurdenExceedanceRec();
         // AssignData copies into the target's existing BurdenPoint through BurdenPoint.AssignData
         // instead of replacing the reference, and the default constructor leaves BurdenPoint
         // null, so the point has to be created before AssignData runs.
         myBurdenExceedanceRec.BurdenPoint = new T3DVector();
         myBurdenExceedanceRec.AssignData(this, UndoManager.AssignDataType.Clone);
         return myBurdenExceedanceRec;
      }

      public void AssignData(object anObj, UndoManager.AssignDataType assignType)
      {
         BurdenExceedanceRec myObj = anObj as BurdenExceedanceRec;
         if (myObj == null)
         {
            throw new Exception("BurdenValRec.AssignData anObj is not a BurdenExceedanceRec");
         }
         Depth = myObj.Depth;
         Burden = myObj.Burden;
         BurdenPoint.AssignData(myObj.BurdenPoint);
      }

      public override string ToString()
      {
         // Depth is printed under the label "Distance".
         return String.Format("Distance:{0:f1}, Burden:{1:f1}", Depth, Burden);
      }

      /// <summary>
      /// Records are ordered only by the Z coordinate of BurdenPoint, so Depth and Burden play no
      /// part in sorting; an argument that is not a BurdenExceedanceRec, including null, compares
      /// as equal and returns 0.
      /// </summary>
      public int CompareTo(object obj)
      {
         BurdenExceedanceRec myObj = obj as BurdenExceedanceRec;
         if (myObj == null)
         {
            return 0;
         }
         return BurdenPoint.Z.CompareTo(myObj.BurdenPoint.Z);
      }
   }
}
