/*
 * Builds a detail table describing one material. The constructor registers a fixed list of cell
 * styles, and rows later pick a style by its position in that list through casts of
 * AlredorDetailTableStyle. The Guid overloads of AddWerkstoffInfoAndQuelle query one material row
 * with its source data and hand it to the DataRow overload. That overload appends blocks in a set
 * order: name, then optional source, status and group blocks. Every Add method appends at the end
 * of Table.Rows, so the order of calls is the order on screen.
 */
using System;
using System.Data;
using System.Drawing;

using TaldaVo.Windows.Forms.Table;
using TaldaVo.Drawing;
using TaldaVo.Data;

namespace Alredor.Common
{
	/// <summary>
	/// Subclasses fill the table through the virtual CreateTable and LoadData together with the Add
	/// methods. They can only append rows.
	/// </summary>
	public class AlredorDetailTable : DetailTableCore
	{
		#region public AlredorDetailTable()
		/// <summary>
		/// Styles must exist before any row is added, because every Add method refers to a style by
		/// its index.
		/// </summary>
		public AlredorDetailTable()
		{
			// Styles erzeugen
			CreateStyles();
		}
		#endregion
		
		#region virtual	public void LoadData(Guid id)
		/// <summary>
		/// Empty hook that does nothing unless a subclass overrides it.
		/// </summary>
		public virtual void LoadData(Guid id)
		{
			
		}
		#endregion

		#region virtual public void CreateTable()	
		/// <summary>
		/// Starts a rebuild with Clear; an override that skips the base call keeps the rows of the
		/// previous build.
		/// </summary>
		public virtual void CreateTable()
		{
			Clear();
		}
		#endregion
		
		#region private void CreateStyles()	
		/// <summary>
		/// The registration order fixes the style index: 0 is the large category header, 5 the bold
		/// grey label, 8 the red text. Inserting or reordering styles shifts every index that
		/// AlredorDetailTableStyle names.
		/// </summary>
		private void CreateStyles()
		{
			// Kategoriestyle
			meldavelTableStyle TS = new meldavelTableStyle(new Font("Arial", 14, FontStyle.Bold));  
			TS.BackBrush.Color = Color.FromArgb(0,52,154);
			TS.TextBrush.Color = Color.White;
			TS.BorderStyle = meldavelTableBorderStyle.Outset;
			TS.TextMargin = 5;

			Table.Styles.Add(TS);
			
			// Kategoriestyle2
			TS = new meldavelTableStyle(new Font("Arial", 12));  
			TS.TextBrush.Color = Color.White;
			TS.BorderStyle = meldavelTableBorderStyle.Outset;

			Table.Styles.Add(TS);
			
			// defaultstyle
			TS = new meldavelTableStyle(new Font("Arial", 9));  
			TS.BorderStyle = meldavelTableBorderStyle.Inset;
			TS.BorderPen.Color = Color.FromArgb(224,224,224);
			TS.TextMargin = 5;		
			TS.Alignment = ContentAlignment.TopLeft;

			Table.Styles.Add(TS);
			
			// Dem Default ähnlicher Style mit abweichender Textausrichtung und -farbe
			TS = new meldavelTableStyle(new Font("Arial", 9, FontStyle.Bold));  
			TS.BorderStyle = meldavelTableBorderStyle.Outset;
			TS.BackBrush.Color = Color.FromArgb(224,224,224);
			TS.TextBrush.Color = Color.FromArgb(0,52,154);
			TS.TextMargin = 5;		

			Table.Styles.Add(TS);

			// Dem Default ähnlicher Style mit abweichender Textausrichtung und -farbe
			TS = new meldavelTableStyle(new Font("Arial", 9));  
			TS.BorderStyle = meldavelTableBorderStyle.Outset;
			TS.BackBrush.Color = Color.FromArgb(224,224,224);
			TS.TextBrush.Color = Color.FromArgb(0,52,154);

			Table.Styles.Add(TS);

			// defaultstyle
			TS = new meldavelTableStyle(new Font("Arial", 9, FontStyle.Bold));  
			TS.BorderStyle = meldavelTableBorderStyle.Inset;
			TS.BorderPen.Color = Color.FromArgb(224,224,224);
			TS.TextMargin = 5;	

			Table.Styles.Add(TS);
			
			// defaultstyle
			TS = new meldavelTableStyle(new Font("Arial", 9, FontStyle.Bold));  
			TS.BorderStyle = meldavelTableBorderStyle.Inset;
			TS.BorderPen.Color = Color.FromArgb(224,224,224);
			TS.TextMargin = 5;		
			TS.Alignment = ContentAlignment.MiddleRight;

			Table.Styles.Add(TS);

			// defaultstyle
			TS = new meldavelTableStyle(new Font("Arial", 9));  
			TS.BorderStyle = meldavelTableBorderStyle.Inset;
			TS.BorderPen.Color = Color.FromArgb(224,224,224);
			TS.TextMargin = 5;		
			TS.Alignment = ContentAlignment.MiddleRight;

			Table.Styles.Add(TS);

			// defaultstyle
			TS = new meldavelTableStyle(new Font("Arial", 9));  
			TS.BorderStyle = meldavelTableBorderStyle.Inset;
			TS.BorderPen.Color = Color.FromArgb(224,224,224);
			TS.TextBrush.Color = Color.Red;
			TS.TextMargin = 5;		

			Table.Styles.Add(TS);

			// defaultstyle
			TS = new meldavelTableStyle(new Font("Arial", 9, FontStyle.Bold));  
			TS.BorderStyle = meldavelTableBorderStyle.Inset;
			TS.BorderPen.Color = Color.FromArgb(224,224,224);
			TS.TextMargin = 5;		
			TS.Alignment = ContentAlignment.TopLeft;

			Table.Styles.Add(TS);
		}
		#endregion

