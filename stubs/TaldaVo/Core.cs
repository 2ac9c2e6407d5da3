// Stand-in for the maker's framework core (namespace TaldaVo): the language manager, the property
// manager and the exception manager, with the members Alredor.Common calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace TaldaVo
{
	/// <summary>Texts from the caller's resources (baseName in the type's assembly) in the language Culture names.</summary>
	public class meldavelLangManager
	{
		private readonly ResourceManager _resources;
		private string _culture;

		public meldavelLangManager(string baseName, Type assemblyType)
		{
			_resources = new ResourceManager(baseName, assemblyType.Assembly);
			_culture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
		}

		/// <summary>Keeps a control's first text in its Tag and looks that up after a switch.</summary>
		public bool SaveBaseTextInTag { get; set; }

		/// <summary>"de", "en", …</summary>
		public string Culture
		{
			get { return _culture; }
			set { _culture = value; }
		}

		/// <summary>The key's text in Culture's language; the key itself where there is none.</summary>
		public string GetString(string key)
		{
			if (string.IsNullOrEmpty(key)) return key;
			CultureInfo culture = CultureInfo.InvariantCulture;
			try { culture = new CultureInfo(_culture); }
			catch (CultureNotFoundException) { }
			string text = null;
			try { text = _resources.GetString(key, culture); }
			catch (MissingManifestResourceException) { }
			return text ?? key;
		}

		private string TranslateText(string text, Func<object> getTag, Action<object> setTag)
		{
			string key = text;
			if (SaveBaseTextInTag)
			{
				if (getTag() == null) setTag(text);
				key = getTag() as string;
			}
			if (key == null) return text;
			if (key.StartsWith("##")) return key.Substring(2);
			return GetString(key);
		}

		/// <summary>Translates the control's text (not its children's); an edit box's or a list's text is its value and stays.</summary>
		public void Translate(Control control)
		{
			if (control is TextBoxBase || control is ListControl) return;
			if (!string.IsNullOrEmpty(control.Text) || control.Tag is string)
				control.Text = TranslateText(control.Text, delegate { return control.Tag; }, delegate(object tag) { control.Tag = tag; });
			ToolStrip strip = control as ToolStrip;
			if (strip != null)
				foreach (ToolStripItem item in strip.Items) Translate(item);
		}

		private void Translate(ToolStripItem item)
		{
			if (!string.IsNullOrEmpty(item.Text) || item.Tag is string)
				item.Text = TranslateText(item.Text, delegate { return item.Tag; }, delegate(object tag) { item.Tag = tag; });
			ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
			if (dropDown != null)
				foreach (ToolStripItem child in dropDown.DropDownItems) Translate(child);
		}

		/// <summary>Translates each component with a text.</summary>
		public void Translate(IContainer container)
		{
			foreach (IComponent component in container.Components)
			{
				if (component is Control) { Translate((Control)component); continue; }
				if (component is ToolStripItem) { Translate((ToolStripItem)component); continue; }
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component);
				PropertyDescriptor textProperty = properties["Text"];
				PropertyDescriptor tagProperty = properties["Tag"];
				if (textProperty == null || textProperty.IsReadOnly || tagProperty == null) continue;
				IComponent current = component;
				string text = textProperty.GetValue(current) as string;
				textProperty.SetValue(current, TranslateText(text, delegate { return tagProperty.GetValue(current); }, delegate(object tag) { tagProperty.SetValue(current, tag); }));
			}
		}
	}

	public enum meldavelPropertyScope2 { UserMachineSetting, ApplicationSetting }

	public class meldavelProperty2
	{
		internal meldavelProperty2(string name, object value, meldavelPropertyScope2 scope) { Name = name; Value = value; Scope = scope; }
		public string Name { get; private set; }
		public meldavelPropertyScope2 Scope { get; private set; }
		internal object Value { get; set; }
	}

	/// <summary>
	/// Named properties with a default and a scope; SaveToFile writes each scope to its own file in
	/// the local application data folder, which the next manager of the same type reads.
	/// </summary>
	public class meldavelPropertyManager2
	{
		private readonly Dictionary<string, meldavelProperty2> _properties = new Dictionary<string, meldavelProperty2>();
		private readonly Dictionary<string, string> _stored = new Dictionary<string, string>();
		private readonly string _folder;

		public event PropertyChangedEventHandler PropertyChanged;

		public meldavelPropertyManager2(Type assemblyType)
		{
			_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), assemblyType.FullName);
			ReadFile(meldavelPropertyScope2.UserMachineSetting);
			ReadFile(meldavelPropertyScope2.ApplicationSetting);
		}

		public IDictionary<string, meldavelProperty2> Properties { get { return _properties; } }

		private string FileName(meldavelPropertyScope2 scope)
		{
			return Path.Combine(_folder, scope == meldavelPropertyScope2.UserMachineSetting ? "user.properties" : "application.properties");
		}

		private void ReadFile(meldavelPropertyScope2 scope)
		{
			string file = FileName(scope);
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int split = line.IndexOf('=');
				if (split > 0) _stored[line.Substring(0, split)] = Unescape(line.Substring(split + 1));
			}
		}

		private static string Escape(string text) { return text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r"); }

		private static string Unescape(string text)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length)
				{
					i++;
					result.Append(text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
				}
				else result.Append(text[i]);
			}
			return result.ToString();
		}

		/// <summary>Declares a property; a stored value, where one is, takes the default's type.</summary>
		public void Default(string name, object defaultValue, meldavelPropertyScope2 scope)
		{
			object value = defaultValue;
			string stored;
			if (_stored.TryGetValue(name, out stored))
				value = defaultValue == null ? stored : Convert.ChangeType(stored, defaultValue.GetType(), CultureInfo.InvariantCulture);
			_properties[name] = new meldavelProperty2(name, value, scope);
		}

		/// <summary>Setting a different value raises PropertyChanged.</summary>
		public object this[string name]
		{
			get { return _properties[name].Value; }
			set
			{
				meldavelProperty2 property = _properties[name];
				if (object.Equals(property.Value, value)) return;
				property.Value = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		public string GetString(string name)
		{
			object value = this[name];
			return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public bool GetBool(string name) { return Convert.ToBoolean(this[name], CultureInfo.InvariantCulture); }

		public int GetInt(string name) { return Convert.ToInt32(this[name], CultureInfo.InvariantCulture); }

		/// <summary>Writes the user scope, the application scope or both to their files.</summary>
		public void SaveToFile(bool userScope, bool applicationScope)
		{
			if (userScope) WriteFile(meldavelPropertyScope2.UserMachineSetting);
			if (applicationScope) WriteFile(meldavelPropertyScope2.ApplicationSetting);
		}

		private void WriteFile(meldavelPropertyScope2 scope)
		{
			List<string> lines = new List<string>();
			foreach (meldavelProperty2 property in _properties.Values)
				if (property.Scope == scope)
					lines.Add(property.Name + "=" + Escape(Convert.ToString(property.Value, CultureInfo.InvariantCulture) ?? string.Empty));
			Directory.CreateDirectory(_folder);
			File.WriteAllLines(FileName(scope), lines.ToArray());
		}
	}

	public enum ProxySource { NoProxy, SystemProxy, Manual }

	/// <summary>The proxy a program uses; ToString is the stored form.</summary>
	public class ProxySettings
	{
		public ProxySource ProxySource { get; set; }

		public override string ToString()
		{
			return ProxySource.ToString();
		}
	}
}

namespace TaldaVo.ExceptionManagement
{
	public static class meldavelExceptionManager
	{
		/// <summary>Writes the exception out.</summary>
		public static void Publish(Exception ex)
		{
			Console.Error.WriteLine(ex);
		}
	}
}
