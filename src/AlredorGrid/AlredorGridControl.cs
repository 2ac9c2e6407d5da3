using System;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using TaldaVo.Data;
using TaldaVo.Windows.Forms;
using System.Windows.Forms;
using System.Data;
using Alredor.Common.AlredorForm;
using System.Runtime.CompilerServices;

namespace Alredor.Common.AlredorGrid
{
	/// <summary>
	/// Eigenes GridControl der Application SW_Datapool; verwaltet sich selbst über einen übergebenen
	/// AlredorCommandBuilder, ist in der Lage seine Daten selbst anzuzeigen
	/// </summary>
	public class AlredorGridControl : GridControl, IAlredorGridControl
	{
		#region Events

		public event EventHandler RowDeleted;
		#endregion

		#region Konstruktoren
		public AlredorGridControl() : base()
		{
		}
		#endregion

		#region Überschriebene Methoden
		protected override void RegisterView(BaseView gv)
		{
			// zusätzliche Events, falls das View ein Grid ist
			if (gv is GridView)
			{
				GridView grid = (GridView) gv;
				// Every grid view gets the custom drawing for the status column.
				grid.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
			}
			base.RegisterView (gv);		// Basisklasse aufrufen
		}


		protected override bool ProcessGridKeys(KeyEventArgs keys, bool onlyEvent)
		{
			// Backspace moves back in the main window's history only when this is switched on; the
			// key is then still passed to the grid.
			if (_enableHistoryBack)
			{
				if (keys.KeyData == Keys.Back)
				{
					AlredorApp.MainWindow.SetActionHistoryBack();
				}
			}
			return base.ProcessGridKeys (keys, onlyEvent);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Delete:
					DeleteSelectedRows();
					break;
			}
			base.OnKeyDown (e);
		}

