/*
 * A navigation panel for the datapool: a DevExpress user control whose whole area is one
 * DatapoolTreeList. The panel keeps its parent form, an untranslated caption key and a language
 * manager. Translate turns the key into the tree's caption and then has the tree translate itself.
 * A tooltip controller on the tree asks GetActiveObjectInfo for each hovered cell, which shows the
 * node's own tooltip text.
 */
namespace Alredor.Common.Navigation
{
// ****************************************************************************
// Using Direktiven
// ****************************************************************************
#region Using
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Alredor.Common;
using Alredor.Common.AlredorForm;
using Alredor.Common.Datapool;
#endregion

/// <summary>
/// Benutzersteuerelement für den Navigationsbereich des Datapool.
/// </summary>
public class DatapoolControl : DevExpress.XtraEditors.XtraUserControl
{
	/// <summary>
	/// Parent form given to the constructor and exposed unchanged through ParentFormAlredor.
	/// </summary>
	private AlredorFormDatapool2 _parentForm;
	/// <summary>
	/// Caption key kept untranslated so each Translate call can look it up again in the current
	/// language.
	/// </summary>
	private string _captionUntranslated;
	/// <summary>
	/// Language manager used by GetPrgName; the shorter constructor passes AlredorApp.LangManager.
	/// </summary>
	private TaldaVo.meldavelLangManager _langManager;
	/// <summary> 
	/// Benötigte Designervariable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Tree docked to fill the control; it links nodes through the Id and ParentId fields and
	/// cannot be edited.
	/// </summary>
	private Alredor.Common.Datapool.DatapoolTreeList _tlDatapool;
	/// <summary>
	/// Gives the tree its tooltips, which are built in _toolTipController_GetActiveObjectInfo.
	/// </summary>
	private DevExpress.Utils.ToolTipController _toolTipController;

	#region Konstruktor

	/// <summary>
	/// Initialisiert eine neue Instanz der <see cref="DatapoolControl"/>-Klasse.
	/// </summary>
	public DatapoolControl(AlredorFormDatapool2 parentForm, string captionUntranslated) : this(parentForm, captionUntranslated, AlredorApp.LangManager)
	{
	}

	/// <summary>
	/// Erstellt ein neues <see cref="DatapoolControl"/>-Objekt.
	/// </summary>
	public DatapoolControl(AlredorFormDatapool2 parentForm, string captionUntranslated, TaldaVo.meldavelLangManager langManager)
	{
		// Runs first, so that _tlDatapool exists before any later call to Translate uses it.
		InitializeComponent();
		_parentForm = parentForm;
		_captionUntranslated = captionUntranslated;
		_langManager = langManager;
	}
	#endregion

	#region Eigenschaften

	/// <summary>
	/// Ruft das übergeordnete <see cref="AlredorFormDatapool2"/>-Objekt ab.
	/// </summary>
	public AlredorFormDatapool2 ParentFormAlredor
	{
		get
		{
			return _parentForm;
		}
	}

	/// <summary>
	/// Ruft das <see cref="DatapoolTreeList"/>-Objekt ab.
	/// </summary>
	public DatapoolTreeList DatapoolTreeList
	{
		get{return _tlDatapool;}
	} 
	#endregion

	#region Methoden

	/// <summary>
	/// Gibt den übersetzten Titel zurück.
	/// </summary>
	/// <returns>Der übersetzte Titel.</returns>
	public string GetPrgName()
	{
		// Looks up the stored caption key through the language manager passed to the constructor.
		return _langManager.GetString(_captionUntranslated);
	}

	/// <summary>
	/// Übersetzen.
	/// </summary>
	public void Translate()
	{
		// The caption is set before the tree's own Translate runs.
		this._tlDatapool.Caption = GetPrgName();
		this._tlDatapool.Translate();
	}
	#endregion

	#region Event Handler

	/// <summary>
	/// Raised by the tooltip controller while the mouse moves; leaving e.Info unset means no
	/// tooltip is shown.
	/// </summary>
	private void _toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
	{
		if (e.SelectedControl is DevExpress.XtraTreeList.TreeList)
		{
			DevExpress.XtraTreeList.TreeList tlMain = (DevExpress.XtraTreeList.TreeList)e.SelectedControl;
			DevExpress.XtraTreeList.TreeListHitInfo info = tlMain.CalcHitInfo(e.ControlMousePosition);
			// Only hits on a cell count; headers and empty space give no tooltip.
			if (info.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
			{
				// The hard cast assumes that every record bound to the tree is a DatapoolNode.
				DatapoolNode node = (DatapoolNode)tlMain.GetDataRecordByNode(info.Node);
				if (node.ToolTip != null && node.ToolTip != string.Empty)
				{
					// The cell info (node plus column) is the object the tooltip belongs to, and
					// the controller compares it to tell one hovered cell from another.
					object o = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(info.Node, info.Column, null);
					// Super tooltip with the node's ToolTip as body and its Text as title.
					e.Info = new DevExpress.Utils.ToolTipControlInfo(o, node.ToolTip, node.Text);
				}
			}
		}
	}
	#endregion

	#region Vom Komponenten-Designer generierter Code
	/// <summary> 
	/// Erforderliche Methode für die Designerunterstützung. 
	/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this._tlDatapool = new Alredor.Common.Datapool.DatapoolTreeList();
		this._toolTipController = new DevExpress.Utils.ToolTipController(this.components);
		((System.ComponentModel.ISupportInitialize)(this._tlDatapool)).BeginInit();
		this.SuspendLayout();
		// 
		// _tlDatapool
		// 
		this._tlDatapool.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this._tlDatapool.Caption = "";
		this._tlDatapool.Dock = System.Windows.Forms.DockStyle.Fill;
		this._tlDatapool.KeyFieldName = "Id";
		this._tlDatapool.Location = new System.Drawing.Point(0, 0);
		this._tlDatapool.Name = "_tlDatapool";
		this._tlDatapool.OptionsBehavior.Editable = false;
		this._tlDatapool.OptionsBehavior.ResizeNodes = false;
		this._tlDatapool.OptionsSelection.EnableAppearanceFocusedCell = false;
		this._tlDatapool.OptionsView.ShowHorzLines = false;
		this._tlDatapool.OptionsView.ShowIndicator = false;
		this._tlDatapool.OptionsView.ShowVertLines = false;
		this._tlDatapool.ParentFieldName = "ParentId";
		this._tlDatapool.Size = new System.Drawing.Size(224, 383);
		this._tlDatapool.TabIndex = 0;
		this._tlDatapool.ToolTipController = this._toolTipController;
		//
		// _toolTipController
		// 
		this._toolTipController.Rounded = true;
		this._toolTipController.ShowBeak = true;
		this._toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
		this._toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this._toolTipController_GetActiveObjectInfo);
		// 
		// DatapoolControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this._tlDatapool);
		this.Name = "DatapoolControl";
		this.Size = new System.Drawing.Size(224, 383);
		((System.ComponentModel.ISupportInitialize)(this._tlDatapool)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
}
}
