/*
 * An MRU search box that stores its current text and history in a property manager as one string:
 * the text, then "/;/", then the history items joined by the separator. SetAndLoadProperty binds
 * the box to a property and loads it, and SaveHistory writes it back, limited to the configured
 * history count. When the bound property name changes in AlredorApp.PropManager, the box reloads.
 * Pressing Return or the search button raises SucheStarten when the text has at least two
 * characters.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Alredor.Common
{
	public class SearchMRUEdit : DevExpress.XtraEditors.MRUEdit
	{
		/// <summary>
		/// Separates history items; "/;/" separates the current text from the history.
		/// </summary>
		private string _separator = "/,/";

		private string _propertyName;
		private TaldaVo.meldavelPropertyManager2 _propertyManager;

		public event DevExpress.XtraEditors.Controls.ButtonPressedEventHandler SucheStarten;

		public SearchMRUEdit()
		{
			InternalConstruct();
		}


		private void InternalConstruct()
		{
			// The combo button is index 0 and the search glyph is index 1; the click handler and
			// OnKeyDown rely on that index.
			DevExpress.XtraEditors.Controls.EditorButton[] btns = {
																 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "pb_suche_starten", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(Keys.None))
																	 };

			this.Properties.Buttons.AddRange(btns);
			this.ButtonClick += new ButtonPressedEventHandler(SearchMRUEdit_ButtonClick);

			if (AlredorApp.PropManager != null)
				AlredorApp.PropManager.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PropManager_PropertyChanged);
		}


		protected override void Dispose(bool disposing)
		{
			// A disposed box no longer follows the property.
			if (disposing && AlredorApp.PropManager != null)
				AlredorApp.PropManager.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(PropManager_PropertyChanged);
			base.Dispose(disposing);
		}


		/// <summary>
		/// Must be called before the box is used; until then the property name is null and
		/// LoadHistory would fail.
		/// </summary>
		public void SetAndLoadProperty(TaldaVo.meldavelPropertyManager2 propertyManager, string historyPropertyName)
		{
			this._propertyName = historyPropertyName;
			this._propertyManager = propertyManager;
			this.LoadHistory();
		}

		
		public object GetPropertyName()
		{
			return this._propertyName;
		}


		private bool LoadHistory()
		{
			this.Properties.Items.Clear();
			this.EditValue = string.Empty;

			// An empty stored value leaves the box with empty text and no history items.
			if (string.IsNullOrEmpty(this._propertyManager[this._propertyName].ToString()))
				return true;

			string[] textAndHistory, historyItems;
			string valueList = _propertyManager[this._propertyName].ToString();
			textAndHistory = valueList.Split(new string[] { "/;/" }, StringSplitOptions.None);
			this.EditValue = textAndHistory[0];
			// Assumes the stored value contains "/;/"; a value without it leaves textAndHistory
			// with one element.
			historyItems = textAndHistory[1].Split(new string[] { this._separator }, StringSplitOptions.RemoveEmptyEntries);
			if (historyItems.Length > 0)
				this.Properties.Items.AddRange(historyItems);
			return true;
		}


		public bool SaveHistory()
		{
			// When history saving is switched off, nothing is written and the method still returns
			// true.
			if (AlredorApp.PropManager.GetBool(PropertyName.Suchverlauf_speichern) == false)
				return true;

			int histCount = AlredorApp.PropManager.GetInt(PropertyName.Suchverlauf_anzahl.ToString());

			string editValue = string.Empty;

			if (this.EditValue != null && !string.IsNullOrEmpty(this.EditValue.ToString()))
				editValue = this.EditValue.ToString();

			string values = string.Empty;
			if (this.Properties.Items.Count > 0)
			{
                // For example, with a count of 3, items a, b, c, d and text x, the stored value is
                // "x/;/a/,/b/,/c".
                for (int i = 0; i < histCount && i < this.Properties.Items.Count; i++)
                {
                    object item = this.Properties.Items[i];
					values += item.ToString() + this._separator;
				}
				if (values.Length > 0)
					values = values.Remove(values.Length - this._separator.Length);
			}

			// If both the text and the history are empty, an empty string is stored instead of a
			// lone "/;/".
			if (!string.IsNullOrEmpty(editValue) || !string.IsNullOrEmpty(values))
				values = editValue + "/;/" + values;
			else
				values = string.Empty;

			this._propertyManager[this._propertyName] = values;

			return true;
		}


		private void PropManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Reloading replaces the text currently shown with the stored text.
			if (e.PropertyName == this._propertyName)
				this.LoadHistory();
		}


		#region Events
		private void SearchMRUEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if (e.Button.Index == 1 && this.SucheStarten != null)
			{
				bool doSearch = true;
				if (this.EditValue == null)
					doSearch = false;
				// A null or one-character text shows the warning instead of raising SucheStarten.
				if (doSearch && this.EditValue.ToString().Length < 2)
					doSearch = false;

				if (doSearch)
					this.SucheStarten(this, e);
				else
					MessageBox.Show(AlredorApp.GetString("kein_suchtext_eingegeben"), AlredorApp.GetString("achtung"));
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Return is treated as a press of the search button, so it goes through the same
				// length check; base.OnKeyDown still runs afterwards.
				ButtonPressedEventArgs args = new ButtonPressedEventArgs(this.Properties.Buttons[1]);
				this.SearchMRUEdit_ButtonClick(this, args);
			}
			base.OnKeyDown (e);
		}
		#endregion
	}
}
