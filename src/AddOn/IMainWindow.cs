/*
 * Defines what forms and add-ons can reach of the main window: the ribbon, the detail and
 * calculation dock areas, the status bar with its progress bar, navigation controls, the open
 * forms and the options dialog. Six events each have a matching On method with the same sender and
 * argument types, so code holding only the interface can trigger each notification. Werkstoff
 * datapools are loaded by a Guid into a given INavigation, and steels can be opened in new tabs or
 * from a source.
 */
using System;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using Alredor.Common.Navigation;
using Alredor.Common.ClientControl;
using Alredor.Common.AlredorForm;
using Alredor.Common.Suche;
using Alredor.Common.Datapool;
using System.ComponentModel;
using Alredor.Common.SelectForm;
using Alredor.Common.Start;
using System.Windows.Forms;

namespace Alredor.Common.AddOn {
    public interface IMainWindow {
        event EventHandler StartPageCreated;
        event EventHandler LanguageSwitched;
        event EventHandler<WerkstoffSearchEventArgs2> WerkstoffSearched;
        event EventHandler<WksDatapoolEventArgs> DatapoolWerkstoffLoaded;
        /// <summary>
        /// CancelEventArgs lets a handler set Cancel before the popup; OnOpenNewBeforePopup passes
        /// the same arguments.
        /// </summary>
        event EventHandler<CancelEventArgs> OpenNewBeforePopup;
        event EventHandler<NavigationEventArgs> FormCreated;

        RibbonControl Ribbon { get; }
        void ActivateDetailDockControl();
        void ActivateCalcDockControl();
        SelectForm.SelectForm CreateSelectFormWks(); 
        void DisableAllBarButtons();
        void DisableEditBarButtons();
        IAlredorForm GetSelectedForm();
        /// <summary>
        /// The navigation control is passed in explicitly; the flag matches the one of
        /// INavigation.RefreshDatapool, and selectedPrgId names the entry to select.
        /// </summary>
        void LoadWerkstoffDatapool(Guid wksId, INavigation navCtrl, bool fireDatapoolChangeEvent, Guid selectedPrgId);
        void OnFormCreated(object sender, NavigationEventArgs navigationEventArgs);
        void OnLanguageSwitched(object sender, EventArgs e);
        void OnOpenNewBeforePopup(object sender, CancelEventArgs e);
        void OnWerkstoffSearched(object sender, WerkstoffSearchEventArgs2 e);
        void OnStartPageCreated(object sender, EventArgs e);
        void OnDatapoolWerkstoffLoaded(object sender, WksDatapoolEventArgs e);
        void RefreshActionButtons();
        void RefreshDockPanelButtons(IClientControl clientControl);
        void RefreshEditBarButtons(IEditClientControl clientEdit);
        void RefreshProgramCaption();
        void RefreshStatusbar();
        void RemoveNavigationControl(NavigationControl navigationControl);
        void SetActionHistoryBack();
        void SetActionHistoryForward();
        void SelectForm(IAlredorForm form);
        void SetAllDatapoolControlsUnvisible();
        void SetDetailDockControlToEmpty();
        void SetDetailDockControl(IDockControl ctrl);
        void SetCalcDockControlToEmpty();
        void SetCalcDockControl(IDockControl ctrl);
        void SetForm(IAlredorForm form);
        /// <summary>
        /// Overload that shows a search result pool instead of an IAlredorForm.
        /// </summary>
        void SetForm(SearchResultPool2 searchPool);
        void SetNavigationControl(NavigationControl navigationControl);
        /// <summary>
        /// Takes a Type, as IOptionsForm.SelectOptionControl does, and returns the dialog's
        /// DialogResult.
        /// </summary>
        DialogResult OpenOptionen(Type startOptionControl);
        AlredorFormDatapool2 OpenSteelInNewTab(Guid wksId);
        void OpenSteelsFromSource(Guid wksId);
        /// <summary>
        /// Overload that takes two Guids instead of a single wksId.
        /// </summary>
        void OpenSteelsFromSource(Guid normId, Guid lwerkId);
        void ShowUpdatePage();
        /// <summary>
        /// The first overload sets visibility, caption and start value; the other two update
        /// caption and value, or the value alone.
        /// </summary>
        void SetStatusBarProgressBar(BarItemVisibility visibility, string caption, int startValue);
        void SetStatusBarProgressBar(string caption, int value);
        void SetStatusBarProgressBar(int value);
        Start.StartForm GetStartForm();
    }
}
