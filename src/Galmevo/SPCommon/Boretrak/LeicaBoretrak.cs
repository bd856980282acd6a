/*
 * Loads a Leica boretrak text export into lists that the caller owns. GetLeicaFile opens the file
 * and passes the reader to ReadLeicaFile. ReadLeicaFile turns each usable row into a processed
 * record (position, dip, azimuth, horizontal offset) and a raw record, and gathers them into one
 * SPBoreTrack. If the read fails, including on a parse error, both lists are emptied and an error
 * box is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Boretrak
{
	class LeicaBoretrak
	{
		private string 	_DeviceName;
		private List<SPBoreTrack> _RawBoretrakData;
        private List<BoretrakProcessedInfoCollection> _ProcessedInfoData;

        public static bool GetLeicaFile(string _CDUFile, string deviceName,
                                               List<SPBoreTrack> rawBoretrakData, List<BoretrakProcessedInfoCollection> processedInfoData)
		{
		
			var lb = new LeicaBoretrak();
			lb._DeviceName = deviceName;
			lb._RawBoretrakData = rawBoretrakData;
			lb._ProcessedInfoData = processedInfoData;

			bool bGotFile = false;

			// Only the raw list is emptied before reading; processed collections already in the
			// caller's list stay, and a successful read appends one more.
			lb._RawBoretrakData.Clear();
			try
			{
			using (StreamReader sReader = System.IO.File.OpenText(_CDUFile))
			{
				bGotFile = lb.ReadLeicaFile(sReader);
				if (! bGotFile)
				{
					lb._RawBoretrakData.Clear();
					lb._ProcessedInfoData.Clear();
					DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(Properties.StrResources.stFileAccessError,_CDUFile));
				}

				sReader.Close();
			}
			}
			catch (Exception)
			{
				bGotFile = false;
				lb._RawBoretrakData.Clear();
				lb._ProcessedInfoData.Clear();
				DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(Properties.StrResources.stFileAccessError,_CDUFile));
			}
			return bGotFile;
		}

        private bool ReadLeicaFile(StreamReader sr)
		{
			bool result = false;
			var bt = new SPBoreTrack();
            var data = new List<SPBoreTrack>();
            var procInfo = new BoretrakProcessedInfoCollection();

            // The first line is treated as a header and dropped. On an empty file ReadLine gives
            // null, EndOfStream is true and the method returns false.
            string line = sr.ReadLine();  // Ignore header line (we hope)

            char[] delimiters = new char[] { ' ', ',', ';' };
			while (!sr.EndOfStream)
			{
				line = sr.ReadLine();

				// Spaces, commas and semicolons all separate fields, and a run of them counts as
				// one; rows with fewer than six fields are skipped.
				string[] Fields = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
				if (Fields.Length < 6)
					continue;

				//Time(s)	X(m)	Y(m)	Z(m)	Dip(deg)	Azi(deg)	
				double time = XmlConvert.ToDouble(Fields[0]);
				double x = XmlConvert.ToDouble(Fields[1]);
				double y = XmlConvert.ToDouble(Fields[2]);
				double z = XmlConvert.ToDouble(Fields[3]);
				double dip = XmlConvert.ToDouble(Fields[4]);
				double azi = XmlConvert.ToDouble(Fields[5]);

				// XmlConvert parses in invariant format and throws on bad text, which ends in
				// GetLeicaFile's catch. Rows with a non-positive time, or with any coordinate
				// exactly zero, are dropped.
				if (time > 0 && x != 0 && y != 0 && z != 0)
				{
					var pRec = new BoretrakProcessedInfoRec();
					var rRec = new BoreTrackRecord();

					pRec.XOffset = x;
					pRec.YOffset = y;
					pRec.ZOffset = z;
					pRec.Dip = dip;
					pRec.Azimuth = azi;
					// Horizontal distance from the vertical axis through the origin, e.g. x 3 and
					// y 4 give 5.
					pRec.Offset = Math.Sqrt(x * x + y * y);

					// The raw record reuses its fields: time goes into Length, y into Pitch and x
					// into Roll.
					rRec.Length = time;
					rRec.Pitch = y;
					rRec.Roll = x;

					procInfo._Data.Add(pRec);
					bt.RawData.Add(rRec);
				}
			}

			// All kept rows form a single track with ID 1; if no row was kept, nothing is added
			// and false is returned.
			if (bt.RawData.Count > 0)
			{
				result = true;
				bt.ID = 1;
				bt.DeviceName = _DeviceName;
				bt.TrueRawData = false;   
				_RawBoretrakData.Add(bt);
				_ProcessedInfoData.Add(procInfo);
			}
			return result;
		}
	}
}
