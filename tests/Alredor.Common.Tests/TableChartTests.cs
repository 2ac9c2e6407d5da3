/*
 * Checks the detail table, which lists a material's data as rows of cells, and the context menu of
 * the chart base control. Rows flattens each row to cell text and style index joined by '|', so
 * one assert covers both wording and styling. Style 3 appears on headings, 2 on content, 5 on
 * labels and 8 on the invalid status. AlredorGraphicCore is subclassed to reach its protected menu
 * items, and its coordinate display setting persists between instances through the property
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TaldaVo.Drawing;
using Xunit;

namespace Alredor.Common.Tests
{
	public class AlredorDetailTableTests
	{
		public AlredorDetailTableTests()
		{
			Db.Reset();
			AlredorApp.LangManager = null;
		}

		private static AlredorDetailTable Table()
		{
			AlredorDetailTable table = new AlredorDetailTable();
			// A width of 401 leaves 400 for the cells, as the 400 - 70 below shows.
			table.Size = new Size(401, 300);
			return table;
		}

		private static List<string[]> Rows(AlredorDetailTable table)
		{
			return table.Table.Rows.Select(row => row.Cells.Select(cell => cell.Text + "|" + cell.StyleIndex).ToArray()).ToList();
		}

		[Fact]
		public void StandardsMaterialWithSourceStatusAndGroups()
		{
			using (AlredorDetailTable table = Table())
			{
				// A standards material with source, status and group gives eight rows. They are:
				// heading and name/number, heading and source, country and status as label/value
				// rows, then group heading and group.
				Db.InCulture("de-DE", () => table.AddWerkstoffInfoAndQuelle(Db.WksNorm, true, true));
				List<string[]> rows = Rows(table);
				Assert.Equal(new[] { "werkstoff|3" }, rows[0]);
				Assert.Equal(new[] { "X5CrNi18-10, 1.4301|2" }, rows[1]);
				Assert.Equal(new[] { "quelle|3" }, rows[2]);
				Assert.Equal(new[] { "<strong>EN 10088-3</strong>\nNichtrostende Stähle|2" }, rows[3]);
				// The source row is 100 high. Labels take 70 of the 400 width, and values get the
				// remaining 330.
				Assert.Equal(100, table.Table.Rows[3].RowHeight);
				Assert.Equal(new[] { "land:|5", "Deutschland|2" }, rows[4]);
				Assert.Equal(70, table.Table.Rows[4].Cells[0].Width);
				Assert.Equal(400 - 70, table.Table.Rows[4].Cells[1].Width);
				Assert.Equal(new[] { "status:|5", "ungültig|8" }, rows[5]);
				Assert.Equal(new[] { "werkstoffgruppe|3" }, rows[6]);
				Assert.Equal(new[] { "Austenit, Nichtrostend|2" }, rows[7]);
				Assert.True(table.Table.Rows[7].PrintHeader);
				Assert.False(table.Table.Rows[1].AllowEdit);
				table.CreateTable();
				Assert.Empty(table.Table.Rows);
				// Without a wks_vgl_id the group heading and its row are dropped, so eight rows
				// become six.
				Db.Exec("UPDATE wks SET wks_vgl_id=NULL WHERE wks_id=@p0", Db.WksNorm);
				Db.InCulture("de-DE", () => table.AddWerkstoffInfoAndQuelle(Db.WksNorm, true, true));
				Assert.Equal(6, table.Table.Rows.Count);
				Assert.DoesNotContain(new[] { "werkstoffgruppe|3" }, Rows(table));
			}
		}

		[Fact]
		public void RowsFollowTheWidth()
		{
			using (AlredorDetailTable table = Table())
			{
				table.AddWerkstoffInfoAndQuelle(Db.WksNorm, true, true);
				// Resizing recomputes every cell. A width of 248 gives 247 for a full-width cell
				// and 247 - 70 = 177 for a value cell, and 501 gives 430.
				table.Width = 248;
				Assert.Equal(247, table.Table.Rows[0].Cells[0].Width);
				Assert.Equal(247 - 70, table.Table.Rows[4].Cells[1].Width);
				table.Width = 501;
				Assert.Equal(500 - 70, table.Table.Rows[4].Cells[1].Width);
			}
		}

		[Fact]
		public void SuppliersMaterialInEnglishWithoutStatusOrGroups()
		{
			using (AlredorDetailTable table = Table())
			{
				// The supplier's material leaves five rows, without status or group. The source
				// row shows the supplier with an empty second line, and en-US gives the English
				// country name.
				Db.InCulture("en-US", () => table.AddWerkstoffInfoAndQuelle(Db.WksLwerk, true, true, true));
				List<string[]> rows = Rows(table);
				Assert.Equal(5, rows.Count);
				Assert.Equal(new[] { "Nord 304|2" }, rows[1]);
				Assert.Equal(new[] { "<strong>Stahlwerk Nord</strong>\n|2" }, rows[3]);
				Assert.Equal(new[] { "land:|5", "United States|2" }, rows[4]);
			}
		}

		[Fact]
		public void RowOverloadLeavesOutWhatIsNotAsked()
		{
			using (AlredorDetailTable table = Table())
			{
				DataTable data = TaldaVo.Data.meldavelDataTable.GetDataTable("SELECT wks_nummer, wks_name, wks_vgl_id, wks_status AS status FROM wks WHERE wks_id=%ID%", Db.WksNorm.ToString());
				table.AddWerkstoffInfoAndQuelle(data.Rows[0], false, false, true);
				// The flags false, false, true drop source and status but keep the group. The
				// flags false, true, false keep only the status, which becomes the third row.
				Assert.Equal(new[] { "werkstoff|3", "X5CrNi18-10, 1.4301|2", "werkstoffgruppe|3" }, Rows(table).Select(cells => cells[0]).ToArray().Take(3).ToArray());
				table.Clear();
				table.AddWerkstoffInfoAndQuelle(data.Rows[0], false, true, false);
				Assert.Equal(3, Rows(table).Count);
				Assert.Equal(new[] { "status:|5", "ungültig|8" }, Rows(table)[2]);
			}
		}
	}

	public class AlredorGraphicCoreTests
	{
		private class Chart : AlredorGraphicCore
		{
			public ContextMenuStrip Menu { get { return _contextMenuStrip; } }
			public ToolStripMenuItem Left { get { return _menItemShowCoordLeft; } }
			public ToolStripMenuItem Right { get { return _menItemShowCoordRight; } }
			public ToolStripMenuItem Export { get { return _menItemExportGrf; } }
		}

		public AlredorGraphicCoreTests()
		{
			// The trial program info turns export off. Left coordinates start on and right
			// coordinates start off.
			AlredorApp.ProgramInfo = new TrialProgramInfo();
			AlredorApp.LangManager = null;
			AlredorApp.PropManager = new AlredorPropertyManager(typeof(AlredorGraphicCoreTests));
			AlredorApp.PropManager[PropertyName.ViewCoordLeftPos] = true;
			AlredorApp.PropManager[PropertyName.ViewCoordRightPos] = false;
		}

		[Fact]
		public void CoordinateItemsExcludeEachOtherAndShowThePosition()
		{
			using (Form form = new Form { ClientSize = new Size(400, 426) })
			{
				Chart chart = new Chart { Dock = DockStyle.Fill };
				form.Controls.Add(chart);
				form.Show();
				chart.Create();
				Assert.True(chart.Left.Checked);
				Assert.False(chart.Right.Checked);
				Assert.True(chart.ViewCoordPos);

				// The two items exclude each other: clicking Right unchecks Left and stores both
				// settings. Clicking it again turns the coordinate display off, and a chart
				// created afterwards starts with both items unchecked.
				chart.Right.PerformClick();
				Assert.True(chart.Right.Checked);
				Assert.False(chart.Left.Checked);
				Assert.False(AlredorApp.PropManager.GetBool(PropertyName.ViewCoordLeftPos));
				Assert.True(AlredorApp.PropManager.GetBool(PropertyName.ViewCoordRightPos));
				Assert.True(chart.ViewCoordPosRightAxis);

				chart.Right.PerformClick();
				Assert.False(chart.ViewCoordPos);
				Chart restored = new Chart();
				restored.Create();
				Assert.False(restored.Left.Checked || restored.Right.Checked || restored.ViewCoordPos);
			}
		}

		[Fact]
		public void RightItemOnlyWithARightAxis()
		{
			using (Form form = new Form())
			{
				Chart chart = new Chart();
				form.Controls.Add(chart);
				form.Show();
				chart.Create();
				// Right is enabled only once the graphic has a right coordinate system, checked by
				// opening the menu before and after assigning one.
				chart.Menu.Show(chart, new Point(10, 10));
				Assert.False(chart.Right.Enabled);
				chart.Menu.Close();
				chart.Graphic.RightCoordSystem = new meldavelCoordSystem();
				chart.Menu.Show(chart, new Point(10, 10));
				Assert.True(chart.Right.Enabled);
				chart.Menu.Close();
			}
		}

		[Fact]
		public void TrialVersionCannotExport()
		{
			using (Chart chart = new Chart())
			{
				chart.Create();
				// In the trial version the export item is disabled and its text gets a suffix key.
				Assert.False(chart.Export.Enabled);
				Assert.Equal("men_grafik_exportieren (in_testversion_nicht_verfügbar)", chart.Export.Text);
			}
		}
	}
}
