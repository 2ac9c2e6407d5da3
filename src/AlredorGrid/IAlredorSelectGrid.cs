/*
 * Exposes a selection grid's grid control, its DevExpress GridView and primary-key column, and
 * column translation.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace Alredor.Common.AlredorGrid {
    public interface IAlredorSelectGrid {
        IAlredorGridControl GridControl { get; }
        GridView GridView { get; }
        GridColumn PrimaryKeyColumn { get; }
        void TranslateColumns();
    }
}
