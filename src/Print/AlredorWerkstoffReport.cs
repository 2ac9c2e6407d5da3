/*
 * Prints a material data sheet. The constructor loads the material row by id through
 * WerkstoffHelper. OnPrintPageBody then draws the info block, a separator line and the source
 * block, and also the analysis when PrintAnalyse was set. The source block uses the norm or the
 * lwerk layout, depending on wks_norm_id. Each block moves down with NextRow, so a block starts
 * where the previous one ended. Every print method reads _wksRow, so printing needs a report built
 * with a non-empty id.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;

using TaldaVo.Drawing;
using TaldaVo.Data;

namespace Alredor.Common.Print
{
	#region AlredorWerkstoffReport
	/// <summary>
	/// Druckt alle Werkstoffangaben ausgehend von einer WksID
	/// incl. Quelle (Norm, LWerk), WerkstoffGruppe, Analyse
	/// </summary>
	public class AlredorWerkstoffReport : AlredorStandardReport
	{
		protected Guid _wksId = Guid.Empty;
		protected DataRow _wksRow = null;

		/// <summary>
		/// Off by default and set only through the write-only PrintAnalyse property.
		/// </summary>
		private bool _printAnalyse = false;
        /// <summary>
        /// Protected so that subclasses can suppress the invalid-status line in both source
        /// layouts.
        /// </summary>
        protected bool _printQuelleStatus = true;
		
		#region public AlredorWerkstoffReport(Guid wksId, string productName)
		public AlredorWerkstoffReport(Guid wksId, string productName) : base(productName)
		{
			InternalConstruct(wksId);
		}
		#endregion

		#region public AlredorWerkstoffReport(Guid wksId)
		public AlredorWerkstoffReport(Guid wksId)
		{
			InternalConstruct(wksId);
		}
		#endregion
		
		#region public AlredorWerkstoffReport()
		public AlredorWerkstoffReport()
		{
			InternalConstruct(Guid.Empty);
		}
		#endregion
		
		#region  InternalConstruct
		private void InternalConstruct(Guid wksId) 
		{
			if (wksId != Guid.Empty)
			{
				_wksId = wksId;
				// The row is loaded once here; later database changes are not seen by this report.
				_wksRow = WerkstoffHelper.GetWerkstoffById(_wksId.ToString(), true);
			}

			base.FooterHeight = 10;
		}
		#endregion

		#region PrintAnalyse property
		public bool PrintAnalyse
		{
			set { _printAnalyse = value; }
		}
		#endregion

		#region PrintWksInfo
		/// <summary>
		/// Labels go at x 0 and values at x 50. The group list wraps within the page width minus
		/// 50, so it stays right of the label column.
		/// </summary>
		private void PrintWksInfo()
		{
			NextRow();
			DrawString(AlredorApp.GetString("werkstoff_nr") + ":", 0);
			DrawString(_wksRow["wks_nummer"].ToString().Trim(), 50);

			NextRow();
			DrawString(AlredorApp.GetString("werkstoff") +":",0);
			DrawString(_wksRow["wks_name"].ToString().Trim(),50);

			NextRow();
			DrawString(AlredorApp.GetString("land") +":",0);
			DrawString(WerkstoffHelper.GetLandFull(_wksRow["wks_id"].ToString()),50);

			NextRow();
			DrawString(AlredorApp.GetString("werkstoffgruppe") +":",0);
			DrawMultiLine(_wksRow["wksgrplist"].ToString(), 50, StringAlignment.Near, PageBounds.Width - 50);
			
			NextRow();
		}
		#endregion

		#region PrintQuelle
		private void PrintQuelle()
		{
			// A non-empty wks_norm_id selects the norm layout; otherwise the same source row is
			// printed in the lwerk layout.
			bool IsNorm = !meldavelValue.IsEmtpy(_wksRow["wks_norm_id"]);
			DataRow QuelleRow = WerkstoffHelper.GetQuelleRow(_wksRow);
			
			if(IsNorm)
			{ 
				PrintNorm(QuelleRow);
			}
			else
			{
				PrintLWerk(QuelleRow);
			}
		}
		#endregion

		#region PrintNorm(DataRow normRow)
		private void PrintNorm(DataRow normRow)
		{
			DrawString(AlredorApp.GetString("fachquelle") + ":",0);
			DrawString(normRow["norm_bezeichnung"].ToString().Trim(),50);
			NextRow();

			if(_printQuelleStatus)
			{
				// ToUpper makes both "u" and "U" print the invalid status. There is no Trim, so "U
				// " does not match.
				if(normRow["norm_status"].ToString().ToUpper() == "U")
				{
					DrawString(AlredorApp.GetString("status") + ":",0);
					DrawString(AlredorApp.GetString("ungültig"),50);
					NextRow();
				}
			}

			// Column names take the data language as a suffix, so the note and title come from the
			// language-specific column.
			if(!meldavelValue.IsEmtpy(normRow["norm_hinweis" + AlredorApp.DataLanguage]))
			{
				DrawString(AlredorApp.GetString("hinweis") + ":",0);
				DrawString(normRow["norm_hinweis" + AlredorApp.DataLanguage].ToString().Trim(),50);
				NextRow();
			}

			if(!meldavelValue.IsEmtpy(normRow["norm_titel" + AlredorApp.DataLanguage]))
			{
				DrawString(AlredorApp.GetString("titel") + ":",0);
				DrawMultiLine(normRow["norm_titel" + AlredorApp.DataLanguage].ToString().Trim(), 
				              50, StringAlignment.Near);
				NextRow();
			}
		}
		#endregion

		#region PrintLWerk(DataRow lwerkRow)
		private void PrintLWerk(DataRow lwerkRow)
		{
			DrawString(AlredorApp.GetString("bezeichnung") + ":",0);
			DrawString(lwerkRow["lwerk_bezeichnung"].ToString().Trim(),50);
			NextRow();

			if(_printQuelleStatus)
			{
				if(lwerkRow["lwerk_status"].ToString().ToUpper() == "U")
				{
					DrawString(AlredorApp.GetString("status") + ":",0);
					DrawString(AlredorApp.GetString("ungültig"),50);
					NextRow();
				}
			}

			// An extra blank row follows the lwerk block; the norm layout has none.
			NextRow();
		}
		#endregion

		#region PrintAnly
		/// <summary>
		/// A material without an analysis (AnalyseArt.Keine) prints nothing; any other prints the
		/// analysis from its source.
		/// </summary>
		private void PrintAnly()
		{
			// Ist als analyse nicht geändert, sondern Quelle 
			// Norm- oder Listen-Analyse verwenden
			if((int)_wksRow["wks_analyse"] != (int)AnalyseArt.Keine)
			{
				// The heading names the quelle field of the analysis source row.
				DataRow anlysrc = WerkstoffHelper.GetAnalysisSource(_wksRow);

				DrawString(AlredorApp.GetString("analyse_nach") + " " + 
					anlysrc["quelle"].ToString(),0, Row, true);
				
				NextRow();
				NextRow();

				// Analysewerte holen
				DataRow anlyRow = WerkstoffHelper.GetAnalyseRow(_wksRow);

				// Alle Elemente der Analyse durchlaufen und alle Felder behandeln,
				// die größer als 0 sind
				string[] elemente = 
					{"C","Si","Mn","P","S","Cr","Mo","Ni","W","V","Co","Ti","Cu", "Al", "Nb", "B" };

				ArrayList anlyList = new ArrayList();

				// Keeps only elements with a positive min or max, and empty or unparsable fields
				// count as 0. Boron gets four decimals and the others three; for example, C 0.35
				// and 0.5 become "0.350" and "0.500".
				for(int i = 0;i < elemente.Length;i++)
				{
					decimal decMin = 0;
					decimal decMax = 0;
					
					decimal.TryParse(anlyRow["anly_" + elemente[i] + "1"].ToString(), out decMin);
					decimal.TryParse(anlyRow["anly_" + elemente[i] + "2"].ToString(), out decMax);

					if(decMin > 0 || decMax > 0)
					{
						string format = string.Empty;

						if(elemente[i] == "B")
						{
							format = "f4";
						}
						else
						{
							format = "f3";
						}

						anlyList.Add(new string[]{elemente[i], decMin.ToString(format), decMax.ToString(format)});
					}
				}

				// Spalten-Ausgabe
				for(int i = 0;i < anlyList.Count;i++)
				{
					// Solange es in der ersten Spalte etwas zu drucken geht...
					if(i >= 8)
					{
						// Stops after eight rows. Entries 8 to 15 are already printed in the
						// second column, and the list holds at most 16 elements.
						break;
					}

					string element = ((string[])anlyList[i])[0];
					// Values are parsed back from the formatted strings, so they carry the
					// rounding to three or four decimals.
					decimal decMin = decimal.Parse(((string[])anlyList[i])[1]);
					decimal decMax = decimal.Parse(((string[])anlyList[i])[2]);
					string strMinMax = WerkstoffHelper.GetAnlyMinMaxString(element, decMin, decMax);
					
					// Erste Spalte
					DrawString(element + ": ",0);
					DrawString(strMinMax + " %",10);

					// For example, with 11 entries, rows 0 to 2 also get entries 8 to 10 on the
					// right, while rows 3 to 7 show only the left column.
					if(anlyList.Count > i + 8)
					{
						element = ((string[])anlyList[i + 8])[0];
						decMin = decimal.Parse(((string[])anlyList[i + 8])[1]);
						decMax = decimal.Parse(((string[])anlyList[i + 8])[2]);
						strMinMax = WerkstoffHelper.GetAnlyMinMaxString(element, decMin, decMax);

						// Zweite Spalte
						DrawString(element + ": ",50);
						DrawString(strMinMax + " %",60);
						NextRow();
					}
					else
					{
						NextRow();
					}
				}

				// Allgemeine Anmerkungen
				if(!meldavelValue.IsEmtpy(anlyRow["anly_info" + AlredorApp.DataLanguage]))
				{
					NextRow(1);
					DrawString(AlredorApp.GetString("sonstiges") + ":",0);
					NextRow();
                    // Literal backslash-n sequences in the stored text become spaces before the
                    // text is wrapped.
                    DrawMultiLine(anlyRow["anly_info" + AlredorApp.DataLanguage].ToString().Trim().Replace("\\n", " "), 0, StringAlignment.Near);
                    NextRow();
				}

				NextRow();
				DrawString(AlredorApp.GetString("legierungsbasis") + ": ",0);
				DrawString(anlyRow["anly_basis"].ToString(),50);
				NextRow();

				// The min and max lines print only when a value is present; it is cast straight to
				// decimal and shown with three decimals.
				if(!meldavelValue.IsEmtpy(anlyRow["anly_caequimin"]))
				{
					DrawString(AlredorApp.GetString("c_äqui_min") + ": ",0);
					DrawString(((decimal)anlyRow["anly_caequimin"]).ToString("f3"),50);
					NextRow();
				}

				if(!meldavelValue.IsEmtpy(anlyRow["anly_caequimax"]))
				{
					DrawString(AlredorApp.GetString("c_äqui_max") + ": ",0);
					DrawString(((decimal)anlyRow["anly_caequimax"]).ToString("f3"),50);
					NextRow();	
				}
			}
		}	
		#endregion

		#region OnPrintPageBody
		public override void OnPrintPageBody()
		{
			base.OnPrintPageBody();

			// Werkstoff-Datenblatt drucken
			PrintWksInfo();
			NextRow();

			// Trennlinie zwischen den Stationen
			DrawLine(0, Row, PageBounds.Width, Row);
			NextRow();

			PrintQuelle();

			if(_printAnalyse)
			{
				PrintAnly();
			}
		}
		#endregion
	}
	#endregion
}
