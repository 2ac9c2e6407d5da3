/*
 * Extends the text editor with a decimal range check for numeric masks. IsValidRange parses the
 * value and compares it with MinValue and MaxValue. It writes the formatted message either to
 * ErrorText or to a DXErrorProvider passed to SetErrorProvider. The check runs when EditValue is
 * set, during validation, and on leaving with ResetOnError. IsValdid returns the same message
 * without showing it.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Windows.Forms;

namespace Alredor.Common
{
	public class meldavelTextEdit : TextEdit
	{
		#region Variablen
		private bool _isDbNullValue;

		private bool _minmaxAllowed;
		private bool _resetOnError;
		private bool _allowLeaveOnError;
		private decimal _minValue;
		private decimal _maxValue;
		private object _oldEditValue;
		private string _fehlertext_Min;
		private string _fehlertext_Max;

		private DXErrorProvider _errorProvider;
		#endregion

		#region Constructor
		public meldavelTextEdit() : base()
		{
			_minmaxAllowed = true;
			// These defaults span the whole decimal range, so no value fails until the limits are
			// narrowed.
			_minValue = decimal.MinValue;
			_maxValue = decimal.MaxValue;
			// Both texts are formatted with the minimum as {0} and the maximum as {1}; with
			// MaxValue 100 and input 150 the text ends in "<= 100 sein."
			_fehlertext_Min = "Der eingegebene Wert muss >= {0} sein.";
			_fehlertext_Max = "Der eingegebene Wert muss <= {1} sein.";
			_isDbNullValue = true;
		}
		#endregion

		#region Eigenschaften
		[Category("Einstellungen")]
		[DefaultValue(true)]
		public bool IsDBNullValue
		{
			get { return _isDbNullValue; }
			set { _isDbNullValue = value; }
		}
		
		[Category("Einstellungen")]
		[DefaultValue(Double.MinValue)]
		public decimal MinValue
		{
			get { return _minValue; }
			set { _minValue = value; }
		}

		[Category("Einstellungen")]
		[DefaultValue(Double.MaxValue)]
		public decimal MaxValue
		{
			get { return _maxValue; }
			set { _maxValue = value; }
		}

		[DefaultValue(true)]
		[Category("Einstellungen")]
		public bool MinMaxAllowed
		{
			get { return _minmaxAllowed; }
			set { _minmaxAllowed = value; }
		}

		[DefaultValue(false)]
		[Category("Einstellungen")]
		public bool ResetOnError
		{
			get { return _resetOnError; }
			set { _resetOnError = value; }
		}

		[Category("Einstellungen")]
		[DefaultValue(false)]
		public bool AllowLeaveOnError
		{
			get { return _allowLeaveOnError; }
			set { _allowLeaveOnError = value; }
		}

		[Category("Einstellungen")]
		[DefaultValue("Der eingegebene Wert muss <= {1} sein.")]
		public string Fehlertext_Max
		{
			get { return _fehlertext_Max; }
			set
			{
				// Null restores the built-in text, so the later string.Format calls always get a
				// format string.
				if (value == null)
				{
					_fehlertext_Max = "Der eingegebene Wert muss <= {1} sein.";
					return;
				}
				_fehlertext_Max = value;
			}
		}


		[Category("Einstellungen")]
		[DefaultValue("Der eingegebene Wert muss >= {0} sein.")]
		public string Fehlertext_Min
		{
			get { return _fehlertext_Min; }
			set
			{
				if (value == null)
				{
					_fehlertext_Min = "Der eingegebene Wert muss >= {0} sein.";
					return;
				}
				_fehlertext_Min = value;
			}
		}
		#endregion

		#region public Methoden
		/// <summary>
		/// Once this is set, range messages go to this provider instead of the control's own
		/// ErrorText.
		/// </summary>
		public void SetErrorProvider(DXErrorProvider errorProvider)
		{
			_errorProvider = errorProvider;
		}
		#endregion

		#region Methodenüberschreibungen
		protected override void OnEnter(EventArgs e)
		{
			// Saved so that OnLeave can put it back when ResetOnError is on and the value being
			// left is out of range.
			_oldEditValue = base.EditValue;
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (_resetOnError)
			{
				if (!IsValidRange(base.EditValue))
				{
					base.EditValue = _oldEditValue;
				}
			}
			base.OnLeave(e);
		}
		#endregion
		#region Überschriebenen Eigenschaften
		public override object EditValue
		{
			get
			{
				// A missing value is returned as DBNull.Value so that bound data sees a database
				// null; when IsDBNullValue is false, null is returned.
				if (_isDbNullValue && base.EditValue == null)
				{
					return DBNull.Value;
				}
				return base.EditValue;
			}
			set
			{
				if (value == DBNull.Value || value == null)
				{
					base.EditValue = value;
					return;
				}
				// The result is not used: the call only shows or clears the message, and an
				// out-of-range value is still stored.
				IsValidRange(value);
				base.EditValue = value;
			}
		} 
		#endregion
			
		#region Methoden
		protected override void OnValidating(CancelEventArgs e)
		{
			if (base.EditValue == null || base.EditValue == DBNull.Value)
			{
				base.OnValidating (e);
				return;
			}
			// Cancelling keeps the focus in the control until the value is in range;
			// AllowLeaveOnError turns this off, and this step skips non-numeric masks.
			if (!_allowLeaveOnError)
			{
				if (base.Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
				{
					double val = Double.Parse(base.EditValue.ToString());
					e.Cancel = !IsValidRange(val);
				}
			}
			base.OnValidating (e);
		}

		public string IsValdid()
		{
			object val = base.EditValue;
			string rueck = null;
			// An empty field always passes.
			if (val != null && base.Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
			{
				// Text that does not parse returns null, just as a valid value does; when both
				// limits fail, the maximum text replaces the minimum text.
				decimal newValue = 0;
				if (decimal.TryParse(val.ToString(), System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent, null, out newValue))
				{
					if (newValue < _minValue)
					{
						rueck = string.Format(_fehlertext_Min, _minValue, _maxValue);
					}
					if (newValue > _maxValue)
					{
						rueck = string.Format(_fehlertext_Max, _minValue, _maxValue);
					}
				}
			}
			return rueck;
		}

		private bool IsValidRange(object editValue)
		{
			bool rueck = true;
			// An empty field always passes.
			if (editValue != null && base.Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric)
			{
				decimal newValue = 0;
				// Parsing uses the current culture because the format provider is null.
				if (decimal.TryParse(editValue.ToString(), System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent, null, out newValue))
				{
					// The previous message is cleared first, so a value that is back in range
					// removes it.
					if (_errorProvider == null)
						base.ErrorText = string.Empty;
					else
						_errorProvider.SetError(this, "");

					if (newValue < _minValue)
					{
						if (_errorProvider == null)
							base.ErrorText = string.Format(_fehlertext_Min, _minValue, _maxValue);
						else
							_errorProvider.SetError(this, string.Format(_fehlertext_Min, _minValue, _maxValue));
						rueck = false;
					}
					if (newValue > _maxValue)
					{
						if (_errorProvider == null)
							base.ErrorText = string.Format(_fehlertext_Max, _minValue, _maxValue);
						else
							_errorProvider.SetError(this, string.Format(_fehlertext_Max, _minValue, _maxValue));
						rueck = false;
					}
				}
			}
			return rueck;
		} 
		#endregion
	}
}
