using System;
using System.Text;
using TaldaVo;
using TaldaVo.Drawing.Printing;

namespace Alredor.Common
{
    /// <summary>
    /// Gives add-ons one instance-based access point to the static AlredorApp services. Every member
    /// forwards straight to AlredorApp, so the values always reflect AlredorApp's current state and nothing
    /// is cached here.
    /// </summary>
    public class AlredorAppWrapper : IAlredorApp
    {
        #region IAlredorApp Members

        public AlredorLanguageManager LangManager
        {
            get { return AlredorApp.LangManager; }
        }

        public AddOn.IMainWindow MainWindow
        {
            get { return AlredorApp.MainWindow; }
        }

        public meldavelPrintManager PrintManager
        {
            get { return AlredorApp.PrintManager; }
        }

        public AlredorPropertyManager PropManager
        {
            get { return AlredorApp.PropManager; }
        }

        public System.Data.IDbConnection DbConnection
        {
            // The wrapper neither opens, closes nor disposes this connection; its state is
            // whatever AlredorApp holds at the moment of the call.
            get { return AlredorApp.DbConnection; }
        }

        #endregion

        #region IAlredorApp Members


        public string GetString(string key)
        {
            // How the key is looked up, and what comes back for an unknown or null key, is decided
            // entirely by AlredorApp.GetString.
            return AlredorApp.GetString(key);
        }

        public string Language
        {
            get { return AlredorApp.Language; }
        }

        public string DataLanguage
        {
            get { return AlredorApp.DataLanguage; }
        }

        #endregion

        #region IAlredorApp Members


        public string GetCopyright()
        {
            return AlredorApp.GetCopyright();
        }

        public string GetCompanyName()
        {
            return AlredorApp.GetCompanyName();
        }

        public string GetProductName()
        {
            return AlredorApp.GetProductName();
        }
        #endregion

        #region IAlredorApp Members


        public bool IsMeldavelVersion
        {
            get { return AlredorApp.IsMeldavelVersion; }
        }

        #endregion

        #region IAlredorApp Members


        public AlredorVersion AlredorVersion
        {
            get { return AlredorApp.AlredorVersion; }
        }

        #endregion

        #region IAlredorApp Members


        public IWerkstoffHelper WerkstoffHelper
        {
            get { return AlredorApp.WerkstoffHelper; }
        }
        #endregion


        #region IAlredorApp Members

        /// <summary>
        /// The result comes from AlredorApp; meldavelData marks the data whose editability is being
        /// asked about.
        /// </summary>
        public bool AllowEdit(bool meldavelData)
        {
            return AlredorApp.AllowEdit(meldavelData);
        }

        public System.Windows.Forms.DialogResult OpenLicenseManager()
        {
            // The dialog result from AlredorApp.OpenLicenseManager is passed back unchanged.
            return AlredorApp.OpenLicenseManager();
        }

        #endregion


        #region IAlredorApp Members


        public Guid AlredorDatapoolIdent
        {
            // The identifier is a Guid value, so the caller receives its own copy of whatever
            // AlredorApp currently holds.
            get { return AlredorApp.AlredorDatapoolIdent; }
        }

        #endregion
    }
}
