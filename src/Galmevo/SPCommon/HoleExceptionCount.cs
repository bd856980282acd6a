/*
 * Pairs a caption string with an integer count and has an empty public constructor, so it can be
 * built without arguments.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using static QuateLio.UndoManager;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
    public class HoleExceptionCount
    {
        public string Caption { get; set; }
        public int Count { get; set; }

        public HoleExceptionCount()
        {

        }
    }


}
