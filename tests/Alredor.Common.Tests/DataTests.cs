/*
 * Tests AlredorApp, DbSettings, WerkstoffHelper, the status and country combo boxes,
 * QuellenEditDialog and AlredorDataWindow against database content that each test class's
 * constructor prepares with Db.Reset. xUnit builds a new instance of a test class for each [Fact],
 * so every test starts right after that call and may change rows freely. Most expected names,
 * numbers and countries are the values these tests require of that prepared content. The dialog
 * tests pass their actions on the dialog to Db.WhenShown before the static call that opens it.
 * Inside those actions they read and fill controls by name and press the accept or cancel button.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Alredor.Common.Quellen;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Npgsql;
using TaldaVo.Windows.Forms;
using Xunit;

namespace Alredor.Common.Tests
{
	public class AlredorAppTests
	{
		/// <summary>
		/// Runs before every test of this class, because xUnit creates one instance per [Fact].
		/// </summary>
		public AlredorAppTests() { Db.Reset(); }

		[Fact]
		public void ServicesFromTheDatabase()
		{
			Assert.Equal("Copyright © 2026 Muster", AlredorApp.GetCopyright());
			Assert.Equal("Copyright © 1989 - 2026 Muster", AlredorApp.GetCopyrightFull());
			// These expectations are queried from the server itself rather than fixed, so they
			// follow whichever cluster and sessions the test runs against.
			Assert.Equal(Db.Scalar("SELECT current_setting('cluster_name')"), AlredorApp.GetSqlServerName());
			Assert.Equal(Convert.ToInt32(Db.Scalar("SELECT count(*) FROM pg_stat_activity WHERE datname='navimat' AND usename='navimatuser'")), AlredorApp.GetCountLoggedUser());
		}

		[Fact]
		public void ChangingTheConnectionTellsAndClosesTheOldOne()
		{
			// The old connection is kept to check its state both inside the event and after the
			// switch.
			IDbConnection old = AlredorApp.DbConnection;
			int told = 0;
			// Asserting inside the handler that the old connection is still open proves the
			// Changing event fires before it is closed. The counter proves the event fires exactly
			// once.
			EventHandler handler = delegate { told++; Assert.Equal(ConnectionState.Open, old.State); };
			AlredorApp.DbConnectionChanging += handler;
			NpgsqlConnection next = new NpgsqlConnection(Db.ConnectionString);
			AlredorApp.DbConnection = next;
			// Detaching the handler keeps this static event from calling into later tests.
			AlredorApp.DbConnectionChanging -= handler;
			Assert.Equal(1, told);
			Assert.Equal(ConnectionState.Closed, old.State);
			// The new connection also becomes the default connection of meldavelDataTable.
			Assert.Same(next, TaldaVo.Data.meldavelDataTable.DefaultConnection);
			// A setting read after the switch shows that the new connection is usable.
			Assert.Equal("2026 Muster", DbSettings.GetString(SettingName.Copyright));
		}

		[Fact]
		public void TextsLanguageAndEditRights()
		{
			// The product name and license text below are expected with no language manager set.
			AlredorApp.LangManager = null;
			Assert.Equal("stahlwissen_navimat", AlredorApp.GetProductName());
			// DataLanguage depends on the current culture: an empty suffix for German and "_en"
			// for English.
			Db.InCulture("de-DE", () => Assert.Equal("", AlredorApp.DataLanguage));
			Db.InCulture("en-US", () => Assert.Equal("_en", AlredorApp.DataLanguage));
			// In this setup AllowEdit returns the opposite of its argument.
			Assert.False(AlredorApp.AllowEdit(true));
			Assert.True(AlredorApp.AllowEdit(false));
			Assert.Equal("stahlwissen_navimat License", AlredorApp.GetProductNameAndAlredorVersion());
		}
	}

	public class DbSettingsTests
	{
		public DbSettingsTests() { Db.Reset(); }

		[Fact]
		public void StoredSettings()
		{
			// For a missing name, GetValue returns null while GetString returns the empty string.
			Assert.Null(DbSettings.GetValue("DataVersion"));
			Assert.Equal(string.Empty, DbSettings.GetString(SettingName.DataVersion));
			// The second call overwrites the first value. The null call leaves "2026.2" in place,
			// and the row count proves that a name keeps a single row.
			DbSettings.SetValue("DataVersion", "2026.1");
			DbSettings.SetValue("DataVersion", "2026.2");
			DbSettings.SetValue("DataVersion", null);
			Assert.Equal("2026.2", DbSettings.GetString(SettingName.DataVersion));
			Assert.Equal(1L, Db.Scalar("SELECT count(*) FROM settings WHERE settings_name='DataVersion'"));
			// A name containing an apostrophe is stored and read back unchanged.
			DbSettings.SetValue("it's", "quoted");
			Assert.Equal("quoted", DbSettings.GetValue("it's"));
		}
	}

	public class WerkstoffHelperTests
	{
		public WerkstoffHelperTests() { Db.Reset(); }

		[Fact]
		public void NamesOfAStandardsAndASuppliersMaterial()
		{
			// A standard's material is shown as "name, number / country short - standard". A
			// supplier's material is shown as "name / country - supplier". An unknown id gives
			// null.
			Assert.Equal("X5CrNi18-10, 1.4301 / D - EN 10088-3", AlredorApp.WerkstoffHelper.GetWksFullName(Db.WksNorm));
			Assert.Equal("Nord 304 / USA - Stahlwerk Nord", WerkstoffHelper.GetWksFullName(Db.WksLwerk));
			Assert.Null(WerkstoffHelper.GetWksFullName(Guid.NewGuid()));
			Assert.Equal("X5CrNi18-10, 1.4301", WerkstoffHelper.GetWksName(Db.WksNorm));
			// GetLandFull takes a material id and gives the long country name with the short form
			// in parentheses, in the current culture.
			Db.InCulture("de-DE", () => Assert.Equal("Vereinigte Staaten (USA)", WerkstoffHelper.GetLandFull(Db.WksLwerk.ToString())));
			Assert.Equal("EN 10088-3", WerkstoffHelper.GetQuelleName(Db.WksNorm));
			Assert.Equal("1.4301", WerkstoffHelper.GetVglNummerById(Db.Vgl.ToString()));
			Assert.Equal(Db.Vgl.ToString(), WerkstoffHelper.GetVglIdByNummer("1.4301"));
			Assert.Equal(Db.Vgl, WerkstoffHelper.GetVglIdByWksId(Db.WksNorm));
			// The country part follows the culture: German "Deutschland", English "United States".
			Assert.Equal("EN 10088-3 / Deutschland", Db.InCultureResult("de-DE", () => WerkstoffHelper.GetNormNameLandFromId(Db.Norm.ToString())));
			Assert.Equal("Stahlwerk Nord / United States", Db.InCultureResult("en-US", () => WerkstoffHelper.GetLWerkNameLandFromId(Db.Lwerk.ToString())));
			Assert.Equal("D", WerkstoffHelper.GetLandKurzById(Db.LandDe.ToString()));
		}

		[Fact]
		public void SuppliersRowWithoutSourceColumnsLooksTheSupplierUp()
		{
			// The selected columns carry only the source ids, not the source names.
			// GetQuelleName(DataRow) must therefore look up the supplier or the standard itself. A
			// row with neither id gives "".
			DataTable table = TaldaVo.Data.meldavelDataTable.GetDataTable("SELECT wks_id,wks_name,wks_nummer,wks_norm_id,wks_lwerk_id FROM wks WHERE wks_id=%ID%", Db.WksLwerk.ToString());
			Assert.Equal("Stahlwerk Nord", WerkstoffHelper.GetQuelleName(table.Rows[0]));
			Assert.Equal("Nord 304 / USA - Stahlwerk Nord", WerkstoffHelper.GetWksFullName(table.Rows[0]));
			table = TaldaVo.Data.meldavelDataTable.GetDataTable("SELECT wks_id,wks_name,wks_nummer,wks_norm_id,wks_lwerk_id FROM wks WHERE wks_id=%ID%", Db.WksNorm.ToString());
			Assert.Equal("EN 10088-3", WerkstoffHelper.GetQuelleName(table.Rows[0]));
			Guid ohneQuelle = Guid.NewGuid();
			Db.Exec("INSERT INTO wks (wks_id,wks_name) VALUES (@p0,'Ohne Quelle')", ohneQuelle);
			table = TaldaVo.Data.meldavelDataTable.GetDataTable("SELECT wks_id,wks_name,wks_nummer,wks_norm_id,wks_lwerk_id FROM wks WHERE wks_id=%ID%", ohneQuelle.ToString());
			Assert.Equal("", WerkstoffHelper.GetQuelleName(table.Rows[0]));
		}

		[Fact]
		public void StandardComesBeforeSupplier()
		{
			// When both ids are set, the standard wins. Guid.Empty counts as no source, and with
			// both empty the result is the empty string.
			Assert.Equal("EN 10088-3", WerkstoffHelper.GetQuelleName(Db.Norm, Db.Lwerk));
			Assert.Equal("Stahlwerk Nord", WerkstoffHelper.GetQuelleName(Guid.Empty, Db.Lwerk));
			Assert.Equal(string.Empty, WerkstoffHelper.GetQuelleName(Guid.Empty, Guid.Empty));
		}

		[Fact]
		public void RowsById()
		{
			// With true, the row carries extra columns used below, such as quelle, status and
			// wksgrplist.
			DataRow row = AlredorApp.WerkstoffHelper.GetWerkstoffById(Db.WksNorm.ToString(), true);
			Assert.Equal("EN 10088-3", row["quelle"]);
			Assert.Equal("U", row["status"]);
			Assert.Null(WerkstoffHelper.GetWerkstoffById(Guid.NewGuid().ToString()));
			// GetQuelleRow returns the standard's row for a standard material and the supplier's
			// row for a supplier material.
			DataRow source = WerkstoffHelper.GetQuelleRow(row);
			Assert.Equal("U", source["norm_status"]);
			Assert.Equal("Stahlwerk Nord", WerkstoffHelper.GetQuelleRow(WerkstoffHelper.GetWerkstoffById(Db.WksLwerk.ToString()))["lwerk_bezeichnung"]);
			Assert.Equal(0.5m, WerkstoffHelper.GetAnalyseRow(row)["anly_caequimax"]);
		}

		[Fact]
		public void AnalysisSource()
		{
			DataRow own = WerkstoffHelper.GetWerkstoffById(Db.WksNorm.ToString());
			// A material with its own analysis is its own source: the very same row object comes
			// back.
			Assert.Same(own, WerkstoffHelper.GetAnalysisSource(own));
			DataRow other = WerkstoffHelper.GetWerkstoffById(Db.WksLwerk.ToString());
			// The supplier's material takes its analysis from the standard's material.
			Assert.Equal(Db.WksNorm, AlredorApp.WerkstoffHelper.GetAnalysisSource(other)["wks_id"]);
			// With wks_analyse set to 1 on the supplier's material, no source row is found.
			Db.Exec("UPDATE wks SET wks_analyse=1 WHERE wks_id=@p0", Db.WksLwerk);
			Assert.Null(WerkstoffHelper.GetAnalysisSource(WerkstoffHelper.GetWerkstoffById(Db.WksLwerk.ToString())));
			// Once a second material with wks_analyse 2 refers to the same analysis, the lookup
			// for the row read earlier throws ApplicationException.
			Db.Exec("INSERT INTO wks (wks_id,wks_name,wks_analyse,wks_anly_id) VALUES (@p0,'second',2,@p1)", Guid.NewGuid(), Db.Anly);
			Assert.Throws<ApplicationException>(() => WerkstoffHelper.GetAnalysisSource(other));
		}

		[Fact]
		public void GroupsInTheDataLanguage()
		{
			// Groups are joined with ", " in the data language of the current culture. An unknown
			// id gives the empty string.
			Db.InCulture("de-DE", () => Assert.Equal("Austenit, Nichtrostend", WerkstoffHelper.GetWerkstoffGruppeAsString(Db.Vgl.ToString())));
			Db.InCulture("en-US", () => Assert.Equal("Austenitic, Stainless", WerkstoffHelper.GetWerkstoffById(Db.WksNorm.ToString(), true)["wksgrplist"]));
			Assert.Equal(string.Empty, WerkstoffHelper.GetWerkstoffGruppeAsString(Guid.NewGuid().ToString()));
		}

		[Fact]
		public void QuoteInAnIdStaysInsideTheLiteral()
		{
			// The quote characters stay part of the looked-up value, so these strings match no row
			// and both lookups return null.
			Assert.Null(WerkstoffHelper.GetVglIdByNummer("1.4301' OR ''='"));
			Assert.Null(WerkstoffHelper.GetAnalyseSELIdByVglNummer("x' OR '1'='1"));
		}

		[Fact]
		public void NamesWithEmptyParts()
		{
			// Blank parts are dropped together with their separator, and surrounding spaces are
			// trimmed. With true the result is "number, name".
			Assert.Equal("1.4301", WerkstoffHelper.GetWksName("1.4301 ", " "));
			Assert.Equal("X5", AlredorApp.WerkstoffHelper.GetWksName("", "X5"));
			Assert.Equal("1.4301, X5", WerkstoffHelper.GetWksName("1.4301", "X5", true));
			Assert.Equal("X5", WerkstoffHelper.GetWksName("", "X5", true));
			Assert.Equal("X5 / EN", WerkstoffHelper.GetWksShortName("", "X5", "EN"));
			// Empty middle parts leave only the name and the plant joined by " - ".
			Assert.Equal("X5 - Werk", WerkstoffHelper.GetWsFullName("X5", "", "", "", "Werk"));
		}

		[Fact]
		public void NameToClipboard()
		{
			// The clipboard text leaves out the country and uses name and supplier only. Windows
			// Forms clipboard access needs an STA thread.
			WerkstoffHelper.SetWerkstoffnameToClipboard(Db.WksLwerk);
			Assert.Equal("Nord 304 / Stahlwerk Nord", Clipboard.GetText());
		}
	}

	public class ComboBoxTests
	{
		public ComboBoxTests() { Db.Reset(); }

		[Fact]
		public void StatusAndCountryItems()
		{
			// The combo boxes are added to a shown form so their controls exist before items and
			// selection are checked.
			using (Form form = new Form())
			{
				ValidComboBox valid = new ValidComboBox();
				LandComboBox land = new LandComboBox();
				form.Controls.Add(valid);
				form.Controls.Add(land);
				valid.Create();
				// LandComboBox is filled under German culture, so its item texts are German.
				Db.InCulture("de-DE", () => land.Create());
				form.Show();
				Assert.Equal(2, valid.Items.Count);
				valid.SelectedValue = "U";
				Assert.Equal("ungültig", ((meldavelComboBoxItem)valid.SelectedItem).ItemText);
				Assert.Equal(ComboBoxStyle.DropDownList, land.DropDownStyle);
				Assert.Equal("Deutschland (D)", land.GetItemText(land.Items[0]));
				Assert.Equal("Vereinigte Staaten (USA)", land.GetItemText(land.Items[1]));
				// SelectedValue takes the country id, and USA is the second item.
				land.SelectedValue = Db.LandUs;
				Assert.Equal(1, land.SelectedIndex);
			}
		}
	}

	public class QuellenEditDialogTests
	{
		public QuellenEditDialogTests() { Db.Reset(); }

		[Fact]
		public void NewSourceGetsTheNextNumber()
		{
			// These actions run on the dialog that New opens, and New returns the new source's id
			// after the accept button closes it.
			Db.WhenShown<QuellenEditDialog>(dialog =>
			{
				// A new source proposes number 8 and status "G" here, and GetNewQueNummer gives 9
				// once it is saved. An emptied table starts at 1, as the next test shows.
				Assert.Equal("8", dialog.Controls["_tbNummer"].Text);
				Assert.Equal("G", ((ComboBox)dialog.Controls["_cbValid"]).SelectedValue);
				dialog.Controls["_tbNameDe"].Text = "Zugversuch";
				((ComboBox)dialog.Controls["_cbValid"]).SelectedValue = "U";
				((Button)dialog.AcceptButton).PerformClick();
			});
			string id = QuellenEditDialog.New();
			Assert.NotNull(id);
			Assert.Equal("Zugversuch", Db.Scalar("SELECT que_name FROM que WHERE que_id=@p0", new Guid(id)));
			Assert.Equal("U", Db.Scalar("SELECT que_status FROM que WHERE que_id=@p0", new Guid(id)));
			Assert.Equal(8, Db.Scalar("SELECT que_nummer FROM que WHERE que_id=@p0", new Guid(id)));
			Assert.Equal(9, QuellenEditDialog.GetNewQueNummer());
		}

		[Fact]
		public void FirstSourceGetsNumberOne()
		{
			Db.Exec("DELETE FROM que");
			Db.WhenShown<QuellenEditDialog>(SaveFirstSource);
			string id = QuellenEditDialog.New();
			Assert.Equal(1, Db.Scalar("SELECT que_nummer FROM que WHERE que_id=@p0", new Guid(id)));
		}

		/// <summary>
		/// Fills only the German name and accepts, leaving the proposed number and status as they
		/// are.
		/// </summary>
		private static void SaveFirstSource(QuellenEditDialog dialog)
		{
			dialog.Controls["_tbNameDe"].Text = "Erste Quelle";
			((Button)dialog.AcceptButton).PerformClick();
		}

		[Fact]
		public void EditSavesAndCancelDropsTheChange()
		{
			Db.WhenShown<QuellenEditDialog>(dialog =>
			{
				Assert.Equal("Eigene Prüfung", dialog.Controls["_tbNameDe"].Text);
				dialog.Controls["_tbNameEn"].Text = "Own tensile test";
				((Button)dialog.AcceptButton).PerformClick();
			});
			// Edit returns DialogResult.OK and stores the changed English name.
			Assert.Equal(DialogResult.OK, QuellenEditDialog.Edit(Db.Que.ToString()));
			Assert.Equal("Own tensile test", Db.Scalar("SELECT que_name_en FROM que WHERE que_id=@p0", Db.Que));

			Db.WhenShown<QuellenEditDialog>(dialog =>
			{
				dialog.Controls["_tbNameDe"].Text = "verworfen";
				((Button)dialog.CancelButton).PerformClick();
			});
			// Cancel returns DialogResult.Cancel, and the German name in the table stays
			// unchanged.
			Assert.Equal(DialogResult.Cancel, QuellenEditDialog.Edit(Db.Que.ToString()));
			Assert.Equal("Eigene Prüfung", Db.Scalar("SELECT que_name FROM que WHERE que_id=@p0", Db.Que));
		}
	}

	public class AlredorDataWindowTests
	{
		/// <summary>
		/// A window with two DevExpress editors and a TextBox bound to column "a", plus one TextBox
		/// bound to nothing. The unbound box shows that ReadOnly reaches bound editors only.
		/// </summary>
		private class ReadOnlyWindow : AlredorDataWindow
		{
			public readonly TextEdit Edit = new TextEdit();
			public readonly ButtonEdit ButtonEdit = new ButtonEdit();
			public readonly TextBox Box = new TextBox();
			public readonly TextBox Unbound = new TextBox();

			public ReadOnlyWindow(DataTable table)
			{
				// The ellipsis button lets the test check that editor buttons are switched off.
				ButtonEdit.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
				// Edit sits inside a panel to show that nested controls are reached as well.
				Panel panel = new Panel();
				panel.Controls.Add(Edit);
				Controls.Add(panel);
				Controls.Add(ButtonEdit);
				Controls.Add(Box);
				Controls.Add(Unbound);
				Edit.DataBindings.Add("EditValue", table, "a");
				ButtonEdit.DataBindings.Add("EditValue", table, "a");
				Box.DataBindings.Add("Text", table, "a");
			}

			/// <summary>
			/// Gives the test a way to set the window's ReadOnly.
			/// </summary>
			public void SetReadOnly(bool value) { ReadOnly = value; }
		}

		[Fact]
		public void ReadOnlyReachesTheBoundEditors()
		{
			DataTable table = new DataTable();
			table.Columns.Add("a");
			table.Rows.Add("x");
			using (ReadOnlyWindow window = new ReadOnlyWindow(table))
			{
				window.SetReadOnly(true);
				// DevExpress editors become read-only but stay enabled, and their buttons are
				// disabled. The TextBox becomes read-only and disabled. The unbound box is
				// untouched.
				Assert.True(window.Edit.Properties.ReadOnly);
				Assert.True(window.Edit.ReadOnly);
				Assert.True(window.Edit.Enabled);
				Assert.True(window.ButtonEdit.ReadOnly);
				Assert.False(window.ButtonEdit.Properties.Buttons[0].Enabled);
				Assert.True(window.Box.ReadOnly);
				Assert.False(window.Box.Enabled);
				Assert.False(window.Unbound.ReadOnly);
				Assert.True(window.Unbound.Enabled);
				// Setting ReadOnly to false reverses each of these changes.
				window.SetReadOnly(false);
				Assert.False(window.Edit.ReadOnly);
				Assert.True(window.ButtonEdit.Properties.Buttons[0].Enabled);
				Assert.True(window.Box.Enabled);
			}
		}
	}
}
