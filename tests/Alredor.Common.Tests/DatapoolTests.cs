/*
 * Tests the datapool form together with the navigation control of a main window that records its
 * calls. The constructor gives AlredorApp that window, language and property managers, and the
 * form. It adds tabs for three programs, fills a node tree for the first two and leaves programm_c
 * without nodes. Each node click creates a new TestView and appends it to _opened, so indexes
 * there follow the order in which views opened. Tests move focus between tree nodes and search
 * result links, then check the current client, the history, the selected tab, visibility and
 * disposal. xUnit calls Dispose after each test, which closes both forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alredor.Common.AlredorForm;
using Alredor.Common.ClientControl;
using Alredor.Common.Datapool;
using Alredor.Common.Navigation;
using DevExpress.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace Alredor.Common.Tests
{
	/// <summary>A datapool form as a main window shows it: two programs with nodes, one without.</summary>
	public class DatapoolFormTests : IDisposable
	{
		/// <summary>
		/// Records the names of the calls the form and the navigation make on it, in order, in
		/// Calls.
		/// </summary>
		private readonly RecordingMainWindow _main = new RecordingMainWindow();
		private readonly Form _mainForm = new Form();
		private readonly AlredorFormDatapool2 _form;
		private readonly NavigationControl _nav;
		private readonly Guid _prgA = Guid.NewGuid(), _prgB = Guid.NewGuid(), _prgC = Guid.NewGuid();
		private readonly DatapoolNodeCollection _nodes;
		private readonly DatapoolNode _root, _analyse, _normen, _disabled, _folder, _other;
		/// <summary>
		/// Every view created by a node click, in opening order. Refocusing a node creates a
		/// further view instead of reusing one.
		/// </summary>
		private readonly List<TestView> _opened = new List<TestView>();

		public DatapoolFormTests()
		{
			// The main window and managers must be set before the form is created, because
			// creation and OnFormAdded already call the main window.
			AlredorApp.MainWindow = _main;
			AlredorApp.LangManager = new AlredorLanguageManager("Alredor.Common.Tests.NoTexts", typeof(Db));
			AlredorApp.PropManager = new AlredorPropertyManager(typeof(DatapoolFormTests));
			_form = new AlredorFormDatapool2();
			_form.MdiParent = null;
			_form.OnFormAdded();
			_nav = _main.NavigationControl;
			_nav.Dock = DockStyle.Left;
			_mainForm.Size = new Size(700, 500);
			_mainForm.Controls.Add(_nav);
			_mainForm.Show();
			_form.Show();
			// programm_c gets a tab but no nodes, so its page ends up disabled.
			_nav.AddDatapoolTabPage(null, new DatapoolControl(_form, "programm_a"), _prgA, true);
			_nav.AddDatapoolTabPage(null, new DatapoolControl(_form, "programm_b"), _prgB, true);
			_nav.AddDatapoolTabPage(null, new DatapoolControl(_form, "programm_c"), _prgC, true);

			ImageCollection images = new ImageCollection();
			// Five blank images cover the image indexes 0 to 4 used by the nodes.
			for (int i = 0; i < 5; i++) images.AddImage(new Bitmap(16, 16));
			_nodes = new DatapoolNodeCollection(images);
			// The sort values order the children as normen (1), analyse (2), eigene_daten (3),
			// ordner (4), regardless of the order they are added in.
			_root = Add(_prgA, "werkstoff", 0, null, 0);
			_analyse = Add(_prgA, "analyse", 1, _root, 2);
			_normen = Add(_prgA, "normen", 1, _root, 1);
			_disabled = Add(_prgA, "eigene_daten", 1, _root, 3);
			// A disabled node cannot take focus.
			_disabled.Enabled = false;
			// A node with image index 4 opens no view when focused.
			_folder = Add(_prgA, "ordner", 4, _root, 4);
			_other = Add(_prgB, "diagramme", 2, null, 0);
			_nav.SetDatapool(_nodes, null, "X5CrNi18-10");
			_nav.RefreshDatapool(false);
		}

		public void Dispose()
		{
			_form.Dispose();
			_mainForm.Dispose();
		}

		private DatapoolNode Add(Guid prg, string text, int image, DatapoolNode parent, int sort)
		{
			// A node without a parent is a root of its program.
			DatapoolNode node = new DatapoolNode(prg, parent == null, text, image, parent, sort);
			// A fresh DataSourceId lets Focus and the delete and go-to calls find exactly this
			// node.
			node.DataSourceId = Guid.NewGuid();
			node.Click += delegate(object sender, ClickDatapoolEventArgs e)
			{
				TestView view = new TestView();
				view.Detail = new DockStub();
				_opened.Add(view);
				e.ClientControl = view;
			};
			_nodes.AddNode(node);
			return node;
		}

		private class DockStub : IDockControl
		{
			public void LoadData(object obj) { }
			public void Translate() { }
		}

		/// <summary>
		/// Returns the tree shown on the given program's tab.
		/// </summary>
		private DatapoolTreeList Tree(Guid prg) { return _nav.GetDatapoolControl(prg).DatapoolTreeList; }

		private void Focus(DatapoolNode node)
		{
			DatapoolTreeList tree = Tree(node.PrgId);
			// Focusing a tree node is what opens a view, through the node's Click handler.
			tree.FocusedNode = tree.FindNodeByFieldValue("DataSourceId", node.DataSourceId);
		}

		/// <summary>
		/// Lists node texts depth first, indenting each level by two spaces, so the expected arrays
		/// spell out the tree shape.
		/// </summary>
		private static List<string> Texts(DatapoolTreeList tree, TreeListNodes nodes)
		{
			List<string> texts = new List<string>();
			foreach (TreeListNode node in nodes)
			{
				texts.Add(((DatapoolNode)tree.GetDataRecordByNode(node)).Text);
				foreach (string child in Texts(tree, node.Nodes)) texts.Add("  " + child);
			}
			return texts;
		}

		[Fact]
		public void TabsShowEachProgramsSortedTree()
		{
			// The constructor's calls on the main window arrive in exactly this order.
			Assert.Equal(new[] { "OnFormCreated", "SetAllDatapoolControlsUnvisible", "SetNavigationControl" }, _main.Calls.ToArray());
			Assert.Equal(3, _nav.GetDatapoolTabPagesCount());
			Assert.Equal(new[] { "werkstoff", "  normen", "  analyse", "  eigene_daten", "  ordner" }, Texts(Tree(_prgA), Tree(_prgA).Nodes).ToArray());
			Assert.Equal(new[] { "diagramme" }, Texts(Tree(_prgB), Tree(_prgB).Nodes).ToArray());
			Assert.True(((XtraTabPage)_nav.GetDatapoolControl(_prgB).Parent).PageEnabled);
			Assert.False(((XtraTabPage)_nav.GetDatapoolControl(_prgC).Parent).PageEnabled);
			// No node is focused after setup, so no view has opened yet.
			Assert.Null(Tree(_prgA).FocusedNode);
		}

		[Fact]
		public void ANodeOpensItsView()
		{
			Focus(_analyse);
			TestView view = Assert.Single(_opened);
			Assert.Same(view, _form.CurrentClient);
			Assert.Same(_analyse, view.DatapoolParam.DatapoolNode);
			Assert.Equal(_analyse.DataSourceId, view.LoadedId);
			// A new view is added, activated and loaded in this order, and it receives the node's
			// DataSourceId.
			Assert.Equal(new[] { "ClientAdded", "ClientActivated", "LoadData" }, view.Calls.ToArray());
			Assert.Same(view.Detail, _main.DetailDock);
			Assert.Contains("ActivateDetailDockControl", _main.Calls);
			Assert.Contains("RefreshEditBarButtons", _main.Calls);
			// Setting the current view again adds no calls and no second control. Setting null
			// hides the view, and setting it again shows it.
			_form.SetClientControl(view);
			Assert.Equal(new[] { "ClientAdded", "ClientActivated", "LoadData" }, view.Calls.ToArray());
			Assert.Single(_form.Controls.OfType<TestView>());
			_form.SetClientControl(null);
			Assert.False(view.Visible);
			_form.SetClientControl(view);
			Assert.True(view.Visible);
			Assert.Same(view, _form.CurrentClient);
		}

		[Fact]
		public void DisabledNodeAndImageFourOpenNothing()
		{
			Focus(_disabled);
			Assert.Null(Tree(_prgA).FocusedNode);
			Focus(_folder);
			Assert.Empty(_opened);
			Assert.Null(_form.CurrentClient);
		}

		/// <summary>
		/// The history is normen, analyse, diagramme. Going back focuses the matching tree node and
		/// selects its tab without opening a view again.
		/// </summary>
		[Fact]
		public void BackAndForthMovesTheTreeWithoutOpeningAgain()
		{
			Focus(_normen);
			Focus(_analyse);
			Focus(_other);
			Assert.Equal(3, _form.ClientHistory.Count);
			_form.SetPrevClient();
			Assert.Same(_opened[1], _form.CurrentClient);
			Assert.Same(_analyse, Tree(_prgA).GetDataRecordByNode(Tree(_prgA).FocusedNode));
			Assert.Equal(0, ((XtraTabControl)_nav.GetDatapoolControl(_prgA).Parent.Parent).SelectedTabPageIndex);
			_form.SetPrevClient();
			Assert.Same(_opened[0], _form.CurrentClient);
			_form.SetNextClient();
			Assert.Same(_opened[1], _form.CurrentClient);
			Assert.Equal(3, _opened.Count);
			Assert.True(((Control)_opened[1]).Visible);
			Assert.False(((Control)_opened[0]).Visible);

			// Focusing a node while at index 1 replaces the later entry, so the count stays 3. Its
			// view _opened[2] is disposed, and the new view _opened[3] becomes current.
			Focus(_root);
			Assert.Equal(3, _form.ClientHistory.Count);
			Assert.True(_opened[2].IsDisposed);
			Assert.Same(_opened[3], _form.CurrentClient);
		}

		[Fact]
		public void DatapoolChangeKeepsOnlyTheCurrentView()
		{
			Focus(_normen);
			Focus(_analyse);
			// Refreshing with true keeps only the current view in the history and disposes every
			// other view.
			_nav.RefreshDatapool(true);
			Assert.Equal(1, _form.ClientHistory.Count);
			Assert.Same(_opened[1], _form.ClientHistory[0].ClientControl);
			Assert.True(_opened[0].IsDisposed);
			Assert.False(_opened[1].IsDisposed);
			Assert.True(_opened[1].Visible);
			Assert.Contains("RefreshActionButtons", _main.Calls);
		}

		[Fact]
		public void DatapoolChangeBeforeAnyView()
		{
			_nav.RefreshDatapool(true);
			Assert.Equal(0, _form.ClientHistory.Count);
			Assert.Null(_form.CurrentClient);
		}

		[Fact]
		public void BackAndForthOverASearchResultShownTwice()
		{
			// The same search view enters the history twice, between the two node views. Going
			// back and forth must land on each entry in turn, with FocusedClientIndex matching its
			// position.
			TestSearchView result = new TestSearchView();
			result.Count = 1;
			result.Item = new SearchResultItem(_prgA, "programm_a");
			result.Item.ClientControl = result;
			_nav.AddSearchResultItem(result.Item);
			Focus(_normen);
			Db.Click(Link(0));
			Focus(_analyse);
			Db.Click(Link(0));
			Assert.Equal(4, _form.ClientHistory.Count);
			object[] expected = new object[] { _opened[0], result, _opened[1], result };
			for (int i = 2; i >= 0; i--)
			{
				_form.SetPrevClient();
				Assert.Same(expected[i], _form.CurrentClient);
				Assert.Equal(i, _form.ClientHistory.FocusedClientIndex);
			}
			for (int i = 1; i <= 3; i++)
			{
				_form.SetNextClient();
				Assert.Same(expected[i], _form.CurrentClient);
				Assert.Equal(i, _form.ClientHistory.FocusedClientIndex);
			}
		}

		[Fact]
		public void GoToDeleteAndFindNodes()
		{
			// Going to a node by DataSourceId opens its view and selects its program's tab, index
			// 1 for programm_b.
			_nav.GoToNode(_other.DataSourceId);
			Assert.Same(_other, Assert.Single(_opened).DatapoolParam.DatapoolNode);
			Assert.Equal(1, ((XtraTabControl)_nav.GetDatapoolControl(_prgB).Parent.Parent).SelectedTabPageIndex);
			_nav.GoToNode(new DatapoolParam(_analyse, Tree(_prgA).FindNodeByFieldValue("DataSourceId", _analyse.DataSourceId)));
			Assert.Same(_analyse, _opened[1].DatapoolParam.DatapoolNode);
			// GetTreeListNodeById finds the tree node by the node's Id rather than by its
			// DataSourceId.
			Assert.Same(_normen, Tree(_prgA).GetDataRecordByNode(_nav.GetTreeListNodeById(_normen.Id)));

			_nav.DeleteNode(_normen.DataSourceId);
			Assert.Null(Tree(_prgA).FindNodeByFieldValue("DataSourceId", _normen.DataSourceId));
			Assert.Equal(new[] { "werkstoff", "  analyse", "  eigene_daten", "  ordner" }, Texts(Tree(_prgA), Tree(_prgA).Nodes).ToArray());
			// After GoToNode focused analyse, deleting the selected nodes removes analyse. Neither
			// delete opens a view.
			_nav.DeleteSelectedNodes(_prgA);
			Assert.Equal(new[] { "werkstoff", "  eigene_daten", "  ordner" }, Texts(Tree(_prgA), Tree(_prgA).Nodes).ToArray());
			Assert.Equal(2, _opened.Count);
		}

		[Fact]
		public void TranslateAndTabHeaders()
		{
			_form.SetCaptionText("Werkstoff X5CrNi18-10 (EN 10088)", false);
			// A caption is cut to its first 20 characters plus "...", while the search group
			// header keeps the full text.
			Assert.Equal("Werkstoff X5CrNi18-1...", ((Form)_form).Text);
			// Column headers are shown only while the tab headers are hidden.
			_nav.ShowDatapoolTabPages(DefaultBoolean.False);
			Assert.True(Tree(_prgA).OptionsView.ShowColumns);
			_nav.ShowDatapoolTabPages(DefaultBoolean.True);
			Assert.False(Tree(_prgA).OptionsView.ShowColumns);
			// The root gets a German and an English text. After switching the culture to "en",
			// Translate shows the English one.
			_root.SetText("Werkstoff", "Material");
			_root.TextToTranslate = string.Empty;
			AlredorApp.LangManager.Culture = "en";
			_form.Translate();
			Control searchGroup = _nav.Controls[0].Controls[0];
			Control datapoolGroup = _nav.Controls[0].Controls[1];
			Assert.Equal("suchergebnis: Werkstoff X5CrNi18-10 (EN 10088)", searchGroup.Text);
			Assert.Equal("datenpool: X5CrNi18-10", datapoolGroup.Text);
			Assert.Equal("Material", ((TreeView)Tree(_prgA)).Nodes[0].Text);
			Assert.Equal("programm_a", Tree(_prgA).Caption);
			// OnRemove empties the trees.
			_nav.OnRemove();
			Assert.Empty(Tree(_prgA).Nodes);
		}

		[Fact]
		public void SearchResultLinksOpenTheirView()
		{
			TestSearchView found = new TestSearchView { Count = 3 };
			found.Item = new SearchResultItem(_prgB, "programm_b") { CaptionUntranslatedSingular = "werkstoff", CaptionUntranslatedPlural = "werkstoffe" };
			found.Item.ClientControl = found;
			TestSearchView none = new TestSearchView { Count = 0 };
			none.Item = new SearchResultItem(_prgA, "programm_a") { CaptionUntranslatedSingular = "norm", CaptionUntranslatedPlural = "normen" };
			none.Item.ClientControl = none;
			_nav.AddSearchResultItem(found.Item);
			_nav.AddSearchResultItem(none.Item);
			SearchResultItemLink link = Link(0);
			// A link reads "program: count caption", using the plural for more than one. With a
			// count of 0 it reads "keine" and is disabled.
			Assert.Equal("programm_b: 3 werkstoffe", link.Text);
			Assert.True(link.Enabled);
			Assert.Equal("programm_a: keine normen", Link(1).Text);
			Assert.False(Link(1).Enabled);

			Db.Click(link);
			Assert.Same(found, _form.CurrentClient);
			Assert.Equal(1, ((XtraTabControl)_nav.GetDatapoolControl(_prgB).Parent.Parent).SelectedTabPageIndex);
			Focus(_analyse);
			// Clicking the link again reactivates the existing view after ClientLeave, and
			// ClientAdded does not repeat.
			Db.Click(link);
			Assert.Same(found, _form.CurrentClient);
			Assert.Equal(new[] { "ClientAdded", "ClientActivated", "ClientLeave", "ClientActivated" }, found.Calls.ToArray());

			// RefreshResultpool rereads the counts, so the link becomes enabled and switches to
			// the singular.
			none.Count = 1;
			_nav.RefreshResultpool();
			Assert.True(Link(1).Enabled);
			Assert.Equal("programm_a: 1 norm", Link(1).Text);
			Assert.Same(none, _nav.GetSearchResultControl(1));
		}

		/// <summary>
		/// The search result links are the children of the first group inside the navigation
		/// control.
		/// </summary>
		private SearchResultItemLink Link(int index)
		{
			Control searchGroup = _nav.Controls[0].Controls[0];
			return (SearchResultItemLink)searchGroup.Controls[index];
		}
	}

	public class AlredorClientControlTests
	{
		[Fact]
		public void CaptionAndImageShowInTheCaptionBar()
		{
			// The caption bar has no border until a caption and an image are set. After that it
			// shows them with the default border.
			using (TestView view = new TestView())
			{
				Assert.Equal(DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, view.groupControl1.BorderStyle);
				view.Caption = "Analyse";
				Bitmap image = new Bitmap(32, 32);
				view.LargeCaptionImage = image;
				Assert.Equal("Analyse", view.groupControl1.Text);
				Assert.Same(image, view.groupControl1.CaptionImage);
				Assert.Equal(DevExpress.XtraEditors.Controls.BorderStyles.Default, view.groupControl1.BorderStyle);
			}
		}
	}
}
