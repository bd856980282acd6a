using System.IO;
using System.Text;

namespace Calnoza.WinForms
{
	public class FileUtils
	{
		public Stream OpenStream(string fileName) 
		{
			char[] chars = new char[5];
			// Returns null for a missing file or an XML file. The caller owns and must dispose any
			// stream returned.
			if (!File.Exists(fileName)) return null;
			Stream aFile = new FileStream(fileName, FileMode.Open);
			// leaveOpen is true, so disposing the reader leaves the FileStream usable.
			using (StreamReader sr = new StreamReader(aFile, Encoding.UTF8, true, 1024, true)) {
				sr.Read(chars, 0, 5);
				if (new string(chars) != "<?xml") {
					// Rewound so the caller reads from the start, not after the bytes the reader
					// buffered.
					aFile.Position = 0;
					return aFile;
				}
			}
			aFile.Dispose();
			return null;
		}
	}
}
