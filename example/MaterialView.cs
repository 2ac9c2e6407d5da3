/*
 * Shows one material in an AlredorDetailTable that fills the panel: LoadData unboxes the id, sets
 * the caption to the material's name, rebuilds the table and adds the material's info and source.
 */
using System;
using System.Windows.Forms;
using Alredor.Common;
using Alredor.Common.ClientControl;

namespace Alredor.Example
{
	/// <summary>A material's view: its detail table.</summary>
	public class MaterialView : AlredorClientControl, IDatapoolClientControl
	{
		private readonly AlredorDetailTable _table = new AlredorDetailTable();

		public MaterialView()
		{
			_table.Dock = DockStyle.Fill;
			_panelControl.Controls.Add(_table);
		}

		public IDockControl CalculateDockControl { get { return null; } }
		public IDockControl DetailDockControl { get { return null; } }
		public void ClientAdded() { }
		public void ClientActivated() { }
		public void ClientLeave() { }
		public void Translate() { }

		/// <summary>
		/// The id must be a boxed Guid: another type throws InvalidCastException and null throws
		/// NullReferenceException.
		/// </summary>
		public void LoadData(object id)
		{
			Caption = WerkstoffHelper.GetWksName((Guid)id);
			_table.CreateTable();
			_table.AddWerkstoffInfoAndQuelle((Guid)id, true, true);
		}
	}
}
