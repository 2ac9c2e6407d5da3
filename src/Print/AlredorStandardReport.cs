/*
 * A standard report that heads each page with a product name on the left, either passed in or
 * taken from the application, and today's short date aligned right. It then moves to the next row
 * and draws a rule at Row - 1, just above the new row, before the base header runs. Every page is
 * forced to portrait.
 */
using System;
using TaldaVo.Drawing.Printing;
using System.Drawing;
using System.Drawing.Printing;

namespace Alredor.Common.Print {

	public class AlredorStandardReport : AlredorReportCore {
		private string _productName;

		public AlredorStandardReport(string productName) {
			this._productName = productName;
		}
		public AlredorStandardReport() {
			_productName = AlredorApp.GetProductName();
		}
		public override void OnPrintPageHeader() {
			base.DrawString(_productName, 0);
			base.DrawString(DateTime.Now.ToShortDateString(), base.PageBounds.Width, base.Row, StringAlignment.Far);
			
			NextRow();
			DrawLine(0, base.Row - 1, base.PageBounds.Width, base.Row - 1);
			base.OnPrintPageHeader ();
		}

		public override void OnQueryPageSettings(QueryPageSettingsEventArgs e) {
			e.PageSettings.Landscape = false;
			base.OnQueryPageSettings (e);
		}

		public void DrawSeperator() {
			base.DrawLine(0, Row , PageBounds.Width, Row);
		}

	}
}
