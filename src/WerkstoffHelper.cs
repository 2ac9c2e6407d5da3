/*
 * Builds display strings for wks records and reads the related norm, lwerk, land, vgl and anly
 * rows through meldavelDataTable queries. Most lookups keep the first matching row or scalar, and
 * otherwise return null, an empty string or Guid.Empty. The name builders then join trimmed parts
 * with fixed separators. Queries either pass an id to meldavelDataTable for an unquoted %ID%
 * placeholder, or put the value into the SQL text with single quotes doubled by SqlQuote; %L% is
 * never replaced in this class. The only state is the wrapper that the static constructor creates.
 */
namespace Alredor.Common
{
	using System;
	using System.Data;
	using System.Windows.Forms;

	using TaldaVo.Data;

	public class WerkstoffHelper
	{
		/// <summary>
		/// Set once by the static constructor, which the runtime runs before any static member is
		/// first used, and never reassigned, so Wrapper does not return null.
		/// </summary>
		private static WerkstoffHelperWrapper _wrapper;

		static WerkstoffHelper()
		{
			_wrapper = new WerkstoffHelperWrapper();
		}

		public static IWerkstoffHelper Wrapper
		{
			get { return _wrapper; }
		}
		/// <summary>
		/// Returns null for a null row. The country short name comes from the row's land_kurzbez
		/// column when that column exists, otherwise from a query. The source name comes from
		/// GetQuelleName, and the private overload joins all the parts.
		/// </summary>
		public static string GetWksFullName(DataRow wksRow)
		{
			if (wksRow == null)
				return null;
			string _sLand = "";
			// IndexOf gives -1 for an absent column, so only rows lacking land_kurzbez cost a
			// query.
			if (wksRow.Table.Columns.IndexOf("land_kurzbez") == -1)
			{
				// The subquery takes the norm's land_id and falls back to the lwerk's when the
				// norm has no country or there is no norm; the outer query then reads that land's
				// short name.
				string _sSql = "SELECT land_kurzbez FROM land WHERE land_id=(SELECT CASE WHEN nland.land_id is null THEN lland.land_id ELSE nland.land_id END as land_id from wks left outer join norm on (wks_norm_id=norm_id) " +
					"left outer join land nland on (nland.land_id=norm_land_id) left outer join lwerk on (wks_lwerk_id=lwerk_id) left outer join land lland on (lland.land_id=lwerk_land_id) WHERE wks_id=%ID%)";
				IDataReader _dbReader = meldavelDataTable.GetDataReader(_sSql, wksRow["wks_id"].ToString());
				// With no matching row, _sLand stays empty and the country part is left out of the
				// name.
				if (_dbReader.Read())
					_sLand = _dbReader["land_kurzbez"].ToString();
				_dbReader.Dispose();
			}
			else
                _sLand = wksRow["land_kurzbez"].ToString().TrimEnd();
			string _sQuelle = GetQuelleName(wksRow);
			return GetWksFullName(wksRow["wks_name"].ToString(), wksRow["wks_nummer"].ToString(), _sLand, _sQuelle);
		}
		/// <summary>
		/// Joins the parts as name, number / country - source, adding each separator only together
		/// with its part. Example: "A", "12", "DE", "N1" gives "A, 12 / DE - N1". With neither name
		/// nor number the result begins with " / ".
		/// </summary>
		private static string GetWksFullName(string wksName, string wksNummer, string landKurzbez, string quelle)
		{
			string _sFullName = "";
			if (!meldavelValue.IsEmtpy(wksName))
				_sFullName += wksName.ToString().Trim();
			if (!meldavelValue.IsEmtpy(wksNummer))
			{
				if (!string.IsNullOrEmpty(_sFullName))
					_sFullName += ", ";
				_sFullName += wksNummer.ToString().Trim();
			}
			if (!meldavelValue.IsEmtpy(landKurzbez))
				_sFullName += " / " + landKurzbez.Trim();
			if (!meldavelValue.IsEmtpy(quelle))
				_sFullName += " - " + quelle.Trim();
			return _sFullName;
		}

