/*
 * A form that pairs a navigation control with a history of the client controls shown in it.
 * Construction creates both, hands the navigation control to the main window through
 * OnFormCreated, and subscribes to the history's removal event and the navigation's
 * DatapoolChanged event. SetClientControl adds each new client to the history. Moving back,
 * forward or to an index goes through SetClientControlFromHistory, which hides the child controls,
 * switches the current client and brings the history focus and the navigation tree in line with
 * it. The main window is given the navigation control when the form is added and loses it again on
 * close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.XtraTreeList.Nodes;

using Alredor.Common.Navigation;
using Alredor.Common.ClientControl;


namespace Alredor.Common.AlredorForm {
	public class AlredorFormDatapool2 : AlredorFormCore, IAlredorFormDatapool2, IAlredorForm {
		private System.ComponentModel.IContainer components;
		private NavigationControl _navigationControl;
		private ClientHistory _clientHistory;
		
		protected override void Dispose( bool disposing ) {
			if( disposing )	{
				if(components != null)			{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// AlredorFormDatapool2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Name = "AlredorFormDatapool2";
			this.Text = null;
			this.ResumeLayout(false);

		}

		public AlredorFormDatapool2() {
			InternalConstruct();
			// Only the parameterless constructor turns off caption translation; the
			// language-manager constructor leaves it as the base sets it.
			this.TranslateCaptionText = false;
		}

		public AlredorFormDatapool2(AlredorLanguageManager langManager) : base(langManager) {
			InternalConstruct();
		}

		private void InternalConstruct() {
			InitializeComponent();

			this._clientHistory = new ClientHistory();
			this._clientHistory.OnClientRemoved += new EventHandler(this._clientHistory_OnClientRemoved);

			this._navigationControl = new NavigationControl(this);
			AlredorApp.MainWindow.OnFormCreated(this, new NavigationEventArgs(this._navigationControl));
			this._navigationControl.DatapoolChanged += new EventHandler(this._navigationControl_DatapoolChanged);

		}

		
		public override void OnFormAdded() {
			base.OnFormAdded ();
			
			AlredorApp.MainWindow.SetNavigationControl(this._navigationControl);
		}

		public override void OnFormActivated() {
			base.OnFormActivated ();
			this._navigationControl.Visible = true;
		}

		/// <summary>
		/// This only takes the navigation control off the main window; no base implementation is
		/// called here.
		/// </summary>
		public override void OnFormClosed() {
			AlredorApp.MainWindow.RemoveNavigationControl(this._navigationControl);
		}

		public override void Translate() {
			base.Translate ();
			this._navigationControl.Translate();
		}


		private void _clientHistory_OnClientRemoved(object sender, EventArgs e) {
			// The sender must be a ClientHistoryParam whose ClientControl is a Control, or a cast
			// throws.
			Control ctrl = (Control)((ClientHistoryParam)sender).ClientControl;
			// The current client stays: a datapool change keeps it as the only entry.
			if (ctrl == this._currentClient) {
				return;
			}
			// Search-result clients stay in Controls, only hidden, so they can be shown again;
			// every other evicted client is disposed and taken out of Controls.
			if (ctrl is ISearchResultClientControl) {
				ctrl.Visible = false;
				return;
			} 
			else {
				ctrl.Dispose();
				this.Controls.Remove(ctrl);
			}
		}

		private void _navigationControl_DatapoolChanged(object sender, EventArgs e) {
			// With a single history entry or none there is nothing to drop, so the current view
			// stays as it is.
			if (_clientHistory.Count <= 1) {
				return;
			}
			this.Cursor = Cursors.WaitCursor;

			this._clientHistory.Clear();
			// The current client goes back in as the only entry, through the variant that skips
			// the change event.
			this._clientHistory.AddWithoutChangeEvent(this._currentClient, true);

			// The action buttons are refreshed once the history has shrunk to a single entry.
			AlredorApp.MainWindow.RefreshActionButtons();
			((Control)this._currentClient).Visible = true;
			this.Cursor = Cursors.Default;
		}


		public NavigationControl NavigationControl {
			get {return this._navigationControl;}
		}
		public ClientHistory ClientHistory {
			get { return this._clientHistory;}
		}

		/// <summary>
		/// The navigation control is made visible before the base switches clients, and the new
		/// client is added to the history only afterwards.
		/// </summary>
		public override void SetClientControl(IClientControl clientControl) {
			this._navigationControl.Visible = true;
			base.SetClientControl (clientControl);
			this._clientHistory.Add(clientControl, true);
		}

		public void SetClientControlFromHistory(int index) {
			ClientHistoryParam hist = this._clientHistory[index];
			SetClientControlFromHistory(hist.ClientControl);
		}

		public void SetClientControlFromHistory(IClientControl clientControl) {
			// Every child control is hidden first, so that only the chosen client and the
			// navigation control are made visible again below.
			foreach (Control ctrl in this.Controls) {
				ctrl.Visible = false;
			}
			// The outgoing client gets ClientLeave before the switch; on the first switch there is
			// none.
			if (this._currentClient != null) {
				this._currentClient.ClientLeave();
			}
			this._currentClient = clientControl;
			((Control)this._currentClient).Visible = true;
			this._currentClient.ClientActivated();
			this.SetDockControlsByClientControl(this._currentClient);
			this._navigationControl.Visible = true;
			
			this._clientHistory.FocusByClient(this._currentClient);
			this._clientHistory.RefreshClientChanged();
			// Datapool clients move the navigation tree to their node without running that node's
			// action.
			if (this._currentClient is IDatapoolClientControl) {
				this._navigationControl.GoToNodeWithoutAction(((IDatapoolClientControl)this._currentClient).DatapoolParam);
			}


		}
		public void SetPrevClient() {
			// GetPrevClient throws when there is no earlier entry; nothing checks for that here.
			IClientControl prevClient = _clientHistory.GetPrevClient();
			// The entry moved to is focused, as one view can stand in the history more than once.
			_clientHistory.FocusedClientIndex = _clientHistory.FocusedClientIndex - 1;
			SetClientControlFromHistory(prevClient);
		}
		public void SetNextClient() {
			// This mirrors SetPrevClient: it takes the following entry and raises the focus index
			// by one before switching.
			IClientControl nextClient = _clientHistory.GetNextClient();
			_clientHistory.FocusedClientIndex = _clientHistory.FocusedClientIndex + 1;
			SetClientControlFromHistory(nextClient);
		}

		/// <summary>
		/// An explicit interface member that reads and writes the Form's own MdiParent.
		/// </summary>
		Form IAlredorForm.MdiParent {
			get {
				return base.MdiParent;
			}
			set {
				base.MdiParent = value;
			}
		}
	}
}
