/*
 * Starts the application: it sets the visual style and text rendering defaults, writes a separator
 * and a version line to the log, then runs the main form until that form closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;


namespace JalsaTor
{
	static class Program
	{
		static StringDictionary Parameters;

		


		

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			
			Parameters = new StringDictionary();
			Application.EnableVisualStyles();
			string[] Para = Environment.GetCommandLineArgs();
			// This has to run before any window is created, or WinForms throws.
			Application.SetCompatibleTextRenderingDefault(false);
			File_io.WriteToLogFile("\n//---------------------------------------------------------------//");
			File_io.WriteToLogFile("PRIRATOR TQ Version: " + Globals.SELDENO_Version);
			Application.Run(new JalsaTor(Para));
		}
	}
}