		/// <summary>
		/// Same joining as the private GetWksFullName, but the norm and lwerk names are two
		/// separate " - " parts, and both are appended when both are non-empty: "A, 12 / DE - N1 -
		/// L1".
		/// </summary>
		public static string GetWsFullName(string wksName, string wksNummer, string landKurzbez, string normBezeichnung, string lwerkBezeichnung)
		{
			string _sFullName = string.Empty;
			if (!meldavelValue.IsEmtpy(wksName))
				_sFullName += wksName.ToString().Trim();
			if (!meldavelValue.IsEmtpy(wksNummer))
			{
				if (!string.IsNullOrEmpty(_sFullName))
					_sFullName += ", ";
				_sFullName += wksNummer.ToString().Trim();
			}
			if (!meldavelValue.IsEmtpy(landKurzbez))
				_sFullName += " / " + landKurzbez.Trim();
			if (!meldavelValue.IsEmtpy(normBezeichnung))
				_sFullName += " - " + normBezeichnung.Trim();
			if (!meldavelValue.IsEmtpy(lwerkBezeichnung))
				_sFullName += " - " + lwerkBezeichnung.Trim();

			return _sFullName;
		}
		/// <summary>
		/// Reads name, number, country and both source names for one wks_id in a single query and
		/// formats them with GetWsFullName. It returns null when no row matches, whereas a row
		/// whose parts are all empty yields an empty string.
		/// </summary>
		public static string GetWksFullName(Guid wksId)
		{
			string _sFullName = null;
			string _sSql = "SELECT wks_id,wks_name,wks_nummer,case when nland.land_kurzbez is null then lland.land_kurzbez else nland.land_kurzbez end land_kurzbez,lwerk_bezeichnung,norm_bezeichnung FROM wks " +
				"LEFT OUTER JOIN norm ON (wks_norm_id=norm_id) left outer JOIN land nland ON (norm_land_id=nland.land_id) LEFT OUTER JOIN lwerk ON (wks_lwerk_id=lwerk_id) " +
				"left outer JOIN land lland ON (lwerk_land_id=lland.land_id) WHERE wks_id=%ID%";
			IDataReader _dbReader = meldavelDataTable.GetDataReader(_sSql, wksId.ToString());
			if (_dbReader.Read())
				_sFullName = GetWsFullName(_dbReader["wks_name"].ToString(), _dbReader["wks_nummer"].ToString(), _dbReader["land_kurzbez"].ToString(), _dbReader["norm_bezeichnung"].ToString(), _dbReader["lwerk_bezeichnung"].ToString());
			_dbReader.Dispose();
			return _sFullName;
		}
		/// <summary>
		/// Returns an empty string, not null, when no wks row has this id; Guid.ToString yields
		/// only hex digits and hyphens, so the id goes into the text without SqlQuote.
		/// </summary>
		public static string GetWksName(Guid wksId)
		{
			string _sWksName = string.Empty;
			DataTable _dt = meldavelDataTable.GetDataTable("SELECT wks_id,wks_nummer,wks_name FROM wks WHERE wks_id='" + wksId.ToString() + "'");
			if (_dt.Rows.Count > 0)
				_sWksName = GetWksName(_dt.Rows[0]);
			return _sWksName;
		}

		public static string GetWksName(DataRow wksRow)
		{
			return GetWksName(wksRow["wks_nummer"].ToString(), wksRow["wks_name"].ToString());
		}
		/// <summary>
		/// Puts the name first, then the number after ", ", each trimmed; a blank part and its
		/// separator are dropped, so ("12", " ") gives "12". Trim is called on both arguments, so
		/// neither may be null.
		/// </summary>
		public static string GetWksName(string nummer, string name)
		{
			string _sValue = "";
			if (name.Trim().Length > 0)
				_sValue += name.Trim();
			if (nummer.Trim().Length > 0)
			{
				if (_sValue.Length > 0)
					_sValue += ", ";
				_sValue += nummer.Trim();
			}
			return _sValue;
		}

