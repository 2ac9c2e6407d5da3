/*
 * Describes a grid bound to a DataTable, with an AlredorCommandBuilder, Fill overloads for
 * loading, Save, row focus by Guid, and deletion announced through RowDeleted.
 */
using System;
using DevExpress.XtraGrid;
using System.Data;

namespace Alredor.Common.AlredorGrid { 
    public interface IAlredorGridControl {
        event EventHandler RowDeleted;

        AlredorCommandBuilder AlredorCommandBuilder { get; set; }
        DataTable DataTable { get; }
        object DataSource { get; set; }
        bool AllowDelete { get; set; }
        bool EnableHistoryBack { get; set; }
        bool Save();
        void Fill();
        /// <summary>
        /// Takes a ready DataTable instead of loading the data itself.
        /// </summary>
        void Fill(DataTable ergebTable);
        void FillSchemaTable();
        void ReloadFocusedRow();
        void RefreshData(bool loadData);
        void AddRow(Guid id, bool focusRow);
        void FocusRowById(Guid id);
        void DeleteSelectedRows();
        /// <summary>
        /// Overload whose flag chooses permanent deletion.
        /// </summary>
        void DeleteSelectedRows(bool deletePermanently);
    }
}