		#region public meldavelTableRow AddCategory(string caption)  
		/// <summary>
		/// Adds a non-editable row holding a single cell in the bold blue-on-grey Kategorie style,
		/// and returns it so callers can set further row flags.
		/// </summary>
		public meldavelTableRow AddCategory(string caption)
		{
			meldavelTableRow Row = Table.NewRow();
			Row.AllowEdit = false;
			Row.Cells.Add(Row.NewCell(caption, (int)AlredorDetailTableStyle.Kategorie));
			Row.Cells.AutoLayout();
				
			Table.Rows.Add(Row);	

			return Row;
		}
		#endregion

		#region public void AddWerkstoffInfoAndQuelle(Guid wksId, bool showQuelle, bool showWksGrp)
		public void AddWerkstoffInfoAndQuelle(Guid wksId, bool showQuelle, bool showWksGrp)
		{
			// The source columns come from the norm when wks_norm_id matches a norm, otherwise
			// from the lwerk. For example, with no norm and lwerk_bezeichnung "Works  ", quelle is
			// "Works" and norm_prio is 999.
			string SQL = 
				" SELECT"
				+ " wks_vgl_id,"
				+ " wks_anly_id,"
				+ " wks_nummer,"
				+ " wks_name,"
				+ " norm_titel%L% AS norm_titel,"
				+ " CASE WHEN nland.land_bezeichnung%L% is null THEN lland.land_bezeichnung%L% ELSE nland.land_bezeichnung%L% END AS land,"
				+ " CASE WHEN norm_id IS NULL THEN rtrim(lwerk_bezeichnung) ELSE rtrim(norm_bezeichnung) END AS quelle,"
				+ " wks_status AS status,"
				+ " CASE WHEN norm_id IS NULL THEN 999 ELSE norm_prio END as norm_prio,"
				+ " dbo.ListWksGrpByVglId(wks_vgl_id, '" + AlredorApp.DataLanguage + "') AS wksgrpList "
				+ " FROM wks"
				+ " LEFT OUTER JOIN norm ON (wks_norm_id=norm_id)"
				+ " LEFT OUTER JOIN land nland ON(norm_land_id=nland.land_id)"
				+ " LEFT OUTER JOIN lwerk ON(wks_lwerk_id=lwerk_id)"
				+ " LEFT OUTER JOIN land lland ON(lwerk_land_id=lland.land_id)"
				+ " WHERE wks_id='" + wksId.ToString() + "'";

			DataTable WksTab = meldavelDataTable.GetDataTable(SQL);
			// Only the first row is used; an id with no match gives an empty table, and Rows[0]
			// then throws.
			DataRow WksRow = WksTab.Rows[0];
			WksTab.Dispose();

			// Passes true for showQuelleStatus, so this overload always adds the invalid-status
			// row when the status is "U".
			AddWerkstoffInfoAndQuelle(WksRow, showQuelle, true, showWksGrp);
		}
		#endregion

