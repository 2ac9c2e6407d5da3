// Stand-in for TaldaVo.Windows.Forms (the maker's framework): combo box items, the yes/no box and
// the separator line, with the members Alredor.Common calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TaldaVo.Windows.Forms
{
	/// <summary>A combo box entry: ItemText shown, ItemValue stored.</summary>
	public class meldavelComboBoxItem
	{
		public meldavelComboBoxItem(string itemText, object itemValue)
		{
			ItemText = itemText;
			ItemValue = itemValue;
		}

		public string ItemText { get; private set; }
		public object ItemValue { get; private set; }

		public override string ToString() { return ItemText; }
	}

	public static class meldavelBoxYesNo
	{
		/// <summary>Asks Yes or No.</summary>
		public static DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}

	/// <summary>A horizontal separator line.</summary>
	public class meldavelSeperator : Control
	{
		public meldavelSeperator()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = Height / 2;
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
		}
	}
}