		public static string GetWksName(DataRow wksRow, bool wksNrFirst)
		{
			return GetWksName(wksRow["wks_nummer"].ToString(), wksRow["wks_name"].ToString(), wksNrFirst);
		}
		/// <summary>
		/// wksNrFirst swaps the order: ("12", "A", true) gives "12, A", and false gives "A, 12" as
		/// in the two-argument overload.
		/// </summary>
		public static string GetWksName(string nummer, string name, bool wksNrFirst)
		{
			string _sValue = "";
			if (wksNrFirst)
			{
				if (nummer.Trim().Length > 0)
					_sValue += nummer.Trim();
				if (name.Trim().Length > 0)
				{
					if (_sValue.Length > 0)
						_sValue += ", ";
					_sValue += name.Trim();
				}
			}
			else
			{
				if (name.Trim().Length > 0)
					_sValue += name.Trim();
				if (nummer.Trim().Length > 0)
				{
					if (_sValue.Length > 0)
						_sValue += ", ";
					_sValue += nummer.Trim();
				}
			}
			return _sValue;
		}
		/// <summary>
		/// Returns a fixed norm_id as a string; the two SEL lookups below filter wks rows by it.
		/// </summary>
		public static string GetSELNormId()
		{
			return new Guid("A054B790-7114-4F92-8B12-2291B66763D5").ToString();
		}
		/// <summary>
		/// Finds wks_anly_id of the wks row under that fixed norm whose vgl entry has this number
		/// and whose wks_analyse is 2 (AnalyseArt.Eigene); returns null when the scalar is empty.
		/// </summary>
		public static object GetAnalyseSELIdByVglNummer(string vglNummer)
		{
			string _sNormId = GetSELNormId();
			object _oAnlyId = meldavelDataTable.ExecuteScalar("SELECT wks_anly_id FROM wks INNER JOIN vgl ON (wks_vgl_id=vgl_id) WHERE wks_norm_id='" + _sNormId + "' AND vgl_nummer='" + SqlQuote(vglNummer) + "' AND wks_analyse=2");
			if (meldavelValue.IsEmtpy(_oAnlyId))
				return null;
			return _oAnlyId;
		}
		/// <summary>
		/// Same filter, keyed by wks_vgl_id instead of the vgl number; the id found is then loaded
		/// as a full anly row through GetAnalyseRow(string).
		/// </summary>
		public static DataRow GetAnalyseSELRowByVglId(string vglId)
		{
			string _sNormId = GetSELNormId();
			object _oAnlyId = meldavelDataTable.ExecuteScalar("SELECT wks_anly_id FROM wks WHERE wks_norm_id='" + _sNormId + "' AND wks_vgl_id='" + SqlQuote(vglId) + "' AND wks_analyse=2");
			if (meldavelValue.IsEmtpy(_oAnlyId))
				return null;
			return GetAnalyseRow(_oAnlyId.ToString());
		}
		/// <summary>
		/// Returns "norm name / country name", with rtrim applied to each part in SQL and the
		/// country column chosen by %L%.
		/// </summary>
		public static string GetNormNameLandFromId(string normId)
		{
			return (string)meldavelDataTable.ExecuteScalar("SELECT rtrim(norm_bezeichnung) + ' / ' + rtrim(land_bezeichnung%L%) FROM norm INNER JOIN land ON (norm_land_id=land_id) WHERE norm_id=%ID%", normId);
		}

		/// <summary>
		/// Same as GetNormNameLandFromId, for an lwerk and its country.
		/// </summary>
		public static string GetLWerkNameLandFromId(string lwerkId)
		{
			return (string)meldavelDataTable.ExecuteScalar("SELECT rtrim(lwerk_bezeichnung) + ' / ' + rtrim(land_bezeichnung%L%) FROM lwerk INNER JOIN land ON (lwerk_land_id=land_id) WHERE lwerk_id=%ID%", lwerkId);
		}
		public static string GetVglNummerById(string vglId)
		{
			object _oValue = meldavelDataTable.ExecuteScalar("SELECT rtrim(vgl_nummer) FROM vgl WHERE vgl_id='" + SqlQuote(vglId) + "'");
			return _oValue.ToString();
		}
		/// <summary>
		/// Returns Guid.Empty when no row matches or wks_vgl_id is NULL, because only a result that
		/// is a Guid is copied.
		/// </summary>
		public static Guid GetVglIdByWksId(Guid wksId)
		{
			object _oValue = meldavelDataTable.ExecuteScalar("SELECT wks_vgl_id FROM wks WHERE wks_id='" + wksId.ToString() + "'");
			Guid _vglId = Guid.Empty;
			if (_oValue is Guid)
				_vglId = (Guid)_oValue;
			return _vglId;
		}
		/// <summary>
		/// Returns vgl_id as a string, or null when meldavelValue.IsEmtpy judges the scalar empty.
		/// </summary>
		public static string GetVglIdByNummer(string vglNr)
		{
			object _oValue = meldavelDataTable.ExecuteScalar("SELECT vgl_id FROM vgl WHERE vgl_nummer='" + SqlQuote(vglNr) + "'");
			if (meldavelValue.IsEmtpy(_oValue))
				return null;
			return _oValue.ToString();
		}

