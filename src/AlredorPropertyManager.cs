/*
 * Adds typed property names and per-scope change tracking to a base property manager. The core
 * class listens to PropertyChanged and marks either the user-machine scope or the application
 * scope as modified, depending on the changed property's scope. SaveToFileIfPropertyChanged passes
 * both flags to SaveToFile and then resets them. The derived class registers default values with
 * their scopes in its constructor. It exposes an enum-keyed indexer that writes only on a real
 * change, plus helpers that move text between a string property and a stream.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.IO;

using TaldaVo;
using TaldaVo.Windows.Forms;

namespace Alredor.Common
{
	public class AlredorPropertyManagerCore : meldavelPropertyManager2
	{
		/// <summary>
		/// Each flag is set by the PropertyChanged handler and cleared only after a save.
		/// </summary>
		private bool _modifiedAppScope = false;
		private bool _modifiedUserScope = false;

        public AlredorPropertyManagerCore(Type assemblyType)
			: base(assemblyType)
		{
			// Hooking the event in the constructor means every later change event marks its scope.
			base.PropertyChanged += new PropertyChangedEventHandler(AlredorPropertyManagerCore_PropertyChanged);
		}

		private void AlredorPropertyManagerCore_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Looks the property up by the event's name; any scope other than the two handled
			// leaves both flags untouched.
			meldavelPropertyScope2 scope = base.Properties[e.PropertyName].Scope;

			switch (scope)
			{
				case meldavelPropertyScope2.UserMachineSetting:
					_modifiedUserScope = true;
					break;
				case meldavelPropertyScope2.ApplicationSetting:
					_modifiedAppScope = true;
					break;
				default:
					break;
			}
		}

		public void SaveToFileIfPropertyChanged()
		{
			// Passes the user flag first and the app flag second. For example, after only
			// LeftMargin changed, the call is SaveToFile(true, false).
			base.SaveToFile(_modifiedUserScope, _modifiedAppScope);
			// Saved scopes count as unchanged until the next change.
			_modifiedUserScope = false;
			_modifiedAppScope = false;
		}
	}

	public class AlredorPropertyManager	: AlredorPropertyManagerCore
	{
        #region public AlredorPropertyManager(Type assemblyType)
        /// <summary>
        /// Each Default call registers a name, a starting value and a scope. The scope decides
        /// which dirty flag a later change of that property sets.
        /// </summary>
        public AlredorPropertyManager(Type assemblyType)
			: base(assemblyType)
		{
			Default(PropertyName.DataSource, string.Empty, meldavelPropertyScope2.ApplicationSetting);
			Default(PropertyName.SingleUser, true, meldavelPropertyScope2.ApplicationSetting);
			Default(PropertyName.TerminalServer, false, meldavelPropertyScope2.ApplicationSetting);
			Default(PropertyName.IsIntern, false, meldavelPropertyScope2.ApplicationSetting);
			Default(PropertyName.ModuleListApplication, string.Empty, meldavelPropertyScope2.ApplicationSetting);
			Default(PropertyName.UpdateUserName, string.Empty, meldavelPropertyScope2.ApplicationSetting);
			Default(PropertyName.UpdatePasswort, string.Empty, meldavelPropertyScope2.ApplicationSetting);
			
			// The proxy default is stored as the string form of a ProxySettings set to NoProxy.
			ProxySettings proxy = new ProxySettings();
			proxy.ProxySource = ProxySource.NoProxy;
			Default(PropertyName.ProxySettings, proxy.ToString(), meldavelPropertyScope2.ApplicationSetting);

			// private scope
			Default(PropertyName.LeftMargin, 20, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.RightMargin, 10, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.TopMargin, 10, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.BottomMargin, 10, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.Culture, "none", meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ViewCoordLeftPos, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ViewCoordRightPos, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ViewCopyright, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.LastAnalyseStirn, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ZtuIsoLastAbsId, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ZtuKontLastAbsId, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_C, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Si, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Mn, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_P, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_S, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Cr, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Mo, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Ni, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_W, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_V, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Co, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Ti, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Cu, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Al, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Nb, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_B, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SucheAnalyse_Grenzgehalt10020, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SingleSearchWerkstoffe, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SingleSearchNorm, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SingleSearchLWerk, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SingleSearchDaten, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.AllSearchItems, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SingleSearchWerkstoffgruppen, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.Suchverlauf_speichern, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.Suchverlauf_anzahl, 20, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.DockManagerStream, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.AllSearchCheckedWerkstoffe, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.AllSearchCheckedNormen, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.AllSearchCheckedLWerk, true, meldavelPropertyScope2.UserMachineSetting);
			// The Personal folder is read when the manager is built, so this default points into
			// the current user's documents.
			Default(PropertyName.PfadEigeneDaten, Environment.GetFolderPath(Environment.SpecialFolder.Personal), meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.PrintWksDatenblattValidOnly, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.PrintVglAlwaysOnNextPage, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.PrintVglStandardOnly, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.PrintVglValidOnly, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.AbsMax8000, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.BackupPath, Environment.GetFolderPath(Environment.SpecialFolder.Personal), meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ModuleListUser, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.NormenExportPath, string.Empty, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.ShowStartFooter, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SelectFirstRecordDatapool, false, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.SearchAddOnsOnStart, true, meldavelPropertyScope2.UserMachineSetting);
			Default(PropertyName.WbBauteilShowAll, true, meldavelPropertyScope2.UserMachineSetting);
		}
		#endregion

		#region indexer

		#region public object this[PropertyName propName]
		/// <summary>
		/// Keys by the enum member's name; for example, PropertyName.Culture reads base["Culture"].
		/// </summary>
		public object this[PropertyName propName]
		{
			get
			{
				return base[propName.ToString()];
			}
			set
			{
				// Equal values never reach the base setter. object.Equals compares boxed values,
				// so int 20 equals 20 but not the string "20".
				bool modified = !object.Equals(base[propName.ToString()], value);

				if(modified)
				{
					base[propName.ToString()] = value;
				}
			}
		}
        #endregion

        #endregion

		#region Methoden

		#region public void Default(PropertyName propName, object defaultValue, meldavelPropertyScope2 scope)
		public void Default(PropertyName propName, object defaultValue, meldavelPropertyScope2 scope)
		{
			base.Default(propName.ToString(), defaultValue, scope);
		}
		#endregion

		#region public Stream GetStream(PropertyName propName)
		/// <summary>
		/// Returns null for an empty stored string. Otherwise it writes the text into a
		/// MemoryStream with the writer's default encoding and rewinds it so the caller reads from
		/// the start.
		/// </summary>
		public Stream GetStream(PropertyName propName)
		{
			MemoryStream stream = null;
			string text = base.GetString(propName.ToString());

			if (!string.IsNullOrEmpty(text))
			{
				stream = new System.IO.MemoryStream();
				StreamWriter writer = new StreamWriter(stream);
				// AutoFlush moves the chars into the stream at once; without it they would still
				// sit in the writer's buffer when the stream is rewound and read.
				writer.AutoFlush = true;
				writer.Write(text.ToCharArray(), 0, text.Length);
				stream.Seek(0, SeekOrigin.Begin);
			}

			return stream;
		}
		#endregion
		
		#region public bool GetBool(PropertyName propName)
		public bool GetBool(PropertyName propName)
		{
			return base.GetBool(propName.ToString());
		}
		#endregion

		#region public void SetValue(PropertyName propName, Stream stream)
		/// <summary>
		/// Reads the whole stream from position 0, whatever its current position, and stores the
		/// text only when it differs from the current value.
		/// </summary>
		public void SetValue(PropertyName propName, Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			stream.Seek(0, SeekOrigin.Begin);
			string text = reader.ReadToEnd();
			
			if(!this[propName].ToString().Equals(text))
			{
				this[propName] = text;
			}
		}
		#endregion

		#endregion
	}
}
