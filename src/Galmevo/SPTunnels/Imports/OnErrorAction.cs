/*
 * Declares the three choices on an error: abort, ignore or ask.
 */
using System.Data.OleDb;
using Galmevo.SPTunnels.Classes;


namespace Galmevo.SPTunnels.Imports
{
    enum OnErrorAction { abort, ignore, ask };
}