		/// <summary>
		/// Loads the norm row when wks_norm_id is set and the lwerk row otherwise, so the result
		/// has either norm_* or lwerk_* columns and callers must check which. Returns null when the
		/// referenced row is missing.
		/// </summary>
		public static DataRow GetQuelleRow(DataRow wksRow)
		{
			DataTable _dt = null;
			DataRow _dr = null;
			if (!meldavelValue.IsEmtpy(wksRow["wks_norm_id"]))
				_dt = meldavelDataTable.GetDataTable("SELECT norm_id,norm_bezeichnung,norm_titel%L%,norm_hinweis%L%,norm_ausgabe,norm_status FROM norm WHERE norm_id='" + wksRow["wks_norm_id"].ToString() + "'");
			else
				_dt = meldavelDataTable.GetDataTable("SELECT lwerk_id,lwerk_bezeichnung,lwerk_status FROM lwerk WHERE lwerk_id='" + wksRow["wks_lwerk_id"].ToString() + "'");
			if (_dt.Rows.Count > 0)
				_dr = _dt.Rows[0];
			return _dr;
		}
		/// <summary>
		/// Fetches both source names for one wks_id and passes the row to GetQuelleName(DataRow),
		/// which takes norm_bezeichnung and falls back to lwerk_bezeichnung when it is empty.
		/// Rows[0] requires the id to exist.
		/// </summary>
		public static string GetQuelleName(Guid wksId)
		{
			string _sSql = "SELECT TOP 1 norm_bezeichnung,lwerk_bezeichnung FROM wks LEFT OUTER JOIN norm ON (norm_id=wks_norm_id) LEFT OUTER JOIN lwerk ON (lwerk_id=wks_lwerk_id) WHERE wks_id='" + wksId.ToString() + "'";
			DataTable _dt = meldavelDataTable.GetDataTable(_sSql);
			DataRow _dr = _dt.Rows[0];
			_dt.Dispose();
			return GetQuelleName(_dr);
		}


