using System.Windows.Forms;
using TaldaVo.Data;

namespace Alredor.Common
{
    public class LandComboBox : ComboBox
    {
        public LandComboBox()
        {
        }

        public void Create()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MaxDropDownItems = 20;
            // %L% is left in the column name for meldavelDataTable to resolve; items read "name (short
            // name)" sorted by that combined text.
            this.DataSource = meldavelDataTable.GetDataTable("SELECT land_id,rtrim(land_bezeichnung%L%) + ' (' + rtrim(land_kurzbez) + ')' AS landbez FROM land ORDER BY landbez");
            this.DisplayMember = "landbez";
            this.ValueMember = "land_id";
        }
    }
}
