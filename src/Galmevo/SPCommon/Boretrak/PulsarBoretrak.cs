/*
 * Reads a Pulsar survey file that may hold several profiles. Each line is classed by its leading
 * id, in verbose or compact form. A Profile line starts a new SPBoreTrack, and Measurement lines
 * collect down-hole readings for it. A profile is finished by the next Profile line or by the end
 * of the stream. ProcessPulsar then turns its readings into chained 3D points and adds both track
 * and readings to the caller's lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Boretrak
{
	internal class PulsarBoretrak
	{
		string 	_DeviceName;
		List<SPBoreTrack> 	_RawBoretrakData;
        List<BoretrakProcessedInfoCollection> _ProcessedInfoData;

		enum PulsarDataType
		{ 
			Job,
			Date,
			Profile,
			Depth,
			Incrm,
			Measurement,
			Unknown
		}


		public static bool GetPulsarFile( string _CDUFile, string deviceName, List<SPBoreTrack> rawBoretrakData, 
											     List<BoretrakProcessedInfoCollection> processedInfoData)
		{
			PulsarBoretrak pb = new PulsarBoretrak();
			pb._DeviceName = deviceName;
			pb._RawBoretrakData = rawBoretrakData;
			pb._ProcessedInfoData = processedInfoData;

			bool bGotFile = false;

			// Only the raw list is cleared before reading; on a false result both lists are
			// cleared and an error box is shown.
			pb._RawBoretrakData.Clear();
			using (StreamReader sReader = System.IO.File.OpenText(_CDUFile))
			{
				bGotFile = pb.ReadPulsarFile(sReader);
				if (! bGotFile)
				{
					pb._RawBoretrakData.Clear();
					pb._ProcessedInfoData.Clear();
					DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(Properties.StrResources.stFileAccessError,_CDUFile));
				}

				sReader.Close();
			}
			return bGotFile;
		}

		/// <summary>
		/// Both arrays follow the enum order, so index i holds the ids of enum value i, and the
		/// sixth entry, Sonde or 4,7, marks a Measurement line. Depth lines are recognised but have
		/// no case in ReadPulsarFile, so their values are not used.
		/// </summary>
		readonly string[] verbose_line_ids = new string[] {"Job", "Date", "Profile", "Depth", "Incrm", "Sonde" };
		readonly string[] compact_line_ids = new string[] {"4,1", "4,2", "4,3", "4,5", "4,6", "4,7" };

		PulsarBoretrak.PulsarDataType GetPulsarDataType(ref string str)
		{  
			foreach (PulsarDataType dt in Enum.GetValues(typeof(PulsarDataType)) )
			{
				// Unknown's index equals the array length, which ends the search.
				if ((int) dt >= verbose_line_ids.Length)
					break;
				if (str.StartsWith(verbose_line_ids[(int) dt]))
				{
					// A verbose id is one token, but a compact id contains its own comma, so two
					// GetToken calls are made for it, leaving the value text in str.
					QuateLio.Utilities.GetToken(ref str, ',');
					return dt;
				}
				else
				{
					if (str.StartsWith(compact_line_ids[(int) dt]))
					{
						QuateLio.Utilities.GetToken(ref str, ',');
						QuateLio.Utilities.GetToken(ref str, ',');
						return dt;
					}
				}
			}

			return PulsarBoretrak.PulsarDataType.Unknown;
		}


		/// <summary>
		/// Expects depth, then the X value, then the Y value, comma separated, in invariant format.
		/// Returns null for an empty line, an unparsable value or a depth below 0.001, and the
		/// caller then skips the line.
		/// </summary>
		BoretrakProcessedInfoRec Pulsar_GetDownHoleData(string astr)
		{
			if (astr.Length == 0)
				return null;

			string[] tokens = astr.Split(new char[] { ',' });
					
			double zOff;
			if (!Double.TryParse(tokens[0], NumberStyles.Number, CultureInfo.InvariantCulture, out zOff))
				return null;

			double xOff;
			if (!Double.TryParse(tokens[1], NumberStyles.Number, CultureInfo.InvariantCulture, out xOff))
				return null;

			double yOff;
			if (!Double.TryParse(tokens[2], NumberStyles.Number, CultureInfo.InvariantCulture, out yOff))
				return null;

			if (zOff < 0.001)
				return null;

			var aRec = new BoretrakProcessedInfoRec();
			aRec.XOffset = xOff;
			aRec.YOffset = yOff;
			aRec.ZOffset = zOff;

			return aRec;
		}

		/// <summary>
		/// Copies the reading as read into the raw record (depth as Length, Y as Pitch, X as Roll).
		/// It then replaces the reading's offsets with the end of a segment from startPt. The
		/// segment's angles are X and 180 minus Y, in degrees converted to radians, and its length
		/// is the depth gained since lastDepth, e.g. readings at depths 3 and 5 give segments of 3
		/// and 2.
		/// </summary>
		void Pulsar_Processing(BoretrakProcessedInfoRec Pre, BoreTrackRecord Raw, ref double lastDepth, T3DVector startPt)
		{
			Raw.Length = Pre.ZOffset;
			Raw.Pitch = Pre.YOffset;
			Raw.Roll = Pre.XOffset;

			var pVec = new PolarVector();
			pVec.AssignStart(startPt);
			pVec.AssignFromAngles(Pre.XOffset * Math.PI / 180.0, (180.0 - Pre.YOffset) * Math.PI / 180.0, Pre.ZOffset - lastDepth);
			T3DVector pEnd = pVec.GetEndPoint();

			// Moves lastDepth on so the next call measures its segment from this depth.
			lastDepth = Pre.ZOffset;
			Pre.XOffset = pEnd.X;
			Pre.YOffset = pEnd.Y;
			Pre.ZOffset = pEnd.Z;
			Pre.Offset = Math.Sqrt(pEnd.X * pEnd.X + pEnd.Y * pEnd.Y);
		}

		// Pulsar Data Parsing
		private bool ReadPulsarFile(StreamReader sr)
		{
			if (sr.EndOfStream)
				return false;

			string pulsarDate = "";
			SPBoreTrack bt = null;
			BoretrakProcessedInfoCollection info = null;
			int cnt = 0;
		
			do
			{
				string line = sr.ReadLine();
				cnt++;
				// Top and end markers and blank lines are not classified, but the end-of-stream
				// check below still runs for them.
				if (line != "**TOP OF FILE**" && line != "**END OF FILE**" && line != "")
				{
					PulsarDataType type = GetPulsarDataType(ref line);
					switch (type)
					{
					case PulsarDataType.Date:
						pulsarDate = line;
						break;
					case PulsarDataType.Profile:
						// Finishes the previous profile first; on the first Profile line info is
						// null and ProcessPulsar returns at once.
						ProcessPulsar(info, bt);
						bt = new SPBoreTrack();
						bt.DeviceName = _DeviceName;
						bt.TrueRawData = false;
						bt.ID = Convert.ToInt32(line);
						bt.DataDate = pulsarDate;
						info = new BoretrakProcessedInfoCollection();
						info._BoretrakId = bt.ID;
						break;
					case PulsarDataType.Incrm:
						bt.RodLength = XmlConvert.ToDouble(line);
						break;
					case PulsarDataType.Measurement:
						BoretrakProcessedInfoRec aInfo = Pulsar_GetDownHoleData(line);
						if (aInfo != null)
							info._Data.Insert(0,aInfo);
						break;
					case PulsarDataType.Job:
						break;
					}
				}

				// The last profile is finished here because no later Profile line will close it.
				if (sr.EndOfStream)
					ProcessPulsar(info, bt);
			} while (!sr.EndOfStream);

			// True whenever the file had at least one line, even if no profile was built.
			return true;
		}

		void ProcessPulsar(BoretrakProcessedInfoCollection processedInfo, SPBoreTrack boretrak)
		{
			if (processedInfo == null || processedInfo._Data.Count == 0)	return;

			double lastDepth = 0;
			var startPt = new T3DVector();
			   
		    for (int i=0; i<processedInfo._Data.Count; i++)
            {
                BoretrakProcessedInfoRec aPreInfo = processedInfo._Data[i];
                var aRawInfo = new BoreTrackRecord();

                // Record i starts where record i-1 ended: the earlier Pulsar_Processing call has
                // already replaced i-1's offsets with its end point, so they are world coordinates
                // here. Record 0 starts at a new T3DVector.
                if (i > 0)
                {
                    BoretrakProcessedInfoRec lastPreInfo = processedInfo._Data[i - 1];
                    startPt.AssignValues(lastPreInfo.XOffset, lastPreInfo.YOffset, lastPreInfo.ZOffset);
                }

                Pulsar_Processing(aPreInfo, aRawInfo, ref lastDepth, startPt);
                boretrak.RawData.Add(aRawInfo);
            }
            _ProcessedInfoData.Add(processedInfo); 
			_RawBoretrakData.Add(boretrak);
        }
	}
}
