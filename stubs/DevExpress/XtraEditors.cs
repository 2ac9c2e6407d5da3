// Stand-in for DevExpress.XtraEditors (DevExpress WinForms suite): forms, panels, buttons and
// editors with the members Alredor.Common calls, each built on the WinForms control it resembles.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight }

	public enum ImageAlignToText { None, LeftCenter }

	public class UserLookAndFeel
	{
		public bool UseDefaultLookAndFeel { get; set; }
	}

	public class XtraForm : Form { }

	public class XtraUserControl : UserControl { }

	/// <summary>A panel whose Appearance.BackColor is its background.</summary>
	public class PanelControl : Panel, ISupportInitialize
	{
		private readonly AppearanceObject _appearance = new AppearanceObject();
		private readonly UserLookAndFeel _lookAndFeel = new UserLookAndFeel();
		private BorderStyles _borderStyle = BorderStyles.Default;

		public AppearanceObject Appearance { get { return _appearance; } }
		public UserLookAndFeel LookAndFeel { get { return _lookAndFeel; } }

		public new BorderStyles BorderStyle
		{
			get { return _borderStyle; }
			// Every style except NoBorder becomes a single-line WinForms border here, whereas
			// DevExpress draws each BorderStyles value in its own way.
			set { _borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		public void BeginInit() { }
		/// <summary>
		/// Appearance.BackColor reaches the panel only here, and only with Options.UseBackColor
		/// set, so a colour set after EndInit is not shown; DevExpress repaints when the appearance
		/// changes.
		/// </summary>
		public void EndInit()
		{
			if (_appearance.Options.UseBackColor && !_appearance.BackColor.IsEmpty)
				BackColor = _appearance.BackColor;
		}
	}

	/// <summary>A panel with a caption bar showing CaptionImage and Text; without a border it has no caption bar.</summary>
	public class GroupControl : Panel, ISupportInitialize
	{
		private readonly AppearanceObject _appearanceCaption = new AppearanceObject();
		private BorderStyles _borderStyle = BorderStyles.Default;
		private Image _captionImage;

		public GroupControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateCaptionBar();
		}

		public AppearanceObject AppearanceCaption { get { return _appearanceCaption; } }

		public new BorderStyles BorderStyle
		{
			get { return _borderStyle; }
			set { _borderStyle = value; UpdateCaptionBar(); }
		}

		public Image CaptionImage
		{
			get { return _captionImage; }
			set { _captionImage = value; UpdateCaptionBar(); }
		}

		/// <summary>Height of the caption bar; 0 without a border.</summary>
		private int CaptionHeight
		{
			get
			{
				if (_borderStyle == BorderStyles.NoBorder) return 0;
				int height = 20;
				if (_captionImage != null) height = Math.Max(height, _captionImage.Height + 4);
				return height;
			}
		}

		private void UpdateCaptionBar()
		{
			Padding = new Padding(_borderStyle == BorderStyles.NoBorder ? 0 : 2, CaptionHeight, _borderStyle == BorderStyles.NoBorder ? 0 : 2, _borderStyle == BorderStyles.NoBorder ? 0 : 2);
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_borderStyle == BorderStyles.NoBorder) return;
			Rectangle bar = new Rectangle(0, 0, Width - 1, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ControlLight, bar);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			int x = 4;
			if (_captionImage != null)
			{
				e.Graphics.DrawImage(_captionImage, x, 2, _captionImage.Width, _captionImage.Height);
				x += _captionImage.Width + 4;
			}
			Font font = _appearanceCaption.Font ?? Font;
			TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(x, 0, Width - x, CaptionHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>A label that shows Appearance.Image left of its text.</summary>
	public class LabelControl : Label
	{
		private readonly AppearanceObject _appearance = new AppearanceObject();

		public LabelControl()
		{
			_appearance.Changed += delegate { ApplyImage(); };
		}

		public AppearanceObject Appearance { get { return _appearance; } }

		public ImageAlignToText ImageAlignToText
		{
			// The value is ignored: every setting puts Appearance.Image left of the text, while
			// DevExpress treats None differently from LeftCenter.
			set { ApplyImage(); }
		}

		private void ApplyImage()
		{
			TextAlign = ContentAlignment.MiddleLeft;
			Padding = new Padding(_appearance.Image != null ? _appearance.Image.Width + 4 : 0, 0, 0, 0);
			if (!_appearance.ForeColor.IsEmpty) ForeColor = _appearance.ForeColor;
			Invalidate();
		}

		/// <summary>The image stands left of the text, which starts after it.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_appearance.Image != null)
				e.Graphics.DrawImage(_appearance.Image, 0, (Height - _appearance.Image.Height) / 2);
		}
	}

	/// <summary>A button with a tool tip text.</summary>
	public class BaseButton : Button
	{
		private readonly ToolTip _toolTipWindow = new ToolTip();
		private string _toolTip;

		/// <summary>The tip shows also where no window manager makes the form active.</summary>
		public BaseButton()
		{
			_toolTipWindow.ShowAlways = true;
		}

		public string ToolTip
		{
			get { return _toolTip; }
			set { _toolTip = value; _toolTipWindow.SetToolTip(this, value); }
		}
	}

	/// <summary>A button that shows picture ImageIndex of its ImageList (an ImageCollection).</summary>
	public class SimpleButton : BaseButton
	{
		private readonly AppearanceObject _appearance = new AppearanceObject();
		private readonly UserLookAndFeel _lookAndFeel = new UserLookAndFeel();
		private object _imageList;
		private int _imageIndex = -1;

		public AppearanceObject Appearance { get { return _appearance; } }
		public UserLookAndFeel LookAndFeel { get { return _lookAndFeel; } }
		public BorderStyles ButtonStyle { get; set; }
		public ImageLocation ImageLocation { get; set; }

		public bool AllowFocus
		{
			get { return TabStop; }
			set { TabStop = value; }
		}

		/// <summary>
		/// Only an ImageCollection is read here, so a WinForms ImageList leaves the button without
		/// a picture, though the DevExpress SimpleButton accepts either.
		/// </summary>
		public new object ImageList
		{
			get { return _imageList; }
			set { _imageList = value; ShowImage(); }
		}

		public new int ImageIndex
		{
			get { return _imageIndex; }
			set { _imageIndex = value; ShowImage(); }
		}

		private void ShowImage()
		{
			ImageCollection images = _imageList as ImageCollection;
			Image = images != null && _imageIndex >= 0 && _imageIndex < images.Images.Count ? images.Images[_imageIndex] : null;
		}
	}

	/// <summary>A text box whose value is EditValue; Properties.ReadOnly makes the box read-only and ErrorText shows beside it.</summary>
	public class TextEdit : TextBox
	{
		private readonly ErrorProvider _errorProvider = new ErrorProvider();
		private RepositoryItemTextEdit _properties;
		private object _editValue;
		private bool _settingText;
		private string _errorText = string.Empty;

		public TextEdit()
		{
			_errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
		}

		protected virtual RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

		public RepositoryItemTextEdit Properties
		{
			get
			{
				if (_properties == null)
				{
					_properties = CreateRepositoryItem();
					_properties.OwnerEdit = this;
				}
				return _properties;
			}
		}

		[Bindable(true)]
		public virtual object EditValue
		{
			get { return _editValue; }
			set
			{
				_editValue = value;
				_settingText = true;
				Text = value == null || value == DBNull.Value ? string.Empty : value.ToString();
				_settingText = false;
			}
		}

		public string ErrorText
		{
			get { return _errorText; }
			set { _errorText = value ?? string.Empty; _errorProvider.SetError(this, _errorText); }
		}

		/// <summary>With a numeric mask only digits, one decimal separator and a leading minus are taken.</summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric && !char.IsControl(e.KeyChar))
			{
				string text = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
				string separator = Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				if (!Regex.IsMatch(text, "^-?[0-9]*(" + separator + "[0-9]*)?$"))
					e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!_settingText)
			{
				// Typed text is kept as a string, or as null when empty, even with a numeric mask,
				// whereas DevExpress turns numeric masked input into a number.
				_editValue = Text.Length == 0 ? null : Text;
			}
			base.OnTextChanged(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _errorProvider.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>A text edit with Properties.Buttons shown as buttons inside the box's right edge.</summary>
	public class ButtonEdit : TextEdit
	{
		private readonly List<Label> _buttonControls = new List<Label>();

		public event ButtonPressedEventHandler ButtonClick;

		public ButtonEdit()
		{
			// Buttons are rebuilt only when one is inserted, since EditorButtonCollection raises
			// Changed only then, so removed buttons stay shown; DevExpress updates on removal too.
			Properties.Buttons.Changed += delegate { BuildButtons(); };
		}

		protected override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

		private void BuildButtons()
		{
			foreach (Label b in _buttonControls) { Controls.Remove(b); b.Dispose(); }
			_buttonControls.Clear();
			foreach (EditorButton editorButton in Properties.Buttons)
			{
				EditorButton current = editorButton;
				Label button = new Label();
				button.Dock = DockStyle.Right;
				button.Cursor = Cursors.Hand;
				button.BackColor = SystemColors.Control;
				button.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				button.TextAlign = ContentAlignment.MiddleCenter;
				// Only Combo gets a glyph here. Ellipsis, Close and Search show their Caption,
				// which is empty by default, while DevExpress draws a predefined image for each of
				// those kinds.
				button.Text = current.Kind == ButtonPredefines.Combo ? "▼" : current.Caption;
				button.Width = current.Kind == ButtonPredefines.Combo ? 18 : Math.Max(18, TextRenderer.MeasureText(button.Text ?? string.Empty, Font).Width + 10);
				button.Enabled = current.Enabled;
				button.Click += delegate { OnButtonClick(new ButtonPressedEventArgs(current)); };
				current.Changed += delegate
				{
					button.Text = current.Kind == ButtonPredefines.Combo ? "▼" : current.Caption;
					button.Enabled = current.Enabled;
				};
				_buttonControls.Add(button);
				Controls.Add(button);
			}
		}

		protected virtual void OnButtonClick(ButtonPressedEventArgs e)
		{
			if (ButtonClick != null) ButtonClick(this, e);
		}
	}

	/// <summary>A button edit whose Combo button lists Properties.Items; choosing one sets EditValue.</summary>
	public class ComboBoxEdit : ButtonEdit
	{
		protected override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemComboBox(); }

		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

		protected override void OnButtonClick(ButtonPressedEventArgs e)
		{
			if (e.Button.Kind == ButtonPredefines.Combo)
			{
				ContextMenuStrip menu = new ContextMenuStrip();
				foreach (object item in Properties.Items)
				{
					object value = item;
					menu.Items.Add(item.ToString(), null, delegate { EditValue = value; });
				}
				menu.Show(this, new Point(0, Height));
			}
			base.OnButtonClick(e);
		}
	}

	/// <summary>A combo box edit whose entered text (Enter, a search button, leaving the box) goes to the top of its items.</summary>
	public class MRUEdit : ComboBoxEdit
	{
		protected override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemMRUEdit(); }

		public new RepositoryItemMRUEdit Properties { get { return (RepositoryItemMRUEdit)base.Properties; } }

		/// <summary>Puts the text at the top of the items and drops an equal older entry.</summary>
		private void AddEnteredText()
		{
			if (Text.Length == 0)
				return;
			// For example, items b, a with a entered become a, b. There is no cap on the count
			// here, while the DevExpress MRUEdit trims the list to Properties.MaxItemCount.
			Properties.Items.Remove(Text);
			Properties.Items.Insert(0, Text);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Return)
				AddEnteredText();
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnButtonClick(ButtonPressedEventArgs e)
		{
			if (e.Button.Kind != ButtonPredefines.Combo)
				AddEnteredText();
			base.OnButtonClick(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			AddEnteredText();
			base.OnLeave(e);
		}
	}

	public class LookUpEditBase : ButtonEdit
	{
		protected override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemLookUpEditBase(); }

		public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }
	}

	public class LookUpEdit : LookUpEditBase
	{
		protected override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }

		public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
	}

	/// <summary>A button edit whose items carry a description and an image index.</summary>
	public class ImageComboBoxEdit : ButtonEdit
	{
		protected override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }

		public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
	}

	public class HyperLinkEdit : TextEdit { }

	public class PictureEdit : PictureBox { }

	/// <summary>A panel of radio buttons, one a Properties.Items entry, showing its Description.</summary>
	public class RadioGroup : Panel
	{
		private readonly RepositoryItemRadioGroup _properties = new RepositoryItemRadioGroup();

		public RadioGroup()
		{
			_properties.Items.Changed += delegate { BuildButtons(); };
		}

		public RepositoryItemRadioGroup Properties { get { return _properties; } }

		private void BuildButtons()
		{
			Controls.Clear();
			int y = 2;
			// Checking a button sets no value here, and removed items keep their buttons, because
			// the collection signals only inserts; the DevExpress RadioGroup tracks the checked
			// item in EditValue.
			foreach (RadioGroupItem item in _properties.Items)
			{
				RadioButton button = new RadioButton();
				button.Text = item.Description;
				button.Location = new Point(4, y);
				button.AutoSize = true;
				RadioGroupItem current = item;
				current.Changed += delegate { button.Text = current.Description; };
				Controls.Add(button);
				y += 22;
			}
		}
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, Numeric, DateTime, RegEx, Simple }

	public class MaskProperties
	{
		public MaskType MaskType { get; set; }
	}
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
	/// <summary>WinForms' ErrorProvider: SetError shows the text beside the control.</summary>
	public class DXErrorProvider : ErrorProvider
	{
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum ButtonPredefines { Ellipsis, Glyph, Combo, Close, Search }

	/// <summary>A button of a button edit; Index is its place among the editor's buttons.</summary>
	public class EditorButton
	{
		private string _caption = string.Empty;
		private bool _enabled = true;

		public event EventHandler Changed;

		public EditorButton(ButtonPredefines kind)
		{
			Kind = kind;
			Index = -1;
		}

		/// <summary>
		/// Width, visible, isLeft, image and shortcut are dropped, so every button shows, without a
		/// picture, whereas DevExpress applies them all.
		/// </summary>
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
			DevExpress.XtraEditors.ImageLocation imageLocation, Image image, KeyShortcut shortcut)
			: this(kind)
		{
			_caption = caption ?? string.Empty;
			_enabled = enabled;
		}

		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
			DevExpress.XtraEditors.ImageLocation imageLocation, Image image, KeyShortcut shortcut,
			AppearanceObject appearance, string toolTip, object tag, object superTip, bool enableImageTransparency)
			: this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut)
		{
			Tag = tag;
		}

		public ButtonPredefines Kind { get; private set; }
		public object Tag { get; set; }
		public int Index { get; internal set; }

		public string Caption
		{
			get { return _caption; }
			set { _caption = value; OnChanged(); }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; OnChanged(); }
		}

		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	public class EditorButtonCollection : Collection<EditorButton>
	{
		public event EventHandler Changed;

		public void AddRange(EditorButton[] buttons)
		{
			foreach (EditorButton button in buttons) Add(button);
		}

		protected override void InsertItem(int index, EditorButton item)
		{
			base.InsertItem(index, item);
			for (int i = 0; i < Count; i++) this[i].Index = i;
			if (Changed != null) Changed(this, EventArgs.Empty);
		}
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; private set; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class LookUpColumnInfo
	{
		private string _caption = string.Empty;
		public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
		public string FieldName { get; set; }
		public string Caption { get { return _caption; } set { _caption = value; } }
	}

	public class ImageComboBoxItem
	{
		private string _description = string.Empty;
		/// <summary>
		/// The value argument is dropped and the item has no Value, unlike the DevExpress
		/// ImageComboBoxItem, which keeps it as the value chosen with the item.
		/// </summary>
		public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; ImageIndex = imageIndex; }
		public string Description { get { return _description; } set { _description = value; } }
		public int ImageIndex { get; set; }
		public override string ToString() { return Description; }
	}

	public class RadioGroupItem
	{
		private string _description = string.Empty;
		public event EventHandler Changed;
		public RadioGroupItem(object value, string description) { Value = value; _description = description; }
		public object Value { get; set; }
		public string Description
		{
			get { return _description; }
			set { _description = value; if (Changed != null) Changed(this, EventArgs.Empty); }
		}
	}

	public class RadioGroupItemCollection : Collection<RadioGroupItem>
	{
		public event EventHandler Changed;
		protected override void InsertItem(int index, RadioGroupItem item)
		{
			base.InsertItem(index, item);
			if (Changed != null) Changed(this, EventArgs.Empty);
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>The settings of an editor.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		public object Tag { get; set; }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		private readonly DevExpress.XtraEditors.Mask.MaskProperties _mask = new DevExpress.XtraEditors.Mask.MaskProperties();
		private bool _readOnly;

		internal TextBox OwnerEdit { get; set; }

		public DevExpress.XtraEditors.Mask.MaskProperties Mask { get { return _mask; } }

		/// <summary>The editor's box is read-only with it.</summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; if (OwnerEdit != null) OwnerEdit.ReadOnly = value; }
		}
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		private readonly EditorButtonCollection _buttons = new EditorButtonCollection();
		public EditorButtonCollection Buttons { get { return _buttons; } }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		private readonly List<object> _items = new List<object>();
		public List<object> Items { get { return _items; } }
	}

	public class RepositoryItemMRUEdit : RepositoryItemComboBox
	{
		public RepositoryItemMRUEdit Properties { get { return this; } }
	}

	public class RepositoryItemLookUpEditBase : RepositoryItemButtonEdit { }

	public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
	{
		private readonly List<LookUpColumnInfo> _columns = new List<LookUpColumnInfo>();
		/// <summary>
		/// Columns are only stored here; LookUpEdit opens no list, unlike DevExpress, whose lookup
		/// shows data source rows under these columns.
		/// </summary>
		public List<LookUpColumnInfo> Columns { get { return _columns; } }
	}

	public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
	{
		private readonly List<ImageComboBoxItem> _items = new List<ImageComboBoxItem>();
		public List<ImageComboBoxItem> Items { get { return _items; } }
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		private readonly RadioGroupItemCollection _items = new RadioGroupItemCollection();
		public RadioGroupItemCollection Items { get { return _items; } }
	}
}
