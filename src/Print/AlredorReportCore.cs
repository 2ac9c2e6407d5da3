using TaldaVo.Drawing.Printing;
using System.Drawing;

namespace Alredor.Common.Print {
	public class AlredorReportCore : meldavelBaseReport {
		private bool _printPageNo;

		public AlredorReportCore() {
			this._printPageNo = false;
		}

		public bool PrintPageNo {
			get { return _printPageNo; }
			set { _printPageNo = value; }
		}

		public override void OnPrintPageFooter() {
			base.OnPrintPageFooter();

			DrawLine(0, Row, PageBounds.Width, Row);
			
			DrawString(AlredorApp.GetCopyright() + " " + AlredorApp.GetCompanyName(), 0);

			if (this.PrintPageNo) {
				DrawString(AlredorApp.GetString("seite") + ": " + this.PageNo, this.PageBounds.Width, this.Row, StringAlignment.Far);
			}
			
		}

	}
}
