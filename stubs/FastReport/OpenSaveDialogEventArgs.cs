// Stand-in for FastReport's OpenSaveDialogEventArgs: the file a designer open/save dialog works on.
using System;

namespace FastReport.Design
{
    public class OpenSaveDialogEventArgs : EventArgs
    {
        public string FileName { get; set; }

        public bool Cancel { get; set; }

        public OpenSaveDialogEventArgs(string fileName)
        {
            FileName = fileName;
        }
    }
}
