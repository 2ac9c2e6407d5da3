/*
 * A DevExpress TreeList that shows a DatapoolNodeCollection, set as its DataSource, in one visible
 * text column. Three columns are bound to the fields Text, SortIndex and Enabled, and rows are
 * sorted first by SortIndex and then by Text. Node lookup by data source id, the search for the
 * first enabled node and Translate all read that collection or the tree built from it. The members
 * that cast DataSource with a hard cast expect it to be a DatapoolNodeCollection.
 */
using System;
using System.ComponentModel;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using Alredor.Common;
using Alredor.Common.AlredorForm;


namespace Alredor.Common.Datapool {
	public class DatapoolTreeList : DevExpress.XtraTreeList.TreeList {
		private DevExpress.XtraTreeList.Columns.TreeListColumn _tlcDatapool;
		private DevExpress.XtraTreeList.Columns.TreeListColumn _tlcSort;
		private DevExpress.XtraTreeList.Columns.TreeListColumn _tlcEnabled;
		private IAlredorFormDatapool2 _parentForm;
		private DevExpress.Utils.ImageCollection _columnImages;

		public DatapoolTreeList() {
			this.InitializeComponents();
		}

		private void InitializeComponents() {
			// BeginInit and EndInit bracket the column setup, so the list applies it in one step.
			this.BeginInit();

			this._columnImages = ResourceLoaderHelper.GetImageCollection16x16(typeof(DatapoolTreeList), "Alredor.Common.Images.DatapoolColumn16px.bmp");
			this.ColumnsImageList = this._columnImages;

			_tlcDatapool = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			_tlcDatapool.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			_tlcDatapool.AppearanceHeader.Options.UseFont = true;
			_tlcDatapool.FieldName = "Text";
			_tlcDatapool.Name = "_tlcDatapool";
			_tlcDatapool.OptionsColumn.AllowEdit = false;
			_tlcDatapool.OptionsColumn.AllowMove = false;
			_tlcDatapool.OptionsColumn.AllowMoveToCustomizationForm = false;
			_tlcDatapool.OptionsColumn.AllowSize = false;
			_tlcDatapool.OptionsColumn.AllowSort = false;
			_tlcDatapool.Visible = true;
			_tlcDatapool.VisibleIndex = 0;
			_tlcDatapool.ImageIndex = 0;
			this._tlcDatapool.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			// This is the second sort key: SortIndex sorts first. Rows with SortIndex 0 "Z", 1 "B"
			// and 1 "A" come out as Z, A, B.
			this._tlcDatapool.SortIndex = 1;

			// Unlike _tlcDatapool, this column and _tlcSort are not made visible here.
			_tlcEnabled = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			_tlcEnabled.FieldName = "Enabled";
			_tlcEnabled.Name = "_tlcEnabled";

			_tlcSort = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			_tlcSort.FieldName = "SortIndex";
			_tlcSort.Name = "_tlcSort";
			this._tlcSort.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this._tlcSort.SortIndex = 0;

			this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

			this.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {this._tlcDatapool, this._tlcSort, this._tlcEnabled});

			this.EndInit();
		}

		public string Caption {
			get { return _tlcDatapool.Caption; }
			set { _tlcDatapool.Caption = value; }
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IAlredorFormDatapool2 ParentForm {
			get { return _parentForm; }
			set { _parentForm = value;}
		}

		public DatapoolNodeCollection DatapoolNodeCollection {
			// The hard cast throws if DataSource is of another type.
			get { return (DatapoolNodeCollection)this.DataSource; }
		}

		public void AddDatapoolNode(DatapoolNode newNode) {
			DatapoolNodeCollection nodeList = (DatapoolNodeCollection)this.DataSource;
			// A new node goes into the bound collection, not straight into the tree's Nodes.
			nodeList.AddNode(newNode);
		}

		#region Dispose
		
		protected override void Dispose( bool disposing ) {
			// The columns and the image collection are disposed whatever the value of disposing,
			// before the base dispose.
			if (this._tlcDatapool != null) _tlcDatapool.Dispose();
			if (this._tlcSort != null) _tlcSort.Dispose();
			if (this._tlcEnabled != null) _tlcEnabled.Dispose();
			if (this._columnImages != null) _columnImages.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region LoadSave
		/// <summary>
		/// The scan has no break: if several nodes share the id, the last one found wins, and null
		/// comes back when none match.
		/// </summary>
		public DatapoolNode GetDatapoolNode(Guid dataSourceId) {
			DatapoolNode result = null;
			DatapoolNodeCollection nodeList = (DatapoolNodeCollection)this.DataSource;
			foreach(DatapoolNode node in nodeList) {
				if (node.DataSourceId == dataSourceId) {
					result = node;
				}
			}
			return result;
		}

		public TreeListNode GetFirstEnabledNode() {
			return GetFirstEnabledNode(this.Nodes);
		}

		/// <summary>
		/// This searches depth first. A node's own Enabled flag is checked first, and its children
		/// are searched only when the node is disabled. If root A is disabled with an enabled child
		/// A1, and root B is enabled, A1 is returned. The result is null for an empty list or when
		/// no node is enabled.
		/// </summary>
		private TreeListNode GetFirstEnabledNode(TreeListNodes nodeList) {
			TreeListNode nodeResult = null;
			DatapoolNode dnBase;					

			foreach (TreeListNode node in nodeList)  {
				// Each node's data record is cast to DatapoolNode.
				dnBase = (DatapoolNode) GetDataRecordByNode(node);
				
				if (dnBase.Enabled) {
					nodeResult = node;
					break;
				}
				else {
					if (node.Nodes.Count > 0) {
						nodeResult = GetFirstEnabledNode(node.Nodes);
						if (nodeResult != null) {
							break;
						}
					}
				}
			}

			return nodeResult;
		}

		#endregion
		public void Translate() {
			// Without a data source there is nothing to translate, and the call returns quietly.
			if (this.DataSource == null) {
				return;
			}

			DatapoolNodeCollection dsCollection = this.DataSource as DatapoolNodeCollection;
			foreach (DatapoolNode dsNode in dsCollection) {
				dsNode.Translate();
			}
			// The list is refreshed so the translated texts are drawn.
			this.Refresh();
		}
	}
}
