/*
 * A modal picker dialog that hosts a grid created at runtime from a given type, lets the user
 * search it and returns the row the user chooses. The search button or the Return key checks the
 * text, raises Searching so that handlers may change it, puts a single contains-search into the
 * grid's command builder and refills the grid. The OK button or a left double-click stores the
 * focused row as FocusedDataRow and sets DialogResult to OK. When AllowSelectFieldName names a
 * boolean column, each focus change enables or disables selection according to that column.
 */
namespace Alredor.Common.SelectForm {
	using System;
	using System.Data;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraEditors.Controls;

	using Alredor.Common.AlredorGrid;


	public class SelectForm : DevExpress.XtraEditors.XtraForm {
		private DevExpress.XtraEditors.XtraUserControl _gridControl;
		private DataRow _focusedRow;
		private AlredorLanguageManager _langManager;
		private string _allowSelectFieldName;
		private bool _allowSelect;

		public event EventHandler<SearchEventArgs> Searching;

		public SelectForm(Type alredorGridType, AlredorCommandBuilder command) {
			_langManager = AlredorApp.LangManager;
			InternalConstruct(alredorGridType, command);
		}
		public SelectForm(Type alredorGridType, AlredorCommandBuilder command, AlredorLanguageManager langManager) {
			_langManager = langManager;
			InternalConstruct(alredorGridType, command);
		}
		private void InternalConstruct(Type alredorGridType, AlredorCommandBuilder command) {
			InitializeComponent();
			// The form is translated before the grid exists, so the grid and its columns are
			// translated separately further down.
			_langManager.Translate(this);

			this._allowSelectFieldName = string.Empty;
			this._allowSelect = true;
			// The grid type must be a public XtraUserControl that implements IAlredorSelectGrid
			// and has a parameterless constructor. Otherwise one of the casts throws.
			this._gridControl = (DevExpress.XtraEditors.XtraUserControl)alredorGridType.Assembly.CreateInstance(alredorGridType.FullName, false);
			IAlredorSelectGrid ctrl = (IAlredorSelectGrid)this._gridControl;
			// The grid shares the caller's command builder, whose Where clause each search
			// replaces.
			ctrl.GridControl.AlredorCommandBuilder = command;

			this._gridPanel.Controls.Add(this._gridControl);
			this._gridControl.Dock = DockStyle.Fill;

			_langManager.Translate(this._gridControl);
			ctrl.TranslateColumns();

			// These handlers are detached again in Dispose.
			ctrl.GridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(GridView_RowClick);
			ctrl.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
		}
		private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
			// With no field name set, focus changes leave the OK button alone and selection stays
			// allowed.
			if (string.IsNullOrEmpty(this._allowSelectFieldName)) {
				return;
			}
			
			IAlredorSelectGrid ctrl = (IAlredorSelectGrid)this._gridControl;
			DataRow dr = ctrl.GridView.GetFocusedDataRow();
			// When there is no focused data row, for example in an empty grid, OK is disabled.
			if (dr == null) {
				this._pbOk.Enabled = false;
				this._allowSelect = false;
				return;
			}

