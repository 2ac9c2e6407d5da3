/*
 * Base form that hosts client controls as full-size children, shows one of them at a time, and
 * keeps the main window's detail and calculation dock panels in step with the current client.
 * Callers drive it through OnFormAdded, OnFormActivated and OnFormClosed, while SetClientControl
 * switches clients and calls ClientLeave, ClientAdded and ClientActivated on them. The caption is
 * kept untranslated in _captionText and is translated on each read or write while the flag is set,
 * so Translate can apply it again after a language change. Every child control must implement
 * IClientControl, because closing and disposing cast each one.
 */
using System;
using System.Text;
using System.Windows.Forms;

using TaldaVo.Data;
using DevExpress.XtraEditors;

using Alredor.Common.ClientControl;
using Alredor.Common.Navigation;
using System.ComponentModel;

using TaldaVo.Drawing;

namespace Alredor.Common.AlredorForm
{
    public class AlredorFormCore : XtraForm, IAlredorForm
    {
        protected IClientControl _currentClient;
        protected String _captionText;
        protected AlredorLanguageManager _langManager;
        protected Boolean _translateCaption;
        private IContainer components;
        /// <summary>
        /// The close state and its reason are only stored and exposed here; nothing in this class
        /// reads them.
        /// </summary>
        private AllowCloseState _allowCloseForm = AllowCloseState.CloseWithWarning;
        private String _allowCloseReasonUntranslated = String.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public AlredorFormCore()
        {
            // Constructors without a manager use the application-wide language manager, and
            // caption translation stays off unless requested.
            InternalConstruct(AlredorApp.LangManager, false);
        }

        public AlredorFormCore(Boolean translateFormCaption)
        {
            InternalConstruct(AlredorApp.LangManager, translateFormCaption);
        }

        public AlredorFormCore(AlredorLanguageManager langManager)
        {
            InternalConstruct(langManager, false);
        }

        public AlredorFormCore(AlredorLanguageManager langManager, Boolean translateFormCaption)
        {
            this.InternalConstruct(langManager, translateFormCaption);
        }

        private void InternalConstruct(AlredorLanguageManager langManager, Boolean translateFormCaption)
        {
            _langManager = langManager;
            _translateCaption = translateFormCaption;
        }


        #region Properties

        /// <summary>
        /// Reads return the stored untranslated caption, translated when the flag is set, not the
        /// possibly shortened text shown in the title bar.
        /// </summary>
        public new String Text
        {
            get
            {
                String stringValue = _captionText;

                if (_translateCaption)
                {
                    stringValue = _langManager.GetString(stringValue);
                }
                
                return stringValue; 
            }
            set
            {
                String stringValueToSet = value;

                if (_translateCaption)
                {
                    stringValueToSet = _langManager.GetString(stringValueToSet);
                }

                // Captions longer than 20 characters are cut to 20 and get "..." appended, so a
                // 25-character caption shows as 23 characters.
                if (!String.IsNullOrEmpty(stringValueToSet) && stringValueToSet.Length > 20)
                {
                    stringValueToSet = stringValueToSet.Substring(0, 20) + "...";
                }

                base.Text = stringValueToSet;
            }
        }

        public IClientControl CurrentClient
        {
            get { return _currentClient; }
        }

        public Boolean TranslateCaptionText
        {
            get { return _translateCaption; }
            set { _translateCaption = value; }
        }

        public AllowCloseState AllowCloseForm
        {
            get { return _allowCloseForm; }
            set { _allowCloseForm = value; }
        }

        public String AllowCloseReasonTextUntransleted
        {
            get { return _allowCloseReasonUntranslated; }
            set { _allowCloseReasonUntranslated = value; }
        }

        #endregion

        #region IAlredorForm-Implementation

        #region OnFormAdded
        public virtual void OnFormAdded()
        {
            // Adding a form hides every datapool control on the main window before the caption and
            // clients are translated.
            AlredorApp.MainWindow.SetAllDatapoolControlsUnvisible();
            Translate();
        }
        #endregion

        #region OnFormActivated
        public virtual void OnFormActivated()
        {
            AlredorApp.MainWindow.SetAllDatapoolControlsUnvisible();
            // With no current client, activation only hides the datapool controls and leaves the
            // dock panels as they were.
            if (CurrentClient != null)
            {
                SetDockControlsByClientControl(CurrentClient);
            }
        }
        #endregion