		/// <summary>
		/// Empty string when both ids are empty; otherwise the norm name wins, and the lwerk name
		/// is used only when normId is empty.
		/// </summary>
		public static string GetQuelleName(Guid normId, Guid lwerkId)
		{
			string _sQuelle = string.Empty;
			if (meldavelValue.IsEmtpy(normId) && meldavelValue.IsEmtpy(lwerkId))
				return _sQuelle;
			if (meldavelValue.IsEmtpy(normId))
				_sQuelle = GetLieferwerkName(lwerkId);
			else
				_sQuelle = GetNormName(normId);
			return _sQuelle;
		}
		/// <summary>
		/// Uses the first source available: a "quelle" column, else norm_bezeichnung or a norm
		/// lookup by wks_norm_id, else lwerk_bezeichnung or an lwerk lookup by wks_lwerk_id. Rows
		/// from GetWerkstoffById carry "quelle" and need no query.
		/// </summary>
		public static string GetQuelleName(DataRow wksRow)
		{
			string _sQuelle = "";
			if (wksRow.Table.Columns.IndexOf("quelle") == -1)
			{
				if (wksRow.Table.Columns.IndexOf("norm_bezeichnung") == -1)
				{
					// A non-DBNull wks_norm_id is unboxed to Guid, so the column must hold a Guid.
					if (wksRow["wks_norm_id"] != DBNull.Value)
						_sQuelle = GetNormName((Guid)wksRow["wks_norm_id"]);
				}
				else
					_sQuelle = wksRow["norm_bezeichnung"].ToString();
				// Without a standard's name the supplier's name is looked up.
				if (string.IsNullOrEmpty(_sQuelle))
				{
					if (wksRow.Table.Columns.IndexOf("lwerk_bezeichnung") == -1)
					{
						if (wksRow["wks_lwerk_id"] != DBNull.Value)
						{
							IDataReader _dbReader = meldavelDataTable.GetDataReader("SELECT lwerk_bezeichnung FROM lwerk WHERE lwerk_id=%ID%", wksRow["wks_lwerk_id"].ToString());
							if (_dbReader.Read())
								_sQuelle = _dbReader["lwerk_bezeichnung"].ToString();
							_dbReader.Dispose();
						}
					}
					else
						_sQuelle = wksRow["lwerk_bezeichnung"].ToString();
				}
			}
			else
				_sQuelle = wksRow["quelle"].ToString();
			return _sQuelle;
		}
		/// <summary>
		/// Empty string when the scalar is null; a DBNull result also becomes an empty string
		/// through ToString.
		/// </summary>
		public static string GetNormName(Guid normId)
		{
			string _sValue = string.Empty;
			object oName = meldavelDataTable.ExecuteScalar("SELECT norm_bezeichnung FROM norm WHERE norm_id=%ID%", normId.ToString());
			if (oName != null)
				_sValue = oName.ToString();
			return _sValue;
		}
		/// <summary>
		/// Trims both ends, whereas GetNormName(Guid) returns the stored value untrimmed.
		/// </summary>
		public static string GetNormName(DataRow normRow)
		{
			return normRow["norm_bezeichnung"].ToString().Trim();
		}
		/// <summary>
		/// Empty string when no lwerk row matches; a found name is trimmed.
		/// </summary>
		public static string GetLieferwerkName(Guid lwerkId)
		{
			string _sValue = string.Empty;
			IDataReader _dbReader = meldavelDataTable.GetDataReader("SELECT lwerk_bezeichnung FROM lwerk WHERE lwerk_id=%ID%", lwerkId.ToString());
			if (_dbReader.Read())
				_sValue = _dbReader["lwerk_bezeichnung"].ToString().Trim();
			_dbReader.Dispose();
			return _sValue;
		}
		public static string GetLieferwerkName(DataRow lwerkRow)
		{
			return lwerkRow["lwerk_bezeichnung"].ToString().Trim();
		}
		/// <summary>
		/// Appends " / source" to GetWksName's "name, number", leaving out a null or blank source:
		/// ("12", "A", "N1") gives "A, 12 / N1".
		/// </summary>
		public static string GetWksShortName(string nummer, string name, string quelle)
		{
			string _sName = GetWksName(nummer, name);
			if (quelle != null && quelle.Trim().Length > 0)
			{
				if (_sName.Length > 0)
					_sName += " / ";
				_sName += quelle.Trim();
			}
			return _sName;
		}


		/// <summary>
		/// Passes addColumnWksGrp as false, so the row has no wksgrplist column.
		/// </summary>
		public static DataRow GetWerkstoffById(string id)
		{
			return WerkstoffHelper.GetWerkstoffById(id, false);
		}


		/// <summary>
		/// Returns the wks row with country, "quelle" and status columns, or null unless exactly
		/// one row matches. With addColumnWksGrp, the database function ListWksGrpByVglId adds
		/// wksgrplist for AlredorApp.DataLanguage.
		/// </summary>
		public static DataRow GetWerkstoffById(string id, bool addColumnWksGrp)
		{
			// The country columns take the norm's land and fall back to the lwerk's; quelle
			// likewise takes the rtrimmed norm name and falls back to the lwerk name.
			string _columns = "wks_id,wks_anly_id,wks_analyse,wks_vgl_id,wks_nummer,wks_name,wks_norm_id,wks_lwerk_id,case when nland.land_kurzbez is null then lland.land_kurzbez else nland.land_kurzbez end as land_kurzbez,case when nland.land_bezeichnung%L% is null then lland.land_bezeichnung%L% else nland.land_bezeichnung%L% end as land_bezeichnung%L%,CASE WHEN norm_id IS NULL THEN rtrim(lwerk_bezeichnung) ELSE rtrim(norm_bezeichnung) END As quelle,norm_titel,wks_status AS status";
			if (addColumnWksGrp)
				_columns += ",dbo.ListWksGrpByVglId(wks_vgl_id, '" + AlredorApp.DataLanguage + "') AS wksgrplist";

			string _sSql = "SELECT " + _columns + " FROM wks LEFT OUTER JOIN norm ON (wks_norm_id=norm_id) LEFT OUTER JOIN land nland on (norm_land_id=nland.land_id) LEFT OUTER JOIN lwerk ON(wks_lwerk_id=lwerk_id) LEFT OUTER JOIN land lland ON(lwerk_land_id=lland.land_id) WHERE wks_id='%ID%'";
			// The quoted id is put into the quoted '%ID%' right here, instead of being handed to
			// meldavelDataTable as the unquoted placeholders elsewhere are.
			_sSql = _sSql.Replace("%ID%", SqlQuote(id));
			DataTable _dtWks = meldavelDataTable.GetDataTable(_sSql, "wks");
			DataRow _dr = null;
			if (_dtWks.Rows.Count == 1)
				_dr = _dtWks.Rows[0];
			_dtWks.Dispose();
			_dtWks = null;
			return _dr;
		}