		#region AddWerkstoffInfoAndQuelle(Guid wksId, bool showQuelle, bool showQuelleStatus, bool showWksGrp)
		public void AddWerkstoffInfoAndQuelle(Guid wksId, bool showQuelle, bool showQuelleStatus, bool showWksGrp)
		{
			// Same query as the three-flag overload, but the caller decides whether the status row
			// appears.
			string SQL = 
				" SELECT"
				+ " wks_vgl_id,"
				+ " wks_anly_id,"
				+ " wks_nummer,"
				+ " wks_name,"
				+ " norm_titel%L% AS norm_titel,"
				+ " CASE WHEN nland.land_bezeichnung%L% is null THEN lland.land_bezeichnung%L% ELSE nland.land_bezeichnung%L% END AS land,"
				+ " CASE WHEN norm_id IS NULL THEN rtrim(lwerk_bezeichnung) ELSE rtrim(norm_bezeichnung) END AS quelle,"
				+ " wks_status AS status,"
				+ " CASE WHEN norm_id IS NULL THEN 999 ELSE norm_prio END as norm_prio,"
				+ " dbo.ListWksGrpByVglId(wks_vgl_id, '" + AlredorApp.DataLanguage + "') AS wksgrpList "
				+ " FROM wks"
				+ " LEFT OUTER JOIN norm ON (wks_norm_id=norm_id)"
				+ " LEFT OUTER JOIN land nland ON(norm_land_id=nland.land_id)"
				+ " LEFT OUTER JOIN lwerk ON(wks_lwerk_id=lwerk_id)"
				+ " LEFT OUTER JOIN land lland ON(lwerk_land_id=lland.land_id)"
				+ " WHERE wks_id='" + wksId.ToString() + "'";

			DataTable WksTab = meldavelDataTable.GetDataTable(SQL);
			DataRow WksRow = WksTab.Rows[0];
			WksTab.Dispose();

			AddWerkstoffInfoAndQuelle(WksRow, showQuelle, showQuelleStatus, showWksGrp);
		}
		#endregion

