/*
 * Builds a short display label for a deck list entry from its letter index and major number.
 */
using System;
using Galmevo.SPTunnels.Entities;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;
using System.Windows.Forms;
using Galmevo.SPTunnels.Properties;
using Calnoza.WinForms;
using QuateLio;
using System.Security.Cryptography;

namespace Galmevo.SPTunnels.Classes
{
  public class EdevDeckListItem
  {
    public SPTHole aHole;
    public int initIndex;
    public int major;
    public int minor;

    public string DetMajorID
    {
      get
      {
        // 65 is the code of 'A', so initIndex 0 gives "A" and initIndex 2 with major 7 gives "C7".
        // Indexes past 25 give characters other than letters.
        return ((char)(65 + initIndex)).ToString().ToUpper() + major.ToString();
      }
    }
  }
}
