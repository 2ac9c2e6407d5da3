/*
 * Declares the client controls shown inside forms: a base contract with detail and calculation
 * dock controls, a history caption, a DatapoolParam, lifecycle calls and translation, plus
 * variants for datapool content and search results. IEditClientControl does not extend
 * IClientControl, so editing is a separate capability. Its Allow flags each pair with one action:
 * edit, copy, delete, new and print.
 */
using DevExpress.XtraGrid;
using Alredor.Common.AlredorGrid; 
using System.Drawing;
using Alredor.Common.Navigation;

namespace Alredor.Common.ClientControl {
    public interface IClientControl {
        IDockControl CalculateDockControl { get; }
        string CaptionForHistoryItem { get; set; }
        DatapoolParam DatapoolParam { get; set; }
        IDockControl DetailDockControl { get; }
        Image LargeCaptionImage { get; set; }
        void ClientAdded();
        void ClientActivated();
        void ClientLeave();
        void Translate();
    }

    public interface IDatapoolClientControl : IClientControl {
        /// <summary>
        /// Takes object, so the implementation decides which data types it accepts.
        /// </summary>
        void LoadData(object obj);
    }

    public interface ISearchResultClientControl : IClientControl { 
        IAlredorGridControl GridControl { get; }
        SearchResultItem SearchResultItem { get; }
        int GetDataCount();
    }

    public interface IEditClientControl {
        bool AllowEdit { get; }
        bool AllowCopy { get; }
        bool AllowDelete { get; }
        bool AllowNew { get; }
        bool AllowPrint { get; }

        void OpenNew();
        void OpenCopy();
        void OpenEdit();
        void Delete();
        void Print(PrintMode printMode);
    }

    /// <summary>
    /// Chooses how Print outputs: immediately, after choosing a printer, or as a preview.
    /// </summary>
    public enum PrintMode {
        DirectPrint,
        SelectPrinter,
        PrintPreview
    }
}
