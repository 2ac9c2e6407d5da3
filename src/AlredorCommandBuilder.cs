using System;
using TaldaVo.Data;

namespace Alredor.Common
{
	/// <summary>
	/// Basisklasse für alle zu implementierenden AlredorCommandBuilder
	/// </summary>
	public abstract class AlredorCommandBuilder : meldavelCommandBuilder
	{
		#region Variablen
		/// <summary>
		/// Suchtext; so wie er vom Anwender eingegeben wurde
		/// </summary>
		protected string _suchTextOrigin;
		/// <summary>
		/// Index des Icons in der ImageList AlredorApp_ImageList_16 
		/// für eine Suche bspw. in einem ComboBox
		/// </summary>
		protected int _imageIndexSearch;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Konstruktor ohne Parameter
		/// </summary>
		public AlredorCommandBuilder() : base()
		{
			// Every constructor must run this, so the Cleared handler is hooked up and
			// DefaultWhere starts empty.
			InternalConstruct();
		}

		/// <summary>
		/// Konstruktor mit einem Suchtext
		/// </summary>
		/// <param name="suchtext">Suchtext; so wie er vom Anwender eingegeben wurde</param>
		public AlredorCommandBuilder(string suchtext) : base()
		{
			InternalConstruct();
			_suchTextOrigin = suchtext;
		}

		/// <summary>
		/// interne Initialisierung
		/// </summary>
		private void InternalConstruct()
		{
			_imageIndexSearch = 7;
			// After each Where.Clear the default condition is added again, so it can never be
			// lost.
			base.Where.Cleared += new System.EventHandler(Where_Cleared);
			_defaultWhere = String.Empty;
		}

		/// <summary>
		/// Methode für das Event Where.Cleared; fügt nach dem Leeren der Where-Collection den 
		/// in DefaultWhere abgelegten Text dort ein.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Where_Cleared(object sender, EventArgs e)
		{
			// An empty default adds nothing, so clearing leaves the collection empty.
			if (!String.IsNullOrEmpty(_defaultWhere))
			{
				base.Where.Add(_defaultWhere);	
			}
		}
		#endregion

		#region zugehörige Eigenschaften
		private string _searchInFields;

		/// <summary>
		/// Feldname, in dem gesucht werden soll, unterschiedliche Felder immer durch Komma trennen
		/// </summary>
		public string SearchInFields
		{
			get { return _searchInFields; }
			set { _searchInFields = value; }
		}

		/// <summary>
		/// Index des Icons in der ImageList AlredorApp_ImageList_16 für eine Suche bspw. in einem ComboBox
		/// </summary>
		public int SuchImageIndex
		{
			get { return _imageIndexSearch; }
			set { _imageIndexSearch = value; }
		}

		/// <summary>
		/// Suchtext (Textschlüssel)
		/// </summary>
		public virtual string Suchtext
		{
			get { return _suchTextOrigin; }
			set { _suchTextOrigin = value; }
		}

		private string _defaultWhere;
		/// <summary>
		/// enthält die Anweisung, die in den Where-Tag zum Gesamtstring hinzugefügt wird. Wird beim Setzen 
		/// und bei jedem Cleared des Where-Tag danach wieder am Ende der Where-Anweisung hinzugefügt.
		/// </summary>
		protected string DefaultWhere
		{
			set
			{
				// Setting the value adds it to Where at once; setting it twice adds the condition
				// twice until the next Clear.
				_defaultWhere = value;
				if (!String.IsNullOrEmpty(_defaultWhere))
				{
					base.Where.Add(_defaultWhere);
				}
			}
			get { return _defaultWhere; }
		}
		#endregion

		#region zugehörige Methoden
		/// <summary>
		/// In der Eigenschaft SearchInFields benannten Feldern LIKE searchWord hinzufügen
		/// </summary>
		/// <param name="searchWord">Suchbegriff</param>
		/// <param name="option">Art, nach der gesucht werden soll</param>
		public void AddSearchWordLike(string searchWord, SearchOption option)
		{
			AddSearchWordLike(searchWord, SearchInFields, option);
		}
		/// <summary>
		/// In den in searchInFields benannten Feldern LIKE searchWord hinzufügen
		/// </summary>
		public void AddSearchWordLike(string searchWord, string searchInFields, SearchOption option)
		{
			// Contained puts a leading wildcard in front of the word, so "abc" becomes "%abc" and
			// matches the word anywhere.
			switch (option)
			{
				case SearchOption.Contained:
					searchWord = "%" + searchWord;
					break;
			}
			// Field names are split only at commas, with no trimming, so "a, b" yields " b" with
			// its leading space.
			string[] felder = searchInFields.Split(new char[] { ',' });
			base.Where.AddLike(felder, searchWord);
		}

		/// <summary>
		/// Gibt eine Zeichenkette, die sich aus einem übergebenen Tabellennamen und einem übergebenen String (zusammengehängt) 
		/// zusammensetzt, 
		/// die für die Überschrift innerhalb einer Suchmaske genutzt werden kann zurück
		/// </summary>
		/// <param name="tableName">TabellenName der zugehörigen Tabelle</param>
		/// <param name="suchText">Such-String; i.d.R. wird hier der Suchtext aus den Filterbedingungen erwartet</param>
		/// <returns></returns>
		public static string GetFormCaptionText(string tableName, string suchText)
		{
			// Example: table "Werkstoff" with search text "X5" gives "Werkstoff 'X5'"; an empty
			// search text gives the table name alone.
			string rueck = tableName;
			if (!String.IsNullOrEmpty(suchText))
			{
				rueck = rueck + " '" + suchText + "'";
			}
			return rueck;
		} 
		#endregion
	}
}