		#region public void AddWerkstoffInfoAndQuelle(DataRow wksRow, bool showQuelle, bool showQuelleStatus, bool showWksGrp)
		public void AddWerkstoffInfoAndQuelle(DataRow wksRow, bool showQuelle, bool showQuelleStatus, bool showWksGrp)
		{
			// The name block always comes first; the three flags only skip the blocks that follow
			// it.
			AddWerkstoffInfo(wksRow);

			#region Quelle

			meldavelTableCell Cell;
			meldavelTableRow Row;

			// Quellen-Bereich
			if(showQuelle)
			{
				// The returned category row is not needed, because Row is reused for the content
				// row on the next line.
				Row = AddCategory(AlredorApp.GetString("quelle"));

				Row = Table.NewRow();
				Row.AllowEdit = false;
				// Shows the source name in bold, with the norm title on the next line. Without a
				// norm, the DBNull title turns into an empty string.
				Cell = Row.Cells.Add(string.Format("<strong>{0}</strong>\n{1}", 
				                                   wksRow["quelle"].ToString().Trim(), 
				                                   wksRow["norm_titel"].ToString()),
				                     (int)AlredorDetailTableStyle.Standard);
				// The height stays at 100 however long the title is.
				Row.RowHeight = 100;
				Row.Cells.AutoLayout();
				Table.Rows.Add(Row);

				#region Land
				Row = Table.NewRow();
				// The label cell keeps a fixed width of 70 because its automatic
				// layout is switched off.
				Cell = Row.Cells.Add(Row.NewCell(AlredorApp.GetString("land:"),(int)AlredorDetailTableStyle.StandardBoldLeft));
				Cell.AutoLayout = false;
				Cell.Width = 70;
				Cell = Row.Cells.Add(Row.NewCell(wksRow["land"].ToString().Trim(),(int)AlredorDetailTableStyle.Standard));
				Row.Cells.AutoLayout();
				Table.Rows.Add(Row);
				#endregion
			}

			// Quellen-Status
			if(showQuelleStatus)
			{
				// Runs even when showQuelle is false, so the status row can appear without the
				// source heading. The match is on the trimmed code and is case-sensitive, so "U "
				// matches but "u" does not.
				if(wksRow["status"].ToString().Trim() == "U")
				{
					#region Status
					Row = Table.NewRow();
					Cell = Row.Cells.Add(Row.NewCell(AlredorApp.GetString("status:"),(int)AlredorDetailTableStyle.StandardBoldLeft));
					Cell.AutoLayout = false;
					Cell.Width = 70;
					Cell = Row.Cells.Add(Row.NewCell(AlredorApp.GetString("ungültig"),(int)AlredorDetailTableStyle.StatusInvalid));
					Row.Cells.AutoLayout();
					Table.Rows.Add(Row);
					#endregion
				}
			}

			#endregion

			#region Gruppen
			// Werkstoff-Gruppen
			if(showWksGrp)
			{
				// The group text is fetched again by comparison id rather than taken from the
				// query's wksgrpList column. An empty result adds neither heading nor row.
				string WksGrpList = WerkstoffHelper.GetWerkstoffGruppeAsString(wksRow["wks_vgl_id"].ToString());

				if(!string.IsNullOrEmpty(WksGrpList))
				{
					Row = AddCategory(AlredorApp.GetString("werkstoffgruppe"));
					Row.PrintHeader = true;
					Row = Table.NewRow();
					Row.PrintHeader = true;
					Row.AllowEdit = false;
					Cell = Row.Cells.Add(WksGrpList,(int)AlredorDetailTableStyle.Standard);
					Row.Cells.AutoLayout();
					Table.Rows.Add(Row);
				}
			}
			#endregion
		}
		#endregion
		
		#region public void AddWerkstoffInfo(string wksNummer, string wksName)	
		/// <summary>
		/// Adds the Werkstoff heading and one row whose text GetWksName builds from the number and
		/// the name.
		/// </summary>
		public void AddWerkstoffInfo(string wksNummer, string wksName)
		{
			meldavelTableRow Row = AddCategory(AlredorApp.GetString("werkstoff"));
			
			Row = Table.NewRow();
			Row.AllowEdit = false;
			Row.Cells.Add(Row.NewCell(WerkstoffHelper.GetWksName(wksNummer, wksName),(int)AlredorDetailTableStyle.Standard));
			Row.Cells.AutoLayout();
			
			Table.Rows.Add(Row);			
		}
		#endregion

		#region public void AddWerkstoffInfo(DataRow wksRow)		
		public void AddWerkstoffInfo(DataRow wksRow)
		{
			// A DBNull number or name becomes an empty string through ToString.
			AddWerkstoffInfo(wksRow["wks_nummer"].ToString(), wksRow["wks_name"].ToString());
		}
		#endregion
		
	}
}
