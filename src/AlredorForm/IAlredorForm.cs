/*
 * Declares what each Alredor form exposes to the main window: MDI parent, current client control,
 * close permission with a reason text, lifecycle callbacks and translation.
 */
using System.Windows.Forms;
using Alredor.Common.ClientControl;

namespace Alredor.Common.AlredorForm {
    /// <summary>
    /// Three-way answer to whether a form may close, read through AllowCloseForm.
    /// </summary>
    public enum AllowCloseState {
        CloseAllowed,
        CloseWithWarning,
        CloseDenied
    }

    public interface IAlredorForm {
        void Show();

        //-----: Properties :-----
        IClientControl CurrentClient { get;  }

        //----- Form -----
        Form MdiParent { get; set; }

        AllowCloseState AllowCloseForm { get; set; }
        string AllowCloseReasonTextUntransleted { get; set; }

        //----- Form Events -----
        void OnFormAdded();
        void OnFormActivated();
        void OnFormClosed();
        
        //----- Methods -----
        void Translate();
        void SetClientControl(IClientControl clientControl);
        void SetDockControlsByClientControl(IClientControl clientControl);
    }
}