		/// <summary>
		/// Takes the first wks row for this vgl_id whose norm name contains "SEL", whose
		/// norm_status is 'G' and whose wks_analyse is 2; null when none match. Unlike
		/// GetAnalyseSELRowByVglId, it matches the norm by name rather than by GetSELNormId.
		/// </summary>
		public static DataRow GetWerkstoffByVglId(string vglId)
		{
			DataTable _dtWks = meldavelDataTable.GetDataTable("SELECT norm_id,wks_id,vgl_id,norm_bezeichnung,norm_titel,norm_hinweis,norm_ausgabe,norm_status,wks_name,wks_nummer FROM wks INNER JOIN norm ON (norm_id=wks_norm_id)INNER JOIN vgl ON (wks_vgl_id=vgl_id) WHERE norm_bezeichnung LIKE '%SEL%' AND norm_status='G' AND wks_analyse=2 AND vgl_id='" + SqlQuote(vglId) + "'");
			DataRow _dr = null;
			if (_dtWks.Rows.Count > 0)
				_dr = _dtWks.Rows[0];
			return _dr;
		}

		/// <summary>
		/// Returns the trimmed short name; the quoted %ID% is filled here through SqlQuote.
		/// </summary>
		public static string GetLandKurzById(string id)
		{
			string _sSql = "SELECT land_kurzbez FROM land WHERE land_id='%ID%'";
			_sSql = _sSql.Replace("%ID%", SqlQuote(id));
			return meldavelDataTable.ExecuteScalar(_sSql).ToString().Trim();
		}
		/// <summary>
		/// Builds "country name (short name)" from the lwerk's country when the record has no norm,
		/// and from the norm's country otherwise; the wks table is addressed by a three-part name
		/// with a fixed database.
		/// </summary>
		public static string GetLandFull(string wksId)
		{
			string _sSql = "SELECT CASE WHEN wks_norm_id IS NULL THEN lland.land_bezeichnung%L% + ' (' + lland.land_kurzbez + ')' ELSE nland.land_bezeichnung%L% + ' (' + nland.land_kurzbez + ')' END AS land_fullname FROM [navimat].[dbo].[wks] LEFT OUTER JOIN norm ON (wks_norm_id=norm_id) LEFT OUTER JOIN land nland ON (norm_land_id=nland.land_id) LEFT OUTER JOIN lwerk ON (wks_lwerk_id=lwerk_id) LEFT OUTER JOIN land lland ON (lwerk_land_id=lland.land_id) WHERE wks_id='"+SqlQuote(wksId)+"'";
			return meldavelDataTable.ExecuteScalar(_sSql).ToString();
		}

		/// <summary>
		/// Keine has no analysis (null), Eigene is its own analysis source, and Fremde is resolved
		/// to the one own-analysis material sharing its wks_anly_id.
		/// </summary>
		public static DataRow GetAnalysisSource(DataRow wksRow)
		{
			DataRow _drResult = null;
			// The column is unboxed straight to int, so it must hold an Int32; any value outside 1
			// to 3 falls through and yields null.
			switch ((int)wksRow["wks_analyse"])
			{
				case (int)AnalyseArt.Eigene:
					_drResult = wksRow;
					break;
				case (int)AnalyseArt.Fremde:
					// wenn Fremdwerkstoff muss auch der Analysenbezug geholt werden!
					DataTable _dtAnaly = meldavelDataTable.GetDataTable(
							"SELECT wks_id,wks_vgl_id,wks_anly_id,wks_analyse,wks_nummer,wks_name,wks_norm_id,wks_lwerk_id," +
							"case when nland.land_kurzbez is null then lland.land_kurzbez else nland.land_kurzbez end as land_kurzbez,case when nland.land_bezeichnung%L% is null then lland.land_bezeichnung%L% else nland.land_bezeichnung%L% end as land_bezeichnung%L%," +
							"CASE WHEN norm_id IS NULL THEN rtrim(lwerk_bezeichnung) ELSE rtrim(norm_bezeichnung) END As quelle,wks_status " +
							"FROM wks LEFT OUTER JOIN norm ON (wks_norm_id=norm_id) LEFT OUTER JOIN land nland on (norm_land_id=nland.land_id) LEFT OUTER JOIN lwerk ON(wks_lwerk_id=lwerk_id) LEFT OUTER JOIN land lland ON(lwerk_land_id=lland.land_id) " +
							"WHERE wks_analyse=2 AND wks_anly_id=%ID%", wksRow["wks_anly_id"], "wks", AlredorApp.DbConnection);
					// Zero matches, or several own-analysis rows sharing this wks_anly_id, throw
					// ApplicationException rather than choosing one.
					if (_dtAnaly.Rows.Count == 1)
						_drResult = _dtAnaly.Rows[0];
					else
						throw new ApplicationException("Keine eindeutige Analysenbeziehung.");
					_dtAnaly.Dispose();
					break;
				case (int)AnalyseArt.Keine:
					break;
			}
			return _drResult;
		}

