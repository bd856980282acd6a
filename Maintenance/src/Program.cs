/*
 * Routes a command-line switch to a one-shot MaintenanceForm action, or else opens the maintenance
 * window. A recognised first argument runs its static helper and returns without starting the
 * message loop. With no arguments, AttemptSetArgs may fill them in before the form is created. Any
 * exception escaping Launch is shown in a message box.
 */
#region Imports
using System;
using System.Windows.Forms;
#endregion

namespace Maintenance
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main( string[] args )
		{
			try
			{
				Launch( args );
			}
			catch (Exception ex)
			{
				MessageBox.Show( ex.ToString(), "Unhandled exception during launch" );
			}
		}

		static void Launch( string[] args )
		{
			if (args.Length > 0)
			{
				// Switches are matched case-insensitively through ToLower. An unrecognised switch
				// falls through and goes to the form as ordinary arguments.
				if (args[0].ToLower() == "/postinstall")
				{
					MaintenanceForm.PostInstall( args );
					return;
				}
				else if (args[0].ToLower() == "/repair")
				{
					if (args.Length < 3)
						MessageBox.Show( "Missing arguments guid, promotion level", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					else
						MaintenanceForm.Repair( args[1], args[2] );

					return;
				}
				else if (args[0].ToLower() == "/checkproxy")
				{
					MaintenanceForm.CheckInternet();
					return;
				}
				else if (args[0].ToLower() == "/clearresourcecache")
				{
					MaintenanceForm.ClearResourceCache();
					return;
				}
				else if (args[0].ToLower() == "/showlog")
				{
					if (args.Length < 2)
						MessageBox.Show( "Missing argument application name", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					else
						MaintenanceForm.ShowLog( args[1] );

					return;
				}
				else if (args[0].ToLower() == "/showupdatelog")
				{
					MaintenanceForm.ShowUpdateLog();
					return;
				}
			}

			// AttemptSetArgs may replace args by reference. If the array is still empty, the
			// warning below is shown and no window opens.
			if (args.Length < 1)
				MaintenanceForm.AttemptSetArgs( ref args );

			if (args.Length < 1)
			{
				MessageBox.Show( "Missing arguments {application name}, {application guid}, {promotion level}", "Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
		
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
			Application.Run( new MaintenanceForm( args ) );
		}
	}
}
