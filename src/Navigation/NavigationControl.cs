/*
 * Runs the navigation pane: a list of search results above a tab control with one tab for each
 * datapool program, each tab holding a DatapoolControl whose tree list shows the nodes for that
 * program id. Callers register tabs with AddDatapoolTabPage and pass in nodes with SetDatapool.
 * RefreshDatapool then fills each tab's tree from the shared _nodeCollection. When a tree node
 * gets focus, the node's click handler runs, and the client control it returns is shown on the
 * parent form and loaded. Around bulk changes and programmatic focus, many methods detach the two
 * focus handlers and attach them again afterwards. Every += adds one more subscription, so these
 * detach and attach steps must stay paired.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Alredor.Common.ClientControl;
using Alredor.Common.Datapool;
using Alredor.Common.AlredorForm;
using Alredor.Common.Properties;

#endregion

namespace Alredor.Common.Navigation
{
    public partial class NavigationControl : XtraUserControl, INavigation
    {
        #region Private Fields

        /// <summary>
        /// Maps each program id to its DatapoolControl. Its keys decide which tabs RefreshDatapool
        /// fills. Adding a duplicate id throws ArgumentException, and looking up an unknown id
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Guid, DatapoolControl> _dpList;
        private AlredorFormDatapool2 _parentForm;
        /// <summary>
        /// Set only by SetDatapool and exposed through DatapoolSourceRow.
        /// </summary>
        private DataRow _datapoolSourceRow;
        /// <summary>
        /// Text shown after the translated datapool label in the group caption.
        /// </summary>
        private string _captionDatapool;
        /// <summary>
        /// Owned by this control: it is cleared and disposed when SetDatapool replaces it, and
        /// disposed in Dispose.
        /// </summary>
        private DatapoolNodeCollection _nodeCollection;
        /// <summary>
        /// True only while the tab headers are hidden. AddDatapoolTabPage applies it to tabs added
        /// later.
        /// </summary>
        private bool _showDatapoolColumnsHeader;

        #endregion

        #region Event handlers

        /// <summary>
        /// Raised by RefreshDatapool with a null sender.
        /// </summary>
        public event EventHandler DatapoolChanged;

        #endregion

        #region Protected Methods

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // The node collection is disposed whatever the disposing flag says.
            if (_nodeCollection != null)
                _nodeCollection.Dispose();
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Constructors

        public NavigationControl(AlredorFormDatapool2 parentForm)
        {
            InitializeComponent();
            _parentForm = parentForm;
            _dpList = new Dictionary<Guid, DatapoolControl>();
            // False matches the designer's ShowTabHeader of True: column headers are hidden while
            // tab headers are shown.
            _showDatapoolColumnsHeader = false;
        }

        #endregion

        #region Public Properties

        public DataRow DatapoolSourceRow
        {
            get { return _datapoolSourceRow; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Empties every tree. Setting FocusedNode to null would otherwise run AfterFocusNode,
        /// which disables all main-window bar buttons.
        /// </summary>
        private void ClearDatapoolNodes()
        {
            foreach (DatapoolControl dpControl in _dpList.Values)
            {
                // Events von der TreeList entfernen
                var dpTreeList = dpControl.DatapoolTreeList;
                dpTreeList.BeforeFocusNode -= DatapoolTreeList_BeforeFocusNode;
                dpTreeList.AfterFocusNode -= DatapoolTreeList_AfterFocusNode;

                dpControl.DatapoolTreeList.SuspendLayout();
                dpTreeList.FocusedNode = null;
                dpTreeList.ClearNodes();
                dpTreeList.DataSource = null;
                dpControl.DatapoolTreeList.ResumeLayout();

                // Events an der TreeList wieder zuweisen
                dpTreeList.BeforeFocusNode += DatapoolTreeList_BeforeFocusNode;
                dpTreeList.AfterFocusNode += DatapoolTreeList_AfterFocusNode;
            }
        }

        private void DeleteNode(DatapoolControl dpControl, TreeListNode node)
        {
            dpControl.DatapoolTreeList.DeleteNode(node);
            // Redraws the tree from its data source after the node is removed.
            dpControl.DatapoolTreeList.RefreshDataSource();
        }

        public ISearchResultClientControl GetSearchResultControl(int index)
        {
            // The index is a position among the search-result group's child controls. The Tag
            // holds the client control passed to AddSearchResult.
            return (ISearchResultClientControl)_gcSearchResult.Controls[index].Tag;
        }

        /// <summary>
        /// Throws if SetDatapool was never called; RefreshDatapool checks for this first.
        /// </summary>
        private DatapoolNodeCollection GetDatapoolNodes(Guid prgId)
        {
            // The new collection shares the image list, and matching nodes keep their order.
            // Example: nodes with program ids A, B, A give the first and third for A.
            DatapoolNodeCollection result = new DatapoolNodeCollection(_nodeCollection.DatapoolImages);
            foreach (DatapoolNode node in _nodeCollection)
                if (node.PrgId == prgId)
                    result.AddNode(node);
            return result;
        }

        public int GetDatapoolTabPagesCount()
        {
            return _tcDatapool.TabPages.Count;
        }

        /// <summary>
        /// Assumes every tab is a DatapoolTabPage with a control. Must be paired with
        /// UnlockDatapoolNodeEvents.
        /// </summary>
        public void LockDatapoolNodeEvents()
        {
            foreach (DatapoolTabPage page in _tcDatapool.TabPages)
            {
                var control = page.GetDatapoolControl();
                control.DatapoolTreeList.BeforeFocusNode -= DatapoolTreeList_BeforeFocusNode;
                control.DatapoolTreeList.AfterFocusNode -= DatapoolTreeList_AfterFocusNode;
            }
        }

        private void RefreshCaptionDatapool()
        {
            // For example, a label "Datenpool" and a caption "X" give "Datenpool: X". A null
            // caption formats as empty text.
            _gcDatapool.Text = String.Format("{0}: {1}", AlredorApp.GetString("datenpool"), _captionDatapool);
        }

        private void SelectTabPageDatapool(Guid prgDatapoolId)
        {
            // Throws KeyNotFoundException for an id that was never registered.
            DatapoolControl dpCtrl = GetDatapoolControl(prgDatapoolId);
            this.SelectTabPageDatapool(dpCtrl);
        }

        private void SelectTabPageDatapool(DatapoolControl dpCtrl)
        {
            // dpCtrl.Parent is the DatapoolTabPage that AddDatapoolTabPage put it on.
            _tcDatapool.SelectedTabPageIndex = _tcDatapool.TabPages.IndexOf((DatapoolTabPage)dpCtrl.Parent);
        }

        public void ShowDatapoolTabPages(DefaultBoolean showTabHeader)
        {
            _tcDatapool.ShowTabHeader = showTabHeader;
            // Column headers are the opposite of tab headers: False shows the columns, while True
            // or Default hides them.
            _showDatapoolColumnsHeader = showTabHeader == DefaultBoolean.False;
            foreach (DatapoolTabPage page in _tcDatapool.TabPages)
            {
                DatapoolControl dpControl = page.GetDatapoolControl();
                dpControl.DatapoolTreeList.OptionsView.ShowColumns = _showDatapoolColumnsHeader;
            }
        }

        public void UnlockDatapoolNodeEvents()
        {
            foreach (DatapoolTabPage page in _tcDatapool.TabPages)
            {
                DatapoolControl control = page.GetDatapoolControl();
                control.DatapoolTreeList.BeforeFocusNode += DatapoolTreeList_BeforeFocusNode;
                control.DatapoolTreeList.AfterFocusNode += DatapoolTreeList_AfterFocusNode;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs when a tree node gets focus and shows the client control that the node supplies.
        /// </summary>
        private void DatapoolTreeList_AfterFocusNode(object sender, NodeEventArgs e)
        {
            // Buttons are disabled first, so they stay disabled when there is no node, the node is
            // skipped, or no client comes back.
            AlredorApp.MainWindow.DisableAllBarButtons();
            if (e.Node == null) return;
            DatapoolNode node = (DatapoolNode)((DatapoolTreeList)sender).GetDataRecordByNode(e.Node);
            if (node.ImageIndex == 4) return;
            Cursor = Cursors.WaitCursor;
            ClickDatapoolEventArgs args = new ClickDatapoolEventArgs(node);
            // The node's click handler fills args.ClientControl, which may stay null.
            node.OnClick(this, args);
            IClientControl ctrl = args.ClientControl;
            if (ctrl != null)
            {
                // The client is set on the form before it receives its node and before LoadData
                // runs with the node's DataSourceId.
                _parentForm.SetClientControl(ctrl);
                ctrl.DatapoolParam.DatapoolNode = node;
                ctrl.DatapoolParam.DatapoolTreeListNode = e.Node;
                if (ctrl is IDatapoolClientControl)
                    ((IDatapoolClientControl)ctrl).LoadData(node.DataSourceId);
                if (ctrl is IEditClientControl)
                    AlredorApp.MainWindow.RefreshEditBarButtons((IEditClientControl)ctrl);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Vetoes focus on nodes whose Enabled is false, so AfterFocusNode never runs for them.
        /// </summary>
        private void DatapoolTreeList_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (e.Node == null) return;
            DatapoolNode node = (DatapoolNode)((DatapoolTreeList)sender).GetDataRecordByNode(e.Node);
            e.CanFocus = node.Enabled;
        }

        private void _tcDatapool_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            string datapoolText = String.Empty;

            if (_tcDatapool.SelectedTabPage != null)
            {
                DatapoolTabPage dpPage = (DatapoolTabPage)_tcDatapool.SelectedTabPage;
                DatapoolControl dpControl = dpPage.GetDatapoolControl();
                if (dpControl != null)
                {
                    datapoolText = dpControl.GetPrgName();
                }
                // Shows the program name of the selected tab as the tree caption.
                dpControl.DatapoolTreeList.Caption = datapoolText;
                TreeListNode node = dpControl.DatapoolTreeList.FocusedNode;
                if (node == null)
                {
                    // With no focused node and SelectFirstRecordDatapool set, the first enabled
                    // node is focused. With handlers attached, that runs AfterFocusNode.
                    if (AlredorApp.PropManager.GetBool(PropertyName.SelectFirstRecordDatapool))
                    {
                        node = dpControl.DatapoolTreeList.GetFirstEnabledNode();
                        if (node != null)
                        {
                            dpControl.DatapoolTreeList.FocusedNode = node;
                        }
                    }
                }
                else
                {
                    // Focus does not change here, so the handler is called directly to show that
                    // node's client again.
                    DatapoolTreeList_AfterFocusNode(dpControl.DatapoolTreeList, new NodeEventArgs(node));
                }
            }
        }

        /// <summary>
        /// Shows the clicked search result's client, doing nothing if it is already the current
        /// client.
        /// </summary>
        private void SearchResultItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            SearchResultItemLink item = (SearchResultItemLink)sender;
            ISearchResultClientControl ctrl = (ISearchResultClientControl)item.Tag;
            if (_parentForm.CurrentClient != ctrl)
            {
                AlredorApp.MainWindow.DisableAllBarButtons();
                if (_tcDatapool.TabPages.Count > 0)
                    this.SelectTabPageDatapool(ctrl.SearchResultItem.PrgDatapoolId);
                _parentForm.SetClientControl(ctrl);
                if (ctrl is IEditClientControl)
                    AlredorApp.MainWindow.RefreshEditBarButtons((IEditClientControl)ctrl);
            }
            Cursor = Cursors.Default;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Registers a tab for prgId. A duplicate id throws at _dpList.Add before the page reaches
        /// the tab control.
        /// </summary>
        public void AddDatapoolTabPage(Image image, DatapoolControl dpControl, Guid prgId, bool showAllDatapoolNodes)
        {
            DatapoolTabPage tabPage = new DatapoolTabPage();
            tabPage.Image = image;
            dpControl.DatapoolTreeList.OptionsView.ShowColumns = _showDatapoolColumnsHeader;
            tabPage.AddDatapoolControl(dpControl);
            _dpList.Add(prgId, dpControl);
            // Detached so that adding the page does not run the selection handler while this
            // control is still half set up.
            _tcDatapool.SelectedPageChanged -= _tcDatapool_SelectedPageChanged;
            _tcDatapool.TabPages.Add(tabPage);
            _tcDatapool.SelectedPageChanged += _tcDatapool_SelectedPageChanged;
            dpControl.Dock = DockStyle.Fill;
            dpControl.DatapoolTreeList.BeforeFocusNode += DatapoolTreeList_BeforeFocusNode;
            dpControl.DatapoolTreeList.AfterFocusNode += DatapoolTreeList_AfterFocusNode;
        }

        /// <summary>
        /// Adds a link for the result. The link is disabled when its client reports a count of zero
        /// or less.
        /// </summary>
        public void AddSearchResultItem(SearchResultItem searchResultItem)
        {
            SearchResultItemLink item = _gcSearchResult.AddSearchResult(
                searchResultItem.SmallImage,
                searchResultItem.GetCaptionText(),
                searchResultItem.ClientControl);
            if (searchResultItem.ClientControl.GetDataCount() <= 0)
                item.Enabled = false;
            item.Click += SearchResultItem_Click;
        }

        /// <summary>
        /// Replaces the node source and refreshes the caption. The trees are not filled again until
        /// RefreshDatapool.
        /// </summary>
        public void SetDatapool(DatapoolNodeCollection nodes, DataRow sourceRow, string caption)
        {
            _captionDatapool = caption;
            _datapoolSourceRow = sourceRow;
            RefreshCaptionDatapool();
            if (_nodeCollection != null)
            {
                _nodeCollection.Clear();
                _nodeCollection.Dispose();
                _nodeCollection = null;
            }
            _nodeCollection = nodes;
            // Only tabs already registered get the image list here.
            foreach (DatapoolControl dpControl in _dpList.Values)
                dpControl.DatapoolTreeList.SelectImageList = _nodeCollection.DatapoolImages;
        }

        /// <summary>
        /// Handlers are detached so that moving focus off the deleted nodes does not load a client.
        /// </summary>
        public void DeleteSelectedNodes(Guid prgDatapoolIdent)
        {
            DatapoolControl control = GetDatapoolControl(prgDatapoolIdent);
            control.DatapoolTreeList.BeforeFocusNode -= DatapoolTreeList_BeforeFocusNode;
            control.DatapoolTreeList.AfterFocusNode -= DatapoolTreeList_AfterFocusNode;
            control.DatapoolTreeList.DeleteSelectedNodes();
            control.DatapoolTreeList.BeforeFocusNode += DatapoolTreeList_BeforeFocusNode;
            control.DatapoolTreeList.AfterFocusNode += DatapoolTreeList_AfterFocusNode;
        }

        /// <summary>
        /// Searches every tree by DataSourceId and removes the first match in each one. Handlers
        /// stay attached during this.
        /// </summary>
        public void DeleteNode(Guid dataSourceId)
        {
            TreeListNode node;
            foreach (DatapoolControl dpControl in _dpList.Values)
            {
                node = dpControl.DatapoolTreeList.FindNodeByFieldValue("DataSourceId", dataSourceId);
                if (node != null)
                    DeleteNode(dpControl, node);
            }
        }

        public DatapoolControl GetDatapoolControl(Guid prgDatapoolId)
        {
            return _dpList[prgDatapoolId];
        }

        /// <summary>
        /// Returns the first match in dictionary order, or null. The same id may exist in several
        /// trees.
        /// </summary>
        public TreeListNode GetTreeListNodeById(int datapoolNodeId)
        {
            TreeListNode result = null;
            foreach (DatapoolControl dpControl in _dpList.Values)
            {
                result = dpControl.DatapoolTreeList.FindNodeByID(datapoolNodeId);
                if (result != null)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Selects the tab first, then focuses the node with handlers attached, so its client
        /// loads. Only the first tree with a match is used.
        /// </summary>
        public void GoToNode(Guid sourceId)
        {
            TreeListNode node = null;
            foreach (DatapoolControl dpControl in _dpList.Values)
            {
                node = dpControl.DatapoolTreeList.FindNodeByFieldValue("DataSourceId", sourceId);
                if (node != null)
                {
                    SelectTabPageDatapool(dpControl);
                    dpControl.DatapoolTreeList.FocusedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// Moves focus to the tree node stored in dpParam, on its program's tab.
        /// </summary>
        public void GoToNode(DatapoolParam dpParam)
        {
            Guid prgId = dpParam.DatapoolNode.PrgId;
            DatapoolControl dpControl = GetDatapoolControl(prgId);
            // Selecting the tab may run _tcDatapool_SelectedPageChanged for that tree's previous
            // focus before focus moves.
            this.SelectTabPageDatapool(prgId);
            dpControl.DatapoolTreeList.FocusedNode = dpParam.DatapoolTreeListNode;
        }

        /// <summary>
        /// Goes through the tab pages rather than _dpList and assumes the first child of each is a
        /// DatapoolControl. It does not switch tabs.
        /// </summary>
        public void GoToNode(int datapoolIdent)
        {
            DatapoolControl dpControl;
            TreeListNode node;
            foreach (XtraTabPage page in _tcDatapool.TabPages)
            {
                dpControl = (DatapoolControl)page.Controls[0];
                node = dpControl.DatapoolTreeList.FindNodeByFieldValue("DatapoolIdent", datapoolIdent);
                if (node != null)
                {
                    dpControl.DatapoolTreeList.FocusedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// Only the focus handlers are detached. _tcDatapool_SelectedPageChanged still runs on a
        /// tab change and may call AfterFocusNode directly.
        /// </summary>
        public void GoToNodeWithoutAction(DatapoolParam dpParam)
        {
            LockDatapoolNodeEvents();
            GoToNode(dpParam);
            UnlockDatapoolNodeEvents();
        }

        /// <summary>
        /// Detaches the focus handlers, then empties every tree through ClearDatapoolNodes.
        /// </summary>
        public void OnRemove()
        {
            foreach (DatapoolControl dpControl in _dpList.Values)
            {
                dpControl.DatapoolTreeList.BeforeFocusNode -= DatapoolTreeList_BeforeFocusNode;
                dpControl.DatapoolTreeList.AfterFocusNode -= DatapoolTreeList_AfterFocusNode;
            }
            ClearDatapoolNodes();
        }

        /// <summary>
        /// Example: if the collection holds nodes only for program A, tab A is enabled and shows
        /// them expanded with no focus, while tab B is disabled.
        /// </summary>
        public void RefreshDatapool(bool fireDatapoolChangeEvent)
        {
            ClearDatapoolNodes();
            // The caption is refreshed even when no collection has been set.
            RefreshCaptionDatapool();
            if (_nodeCollection == null)
                return;
            DatapoolControl control;
            DatapoolTreeList treeList;
            DatapoolNodeCollection currDatapoolNodes;
            XtraTabPage currTabPage;
            foreach (Guid prgId in _dpList.Keys)
            {
                control = GetDatapoolControl(prgId);
                treeList = control.DatapoolTreeList;
                // Detached so that the new DataSource and the null FocusedNode load no client.
                treeList.BeforeFocusNode -= DatapoolTreeList_BeforeFocusNode;
                treeList.AfterFocusNode -= DatapoolTreeList_AfterFocusNode;
                currDatapoolNodes = GetDatapoolNodes(prgId);
                currTabPage = (XtraTabPage)control.Parent;
                if (currDatapoolNodes.Count > 0)
                {
                    currTabPage.PageEnabled = true;
                    treeList.DataSource = currDatapoolNodes;
                    treeList.ExpandAll();
                    treeList.FocusedNode = null;
                    control.Translate();
                }
                else
                {
                    currTabPage.PageEnabled = false;
                }
                control.DatapoolTreeList.BeforeFocusNode += DatapoolTreeList_BeforeFocusNode;
                control.DatapoolTreeList.AfterFocusNode += DatapoolTreeList_AfterFocusNode;
            }
            // Raised once per refresh, after every tab is refilled.
            if (fireDatapoolChangeEvent && DatapoolChanged != null)
                DatapoolChanged(null, EventArgs.Empty);
        }

        public void RefreshDatapool(bool fireDatapoolChangeEvent, Guid selectedPrgDatapoolId)
        {
            // The tab is selected after the refresh, so its SelectedPageChanged sees the new
            // nodes.
            this.RefreshDatapool(fireDatapoolChangeEvent);
            this.SelectTabPageDatapool(selectedPrgDatapoolId);
        }

        /// <summary>
        /// Updates each link's caption and enables any item whose count is not zero.
        /// </summary>
        public void RefreshResultpool()
        {
            ISearchResultClientControl searchResultClient;
            foreach (SearchResultItemLink item in _gcSearchResult.Controls)
            {
                searchResultClient = (ISearchResultClientControl)item.Tag;
                item.Text = searchResultClient.SearchResultItem.GetCaptionText();
                if (searchResultClient.GetDataCount() == 0)
                    item.Enabled = false;
                else
                    item.Enabled = true;
            }
        }

        public void Translate()
        {
            string format = "{0}: {1}";
            // The search-result caption is the translated label followed by the parent form's
            // text.
            _gcSearchResult.Text = String.Format(format, AlredorApp.GetString("suchergebnis"), _parentForm.Text);
            foreach (SearchResultItemLink item in _gcSearchResult.Controls)
                item.Text = ((ISearchResultClientControl)item.Tag).SearchResultItem.GetCaptionText();
            RefreshCaptionDatapool();
            foreach (DatapoolControl dpControl in _dpList.Values)
                dpControl.Translate();
        }
        #endregion
    }
}
