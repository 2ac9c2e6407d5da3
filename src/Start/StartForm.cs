/*
 * Start page form that hosts one StartClientControl, which must be assigned through StartControl
 * before the form is added or activated. On activation it does not call the base logic: it empties
 * both dock panels and shows only the start control's detail panel.
 */
using System.Windows.Forms;

using TaldaVo.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars.Docking;

using Alredor.Common.AlredorForm;

namespace Alredor.Common.Start
{
    public partial class StartForm : AlredorFormCore
    {
        StartClientControl _startControl;

        public StartForm()
        {
            InitializeComponent();
        }

        public override void Translate()
        {
            base.Translate();
        }

        public override void OnFormAdded()
        {
            // The start control is added before base.OnFormAdded, so Translate reaches it.
            SetClientControl(_startControl);
            base.OnFormAdded();
        }

        public override void OnFormActivated()
        {
            AlredorApp.MainWindow.SetAllDatapoolControlsUnvisible();
            AlredorApp.MainWindow.SetCalcDockControlToEmpty();
            AlredorApp.MainWindow.SetDetailDockControlToEmpty();
            AlredorApp.MainWindow.SetDetailDockControl(_startControl.DetailDockControl);
        }

        public StartClientControl StartControl
        {
            get { return _startControl; }
            set { _startControl = value; }
        }

    }
}
