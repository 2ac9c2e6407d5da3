using System;
using System.Text;
using System.Data;
using TaldaVo.Data;
using Alredor.Common.AddOn;
using TaldaVo.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Alredor.Common
{
	/// <summary>
	/// Zusammenfassung der globalen Services
	/// </summary>
	public class AlredorApp
	{
		#region Variablen
		private static IMainWindow _mainWindow;
		private static IDbConnection _dbConnection;
		private static AlredorLanguageManager _langManager;
		private static meldavelPrintManager _printManager;
		private static AlredorPropertyManager _propManager;
		private static IAlredorProgramInfo _programInfo;
		private static AlredorAppWrapper _wrapper;
		private static Guid _alredorDatapoolIdent;
		#endregion

		#region Events
		public static event EventHandler DbConnectionChanging;
		#endregion

		static AlredorApp()
		{
			// The wrapper is created once per process in the static constructor.
			_wrapper = new AlredorAppWrapper();
		}

		#region Eigenschaften
		public static IAlredorApp Wrapper
		{
			get { return AlredorApp._wrapper; }
		}
		public static IMainWindow MainWindow
		{
			get { return _mainWindow; }
			set { _mainWindow = value; }
		}

		public static IDbConnection DbConnection
		{
			get { return _dbConnection; }
			set
			{
				// Subscribers hear of the change first, and then the old connection is closed
				// before the new one is stored.
				if (_dbConnection != null)
				{
					OnDbConnectionChanging (null, EventArgs.Empty);
					_dbConnection.Close ();
				}
				_dbConnection = value;
				// meldavelDataTable gets the same connection, so static database calls use it.
				meldavelDataTable.DefaultConnection = _dbConnection;
			}
		}

		public static AlredorLanguageManager LangManager
		{
			get { return _langManager; }
			set { _langManager = value; }
		}

		public static meldavelPrintManager PrintManager
		{
			get { return _printManager; }
			set { _printManager = value; }
		}

		public static AlredorPropertyManager PropManager
		{
			get { return _propManager; }
			set { _propManager = value; }
		}

		public static IAlredorProgramInfo ProgramInfo
		{
			get { return _programInfo; }
			set { _programInfo = value; }
		}

		public static IWerkstoffHelper WerkstoffHelper
		{
			get { return Alredor.Common.WerkstoffHelper.Wrapper; }
		}
		
		public static Guid AlredorDatapoolIdent
		{
			get { return _alredorDatapoolIdent; }
			set { _alredorDatapoolIdent = value; }
		}
		#endregion
		#region Methoden
		public static void OnDbConnectionChanging(object sender, EventArgs e)
		{
			if (DbConnectionChanging != null)
			{
				DbConnectionChanging(sender, e);
			}
		}

		/// <summary>
		/// Gibt den Produktcode zurück; 
		/// STWnn, wobei nn die Hauptversion ist
		/// </summary>
		public static string GetDefaultProductCode()
		{
			// Example: entry assembly version 12.3.4 gives "ALREDOR12".
			return "ALREDOR" + GetVersionMajor();
		}

		/// <summary>
		/// prüft ob Datensatz bearbeitet werden darf
		/// </summary>
		/// <param name="meldavelData">true, wenn es sich um einen Datensatz des Herstellers handelt</param>
		/// <returns></returns>
		public static bool AllowEdit(bool meldavelData)
		{
			bool rueck = false;
			// Manufacturer records may be edited only in the manufacturer version; all other
			// records always may.
			if (meldavelData)
			{
				if (IsMeldavelVersion)
				{
					rueck = true;
				}
			}
			else
			{
				rueck = true;
			}
			return rueck;
		}

		public static string DataLanguage
		{
			get
			{
				// German uses the columns without suffix, every other UI language uses the "_en"
				// columns.
				if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
				{
					return "";
				}
				else
				{
					return "_en";
				}
			}
			set
			{
				// The value is handed to the language manager's Culture; the getter does not read
				// it back.
				_langManager.Culture = value;
			}
		}

		/// <summary>
		/// Gibt die aktuelle Vorgabe zur Einblendung von Sprach- und Fachinformationen zurück
		/// </summary>
		public static string Language
		{
			get { return System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName; }
		}

		/// <summary>
		/// Gibt den zurzeit aktiven Text für den Schlüssel des ResourceHandlers zurück.
		/// </summary>
		/// <param name="key">Schlüssel</param>
		/// <returns></returns>
		public static string GetString(string key)
		{
			// Without a language manager the key itself is returned, so texts still appear before
			// start-up has finished.
			if (_langManager == null)
			{
				return key;
			}
			return _langManager.GetString(key);
		}

		/// <summary>
		/// prüft ob Datensatz bearbeitet werden darf
		/// </summary>
		/// <param name="meldavelData">true, wenn es sich um einen Datensatz des Herstellers handelt</param>
		/// <returns></returns>
		public static bool GetAllowEdit(bool meldavelData)
		{
			// Same rule as AllowEdit.
			bool rueck = false;
			if (meldavelData)
			{
				if (IsMeldavelVersion)
				{
					rueck = true;
				}
			}
			else
			{
				rueck = true;
			}
			return rueck;
		}

		/// <summary>
		/// Gibt über Reflection die Version der gestarteten Anwendung zurück
		/// </summary>
		public static Version GetAssemblyVersion()
		{
			// Reads the entry assembly, so the result is the started application's version, not
			// this library's.
			return System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
		}

		/// <summary>
		/// Gibt die Hauptversion der Anwendung zurück
		/// </summary>
		/// <returns></returns>
		public static string GetVersionMajor()
		{
			Version version = GetAssemblyVersion();
			return version.Major.ToString();
		}

		/// <summary>
		/// Gibt die Hauptversion; die Nebenversion und die Untversion der Anwendung 
		/// getrennt durch . zurück
		/// </summary>
		/// <returns></returns>
		public static string GetVersionMajorToBuild()
		{
			Version version = GetAssemblyVersion();
			return String.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build); 
		}

		/// <summary>
		/// Gibt Copyright zurück
		/// </summary>
		/// <returns></returns>
		public static string GetCopyright()
		{
			return "Copyright © " + DbSettings.GetValue(SettingName.Copyright.ToString());
		}
		/// <summary>
		/// Gibt Copyright zurück
		/// </summary>
		/// <returns></returns>
		public static string GetCopyrightFull()
		{
			return "Copyright © 1989 - " + DbSettings.GetValue(SettingName.Copyright.ToString());
		}

		public static string GetCompanyName()
		{
			return "Muster Materialtechnik GmbH";
		}

		public static string GetProductName()
		{
			return AlredorApp.GetString("stahlwissen_navimat");
		}
		public static string GetProductNameAndAlredorVersion()
		{
			return AlredorApp.GetProductName() + " " + AlredorApp.AlredorVersion.ToString();
		}
		public static string GetProductNameAndProgVersion()
		{
			return AlredorApp.GetProductName() + " " + AlredorApp.GetVersionMajorToBuild();
		}
		public static string GetProductNameAndProgVersionMajor()
		{
			return AlredorApp.GetProductName() + " " + AlredorApp.GetVersionMajor();
		}
		public static string GetProductNameAndProgVersionMajorAndAlredorVersion()
		{
			return AlredorApp.GetProductNameAndProgVersionMajor() + " " + AlredorApp.AlredorVersion.ToString();
		}

		/// <summary>
		/// Gibt den Namen des SQL Servers zurück.
		/// </summary>
		/// <returns>Name des SQL Servers</returns>
		public static string GetSqlServerName()
		{
			return TaldaVo.Data.meldavelDataTable.ExecuteScalar ("SELECT @@servername").ToString ();
		}

		public static DialogResult OpenLicenseManager()
		{
			return _programInfo.OpenLicenseManager();
		}

		public static int GetCountLoggedUser()
		{
			// Counts the server sessions on the named database with the named login; this needs
			// rights to read master.dbo.sysprocesses.
			return Int32.Parse(TaldaVo.Data.meldavelDataTable.ExecuteScalar("SELECT count(*) FROM master.dbo.sysprocesses where db_name(dbid) = 'navimat' and loginame='navimatuser'").ToString());
		}

		public static bool IsMeldavelVersion
		{
			// Throws if ProgramInfo has not been set yet.
			get { return _programInfo.IsMeldavelVersion; }
		}

		public static AlredorVersion AlredorVersion
		{
			get { return _programInfo.AlredorVersion; }
		}
		#endregion
	}
}
