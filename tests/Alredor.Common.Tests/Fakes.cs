/*
 * Provides test doubles for the interfaces and base classes that the library calls back into.
 * RecordingMainWindow and the two test views append method names to their Calls lists in call
 * order, so tests can assert which callbacks ran and in what sequence. Each double also keeps the
 * last objects it was given, such as the navigation control, detail dock or loaded id. FakeClient
 * and TestSearchView report a fixed data count and result item. WksSelectGrid gives the library a
 * material grid whose key column is wks_id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alredor.Common;
using Alredor.Common.AddOn;
using Alredor.Common.AlredorForm;
using Alredor.Common.AlredorGrid;
using Alredor.Common.ClientControl;
using Alredor.Common.Datapool;
using Alredor.Common.Navigation;
using Alredor.Common.Suche;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Alredor.Common.Tests
{
	/// <summary>A caller's view as far as the history and the result pool see it.</summary>
	public class FakeClient : ISearchResultClientControl
	{
		/// <summary>
		/// GetDataCount returns this field, so a test can change the reported count after
		/// construction.
		/// </summary>
		public int DataCount;
		public FakeClient(int dataCount = 0) { DataCount = dataCount; }
		/// <summary>
		/// Both dock controls are null, so this client offers no calculation or detail panel.
		/// </summary>
		public IDockControl CalculateDockControl { get { return null; } }
		public string CaptionForHistoryItem { get; set; }
		public DatapoolParam DatapoolParam { get; set; }
		public IDockControl DetailDockControl { get { return null; } }
		public Image LargeCaptionImage { get; set; }
		public void ClientAdded() { }
		public void ClientActivated() { }
		public void ClientLeave() { }
		public void Translate() { }
		public IAlredorGridControl GridControl { get { return null; } }
		public SearchResultItem SearchResultItem { get { return null; } }
		public int GetDataCount() { return DataCount; }
	}

	/// <summary>The caller's main window: records what the library asks of it.</summary>
	public class RecordingMainWindow : IMainWindow
	{
		/// <summary>
		/// Method names in the order the library called them. Only methods whose body adds an entry
		/// are recorded; the others do nothing.
		/// </summary>
		public readonly List<string> Calls = new List<string>();
		/// <summary>
		/// Holds the last control passed to SetNavigationControl. RemoveNavigationControl records
		/// its call but does not clear this field.
		/// </summary>
		public NavigationControl NavigationControl;
		/// <summary>
		/// Set by SetDetailDockControl and cleared by SetDetailDockControlToEmpty, so it reflects
		/// the current detail panel.
		/// </summary>
		public IDockControl DetailDock;

		public event EventHandler StartPageCreated;
		public event EventHandler LanguageSwitched;
		public event EventHandler<WerkstoffSearchEventArgs2> WerkstoffSearched;
		public event EventHandler<WksDatapoolEventArgs> DatapoolWerkstoffLoaded;
		public event EventHandler<CancelEventArgs> OpenNewBeforePopup;
		public event EventHandler<NavigationEventArgs> FormCreated;

		public RibbonControl Ribbon { get { return null; } }
		public void ActivateDetailDockControl() { Calls.Add("ActivateDetailDockControl"); }
		public void ActivateCalcDockControl() { Calls.Add("ActivateCalcDockControl"); }
		public Alredor.Common.SelectForm.SelectForm CreateSelectFormWks() { return null; }
		public void DisableAllBarButtons() { Calls.Add("DisableAllBarButtons"); }
		public void DisableEditBarButtons() { Calls.Add("DisableEditBarButtons"); }
		public IAlredorForm GetSelectedForm() { return null; }
		public void LoadWerkstoffDatapool(Guid wksId, INavigation navCtrl, bool fireDatapoolChangeEvent, Guid selectedPrgId) { }
		/// <summary>
		/// OnFormCreated is the only On… method that records its call. Each of these methods raises
		/// its event only if a handler is attached.
		/// </summary>
		public void OnFormCreated(object sender, NavigationEventArgs e) { Calls.Add("OnFormCreated"); if (FormCreated != null) FormCreated(sender, e); }
		public void OnLanguageSwitched(object sender, EventArgs e) { if (LanguageSwitched != null) LanguageSwitched(sender, e); }
		public void OnOpenNewBeforePopup(object sender, CancelEventArgs e) { if (OpenNewBeforePopup != null) OpenNewBeforePopup(sender, e); }
		public void OnWerkstoffSearched(object sender, WerkstoffSearchEventArgs2 e) { if (WerkstoffSearched != null) WerkstoffSearched(sender, e); }
		public void OnStartPageCreated(object sender, EventArgs e) { if (StartPageCreated != null) StartPageCreated(sender, e); }
		public void OnDatapoolWerkstoffLoaded(object sender, WksDatapoolEventArgs e) { if (DatapoolWerkstoffLoaded != null) DatapoolWerkstoffLoaded(sender, e); }
		public void RefreshActionButtons() { Calls.Add("RefreshActionButtons"); }
		public void RefreshDockPanelButtons(IClientControl clientControl) { Calls.Add("RefreshDockPanelButtons"); }
		public void RefreshEditBarButtons(IEditClientControl clientEdit) { Calls.Add("RefreshEditBarButtons"); }
		public void RefreshProgramCaption() { }
		public void RefreshStatusbar() { }
		public void RemoveNavigationControl(NavigationControl navigationControl) { Calls.Add("RemoveNavigationControl"); }
		public void SetActionHistoryBack() { Calls.Add("SetActionHistoryBack"); }
		public void SetActionHistoryForward() { Calls.Add("SetActionHistoryForward"); }
		public void SelectForm(IAlredorForm form) { }
		public void SetAllDatapoolControlsUnvisible() { Calls.Add("SetAllDatapoolControlsUnvisible"); }
		public void SetDetailDockControlToEmpty() { Calls.Add("SetDetailDockControlToEmpty"); DetailDock = null; }
		public void SetDetailDockControl(IDockControl ctrl) { Calls.Add("SetDetailDockControl"); DetailDock = ctrl; }
		public void SetCalcDockControlToEmpty() { Calls.Add("SetCalcDockControlToEmpty"); }
		public void SetCalcDockControl(IDockControl ctrl) { Calls.Add("SetCalcDockControl"); }
		public void SetForm(IAlredorForm form) { }
		public void SetForm(SearchResultPool2 searchPool) { }
		public void SetNavigationControl(NavigationControl navigationControl) { Calls.Add("SetNavigationControl"); NavigationControl = navigationControl; }
		/// <summary>
		/// Acts as if the options dialog was cancelled, without showing it.
		/// </summary>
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

	/// <summary>The caller's select grid: a grid of materials.</summary>
	public class WksSelectGrid : XtraUserControl, IAlredorSelectGrid
	{
		public readonly AlredorGridControl Grid = new AlredorGridControl();
		public WksSelectGrid()
		{
			// The grid fills the user control, and GridView exposes its default view.
			Grid.Dock = DockStyle.Fill;
			Controls.Add(Grid);
		}
		public IAlredorGridControl GridControl { get { return Grid; } }
		public GridView GridView { get { return (GridView)Grid.DefaultView; } }
		/// <summary>
		/// Looks the key column up by field name in the default view.
		/// </summary>
		public GridColumn PrimaryKeyColumn { get { return GridView.Columns["wks_id"]; } }
		public void TranslateColumns() { }
	}

	/// <summary>A caller's view in a datapool form: records its calls and the data it loaded.</summary>
	public class TestView : AlredorClientControl, IDatapoolClientControl, IEditClientControl
	{
		public readonly List<string> Calls = new List<string>();
		/// <summary>
		/// The last object passed to LoadData, so a test can check which record the form asked the
		/// view to show.
		/// </summary>
		public object LoadedId;
		/// <summary>
		/// Backing field for DetailDockControl, so a test can decide whether the view brings a
		/// detail panel.
		/// </summary>
		public IDockControl Detail;
		public IDockControl CalculateDockControl { get { return null; } }
		public IDockControl DetailDockControl { get { return Detail; } }
		public void ClientAdded() { Calls.Add("ClientAdded"); }
		public void ClientActivated() { Calls.Add("ClientActivated"); }
		public void ClientLeave() { Calls.Add("ClientLeave"); }
		public void Translate() { Calls.Add("Translate"); }
		public void LoadData(object obj) { Calls.Add("LoadData"); LoadedId = obj; }
		/// <summary>
		/// Only AllowPrint is true. The edit and print methods below are empty and record nothing,
		/// unlike the lifecycle methods above.
		/// </summary>
		public bool AllowEdit { get { return false; } }
		public bool AllowCopy { get { return false; } }
		public bool AllowDelete { get { return false; } }
		public bool AllowNew { get { return false; } }
		public bool AllowPrint { get { return true; } }
		public void OpenNew() { }
		public void OpenCopy() { }
		public void OpenEdit() { }
		public void Delete() { }
		public void Print(PrintMode printMode) { }
	}

	/// <summary>A caller's search result view: a count of records and its result item.</summary>
	public class TestSearchView : AlredorClientControl, ISearchResultClientControl
	{
		public readonly List<string> Calls = new List<string>();
		/// <summary>
		/// Count backs GetDataCount and Item backs SearchResultItem, so tests choose both directly.
		/// </summary>
		public int Count;
		public SearchResultItem Item;
		public IDockControl CalculateDockControl { get { return null; } }
		public IDockControl DetailDockControl { get { return null; } }
		public void ClientAdded() { Calls.Add("ClientAdded"); }
		public void ClientActivated() { Calls.Add("ClientActivated"); }
		public void ClientLeave() { Calls.Add("ClientLeave"); }
		/// <summary>
		/// Unlike TestView, this view does not record Translate.
		/// </summary>
		public void Translate() { }
		public IAlredorGridControl GridControl { get { return null; } }
		public SearchResultItem SearchResultItem { get { return Item; } }
		public int GetDataCount() { return Count; }
	}
}
