/*
 * Contract for the application object. It exposes the language, print and property managers, the
 * main window, the database connection, the edition as an AlredorVersion value and an
 * IWerkstoffHelper. It also offers string lookup by key, language names, product texts, an edit
 * check and the license dialog.
 */
namespace Alredor.Common
{
	using System;
	using System.Data;
	using System.Windows.Forms;

	using TaldaVo.Drawing.Printing;

	using Alredor.Common.AddOn;

	public interface IAlredorApp
	{
		AlredorLanguageManager LangManager { get;}
		IMainWindow MainWindow { get;}
		meldavelPrintManager PrintManager { get;}
		AlredorPropertyManager PropManager { get;}
		IDbConnection DbConnection { get;}
		AlredorVersion AlredorVersion { get; }
		IWerkstoffHelper WerkstoffHelper { get; }

		string GetString(string key);
        string Language { get; }
		string DataLanguage { get; }
        bool IsMeldavelVersion { get;}
        string GetCopyright();
        string GetCompanyName();
        string GetProductName();
        bool AllowEdit(bool meldavelData);
        DialogResult OpenLicenseManager();
        Guid AlredorDatapoolIdent { get; }
    }
}
