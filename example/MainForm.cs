/*
 * A WinForms MDI main window for the example: the constructor builds a left navigation panel and a
 * File menu, and ShowMaterials opens one maximized datapool child form. That form's navigation
 * tree holds a root node plus one node per row of the wks table, and each node produces a
 * MaterialView when clicked. Apart from GetSelectedForm, the On... methods that raise its events
 * and the two methods that put navigation controls into or take them out of the left panel, the
 * IMainWindow members do nothing or return null or DialogResult.Cancel. _form is the only state
 * ShowMaterials shares with those members, and it stays null until ShowMaterials runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Alredor.Common;
using Alredor.Common.AddOn;
using Alredor.Common.AlredorForm;
using Alredor.Common.ClientControl;
using Alredor.Common.Datapool;
using Alredor.Common.Navigation;
using Alredor.Common.Quellen;
using Alredor.Common.Suche;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using TaldaVo.Data;

namespace Alredor.Example
{
	/// <summary>The smallest main window: the navigation on the left, the datapool form beside it, a menu.</summary>
	public class MainForm : Form, IMainWindow
	{
		/// <summary>
		/// Program id passed both to the datapool tab page and to every node ShowMaterials builds,
		/// root included.
		/// </summary>
		private static readonly Guid MaterialsProgram = new Guid("5a1c0000-0000-4000-8000-0000000000a0");
		/// <summary>
		/// Left-docked host for navigation controls: SetNavigationControl adds them into it and
		/// RemoveNavigationControl takes them out; the constructor makes it 240 pixels wide.
		/// </summary>
		private readonly Panel _navigationPanel = new Panel();
		/// <summary>
		/// The one datapool child form, replaced on each ShowMaterials call and returned by
		/// GetSelectedForm, so it is null before the first call.
		/// </summary>
		private AlredorFormDatapool2 _form;

		/// <summary>
		/// These events are raised only through the matching On... methods further down, each of
		/// which does nothing when no handler is attached.
		/// </summary>
		public event EventHandler StartPageCreated;
		public event EventHandler LanguageSwitched;
		public event EventHandler<WerkstoffSearchEventArgs2> WerkstoffSearched;
		public event EventHandler<WksDatapoolEventArgs> DatapoolWerkstoffLoaded;
		public event EventHandler<CancelEventArgs> OpenNewBeforePopup;
		public event EventHandler<NavigationEventArgs> FormCreated;

		public MainForm()
		{
			// The constructor already reads the product name and menu texts from AlredorApp, so
			// Program sets AlredorApp's managers before creating this window.
			Text = AlredorApp.GetProductNameAndProgVersion();
			Size = new Size(900, 600);
			_navigationPanel.Dock = DockStyle.Left;
			_navigationPanel.Width = 240;
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem(AlredorApp.GetString("datei"));
			// The menu items call NewSource and Close through anonymous delegates that ignore the
			// sender and event arguments.
			file.DropDownItems.Add(AlredorApp.GetString("neue_quelle"), null, delegate { NewSource(); });
			file.DropDownItems.Add(AlredorApp.GetString("beenden"), null, delegate { Close(); });
			menu.Items.Add(file);
			// The menu is added after the panel because WinForms docks controls in reverse
			// z-order: the later-added menu is docked first and spans the whole top edge, and the
			// left panel takes the height below it.
			Controls.Add(_navigationPanel);
			Controls.Add(menu);
			MainMenuStrip = menu;
			// Needed before ShowMaterials makes this form the MdiParent, since WinForms throws
			// when the parent form is not an MDI container.
			IsMdiContainer = true;
		}

		/// <summary>One datapool form whose tree lists the materials in the database.</summary>
		public void ShowMaterials()
		{
			// Each call builds a new child form; a second call leaves the first one open and only
			// moves _form to the new one.
			_form = new AlredorFormDatapool2(AlredorApp.LangManager);
			_form.MdiParent = this;
			_form.WindowState = FormWindowState.Maximized;
			_form.SetCaptionText("werkstoffe", true);
			_form.Show();
			_form.OnFormAdded();
			NavigationControl navigation = _form.NavigationControl;
			// The tab page holds a DatapoolControl for the same form and the same program id the
			// nodes below carry.
			navigation.AddDatapoolTabPage(null, new DatapoolControl(_form, "werkstoffe"), MaterialsProgram, true);
			DatapoolNodeCollection nodes = new DatapoolNodeCollection();
			// The root goes into the collection first, and each material node below names it as
			// its parent.
			DatapoolNode root = new DatapoolNode(MaterialsProgram, true, "werkstoffe", 0);
			nodes.AddNode(root);
			// Rows arrive sorted by wks_name, so the nodes are added in name order; an empty table
			// leaves the tree with only the root.
			foreach (DataRow row in meldavelDataTable.GetDataTable("SELECT wks_id, wks_nummer, wks_name FROM wks ORDER BY wks_name").Rows)
			{
				DatapoolNode node = new DatapoolNode(MaterialsProgram, false, 1, root);
				string name = WerkstoffHelper.GetWksName(row);
				node.SetText(name, name);
				// The wks_id column must hold a Guid: any other type, or DBNull, makes this
				// unboxing cast throw InvalidCastException.
				node.DataSourceId = (Guid)row["wks_id"];
				// Every click builds a fresh MaterialView rather than reusing one.
				node.Click += delegate(object sender, ClickDatapoolEventArgs e) { e.ClientControl = new MaterialView(); };
				nodes.AddNode(node);
			}
			// The collection is handed over only after all rows are added; the datapool is then
			// refreshed and its texts translated.
			navigation.SetDatapool(nodes, null, AlredorApp.GetString("werkstoffe"));
			navigation.RefreshDatapool(false);
			navigation.Translate();
		}

		private void NewSource()
		{
			// A null id skips the message; otherwise the saved source's que_nummer is looked up by
			// passing ExecuteScalar the query, with its %ID% placeholder, and the id.
			string id = QuellenEditDialog.New();
			if (id != null)
				MessageBox.Show(this, AlredorApp.GetString("quelle_gespeichert") + ": " + meldavelDataTable.ExecuteScalar("SELECT que_nummer FROM que WHERE que_id=%ID%", id), Text);
		}

		public RibbonControl Ribbon { get { return null; } }
		public void ActivateDetailDockControl() { }
		public void ActivateCalcDockControl() { }
		public Alredor.Common.SelectForm.SelectForm CreateSelectFormWks() { return null; }
		public void DisableAllBarButtons() { }
		public void DisableEditBarButtons() { }
		public IAlredorForm GetSelectedForm() { return _form; }
		public void LoadWerkstoffDatapool(Guid wksId, INavigation navCtrl, bool fireDatapoolChangeEvent, Guid selectedPrgId) { }
		public void OnFormCreated(object sender, NavigationEventArgs e) { if (FormCreated != null) FormCreated(sender, e); }
		public void OnLanguageSwitched(object sender, EventArgs e) { if (LanguageSwitched != null) LanguageSwitched(sender, e); }
		public void OnOpenNewBeforePopup(object sender, CancelEventArgs e) { if (OpenNewBeforePopup != null) OpenNewBeforePopup(sender, e); }
		public void OnWerkstoffSearched(object sender, WerkstoffSearchEventArgs2 e) { if (WerkstoffSearched != null) WerkstoffSearched(sender, e); }
		public void OnStartPageCreated(object sender, EventArgs e) { if (StartPageCreated != null) StartPageCreated(sender, e); }
		public void OnDatapoolWerkstoffLoaded(object sender, WksDatapoolEventArgs e) { if (DatapoolWerkstoffLoaded != null) DatapoolWerkstoffLoaded(sender, e); }
		public void RefreshActionButtons() { }
		public void RefreshDockPanelButtons(IClientControl clientControl) { }
		public void RefreshEditBarButtons(IEditClientControl clientEdit) { }
		public void RefreshProgramCaption() { }
		public void RefreshStatusbar() { }
		/// <summary>
		/// Removing a control the panel does not hold leaves the panel unchanged.
		/// </summary>
		public void RemoveNavigationControl(NavigationControl navigationControl) { _navigationPanel.Controls.Remove(navigationControl); }
		public void SetActionHistoryBack() { }
		public void SetActionHistoryForward() { }
		public void SelectForm(IAlredorForm form) { }
		public void SetAllDatapoolControlsUnvisible() { }
		public void SetDetailDockControlToEmpty() { }
		public void SetDetailDockControl(IDockControl ctrl) { }
		public void SetCalcDockControlToEmpty() { }
		public void SetCalcDockControl(IDockControl ctrl) { }
		public void SetForm(IAlredorForm form) { }
		public void SetForm(SearchResultPool2 searchPool) { }
		public void SetNavigationControl(NavigationControl navigationControl)
		{
			// Fill makes the navigation control take the whole 240-pixel panel.
			navigationControl.Dock = DockStyle.Fill;
			_navigationPanel.Controls.Add(navigationControl);
		}
		public DialogResult OpenOptionen(Type startOptionControl) { return DialogResult.Cancel; }
		public AlredorFormDatapool2 OpenSteelInNewTab(Guid wksId) { return null; }
		public void OpenSteelsFromSource(Guid wksId) { }
		public void OpenSteelsFromSource(Guid normId, Guid lwerkId) { }
		public void ShowUpdatePage() { }
		public void SetStatusBarProgressBar(BarItemVisibility visibility, string caption, int startValue) { }
		public void SetStatusBarProgressBar(string caption, int value) { }
		public void SetStatusBarProgressBar(int value) { }
		public Alredor.Common.Start.StartForm GetStartForm() { return null; }
	}
}