			// The cast throws if the column is missing, holds DBNull or does not hold a bool.
			if ((bool)dr[this._allowSelectFieldName]) {
				this._pbOk.Enabled = true;
				this._allowSelect = true;
			}
			else {
				this._pbOk.Enabled = false;
				this._allowSelect = false;
			}
		}
		public IAlredorSelectGrid AlredorSelectGrid {
			get { return (IAlredorSelectGrid)this._gridControl; }
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			// Return starts a search from anywhere on the form, and the key still goes on to base
			// processing afterwards.
			if (keyData == Keys.Return) {
				// With a null sender passed here, Searching handlers also receive a null sender.
				_beSuchtext_ButtonClick(null, null);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		public string AllowSelectFieldName {
			set { this._allowSelectFieldName = value; }
		}

		public bool AllowMultiSelect {
			get {
				IAlredorSelectGrid ctrl = (IAlredorSelectGrid)this._gridControl;
				return ctrl.GridView.OptionsSelection.MultiSelect;
			}
			set {
				IAlredorSelectGrid ctrl = (IAlredorSelectGrid)this._gridControl;
				ctrl.GridView.OptionsSelection.MultiSelect = value;
			}
		}

		public DataRow FocusedDataRow {
			get { return _focusedRow; }
		}
		/// <summary>
		/// Each selected row handle is mapped to its DataRow, and an empty array comes back when
		/// nothing is selected.
		/// </summary>
		public DataRow[] GetSelectedDataRows() {
			IAlredorSelectGrid ctrl =(IAlredorSelectGrid)this._gridControl;
			int[] selectedRows = ctrl.GridView.GetSelectedRows();
			DataRow[] drs = new DataRow[selectedRows.Length];
			for(int i=0; i<selectedRows.Length; i++) {
				drs[i] = ctrl.GridView.GetDataRow(selectedRows[i]);
			}			
			return drs;
		}


		public string SearchKey {
			set { this._beSuchtext.EditValue = value; }
		}

		private void OnSearching(object sender, SearchEventArgs e) {
			if (Searching != null) {
				Searching(sender, e);
			}
		}

		private void _beSuchtext_ButtonClick(object sender, ButtonPressedEventArgs e) {
			bool goSearch = true;
			
			if (this._beSuchtext.EditValue == null) {
				goSearch = false;
			}
			// One character such as "a" is refused, while "ab" is searched. Spaces count toward
			// the length.
			if (goSearch && this._beSuchtext.EditValue.ToString().Length < 2) {
				goSearch = false;
			}
			if (!goSearch) {
				MessageBox.Show(AlredorApp.GetString("kein_suchtext_eingegeben"), AlredorApp.GetString("achtung"));
				return;
			}	
			
			this.Cursor = Cursors.WaitCursor;
			try {
				IAlredorSelectGrid ctrl = (IAlredorSelectGrid)this._gridControl;
				// Where is cleared first, so terms from earlier searches do not pile up.
				ctrl.GridControl.AlredorCommandBuilder.Where.Clear();
				string searchText = this._beSuchtext.EditValue.ToString();
				SearchEventArgs searchArgs = new SearchEventArgs(searchText);
				OnSearching(sender, searchArgs);
				// SuchText is read after Searching has run, so a handler can replace the search
				// text.
				ctrl.GridControl.AlredorCommandBuilder.AddSearchWordLike(searchArgs.SuchText, Alredor.Common.SearchOption.Contained);
				ctrl.GridControl.Fill();
			}
			finally {
				// The wait cursor goes even where Fill throws.
				this.Cursor = Cursors.Arrow;
			}
		}
		private void GridView_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e) {
			// Only a left double-click selects, and it goes through the same checks as the OK
			// button.
			if (e.Button == MouseButtons.Left && e.Clicks == 2) {
				this._pbOk_Click(null, null);
			}
		}
		private void _pbOk_Click(object sender, System.EventArgs e) {
			// This check also stops the double-click path, which a disabled button alone would
			// not.
			if (!_allowSelect) {
				return;
			}
			IAlredorSelectGrid ctrl = (IAlredorSelectGrid)this._gridControl;
			this._focusedRow = ctrl.GridView.GetFocusedDataRow();
			if(this._focusedRow == null) {
				MessageBox.Show(AlredorApp.GetString("eintrag_auswählen"), AlredorApp.GetString("achtung"));
				return;
			}
			// Setting DialogResult closes the form when it is shown modally.
			this.DialogResult = DialogResult.OK;
		}


		protected override void Dispose( bool disposing ) {
			// Runs on every Dispose call, including finalization; a construction that failed
			// before the grid control existed leaves nothing to detach.
			IAlredorSelectGrid ctrl = this._gridControl as IAlredorSelectGrid;
			if (ctrl != null) {
				ctrl.GridView.RowClick -= new RowClickEventHandler(this.GridView_RowClick);
				ctrl.GridView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
			}

			// The grid control is disposed on every call, even when disposing is false.
			if (this._gridControl != null) this._gridControl.Dispose();
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer erstellter Code
		private void InitializeComponent() {
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			this._pbOk = new DevExpress.XtraEditors.SimpleButton();
			this._gridPanel = new System.Windows.Forms.Panel();
			this._beSuchtext = new DevExpress.XtraEditors.ButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this._beSuchtext.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _pbOk
			// 
			this._pbOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._pbOk.Location = new System.Drawing.Point(341, 396);
			this._pbOk.Name = "_pbOk";
			this._pbOk.Size = new System.Drawing.Size(85, 25);
			this._pbOk.TabIndex = 2;
			this._pbOk.Text = "pb_auswählen";
			this._pbOk.Click += new System.EventHandler(this._pbOk_Click);
			// 
			// _gridPanel
			// 
			this._gridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._gridPanel.Location = new System.Drawing.Point(12, 38);
			this._gridPanel.Name = "_gridPanel";
			this._gridPanel.Size = new System.Drawing.Size(414, 352);
			this._gridPanel.TabIndex = 1;
			// 
			// _beSuchtext
			// 
			this._beSuchtext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._beSuchtext.Location = new System.Drawing.Point(12, 12);
			this._beSuchtext.Name = "_beSuchtext";
			this._beSuchtext.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "pb_suche_starten", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
			this._beSuchtext.Size = new System.Drawing.Size(414, 20);
			this._beSuchtext.TabIndex = 0;
			this._beSuchtext.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this._beSuchtext_ButtonClick);
			// 
			// SelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(438, 433);
			this.Controls.Add(this._beSuchtext);
			this.Controls.Add(this._gridPanel);
			this.Controls.Add(this._pbOk);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this._beSuchtext.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton _pbOk;
		private System.Windows.Forms.Panel _gridPanel;
		private DevExpress.XtraEditors.ButtonEdit _beSuchtext;

	}

}