		protected override void Dispose(bool disposing)
		{
			// Removes the handlers added in RegisterView and Fill before the builder and table are
			// disposed, since the grid owns both.
			if (base.DefaultView is GridView)
			{
				GridView grid = (GridView) base.DefaultView;
				grid.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
			}
			base.FocusedView.RowCountChanged -= new EventHandler(FocusedView_RowCountChanged);

			if (_commandBuilder != null)
			{
				_commandBuilder.Dispose();
			}
			if (_table != null)
			{
				_table.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion
		#region Methoden

		public bool UpdateData()
		{
			// By default inserts, deletes and modified rows are all written back.
			return UpdateData(DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
		}

		public bool UpdateData(DataViewRowState recordStates)
		{
			// zu ändernden Datensätze ermitteln
			DataRow[] rows = _table.Select(null, null, recordStates);
			// With no changed rows no adapter is built and nothing is sent to the database.
			if (rows.Length == 0)
			{
				return true;
			}
			IDbDataAdapter adapter = _commandBuilder.ProviderFactory.CreateDataAdapater();
			adapter.DeleteCommand = _commandBuilder.DeleteCommand;
			// All three commands are given the shared transaction from meldavelDataTable, so the
			// update takes part in it.
			adapter.DeleteCommand.Transaction = meldavelDataTable.Transaction;
			adapter.InsertCommand = _commandBuilder.InsertCommand;
			adapter.InsertCommand.Transaction = meldavelDataTable.Transaction;
			adapter.UpdateCommand = _commandBuilder.UpdateCommand;
			adapter.UpdateCommand.Transaction = meldavelDataTable.Transaction;
			((System.Data.Common.DbDataAdapter)adapter).Update(rows);
			return true;
		}
		#endregion
		#region Private Methoden
		private void FocusedView_RowCountChanged(object sender, EventArgs e)
		{
			// Only grids placed directly on an XtraUserControl inside a datapool form refresh the
			// navigation result pool.
			if (!(base.Parent is XtraUserControl))
			{
				return;
			}
			Form form = ((XtraUserControl)base.Parent).ParentForm;
			if (form is IAlredorFormDatapool2)
			{
				IAlredorFormDatapool2 frm = (IAlredorFormDatapool2) form;
				frm.NavigationControl.RefreshResultpool();
			}
		}

		/// <summary>
		/// Einfärbung und Beschriftung des Feldes status;
		/// in der fokussierten Zeile wird die Schrift weiß dargestellt
		/// Status = G -> Grün
		/// Status = U -> Rot
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == "status")
			{
				// Any value other than "G", null included, is shown in red as invalid; a DBNull
				// cell falls into this branch too.
				if (Convert.ToString(e.CellValue) == "G")
				{
					e.Appearance.ForeColor = System.Drawing.Color.Green;
					e.DisplayText = AlredorApp.GetString("gültig");
				}
				else
				{
					e.Appearance.ForeColor = System.Drawing.Color.Red;
					e.DisplayText = AlredorApp.GetString("ungültig");
				}
				BaseView bv = this.FocusedView;
				if (bv == null)
				{
					return;
				}
				if (bv is GridView)
				{
					GridView focusedView = (GridView) bv;
					int focusedRowHandle = focusedView.FocusedRowHandle;
					// The focused row's highlight background needs white text instead of green or
					// red.
					if (focusedRowHandle == e.RowHandle)
					{
						e.Appearance.ForeColor = System.Drawing.Color.White;
					}
				}
			}
		}
		#endregion

		#region eigene Eigenschaften
		private AlredorCommandBuilder _commandBuilder;
		/// <summary>
		/// Kommandobuilder innerhalb des Rasters
		/// </summary>
		public AlredorCommandBuilder AlredorCommandBuilder
		{
			get { return _commandBuilder; }
			set { _commandBuilder = value; }
		}

		private DataTable _table;
		/// <summary>
		/// enthaltene Datatable
		/// </summary>
		public DataTable DataTable
		{
			get { return _table; }
		}

		private bool _enableHistoryBack;
		/// <summary>
		/// zeigt an, ob beim Betätigen des Buttons "Back" die historyBack-Methode aufgerufen wird.
		/// </summary>
		public bool EnableHistoryBack
		{
			get { return _enableHistoryBack; }
			set { _enableHistoryBack = value; }
		}

		private bool _allowDelete;
		/// <summary>
		/// zeigt an, ob Datensätze im Raster gelöscht werden dürfen (über Button oder Tastendruck Delete)
		/// </summary>
		public bool AllowDelete
		{
			get { return _allowDelete; }
			set { _allowDelete = value; }
		}
		#endregion

		#region eigene Methoden
		/// <summary>
		/// innerhalb des Rastersteuerelements steckende Datatable wird gefüllt
		/// </summary>
		public void Fill()
		{
			if (_commandBuilder == null)
			{
				return;
			}
			DataTable table = _commandBuilder.GetDataTable ();
			Fill (table);
		}

		/// <summary>
		/// übergebene Tabelle wird innerhalb der internen Table gespeichert (Ergebnistabelle wird gefüllt)
		/// </summary>
		/// <param name="ergebTable"></param>
		public void Fill(DataTable ergebTable)
		{
			// The handler is removed before the swap and added again after it, so replacing the
			// data does not fire it and it is never added twice.
			base.FocusedView.RowCountChanged -= new EventHandler(FocusedView_RowCountChanged);

			DataSource = null;
			// The grid owns its table: the previous one is disposed when it is replaced.
			if (_table != null)
				_table.Dispose();
			_table = ergebTable;
			// The primary key must be the column named after the table plus "_id"; ImportRow in
			// AddRow and the lookups by id depend on it.
			_table.PrimaryKey = new System.Data.DataColumn[] {ergebTable.Columns[ergebTable.TableName + "_id"]};
			DataSource = _table;
			base.FocusedView.RowCountChanged += new EventHandler(FocusedView_RowCountChanged);
		}

		/// <summary>
		/// interne Table wird gefüllt, ohne das Daten innerhalb dieser gefüllt sind
		/// </summary>
		public void FillSchemaTable()
		{
			if (_commandBuilder == null)
			{
				return;
			}
			DataTable table = _commandBuilder.GetSchemaTable();
			Fill (table);
		}

		/// <summary>
		/// Fokussierte Zeile des Rasters wird neu geladen 
		/// </summary>
		public void ReloadFocusedRow()
		{
			if (_commandBuilder == null)
			{
				return;
			}
			BaseView bv = this.FocusedView;
			if (bv == null)
			{
				return;
			}
			if (bv is GridView)
			{
				GridView focusedView = (GridView) bv;
				DataRow oldFocusedRow = focusedView.GetFocusedDataRow();
				if (oldFocusedRow == null)
					return;
				// The id column is cast to Guid, so tables must use Guid keys.
				System.Guid oldId = (System.Guid) oldFocusedRow[this._table.TableName + "_id"];
				this.SuspendLayout();
				meldavelCommandBuilder search = new meldavelCommandBuilder(this._commandBuilder.TableName);
				search.SelectText = this._commandBuilder.SelectText;
				search.Where.AddString(search.PrimaryKeyName, oldFocusedRow[search.PrimaryKeyName].ToString());
				IDataReader reader = search.SelectCommand.ExecuteReader();
				// setzt die Daten der Fokussierten Zeile zurück
				if (reader.Read())
				{
					oldFocusedRow.BeginEdit();
					foreach (System.Data.DataColumn col in this._table.Columns)
					{
						// Read-only columns are unlocked so every field can be overwritten with
						// the database value, and locked again afterwards.
						bool readOnly = col.ReadOnly;
						col.ReadOnly = false;
						oldFocusedRow[col.ColumnName] = reader[col.ColumnName];
						col.ReadOnly = readOnly;
					}
					reader.Dispose();
					oldFocusedRow.EndEdit();
					focusedView.RefreshRow(focusedView.FocusedRowHandle);
				}
				if (reader != null)
					reader.Dispose();
				this._table.EndLoadData();
				search.Dispose();
				this.ResumeLayout();
			}
		}   


		/// <summary>
		/// Daten eines Rasters erneut laden.
		/// Der richtige Datensatz bleibt markiert.
		/// </summary>
		public void RefreshData(bool loadData)
		{
			if (_commandBuilder == null)
			{
				return;
			}
			try
			{
				// A loading failure is only published; the previous table then stays in place.
				if (loadData)
					_table = _commandBuilder.GetDataTable ();
				else
					_table = _commandBuilder.GetSchemaTable ();
				// Keyed as in Fill, since AddRow reads the primary key.
				_table.PrimaryKey = new System.Data.DataColumn[] {_table.Columns[_table.TableName + "_id"]};
			}
			catch (System.Exception ex)
			{
				TaldaVo.ExceptionManagement.meldavelExceptionManager.Publish(ex);
			}

			System.Guid selectedGuid = System.Guid.Empty;

			// gewählten Datensatz merken falls es einen gibt
			if (this.FocusedView != null)
			{
				GridView focusedView = (this.FocusedView as GridView);
				DataRow selectedRow = focusedView.GetFocusedDataRow ();
				if (selectedRow != null && this._commandBuilder != null)
				{	
					// The key value must be read before the data source changes, while the focused
					// row still belongs to the old data.
					selectedGuid = (System.Guid) selectedRow[_commandBuilder.PrimaryKeyName];
				}
			}
			base.DataSource = _table;
			
			if (selectedGuid != System.Guid.Empty)
			{
				//	vormals markierte Zeile wieder fokusieren
				FocusRowById(selectedGuid);
			}
		}

		/// <summary>
		/// Anhand des übergebenen GUID wird der zugehörige Datensatz aus der Datenbank geladen
		/// und in die interne Tabelle übernommen, anschließend wird optional die neue Zeile fokussiert
		/// </summary>
		/// <param name="id"></param>
		/// <param name="focusRow">Zeile innerhalb des Grids fokussieren</param>
		public void AddRow(System.Guid id, bool focusRow)
		{
			if (_commandBuilder == null)
			{
				return;
			}
			// Needs a table keyed by Fill or RefreshData, since the primary key is read from it.
			string idField = _table.PrimaryKey[0].ColumnName;
			meldavelCommandBuilder cb = new meldavelCommandBuilder(_commandBuilder.TableName);
			cb.SelectText = _commandBuilder.SelectText;
			cb.Where.AddString(idField, id.ToString());
			DataTable addtable = cb.GetDataTable();
			if (addtable.Rows.Count > 0)
			{
				DataRow row = addtable.Rows[0];
				_table.BeginLoadData();
				// ImportRow with a matching primary key throws a constraint error if the row is
				// already present.
				_table.ImportRow(row);
				_table.EndLoadData();

				BaseView bv = this.FocusedView;

				if (bv is GridView)
				{
					GridView focusedView = (GridView) bv;
					focusedView.RefreshData();
				}
				if (focusRow)
				{
					this.FocusRowById(id);
				}
			}
			addtable.Dispose();
			cb.Dispose();
		}

		/// <summary>
		/// Anhand einer übergebenen GUID wird die zugehörige Zeile ins Grid fokussiert
		/// </summary>
		/// <param name="id"></param>
		public void FocusRowById(Guid id)
		{
			BaseView focusedView = this.FocusedView;
			bool found = false;
			if (focusedView is ColumnView)
			{
				ColumnView colView = (ColumnView) focusedView;
				// Linear search over the visible rows; if the id is not found, focus falls back to
				// the first row.
				for (int i = 0; i < colView.RowCount; i++)
				{
					DataRow row = colView.GetDataRow(i);
					DataTable table = (DataTable) this.DataSource;
					if ((System.Guid) row[table.TableName + "_id"] == id)
					{
						colView.ClearSelection();
						colView.FocusedRowHandle = i;
						colView.SelectRow(i);
						found = true;
						break;
					}
				}
				if (!found)
				{
					colView.ClearSelection();
					colView.FocusedRowHandle = 0;
					colView.SelectRow(0);
				}
			}
		}

		/// <summary>
		/// Selektierte Datensätze sollen, nach vorheriger Bestätigung des Anwenders, gelöscht werden
		/// </summary>
		public void DeleteSelectedRows()
		{
			DeleteSelectedRows(true);
		}


		/// <summary>
		/// Selektierte Datensätze werden, nach vorheriger Bestätigung des Anwenders, aus dem Raster
		/// und bei deletePermanently auch aus der Datenbank gelöscht
		/// </summary>
		public void DeleteSelectedRows(bool deletePermanently)
		{
			if (!_allowDelete)
			{
				return;
			}
			BaseView bv = this.FocusedView;
			if (bv is GridView)
			{
				GridView focusedView = (GridView) bv;
				// The row above the current one is remembered so that focus can return there after
				// the deletion.
				int rowToFocus = focusedView.GetPrevVisibleRow(focusedView.FocusedRowHandle);
				int[] selectedRowHandles = focusedView.GetSelectedRows();
				// Deleting a row moves the rows below it up, so the last handle goes first.
				Array.Sort(selectedRowHandles);
				Array.Reverse(selectedRowHandles);
				if (selectedRowHandles.Length > 0)
				{
					if (meldavelBoxYesNo.Show (AlredorApp.GetString ("que_datensätze_löschen"), AlredorApp.GetString ("achtung")) == DialogResult.Yes)
					{
						if (deletePermanently)
						{
							System.Collections.ArrayList deletedRows = new System.Collections.ArrayList();
							try
							{
								// All database deletions run in one transaction; any exception
								// rolls back all of them, brings their rows back into the grid
								// and shows the error text.
								meldavelDataTable.BeginTransaction();
								foreach (int selectedRowHandle in selectedRowHandles)
								{
									DataRow deleteRow = focusedView.GetDataRow (selectedRowHandle);
									// Löschen der Datensätze über Aufruf der Datenbank		
									int anzahl = meldavelDataTable.Delete(_table.TableName, deleteRow[_table.TableName + "_id"]);
									// A row leaves the grid only when the database reported that
									// it deleted at least one record.
									if (anzahl > 0)
									{	// Datensatz aus Rastercollection löschen
										deletedRows.Add(deleteRow);
										focusedView.DeleteRow (selectedRowHandle);
									}

								}
								meldavelDataTable.Commit();
								// Rows deleted in the database are done, so a later save does not
								// delete them again.
								foreach (DataRow deletedRow in deletedRows)
								{
									deletedRow.AcceptChanges();
								}
								focusedView.RefreshData();
								focusedView.FocusedRowHandle = rowToFocus;
							}
							catch (Exception ex)
							{
								meldavelDataTable.Rollback();
								foreach (DataRow deletedRow in deletedRows)
								{
									deletedRow.RejectChanges();
								}
								MessageBox.Show(ex.ToString());
								return;
							}
						}
						else
						{
							foreach (int selectedRowHandle in selectedRowHandles)
							{
								// Datensatz aus Rastercollection löschen
								focusedView.DeleteRow (selectedRowHandle);
								focusedView.RefreshData();
								focusedView.FocusedRowHandle = rowToFocus;
							}									
						}
						// Runs only after the user confirmed, whether or not rows were stored in
						// the database, but not after a failed database deletion.
						this.OnRowDeleted();
					}
				}
			}
		}
		/// <summary>
		/// Auslösen des Events "RowDeleted"
		/// </summary>
		private void OnRowDeleted()
		{
			if (this.RowDeleted != null)
			{
				this.RowDeleted(this, EventArgs.Empty);
			}
			// Schließen des Fensters, wenn keine Zeilen mehr vorhanden sind
			if (!(base.Parent is XtraUserControl))
			{
				return;
			}
			Form f = ((XtraUserControl)base.Parent).ParentForm;
			if (f is IAlredorFormDatapool2)
			{
				IAlredorFormDatapool2 frm = (IAlredorFormDatapool2)f;
				// A datapool form closes itself once its grid has no rows left.
				if (base.FocusedView.RowCount == 0)
				{
					((XtraForm)frm).Close();
				}
			}
		}

		public bool Save()
		{
			return _commandBuilder.UpdateDataTable(_table);
		}
		#endregion
	}
}
