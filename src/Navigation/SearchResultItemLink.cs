using System;
using System.Drawing;

using TaldaVo.Data;
using TaldaVo.Windows.Forms;
using Alredor.Common;

using DevExpress.XtraEditors;

namespace Alredor.Common.Navigation
{
	/// <summary>
	/// Label that is underlined while the mouse is over it, so it looks like a link.
	/// </summary>
	public class SearchResultItemLink : LabelControl
	{
		private Font _originalFont;

		public SearchResultItemLink()
		{
			ImageAlignToText = ImageAlignToText.LeftCenter;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// Remembers the font on enter so that leave can put it back; the first mouse move
			// creates the underlined font, which leave disposes.
			_originalFont = this.Font;
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.Font == _originalFont)
				this.Font = new Font(_originalFont, FontStyle.Underline);
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			Font underlined = this.Font;
			this.Font = _originalFont;
			if (underlined != _originalFont)
				underlined.Dispose();
		}
	}
}
