using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Alredor.Common
{
	/// <summary>
	/// ComboBox zur Auswahl des Status gültig / ungültig.
	/// </summary>
	public class ValidComboBox : System.Windows.Forms.ComboBox
	{
		#region Konstruktoren
		public ValidComboBox() : base()
		{
		} 
		#endregion

		#region Public Methoden
		/// <summary>
		/// Die Werte für das Validierungsfeld setzen
		/// </summary>
		public void Create()
		{
			// Status choices stored as "G" for valid and "U" for invalid, the same codes the grid
			// colours in its status column.
			ArrayList newDataSource = new ArrayList(2);
			newDataSource.Add(new TaldaVo.Windows.Forms.meldavelComboBoxItem(AlredorApp.GetString("gültig"),"G"));						
			newDataSource.Add(new TaldaVo.Windows.Forms.meldavelComboBoxItem(AlredorApp.GetString("ungültig"),"U"));			
			// DropDownList allows only the two listed values, never free text.
			DropDownStyle = ComboBoxStyle.DropDownList;

			base.DataSource = newDataSource;
			base.DisplayMember = "ItemText";
			base.ValueMember = "ItemValue";
		} 
		#endregion
	}

}
