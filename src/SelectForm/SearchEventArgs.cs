using System;

namespace Alredor.Common.SelectForm
{
	/// <summary>
	/// EventArgs wenn die Suche im SelectForm startet
	/// </summary>
	public class SearchEventArgs : EventArgs
	{
		#region variablen
		/// <summary>
		/// der zu benutzende Suchtext
		/// </summary>
		public string SuchText;
		#endregion

		#region Konstruktor
		/// <summary>
		/// erstellt die EventArgs
		/// </summary>
		/// <param name="suchtext">der zu benutzende Suchtext</param>
		public SearchEventArgs(string suchtext)
		{
			// The text is passed on unchanged and may be null or empty.
			SuchText = suchtext;
		}
		#endregion
	}
}