        #region OnFormClosed
        public virtual void OnFormClosed()
        {
            // A disposed child leaves Controls, so the loop walks a copy.
            foreach (Control ctrl in new System.Collections.ArrayList(Controls))
            {
                ((IClientControl)ctrl).ClientLeave();
                // Each client gets ClientLeave before it is disposed.
                ctrl.Dispose();                
            }
        }
        #endregion

        #region SetCaptionText
        /// <summary>
        /// Stores the raw caption and the flag, then assigns Text, whose setter translates and
        /// shortens it.
        /// </summary>
        public void SetCaptionText(String captionText, Boolean translate)
        {
            _captionText = captionText;
            _translateCaption = translate;

            Text = _captionText;
        }
        #endregion

        #region SetClientControl
        public virtual void SetClientControl(IClientControl clientControl)
        {
            // Passing the current client again does nothing, so it is neither hidden nor
            // reactivated.
            if (_currentClient == clientControl) { return; }

            // Only visible children are hidden and told ClientLeave, so a client that is already
            // hidden is not left twice.
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Visible)
                {
                    ctrl.Visible = false;
                    ((IClientControl)ctrl).ClientLeave();
                }
            }

            // Null only hides the old client, which is then no longer the current one.
            if (clientControl == null)
            {
                _currentClient = null;
                return;
            }

            Boolean addControl = true;
            // Clients already hosted are shown again rather than added twice.
            if(Controls.Contains((Control)clientControl))
            {
                addControl = false;
                ((Control)clientControl).Visible = true;
            }

            // A new client is docked to fill the form and gets ClientAdded once, while
            // ClientActivated below runs on every switch.
            if (addControl)
            {
                Controls.Add((Control)clientControl);

                ((Control)clientControl).Dock = DockStyle.Fill;
                clientControl.ClientAdded();
            }

            _currentClient = clientControl;
            _currentClient.ClientActivated();
            SetDockControlsByClientControl(_currentClient);
        }
        #endregion

        #region SetDockControlsByClientControl
        public void SetDockControlsByClientControl(IClientControl ctrl)
        {
            // Both dock slots are set from the client, even to null, and the panel buttons are
            // then refreshed for it.
            AlredorApp.MainWindow.SetDetailDockControl(ctrl.DetailDockControl);
            AlredorApp.MainWindow.SetCalcDockControl(ctrl.CalculateDockControl);
            AlredorApp.MainWindow.RefreshDockPanelButtons(ctrl);

            // The detail panel is preferred when both exist; when neither exists, no panel is
            // activated.
            if (ctrl.DetailDockControl != null || ctrl.CalculateDockControl != null)
            {
                if (ctrl.DetailDockControl != null)
                {
                    AlredorApp.MainWindow.ActivateDetailDockControl();
                }
                else
                {
                    AlredorApp.MainWindow.ActivateCalcDockControl();
                }
            }

        }
        #endregion

        #region Translate
        public virtual void Translate()
        {
            // Assigning the stored caption again runs it through the Text setter, so it is
            // translated into the current language.
            Text = _captionText;

            if (Controls.Count > 0)
            {
                IClientControl iClient;
                foreach (Control ctrl in Controls)
                {
                    // Only IClientControl children are translated, along with whichever of their
                    // two dock controls exist.
                    if (ctrl is IClientControl)
                    {
                        iClient = ctrl as IClientControl;
                        iClient.Translate();

                        if (iClient.DetailDockControl != null)
                        {
                            iClient.DetailDockControl.Translate();
                        }
                        if (iClient.CalculateDockControl != null)
                        {
                            iClient.CalculateDockControl.Translate();
                        }
                    }
                }
            }
        }
        #endregion


        #endregion

        protected override void Dispose(bool disposing)
        {
            // As in OnFormClosed, children leave and are disposed while a copy of Controls is
            // walked; the current client is disposed as well, and designer components only when
            // disposing is true.
            foreach (Control ctrl in new System.Collections.ArrayList(Controls))
            {
                ((IClientControl)ctrl).ClientLeave();
                ctrl.Dispose();
            }
            if (_currentClient != null)
            {
                ((Control)_currentClient).Dispose();
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region von VS-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AlredorFormCore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 499);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AlredorFormCore";
            this.ResumeLayout(false);

        }
        #endregion

        #region IAlredorForm Member

        /// <summary>
        /// The explicit interface members forward to the base Form's MdiParent and Show.
        /// </summary>
        Form IAlredorForm.MdiParent
        {
            get
            {
                return base.MdiParent;
            }
            set
            {
                base.MdiParent = value;
            }
        }

        void IAlredorForm.Show()
        {
            base.Show();
        }

        #endregion
    }
}
