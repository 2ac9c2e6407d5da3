/*
 * Adds a tab page that carries one DatapoolControl as its only content, and returns it as the
 * page's first child control.
 */
#region

using Alredor.Common.Navigation;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

#endregion

namespace Alredor.Common.Datapool
{
    public class DatapoolTabPage : XtraTabPage
    {
        #region Constructors

        public DatapoolTabPage()
        {
            
        }

        #endregion

        #region Public Methods

        public void AddDatapoolControl(DatapoolControl dpControl)
        {
            this.Controls.Add(dpControl);
        }

        public DatapoolControl GetDatapoolControl()
        {
            // Returns null for an empty page. If the first child is not a DatapoolControl, the
            // cast throws InvalidCastException.
            DatapoolControl result = null;
            if (Controls.Count > 0)
                result = (DatapoolControl)Controls[0];
            return result;
        }
        #endregion
    }
}
