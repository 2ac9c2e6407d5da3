/*
 * Drives the database-backed grid control and the selection dialog against the test database,
 * checking both what the view shows and what reaches the tables. Each AlredorGridControlTests
 * instance resets the database, shows a form with a KeyGrid inside an XtraUserControl, and binds
 * the grid to the wks table through a command builder. Every test calls Fill before it focuses,
 * edits, saves or deletes. Counts of 2 rest on the two seeded materials, WksNorm and WksLwerk.
 * Message boxes are answered ahead of time with Db.AnswerMessageBox, which can also collect their
 * captions. SelectFormTests open SelectForm over wks with a computed selectable column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Alredor.Common.AlredorForm;
using Alredor.Common.AlredorGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alredor.Common.Tests
{
	public class AlredorGridControlTests : IDisposable
	{
		/// <summary>
		/// Makes the protected OnKeyDown callable, so tests can send Delete or Backspace to the
		/// grid without real keyboard input.
		/// </summary>
		private class KeyGrid : AlredorGridControl
		{
			public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
		}

		private readonly RecordingMainWindow _main = new RecordingMainWindow();
		private readonly Form _form = new Form();
		private readonly KeyGrid _grid = new KeyGrid();

		public AlredorGridControlTests()
		{
			Db.Reset();
			AlredorApp.MainWindow = _main;
			XtraUserControl host = new XtraUserControl();
			host.Dock = DockStyle.Fill;
			_grid.Dock = DockStyle.Fill;
			host.Controls.Add(_grid);
			_form.Controls.Add(host);
			_form.Show();
			WksSearchCommandBuilder builder = new WksSearchCommandBuilder();
			builder.TableName = "wks";
			// wks_status is aliased to status, so tests use "status" both to read formatted cells
			// and to fill new DataRows. Rows are sorted by wks_name, which decides which material
			// is row 0.
			builder.SelectText = "SELECT wks_id, wks_nummer, wks_name, wks_status AS status FROM wks %WHERE% ORDER BY wks_name";
			_grid.AlredorCommandBuilder = builder;
			_grid.AllowDelete = true;
		}

		public void Dispose() { _form.Dispose(); }

		private GridView View { get { return (GridView)_grid.DefaultView; } }

		/// <summary>
		/// Writes straight to the database, so a grid that is already filled only sees the new row
		/// after a reload or AddRow.
		/// </summary>
		private Guid AddWks(string name, string status)
		{
			Guid id = Guid.NewGuid();
			Db.Exec("INSERT INTO wks (wks_id, wks_name, wks_status) VALUES (@p0, @p1, @p2)", id, name, status);
			return id;
		}

		[Fact]
		public void FillFocusAddReloadAndSave()
		{
			// Fill takes the table name from the builder and sets wks_id as the primary key. That
			// key is what lets FocusRowById and Rows.Find look rows up by Guid.
			_grid.Fill();
			Assert.Equal("wks", _grid.DataTable.TableName);
			Assert.Equal("wks_id", _grid.DataTable.PrimaryKey[0].ColumnName);
			Assert.Equal(2, View.RowCount);
			_grid.FocusRowById(Db.WksNorm);
			Assert.Equal(Db.WksNorm, View.GetFocusedDataRow()["wks_id"]);

			// AddRow with true loads just the new record into the filled grid and focuses it, so 2
			// rows become 3.
			Guid added = AddWks("A-Stahl", "G");
			_grid.AddRow(added, true);
			Assert.Equal(3, View.RowCount);
			Assert.Equal(added, View.GetFocusedDataRow()["wks_id"]);

			Db.Exec("UPDATE wks SET wks_name='A-Stahl neu' WHERE wks_id=@p0", added);
			_grid.ReloadFocusedRow();
			Assert.Equal("A-Stahl neu", View.GetFocusedDataRow()["wks_name"]);

			// One modified row and one added row are pending together, and a single Save writes
			// both, as the two queries after it confirm.
			View.GetFocusedDataRow()["wks_name"] = "A-Stahl geändert";
			DataRow row = _grid.DataTable.NewRow();
			Guid inserted = Guid.NewGuid();
			row["wks_id"] = inserted;
			row["wks_name"] = "B-Stahl";
			row["wks_nummer"] = "";
			row["status"] = "G";
			_grid.DataTable.Rows.Add(row);
			Assert.True(_grid.Save());
			Assert.Equal("A-Stahl geändert", Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", added));
			Assert.Equal("B-Stahl", Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", inserted));
			// Deleting from the DataTable and calling UpdateData sends the delete to the database
			// without any confirmation dialog.
			_grid.DataTable.Rows.Find(inserted).Delete();
			Assert.True(_grid.UpdateData());
			Assert.Null(Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", inserted));

			// An id that matches no row leaves the focus on row handle 0.
			_grid.FocusRowById(Guid.NewGuid());
			Assert.Equal(0, View.FocusedRowHandle);
		}

		[Fact]
		public void RefreshKeepsTheFocusedRecord()
		{
			_grid.Fill();
			_grid.FocusRowById(Db.WksNorm);
			AddWks("0-Stahl", "G");
			// RefreshData(true) reloads every row after a record was added in the database. It
			// still finds WksNorm by its id rather than by its old position.
			_grid.RefreshData(true);
			Assert.Equal(3, View.RowCount);
			Assert.Equal(Db.WksNorm, View.GetFocusedDataRow()["wks_id"]);
		}

		[Fact]
		public void ValueTypedIntoACellIsSaved()
		{
			_grid.Fill();
			_grid.FocusRowById(Db.WksNorm);
			// The edit goes through the cell editor: BeginEdit opens it, the text is put into
			// EditingControl, and EndEdit commits it to the DataRow so Save can write it.
			_grid.CurrentCell = _grid.CurrentRow.Cells["wks_name"];
			_grid.BeginEdit(true);
			_grid.EditingControl.Text = "X5CrNi18-10 neu";
			_grid.EndEdit();
			Assert.True(_grid.Save());
			Assert.Equal("X5CrNi18-10 neu", Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", Db.WksNorm));
		}

		[Fact]
		public void AddRowAfterRefresh()
		{
			_grid.Fill();
			_grid.RefreshData(true);
			_grid.AddRow(AddWks("A-Stahl", "G"), true);
			Assert.Equal(3, View.RowCount);
		}

		/// <summary>
		/// Reading FormattedValue makes the grid format the status cell, which raises
		/// CellFormatting. The temporary handler copies the ForeColor chosen for that cell and is
		/// removed afterwards, so later reads are not captured.
		/// </summary>
		private Color ShownColour(int row, out object text)
		{
			Color colour = Color.Empty;
			DataGridViewCellFormattingEventHandler seen = delegate(object sender, DataGridViewCellFormattingEventArgs e) { colour = e.CellStyle.ForeColor; };
			_grid.CellFormatting += seen;
			text = _grid.Rows[row].Cells["status"].FormattedValue;
			_grid.CellFormatting -= seen;
			return colour;
		}

		[Fact]
		public void StatusShowsValidInGreenInvalidInRedWhiteWhenFocused()
		{
			_grid.Fill();
			// In name order WksLwerk is row 0 with a valid status and WksNorm is row 1 with an
			// invalid one. The focused row 0 shows white and row 1 shows red "ungültig". After the
			// focus moves to WksNorm, row 0 shows its valid status in green.
			_grid.FocusRowById(Db.WksLwerk);
			object text;
			Assert.Equal(Color.White, ShownColour(0, out text));
			Assert.Equal("gültig", text);
			Assert.Equal(Color.Red, ShownColour(1, out text));
			Assert.Equal("ungültig", text);
			_grid.FocusRowById(Db.WksNorm);
			Assert.Equal(Color.Green, ShownColour(0, out text));
		}

		[Fact]
		public void DeleteKeyDeletesTheSelectedRowsInTheDatabase()
		{
			// The names A and B sort first, so focusing a and selecting row 1 marks both new
			// materials, out of 4 rows in total.
			Guid a = AddWks("A", "G"), b = AddWks("B", "G");
			_grid.Fill();
			View.OptionsSelection.MultiSelect = true;
			int deleted = 0;
			_grid.RowDeleted += delegate { deleted++; };
			_grid.FocusRowById(a);
			View.SelectRow(1);
			List<string> captions = new List<string>();
			Db.AnswerMessageBox("Yes", captions);
			_grid.Press(Keys.Delete);
			// Processes pending window messages so the work started by the key press finishes
			// before the asserts. A single RowDeleted event is expected for the two rows.
			Application.DoEvents();
			Assert.Equal(new[] { "achtung" }, captions.ToArray());
			Assert.Equal(1, deleted);
			Assert.Null(Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", a));
			Assert.Null(Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", b));
			Assert.Equal(2, View.RowCount);
			Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM wks"));
			View.GetDataRow(0)["wks_name"] = "Geändert";
			Assert.True(_grid.Save());
			Assert.Equal("Geändert", Db.Scalar("SELECT wks_name FROM wks WHERE wks_id=@p0", View.GetDataRow(0)["wks_id"]));
		}

		[Fact]
		public void DeleteTheDatabaseRefusesRollsBack()
		{
			WksSearchCommandBuilder builder = new WksSearchCommandBuilder();
			builder.TableName = "land";
			builder.SelectText = "SELECT * FROM land %WHERE% ORDER BY land_kurzbez";
			_grid.AlredorCommandBuilder = builder;
			Db.Exec("INSERT INTO land VALUES (@p0,'F','Frankreich','France')", Guid.NewGuid());
			_grid.Fill();
			View.OptionsSelection.MultiSelect = true;
			_grid.FocusRowById(Db.LandDe);
			View.SelectRow(1);
			List<string> captions = new List<string>();
			// Yes confirms the delete. OK answers a second message box that appears when the
			// database does not carry out the delete, which is why exactly two captions are
			// recorded. All three rows stay, and a later Save does not replay the delete.
			Db.AnswerMessageBox("Yes", captions);
			Db.AnswerMessageBox("OK", captions);
			_grid.DeleteSelectedRows();
			Assert.Equal(2, captions.Count);
			Assert.Equal(3, View.RowCount);
			Assert.True(_grid.Save());
			Assert.Equal(3L, Db.Scalar("SELECT count(*) FROM land"));
		}

		[Fact]
		public void GridStraightOnAFormRemovesTheSelectedRowsOnly()
		{
			Guid a = AddWks("A", "G"), b = AddWks("B", "G");
			// The same delete runs on a grid placed directly on a form and is called with false.
			// Both selected rows leave the view (4 to 2, b among them), while the database keeps
			// all 4.
			using (Form form = new Form())
			{
				KeyGrid grid = new KeyGrid();
				form.Controls.Add(grid);
				form.Show();
				grid.AlredorCommandBuilder = _grid.AlredorCommandBuilder;
				grid.AllowDelete = true;
				grid.Fill();
				GridView view = (GridView)grid.DefaultView;
				view.OptionsSelection.MultiSelect = true;
				grid.FocusRowById(a);
				view.SelectRow(1);
				Db.AnswerMessageBox("Yes", null);
				grid.DeleteSelectedRows(false);
				Assert.Equal(2, view.RowCount);
				Assert.DoesNotContain(b, new[] { view.GetDataRow(0)["wks_id"], view.GetDataRow(1)["wks_id"] });
				Assert.Equal(4L, Db.Scalar("SELECT count(*) FROM wks"));
			}
		}

		[Fact]
		public void NoAnswerNoDelete()
		{
			// The No answer cancels the first delete. The second call runs with AllowDelete off
			// and no prepared answer, and the table still holds its 2 rows.
			_grid.Fill();
			_grid.FocusRowById(Db.WksNorm);
			Db.AnswerMessageBox("No", null);
			_grid.DeleteSelectedRows();
			_grid.AllowDelete = false;
			_grid.DeleteSelectedRows();
			Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM wks"));
		}

		[Fact]
		public void BackspaceGoesBackOnlyWhereEnabled()
		{
			_grid.Fill();
			_grid.Press(Keys.Back);
			Assert.DoesNotContain("SetActionHistoryBack", _main.Calls);
			_grid.EnableHistoryBack = true;
			_grid.Press(Keys.Back);
			Assert.Contains("SetActionHistoryBack", _main.Calls);
		}

		[Fact]
		public void DatapoolFormClosesWhenNoRowIsLeft()
		{
			AlredorFormDatapool2 form = new AlredorFormDatapool2();
			TestView view = new TestView();
			KeyGrid grid = new KeyGrid();
			view.Controls.Add(grid);
			form.Show();
			form.SetClientControl(view);
			WksSearchCommandBuilder builder = new WksSearchCommandBuilder();
			builder.TableName = "wks";
			// The filter leaves only the supplier's material. Deleting WksLwerk therefore empties
			// the grid, and the datapool form is expected to dispose itself.
			builder.Where.Add("wks_lwerk_id IS NOT NULL");
			grid.AlredorCommandBuilder = builder;
			grid.AllowDelete = true;
			grid.Fill();
			grid.FocusRowById(Db.WksLwerk);
			Db.AnswerMessageBox("Yes", null);
			grid.DeleteSelectedRows();
			Application.DoEvents();
			Assert.True(form.IsDisposed);
		}
	}

	public class SelectFormTests
	{
		public SelectFormTests()
		{
			// Adds a third material with wks_analyse 1, so its selectable column is false. Its
			// number 1.4541 and name X6CrNiTi18-10 make it match the searches for "crni" and
			// "1.4".
			Db.Reset();
			AlredorApp.LangManager = new AlredorLanguageManager("Alredor.Common.Tests.Texts", typeof(Db));
			Db.Exec("INSERT INTO wks (wks_id, wks_nummer, wks_name, wks_analyse) VALUES (@p0, '1.4541', 'X6CrNiTi18-10', 1)", Guid.NewGuid());
		}

		private static WksSearchCommandBuilder Builder()
		{
			WksSearchCommandBuilder builder = new WksSearchCommandBuilder();
			builder.TableName = "wks";
			builder.SelectText = "SELECT wks_id, wks_nummer, wks_name, wks_analyse <> 1 AS selectable FROM wks %WHERE% ORDER BY wks_name";
			builder.SearchInFields = "wks_name,wks_nummer";
			return builder;
		}

		private static Alredor.Common.SelectForm.SelectForm Create()
		{
			return new Alredor.Common.SelectForm.SelectForm(typeof(WksSelectGrid), Builder());
		}

		[Fact]
		public void OwnLanguageManagerTranslatesTheForm()
		{
			AlredorApp.LangManager.Culture = "de";
			AlredorLanguageManager english = new AlredorLanguageManager("Alredor.Common.Tests.Texts", typeof(Db));
			english.Culture = "en";
			using (Alredor.Common.SelectForm.SelectForm form = new Alredor.Common.SelectForm.SelectForm(typeof(WksSelectGrid), Builder(), english))
			{
				Assert.Equal("Start search", ((ButtonEdit)form.Controls["_beSuchtext"]).Properties.Buttons[0].Caption);
			}
		}

		private static void Search(Alredor.Common.SelectForm.SelectForm form, string text)
		{
			form.SearchKey = text;
			Db.Click(form.Controls["_beSuchtext"].Controls[0]);
		}

		private static GridView View(Alredor.Common.SelectForm.SelectForm form)
		{
			return form.AlredorSelectGrid.GridView;
		}

		[Fact]
		public void SearchAndChooseARow()
		{
			using (Alredor.Common.SelectForm.SelectForm form = Create())
			{
				// ShowDialog blocks, so the steps inside the dialog run from a callback registered
				// with Db.WhenShown. "crni" matches both steels by name, and row 1 in name order
				// is X6CrNiTi18-10.
				Db.WhenShown<Alredor.Common.SelectForm.SelectForm>(dialog =>
				{
					Search(dialog, "crni");
					Assert.Equal(2, View(dialog).RowCount);
					View(dialog).FocusedRowHandle = 1;
					((Button)dialog.Controls["_pbOk"]).PerformClick();
				});
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal("X6CrNiTi18-10", form.FocusedDataRow["wks_name"]);
			}
		}

		[Fact]
		public void ShortSearchLeavesTheGridAndNoFindNoChoice()
		{
			using (Alredor.Common.SelectForm.SelectForm form = Create())
			{
				form.Show();
				Search(form, "1.43");
				Assert.Equal(1, View(form).RowCount);
				List<string> captions = new List<string>();
				// Two prepared OK answers cover two message boxes across three steps: the
				// one-letter search, the search for "Titan" and the OK click. The one-letter
				// search keeps the earlier single row, "Titan" empties the grid, and OK with no
				// row leaves the dialog open.
				Db.AnswerMessageBox("OK", captions);
				Search(form, "X");
				Assert.Equal(1, View(form).RowCount);
				Search(form, "Titan");
				Assert.Equal(0, View(form).RowCount);
				Db.AnswerMessageBox("OK", captions);
				((Button)form.Controls["_pbOk"]).PerformClick();
				Assert.Equal(new[] { "achtung", "achtung" }, captions.ToArray());
				Assert.Equal(DialogResult.None, form.DialogResult);
			}
		}

		[Fact]
		public void SearchingHandlersChangeTheTextAndEnterSearches()
		{
			using (Alredor.Common.SelectForm.SelectForm form = Create())
			{
				form.Searching += delegate(object sender, Alredor.Common.SelectForm.SearchEventArgs e) { e.SuchText = e.SuchText.Replace(',', '.'); };
				form.Show();
				form.SearchKey = "1,4541";
				form.Controls["_beSuchtext"].Focus();
				// ProcessCmdKey is invoked through reflection with Keys.Return while the search
				// box has focus, standing in for pressing Enter; the Searching handler has already
				// turned the comma into a dot.
				MethodInfo processCmdKey = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
				Message message = new Message();
				processCmdKey.Invoke(form, new object[] { message, Keys.Return });
				Assert.Equal(1, View(form).RowCount);
				Assert.Equal("1.4541", View(form).GetDataRow(0)["wks_nummer"]);
			}
		}

		[Fact]
		public void RowsThatMayNotBeChosenAndDoubleClick()
		{
			using (Alredor.Common.SelectForm.SelectForm form = Create())
			{
				// With AllowSelectFieldName set, the selectable column decides row by row whether
				// OK is enabled. "1.4" finds both steels, and row 1 is the new material whose
				// value is false.
				form.AllowSelectFieldName = "selectable";
				form.Show();
				Search(form, "1.4");
				View(form).FocusedRowHandle = 1;
				Assert.False(form.Controls["_pbOk"].Enabled);
				((Button)form.Controls["_pbOk"]).PerformClick();
				Assert.Equal(DialogResult.None, form.DialogResult);
				View(form).FocusedRowHandle = 0;
				Assert.True(form.Controls["_pbOk"].Enabled);
				DataGridView grid = ((WksSelectGrid)form.AlredorSelectGrid).Grid;
				// A double-click on row 0 of the inner grid chooses that row as if OK were
				// pressed.
				MethodInfo doubleClick = typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
				doubleClick.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)) });
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal("X5CrNi18-10", form.FocusedDataRow["wks_name"]);
			}
		}

		[Fact]
		public void MultiSelect()
		{
			using (Alredor.Common.SelectForm.SelectForm form = Create())
			{
				form.AllowMultiSelect = true;
				form.Show();
				Search(form, "1.4");
				View(form).SelectRow(0);
				View(form).SelectRow(1);
				DataRow[] rows = form.GetSelectedDataRows();
				Assert.Equal(2, rows.Length);
			}
		}
	}
}
