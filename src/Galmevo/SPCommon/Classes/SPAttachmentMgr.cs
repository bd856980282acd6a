/*
 * Keeps a list of file attachments inside an .spf data file. Each file's bytes are stored as a
 * stream named after the attachment's GUID under the Attachments folder, and an XML index of the
 * list is kept in a contents stream. Adding and removing change the list, change the stream, then
 * rewrite the index, all inside one update bracket, while images are read back inside a read
 * bracket. LoadContents rebuilds the list from the index and must run before list indexes are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuateLio;
using System.IO;
using System.Drawing;
using Calnoza.Utils.IO;
using System.Reflection;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Classes
{
	/// <summary>
	/// Summary description for SPAttachmentMgr.
	/// </summary>
	/// 
	[XSerializable]
	public class SPAttachmentMgr : IXmlSerializable
	{
		#region Variables
		//Data
		private DataFileMgr _DataFileMgr = null;
		private List<SPAttachment> _Attachments = new List<SPAttachment>();
		#endregion
		#region Constructors
		public SPAttachmentMgr()
		{
		}
		
		public SPAttachmentMgr(DataFileMgr dataFileMgr)
		{
			_DataFileMgr = dataFileMgr;
		}
		#endregion

		#region Properties
		public List<SPAttachment> Attachments
		{
			get { return _Attachments; }
		}
		public DataFileMgr DataFileMgr
		{
			get { return _DataFileMgr; }
			set { _DataFileMgr = value; }
		}
		/// <summary>
		/// True only when a data file manager exists and its filename ends in .spf, compared
		/// case-insensitively.
		/// </summary>
		public bool IsReady
		{
			get 
			{ 
				return 
					_DataFileMgr != null && 
					_DataFileMgr.Filename != "" &&
					(Path.GetExtension(_DataFileMgr.Filename).ToLower().Equals(".spf") ); 
			}
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Only the file name part is kept in the attachment, while the stream is copied from the
		/// full path. The list changes first so the index written by SaveContents includes the new
		/// entry.
		/// </summary>
		public void AddAttachment(string filename)
		{
			SPAttachment att = new SPAttachment(Path.GetFileName(filename));
			_Attachments.Add(att);

			_DataFileMgr.BeginUpdate();
			try
			{
				// The B format puts the GUID in braces, and that text becomes the stream name used
				// again by remove and the read methods.
				_DataFileMgr.UpdateStream(@"\Attachments\" + att.Guid.ToString("B"), new FileStream(filename, FileMode.Open));
				SaveContents();
			}
			finally
			{
				_DataFileMgr.EndUpdate();
			}
		}

		/// <summary>
		/// An index out of range throws from the list before any stream is touched.
		/// </summary>
		public void RemoveAttachment(int i)
		{
			Guid guid = _Attachments[i].Guid;
			_Attachments.RemoveAt(i);

			_DataFileMgr.BeginUpdate();
			try
			{
				_DataFileMgr.RemoveStream(@"\Attachments\" + guid.ToString("B"));
				SaveContents();
			}
			finally
			{
				_DataFileMgr.EndUpdate();
			}
		}

		/// <summary>
		/// A negative index gives an empty string here, null from GetImage and no action in
		/// SaveImage.
		/// </summary>
		public string GetExtension(int i)
		{
			if(i<0) return "";
			return Path.GetExtension(_Attachments[i].Filename);
		}

		public Image GetImage(int i)
		{
			if(i<0) return null;

			_DataFileMgr.BeginRead();
			try
			{
				// Returning from inside try still runs EndRead in the finally block.
				return _DataFileMgr.GetBitmapFromFile(@"\Attachments\" + _Attachments[i].Guid.ToString("B"));
			}
			finally
			{
				_DataFileMgr.EndRead();
			}
		}

		public void SaveImage(int i, string filename)
		{
			if (i < 0) return;

			_DataFileMgr.BeginRead();
			try
			{
				MemoryStream ms = _DataFileMgr.GetStreamFromFile(@"\Attachments\" + _Attachments[i].Guid.ToString("B"));
#pragma warning disable SEC0115	// false positive
				// create file
				using (FileStream destFile = new FileStream(filename, FileMode.Create))
				{
					// save data to file
					destFile.Write(ms.ToArray(), 0, (int)ms.Length);
				}
#pragma warning restore SEC0115
			}
			finally
			{
				_DataFileMgr.EndRead();
			}
		}

		#endregion
		#region Private methods
		/// <summary>
		/// Filters assemblies for the reader by simple name, which is the text before the first
		/// comma of the full name, lowercased. It matches either on the substrings or on the exact
		/// names listed here.
		/// </summary>
		private bool CheckAssemblyForLoad(System.Reflection.Assembly asm)
		{
			string[] parts = asm.FullName.Split(new char[]{','});
			string name = parts[0].ToLower();

			return (name.Contains("shotplus") || name.Contains("calnoza") || name.Contains("galmevo") || name == "rmlibrary" || name == "evlibrary" || name == "commondesign" || name == "spcommon");
		}

		private void SaveContents()
		{
			// Save contents to memory
			MemoryStream mmStream = new MemoryStream();
			// The index is the XML produced by WriteXml for this object, which is only the
			// attachment list.
			using (XmlExtendedWriter xw = new XmlExtendedWriter(mmStream, System.Text.Encoding.UTF8))
			{
				xw.WriteRoot(this);
				xw.Flush();

				// Save memory to file
				mmStream.Position = 0;
				// Called after Flush, with the stream rewound to position 0, so UpdateStream reads
				// the whole XML from the start.
				_DataFileMgr.UpdateStream(@"\Attachments\contents.txt", mmStream);
			}
		}

		public void LoadContents()
		{
			// Clears first, so a non-.spf file or a missing index leaves an empty list rather than
			// stale entries.
			_Attachments.Clear();
			if (string.IsNullOrEmpty(_DataFileMgr.Filename) || Path.GetExtension(_DataFileMgr.Filename).ToLower() != ".spf")
				return;
	
			_DataFileMgr.BeginRead();
			try
			{
				using (MemoryStream mmStream = _DataFileMgr.GetStream(@"\Attachments\contents.txt"))
				{
					if (mmStream == null) return;

					XmlExtendedReader xr = new XmlExtendedReader(mmStream);
					xr.AddDefaultClasses(new OnCheckAssemblyDelegate(CheckAssemblyForLoad));
					xr.ReadRoot(this);
					xr.Close();
				}
			}
			finally
			{
				_DataFileMgr.EndRead();
			}
		}

		#endregion
		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xr = (XmlExtendedReader)reader;

			// Fills the existing list object, which is the one the Attachments property exposes.
			xr.ReadList("Attachments", _Attachments);
		}
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xw = (XmlExtendedWriter)writer;

			xw.WriteList("Attachments", _Attachments);
		}
		#endregion
	}
}
