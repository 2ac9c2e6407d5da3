// Stand-in for TaldaVo.Data.meldavelDataWindow (the maker's data framework): a form that edits one
// row of its command builder's table through the data bindings of its controls.
using System;
using System.Data;
using System.Windows.Forms;

namespace TaldaVo.Data
{
	public enum EditModes { Edit, Insert }

	public class meldavelDataWindow : Form
	{
		public meldavelCommandBuilder Command { get; set; }
		public DataTable DataTable { get; private set; }

		/// <summary>A column of the current row.</summary>
		public object this[string column]
		{
			get { return DataTable.Rows[0][column]; }
			set { DataTable.Rows[0][column] = value; }
		}

		/// <summary>Subclasses bind their controls to DataTable here.</summary>
		protected virtual void BindDataFields(EditModes editMode) { }

		/// <summary>Loads the row whose key is id and binds it for Edit.</summary>
		public void LoadData(string id)
		{
			Command.Where.Clear();
			Command.Where.AddString(Command.PrimaryKeyName, id);
			DataTable = Command.GetDataTable();
			BindDataFields(EditModes.Edit);
		}

		/// <summary>A new row, bound for Insert.</summary>
		public void Insert()
		{
			DataTable = Command.GetSchemaTable();
			foreach (DataColumn column in DataTable.Columns) column.ReadOnly = false;
			DataTable.Rows.Add(DataTable.NewRow());
			BindDataFields(EditModes.Insert);
		}

		/// <summary>Ends the bindings' edits and writes the row; false with the error shown.</summary>
		public bool Save()
		{
			try
			{
				WriteBindings(this);
				BindingContext[DataTable].EndCurrentEdit();
				Command.UpdateDataTable(DataTable);
				DataTable.AcceptChanges();
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		private static void WriteBindings(Control control)
		{
			foreach (Binding binding in control.DataBindings) binding.WriteValue();
			foreach (Control child in control.Controls) WriteBindings(child);
		}

		/// <summary>Drops the changes and closes with Cancel.</summary>
		public void Cancel()
		{
			if (DataTable != null)
			{
				BindingContext[DataTable].CancelCurrentEdit();
				DataTable.RejectChanges();
			}
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
