namespace Alredor.Common
{
	using System;

	public class WksSearchCommandBuilder : AlredorCommandBuilder
	{
		#region Konstruktor
		public WksSearchCommandBuilder()
		{}

		public WksSearchCommandBuilder(string suchText) : base(suchText)
		{
		}
		#endregion

		/// <summary>
		/// When the text has material-number form, it is returned with commas turned into dots, for
		/// example "1,4301" becomes "1.4301". Any other text is returned unchanged.
		/// </summary>
		public override string Suchtext 
		{
			get
			{
				string suchtext = base.Suchtext;

				if (IsSuchTextWksNummer() == WksNummerSearchForm.WksNummerExact || 
				    IsSuchTextWksNummer() == WksNummerSearchForm.WksNummerFragment)
				{
					// Der eingegebene Suchtext hat WksNummerFormat. Die Suche muss
					// jedoch mit der WksNummer als String ausgefüllt werden.
					suchtext = this.GetSuchtextWksNummerAsString();
				}

				return suchtext;
			}

			set {base.Suchtext = value;}
		}

		/// <summary>
		/// Prüft, ob der Suchtext das Format einer Werkstoffnummer hat.
		/// Liefert entsprechend eines der Mitglieder
		/// <see cref="WksNummerSearchForm"/>.None|WksNummerFragment|WksNummerExact
		/// </summary>
		/// <returns>
		/// Ein Mitglied der Enumeration <see cref="WksNummerSearchForm"/>, das 
		/// Art der Nutzung des Suchtextes angibt <see cref="WksNummerSearchForm"/>.
		/// </returns>
		public WksNummerSearchForm IsSuchTextWksNummer()
		{
			// After commas become dots, the text must have exactly one dot, at index 1, with an
			// integer on both sides. Under 6 characters counts as a fragment ("1.43"), exactly 6
			// as exact ("1.4301"), and longer as None. "1." gives None because the empty second
			// part does not parse.
			WksNummerSearchForm wksSearchForm = WksNummerSearchForm.None; 

			// Returns early on null or empty, because the conversion below calls Replace on the
			// text.
			if (base.Suchtext == null || base.Suchtext == "")
			{
				return wksSearchForm;
			}

			string nr = GetSuchtextWksNummerAsString();
			if (nr.Length >= 2 && nr.IndexOf(".") == 1)
			{
				string[] strWksNr = nr.Split('.');
				if (strWksNr.Length == 2)
				{
					bool isWksNr = false;
					int i;
					// Überprüfung beider Teile auf eine Zahl
					if (int.TryParse(strWksNr[0], out i) && int.TryParse(strWksNr[1], out i))
					{
						isWksNr = true;
					}

					if (isWksNr)
					{
						if (nr.Length < 6)
						{
							wksSearchForm = WksNummerSearchForm.WksNummerFragment;
						}
						else if (nr.Length == 6)
						{
							wksSearchForm = WksNummerSearchForm.WksNummerExact;
						}
					}
				}
			}

			return wksSearchForm;
		}

		private string GetSuchtextWksNummerAsString()
		{
			string wksNr = base.Suchtext;
			wksNr = wksNr.Replace(',', '.');
			return wksNr;
		}
	}
}
