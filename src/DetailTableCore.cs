/*
 * Shows a table that cannot be edited, and keeps the table's layout the same size as the control
 * each time the control is resized.
 */
using System;
using TaldaVo.Windows.Forms.Table;

namespace Alredor.Common
{
	/// <summary>
	/// Darzustellende Table innerhalb des Detail-Bereichs
	/// </summary>
	public class DetailTableCore : meldavelTableControl
	{
		public DetailTableCore() : base()
		{
			base.AllowEdit = false;
		}

		protected override void OnResize(EventArgs e)
		{
			if (base.Table != null)
			{
				// The width is one pixel less than the control's width.
				base.Table.LayoutRect = new System.Drawing.Rectangle(0, 0, base.Width - 1, base.Height);
			}
			base.OnResize (e);
		}
	}
}