		/// <summary>
		/// Null when wks_anly_id is empty; otherwise the anly row is loaded by the id's string
		/// form.
		/// </summary>
		public static DataRow GetAnalyseRow(DataRow wksRow)
		{
			if (meldavelValue.IsEmtpy(wksRow["wks_anly_id"]))
				return null;
			return GetAnalyseRow(wksRow["wks_anly_id"].ToString());
		}
		/// <summary>
		/// Returns the first anly row with every column, or null when none matches.
		/// </summary>
		public static DataRow GetAnalyseRow(string anly_id)
		{
			DataRow _dr = null;
			DataTable _dt = meldavelDataTable.GetDataTable("SELECT * FROM anly WHERE anly_id=%ID%", anly_id);
			if (_dt.Rows.Count > 0)
				_dr = _dt.Rows[0];
			_dt.Dispose();
			_dt = null;
			return _dr;
		}
		/// <summary>
		/// The name column is chosen by appending AlredorApp.DataLanguage to "wbverf_name", and the
		/// source is wbVerfRow's norm_bezeichnung, giving for example "name: A, 12 / N1".
		/// </summary>
		public static string GetWbVerfahrenTitel(DataRow wbVerfRow, DataRow wksRow)
		{
			return wbVerfRow["wbverf_name" + AlredorApp.DataLanguage].ToString().Trim() + ": " + GetWksShortName(wksRow["wks_nummer"].ToString(), wksRow["wks_name"].ToString(), wbVerfRow["norm_bezeichnung"].ToString());
		}
		/// <summary>
		/// Calls the database function ListWksGrpByVglId with the quoted id and the data language;
		/// returns an empty string when the scalar is null.
		/// </summary>
		public static string GetWerkstoffGruppeAsString(string vglId)
		{
			string _wksGrpList = string.Empty;
			object o = meldavelDataTable.ExecuteScalar("SELECT dbo.ListWksGrpByVglId('" + SqlQuote(vglId) + "', '" + AlredorApp.DataLanguage + "')");
			if (o != null)
				_wksGrpList = o.ToString();
			return _wksGrpList;
		}

		/// <summary>
		/// GetWerkstoffById supplies a "quelle" column, so GetQuelleName answers without a query.
		/// Clipboard.SetText needs an STA thread and rejects an empty string.
		/// </summary>
		public static void SetWerkstoffnameToClipboard(Guid wksId)
		{
			DataRow _row = WerkstoffHelper.GetWerkstoffById(wksId.ToString());
			string _wksShortName = GetWksShortName(_row["wks_nummer"].ToString(), _row["wks_name"].ToString(), GetQuelleName(_row));
			System.Windows.Forms.Clipboard.SetText(_wksShortName);
		}

		public static string GetAnlyMinMaxString(string element, decimal min, decimal max)
		{
			return TaldaVo.Data.AnalysisFormat.GetElementValueAsString(element, min, max);
		}

		/// <summary>
		/// Doubles each single quote, so a value placed between quotes stays one SQL string
		/// literal: a'b becomes a''b. Null is returned as null, and string concatenation then adds
		/// nothing for it.
		/// </summary>
		private static string SqlQuote(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}
	}
}
