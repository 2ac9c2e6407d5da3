/*
 * Starts the example: Main fills AlredorApp's static services (database connection, language,
 * property and print managers, licence info), creates MainForm, registers it as
 * AlredorApp.MainWindow, fills it through ShowMaterials and runs the message loop.
 * TrialProgramInfo gives fixed answers: a trial, no licence, zero days left, and Cancel from the
 * licence manager.
 */
using System;
using System.Windows.Forms;
using Alredor.Common;
using Npgsql;
using TaldaVo.Drawing.Printing;

namespace Alredor.Example
{
	/// <summary>The unlicensed trial: the only licence the example has.</summary>
	public class TrialProgramInfo : IAlredorProgramInfo
	{
		public bool IsMeldavelVersion { get { return false; } }
		public bool IsLicense { get { return false; } }
		public bool IsTrailVersion { get { return true; } }
		public AlredorVersion AlredorVersion { get { return AlredorVersion.License; } }
		public int GetTrailLeftDays() { return 0; }
		public void Logout() { }
		public DialogResult OpenLicenseManager() { return DialogResult.Cancel; }
	}

	public static class Program
	{
		/// <summary>Sets AlredorApp's services as a main program does, then shows the main window.</summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			// The NAVIMAT_DB environment variable wins; the built-in local connection string is
			// used only when that variable is unset.
			string connection = Environment.GetEnvironmentVariable("NAVIMAT_DB")
				?? "Host=127.0.0.1;Database=navimat;Username=navimatuser;Password=navimat;Search Path=dbo";
			AlredorApp.DbConnection = new NpgsqlConnection(connection);
			AlredorApp.LangManager = new AlredorLanguageManager("Alredor.Example.Texts", typeof(Program));
			AlredorApp.PropManager = new AlredorPropertyManager(typeof(Program));
			AlredorApp.ProgramInfo = new TrialProgramInfo();
			// Built from PropManager, so this line must come after the one that sets it.
			AlredorApp.PrintManager = new meldavelPrintManager(AlredorApp.PropManager);
			MainForm main = new MainForm();
			AlredorApp.MainWindow = main;
			main.ShowMaterials();
			Application.Run(main);
		}
	}
}
