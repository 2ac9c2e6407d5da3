/*
 * Tests four library controls against real resources and settings. AlredorLanguageManager must
 * translate every kind of caption on a form, ribbon and dock manager from German keys to English
 * and back. AlredorPropertyManager must supply defaults, raise change events and write per-scope
 * files only when something changed. SearchMRUEdit must load, trim and share its search history
 * through AlredorApp.PropManager and start searches. meldavelTextEdit must check its numeric range
 * and reset values. The UI tests use Db.Click and Db.AnswerMessageBox to act as the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using TaldaVo;
using Xunit;

namespace Alredor.Common.Tests
{
	public class AlredorLanguageManagerTests
	{
		/// <summary>A form holding each part the manager translates, captions being keys of Texts.resx.</summary>
		private class CaptionForm : XtraForm
		{
			/// <summary>
			/// Each caption is a lowercase resource key. After Translate it holds the resource
			/// value for the current culture, for example "werkstoffe" becomes "Materials" in
			/// English.
			/// </summary>
			public readonly Label Label = new Label { Text = "werkstoffe" };
			/// <summary>
			/// The "##" prefix marks text that is not looked up. Both assertions expect the bare
			/// "SoDat" in either culture.
			/// </summary>
			public readonly Label Fixed = new Label { Text = "##SoDat" };
			public readonly SimpleButton Button = new SimpleButton { Text = "speichern" };
			public readonly ButtonEdit ButtonEdit = new ButtonEdit();
			public readonly ComboBoxEdit Combo = new ComboBoxEdit();
			public readonly LookUpEdit LookUp = new LookUpEdit();
			public readonly ImageComboBoxEdit ImageCombo = new ImageComboBoxEdit();
			public readonly HyperLinkEdit Link = new HyperLinkEdit { Text = "startseite" };
			public readonly RadioGroup Radio = new RadioGroup();
			/// <summary>
			/// The assertions expect a PictureEdit's Text to stay "titel", so this control type is
			/// not translated.
			/// </summary>
			public readonly PictureEdit Picture = new PictureEdit { Text = "titel" };
			public readonly GridControl Grid = new GridControl();
			public readonly AdvBandedGridView Banded;
			public readonly GridBand Band = new GridBand { Caption = "werte" };
			public readonly NavBarControl NavBar = new NavBarControl();
			/// <summary>
			/// ControlContainer style gives the group a control container, which lets the test
			/// check that the manager reaches InGroup inside it.
			/// </summary>
			public readonly NavBarGroup Group = new NavBarGroup { Caption = "normen", GroupStyle = NavBarGroupStyle.ControlContainer };
			public readonly NavBarItem Item = new NavBarItem { Caption = "mehr" };
			public readonly Label InGroup = new Label { Text = "bereich" };
			public readonly XtraUserControl User = new XtraUserControl();
			public readonly ContextMenuStrip Menu = new ContextMenuStrip();

			public CaptionForm()
			{
				Button.ToolTip = "tipp";
				// The edit value is data, not a caption, and must come through translation
				// unchanged.
				ButtonEdit.EditValue = "1.4301";
				ButtonEdit.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph, "suchen", -1, true, true, false, ImageLocation.MiddleCenter, null, null));
				Combo.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph, "oeffnen", -1, true, true, false, ImageLocation.MiddleCenter, null, null));
				LookUp.Properties.Columns.Add(new LookUpColumnInfo("name", "bezeichnung"));
				LookUp.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Glyph, "detail", -1, true, true, false, ImageLocation.MiddleCenter, null, null));
				ImageCombo.Properties.Items.Add(new ImageComboBoxItem("gueltig", "G", 0));
				ImageCombo.Properties.Items.Add(new ImageComboBoxItem("ungueltig", "U", 1));
				// Only items 1 and 2 are checked, so the description of item 0 is not asserted.
				ImageCombo.Properties.Items.Add(new ImageComboBoxItem("werte", "W", 1));
				Radio.Properties.Items.Add(new RadioGroupItem(1, "werkstoffe"));
				Radio.Properties.Items.Add(new RadioGroupItem(2, "normen"));
				GridView view = (GridView)Grid.DefaultView;
				view.ViewCaption = "werkstoffe";
				view.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn("wks_nummer") { Caption = "nummer" });
				// A second view added to Grid.Views, to check that translation reaches views other
				// than DefaultView.
				Banded = new AdvBandedGridView(Grid) { ViewCaption = "detail" };
				Banded.Bands.Add(Band);
				Grid.Views.Add(Banded);
				Menu.Items.Add("kopieren");
				// The menu is reachable only through the grid's ContextMenuStrip, so its
				// "kopieren" item checks that translation follows that property.
				Grid.ContextMenuStrip = Menu;
				NavBarGroupControlContainer container = new NavBarGroupControlContainer();
				container.Controls.Add(InGroup);
				Group.ControlContainer = container;
				NavBar.Groups.Add(Group);
				NavBar.Items.Add(Item);
				Panel panel = new Panel();
				panel.Controls.Add(Label);
				panel.Controls.Add(Button);
				panel.Controls.Add(ImageCombo);
				User.Controls.Add(Link);
				User.ContextMenuStrip = new ContextMenuStrip();
				User.ContextMenuStrip.Items.Add("titel");
				// Label, Button and ImageCombo are added through a nested panel, which checks that
				// translation recurses into child controls.
				Controls.AddRange(new Control[] { panel, Fixed, ButtonEdit, Combo, LookUp, Radio, Picture, Grid, NavBar, User });
			}
		}

		/// <summary>
		/// Collects 26 captions in a fixed order that must match the expected arrays element by
		/// element. For example, element 12 is the grid view caption and element 25 is the MRU edit
		/// button in the ribbon repository.
		/// </summary>
		private static List<string> Captions(CaptionForm form, RibbonControl ribbon, DockManager docks)
		{
			GridView view = (GridView)form.Grid.DefaultView;
			return new List<string> {
				form.Label.Text, form.Fixed.Text, form.Button.Text, form.Button.ToolTip, form.ButtonEdit.Properties.Buttons[0].Caption,
				form.Combo.Properties.Buttons[0].Caption, form.LookUp.Properties.Columns[0].Caption, form.LookUp.Properties.Buttons[0].Caption,
				form.ImageCombo.Properties.Items[1].Description, form.ImageCombo.Properties.Items[2].Description, form.Link.Text, form.Radio.Properties.Items[0].Description,
				view.ViewCaption, view.Columns[0].Caption, form.Banded.ViewCaption, form.Band.Caption, form.Menu.Items[0].Text,
				form.Group.Caption, form.Item.Caption, form.InGroup.Text, form.User.ContextMenuStrip.Items[0].Text,
				ribbon.Pages[0].Text, ribbon.Pages[0].Groups[0].Text, ribbon.Items[0].Caption,
				((RepositoryItemMRUEdit)ribbon.RepositoryItems[0]).Buttons[0].Caption, docks.Panels[0].Text };
		}

		[Fact]
		public void EveryCaptionInEnglishAndBackInGerman()
		{
			// The first argument is the resource base name, and the type tells the manager which
			// assembly contains Texts.resx.
			AlredorLanguageManager lang = new AlredorLanguageManager("Alredor.Common.Tests.Texts", typeof(AlredorLanguageManagerTests));
			using (CaptionForm form = new CaptionForm())
			{
				RibbonControl ribbon = new RibbonControl();
				RibbonPage page = new RibbonPage { Text = "datei" };
				page.Groups.Add(new RibbonPageGroup { Text = "ansicht" });
				ribbon.Pages.Add(page);
				ribbon.Items.Add(new BarItem { Caption = "oeffnen" });
				RepositoryItemMRUEdit mru = new RepositoryItemMRUEdit();
				mru.Buttons.Add(new EditorButton(ButtonPredefines.Glyph, "pb_suche_starten", -1, true, true, false, ImageLocation.MiddleCenter, null, null));
				ribbon.RepositoryItems.Add(mru);
				DockManager docks = new DockManager();
				docks.Panels.Add(new DockPanel { Text = "detail" });

				// Each Translate call covers one root object, so the ribbon and dock manager are
				// translated separately from the form.
				lang.Culture = "en";
				lang.Translate(form);
				lang.Translate(ribbon);
				lang.Translate(docks);
				Assert.Equal(new[] { "Materials", "SoDat", "Save", "Tip", "Search", "Open", "Designation", "Details", "Invalid", "Values", "Home page",
					"Materials", "Materials", "Number", "Details", "Values", "Copy", "Standards", "More", "Range", "Title",
					"File", "View", "Open", "Start search", "Details" }, Captions(form, ribbon, docks).ToArray());
				Assert.Equal("1.4301", form.ButtonEdit.EditValue);
				Assert.Equal("titel", form.Picture.Text);

				// At this point the form's title and the new column hold untranslated keys. The
				// German pass has to turn both these new keys and the English captions back into
				// German, so the manager must still know the original key of each caption.
				form.Text = "titel";
				form.LookUp.Properties.Columns.Add(new LookUpColumnInfo("nummer", "nummer"));
				lang.Culture = "de";
				lang.Translate(form);
				Assert.Equal("Titel", form.Text);
				Assert.Equal("Nummer", form.LookUp.Properties.Columns[1].Caption);
				lang.Translate(ribbon);
				lang.Translate(docks);
				Assert.Equal(new[] { "Werkstoffe", "SoDat", "Speichern", "Tipp", "Suchen", "Öffnen", "Bezeichnung", "Einzelheiten", "Ungültig", "Werte", "Startseite",
					"Werkstoffe", "Werkstoffe", "Nummer", "Einzelheiten", "Werte", "Kopieren", "Normen", "Mehr", "Bereich", "Titel",
					"Datei", "Ansicht", "Öffnen", "Suche starten", "Einzelheiten" }, Captions(form, ribbon, docks).ToArray());
			}
		}

		[Fact]
		public void MissingTextIsTheKeyAndButtonTagsKeepTextAndToolTip()
		{
			AlredorLanguageManager lang = new AlredorLanguageManager("Alredor.Common.Tests.Texts", typeof(AlredorLanguageManagerTests));
			lang.Culture = "en";
			// A key with no resource entry is returned unchanged.
			Assert.Equal("no_such_text", lang.GetString("no_such_text"));
			SimpleButton onlyTip = new SimpleButton { ToolTip = "tipp" };
			lang.Translate(onlyTip);
			// The tag stores the original text and tooltip keys separated by ";". Here the text is
			// empty and the tooltip is "tipp", which gives ";tipp".
			Assert.Equal(";tipp", onlyTip.Tag);
			Assert.Equal("Tip", onlyTip.ToolTip);
			SimpleButton empty = new SimpleButton();
			lang.Translate(empty);
			// A button with neither text nor tooltip gets no tag.
			Assert.Null(empty.Tag);
		}
	}

	public class AlredorPropertyManagerTests
	{
		private class Settings { }

		private static AlredorPropertyManager Fresh()
		{
			// Settings are stored in a folder under LocalApplicationData named after the type's
			// full name. Deleting it makes the manager start from defaults.
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), typeof(Settings).FullName);
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
			return new AlredorPropertyManager(typeof(Settings));
		}

		[Fact]
		public void DefaultsChangesAndSavingOnlyTheChangedScope()
		{
			AlredorPropertyManager manager = Fresh();
			Assert.Equal(20, manager[PropertyName.LeftMargin]);
			Assert.True(manager.GetBool(PropertyName.ViewCoordLeftPos));
			Assert.Equal("NoProxy", manager[PropertyName.ProxySettings]);
			// SingleUser is in the application scope, unlike the user settings checked in the test
			// below.
			Assert.Equal(meldavelPropertyScope2.ApplicationSetting, manager.Properties["SingleUser"].Scope);
			List<string> changed = new List<string>();
			manager.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) { changed.Add(e.PropertyName); };
			// Assigning the value the property already has raises no PropertyChanged. It does not
			// mark the scope as changed either, so the save below writes no file.
			manager[PropertyName.LeftMargin] = 20;
			Assert.Empty(changed);
			manager.SaveToFileIfPropertyChanged();
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), typeof(Settings).FullName);
			Assert.False(Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0);

			// Two real changes raise two events in assignment order. Both properties are in the
			// same scope, so the save writes a single file.
			manager[PropertyName.LeftMargin] = 25;
			manager[PropertyName.Suchverlauf_speichern] = false;
			Assert.Equal(new[] { "LeftMargin", "Suchverlauf_speichern" }, changed.ToArray());
			manager.SaveToFileIfPropertyChanged();
			Assert.Single(Directory.GetFiles(folder));

			// A new manager for the same type reads the saved file, so the changed values replace
			// the defaults.
			AlredorPropertyManager next = new AlredorPropertyManager(typeof(Settings));
			Assert.Equal(25, next[PropertyName.LeftMargin]);
			Assert.False(next.GetBool(PropertyName.Suchverlauf_speichern));
			Assert.Equal(false, next[PropertyName.IsIntern]);

			// IsIntern is in another scope, so saving it writes a second file instead of rewriting
			// the first.
			next[PropertyName.IsIntern] = true;
			next.SaveToFileIfPropertyChanged();
			Assert.Equal(2, Directory.GetFiles(folder).Length);
		}

		[Fact]
		public void StreamsRoundTrip()
		{
			AlredorPropertyManager manager = Fresh();
			Assert.Null(manager.GetStream(PropertyName.DockManagerStream));
			MemoryStream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream);
			writer.Write("<layout>\n  <panel name=\"detail\"/>\n</layout>");
			writer.Flush();
			// The stream is not rewound after writing; it is still positioned at its end. The
			// assertion still expects the full text back.
			manager.SetValue(PropertyName.DockManagerStream, stream);
			Assert.Equal("<layout>\n  <panel name=\"detail\"/>\n</layout>", new StreamReader(manager.GetStream(PropertyName.DockManagerStream)).ReadToEnd());
			manager.SaveToFileIfPropertyChanged();
			// Compares the stored value in this manager with the one a freshly loaded manager
			// reads from the saved file.
			Assert.Equal(manager[PropertyName.DockManagerStream], new AlredorPropertyManager(typeof(Settings))[PropertyName.DockManagerStream]);
		}
	}

	public class SearchMRUEditTests
	{
		private class Box : SearchMRUEdit
		{
			/// <summary>
			/// Exposes the protected OnKeyDown so tests can simulate a key press without giving the
			/// box focus.
			/// </summary>
			public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
		}

		/// <summary>
		/// xUnit creates a new instance for each test, so this constructor resets the shared
		/// settings before every test. In the stored value, "/;/" separates the current search from
		/// the history and "/,/" separates history entries. The string here therefore loads as "EN
		/// 10088" with three entries, even though the limit is 2.
		/// </summary>
		public SearchMRUEditTests()
		{
			AlredorApp.PropManager = new AlredorPropertyManager(typeof(SearchMRUEditTests));
			AlredorApp.PropManager[PropertyName.Suchverlauf_speichern] = true;
			AlredorApp.PropManager[PropertyName.Suchverlauf_anzahl] = 2;
			AlredorApp.PropManager[PropertyName.SingleSearchNorm] = "EN 10088/;/EN 10025/,/DIN 17440/,/EN 10083";
		}

		[Fact]
		public void HistoryIsLoadedSavedAndShared()
		{
			using (Form form = new Form())
			{
				Box first = new Box(), second = new Box();
				form.Controls.Add(first);
				form.Controls.Add(second);
				first.SetAndLoadProperty(AlredorApp.PropManager, "SingleSearchNorm");
				second.SetAndLoadProperty(AlredorApp.PropManager, "SingleSearchNorm");
				Assert.Equal("EN 10088", first.EditValue);
				Assert.Equal(new object[] { "EN 10025", "DIN 17440", "EN 10083" }, first.Properties.Items.ToArray());
				first.EditValue = "EN 10216";
				first.SaveHistory();
				// Saving places the new value first and trims to two entries. Of EN 10025, DIN
				// 17440 and EN 10083, only the first two remain.
				Assert.Equal("EN 10216/;/EN 10025/,/DIN 17440", AlredorApp.PropManager[PropertyName.SingleSearchNorm]);
				// The second box is bound to the same property, so it picks up the saved value and
				// the trimmed list without being reloaded.
				Assert.Equal("EN 10216", second.EditValue);
				Assert.Equal(2, second.Properties.Items.Count);

				AlredorApp.PropManager[PropertyName.Suchverlauf_speichern] = false;
				first.EditValue = "nicht gespeichert";
				first.SaveHistory();
				// With history saving switched off, SaveHistory leaves the stored value unchanged.
				Assert.Equal("EN 10216/;/EN 10025/,/DIN 17440", AlredorApp.PropManager[PropertyName.SingleSearchNorm]);
			}
		}

		[Fact]
		public void EnteredSearchesGoToTheTopOfTheHistory()
		{
			using (Form form = new Form())
			{
				Box box = new Box();
				form.Controls.Add(box);
				form.Show();
				box.SetAndLoadProperty(AlredorApp.PropManager, "SingleSearchNorm");
				box.EditValue = "1.4404";
				// Controls[1] is the button that starts a search, and each search moves its text
				// to the top of the history. The trace is: 1.4404 first, then C45 on top, then
				// 1.4404 back on top without a duplicate. The limit of 2 then leaves 1.4404, C45.
				Db.Click(box.Controls[1]);
				box.EditValue = "C45";
				Db.Click(box.Controls[1]);
				box.EditValue = "1.4404";
				Db.Click(box.Controls[1]);
				box.SaveHistory();
				Box next = new Box();
				form.Controls.Add(next);
				next.SetAndLoadProperty(AlredorApp.PropManager, "SingleSearchNorm");
				Assert.Equal(new object[] { "1.4404", "C45" }, next.Properties.Items.ToArray());
			}
		}

		[Fact]
		public void SettingsChangeBeforeTheHistoryPropertyIsSet()
		{
			using (Box box = new Box())
			{
				// The history limit changes before any property is bound. The box must stay empty
				// and not fail.
				AlredorApp.PropManager[PropertyName.Suchverlauf_anzahl] = 3;
				Assert.Empty(box.Properties.Items);
			}
		}

		[Fact]
		public void DisposedBoxNoLongerFollowsTheProperty()
		{
			Box box = new Box();
			box.SetAndLoadProperty(AlredorApp.PropManager, "SingleSearchNorm");
			box.Dispose();
			AlredorApp.PropManager[PropertyName.SingleSearchNorm] = "C45/;/";
			// After Dispose, the box no longer updates when the property changes, so it keeps the
			// value it loaded.
			Assert.Equal("EN 10088", box.EditValue);
		}

		[Fact]
		public void SearchButtonOrEnterStartsTheSearchWithTwoCharacters()
		{
			using (Form form = new Form())
			{
				Box box = new Box();
				form.Controls.Add(box);
				form.Show();
				box.SetAndLoadProperty(AlredorApp.PropManager, "SingleSearchNorm");
				int started = 0;
				box.SucheStarten += delegate { started++; };
				// The search button and the Return key each raise SucheStarten once for the loaded
				// "EN 10088". Clicking Controls[0] raises nothing.
				Db.Click(box.Controls[1]);
				box.Press(Keys.Return);
				Assert.Equal(2, started);
				Db.Click(box.Controls[0]);
				Assert.Equal(2, started);
				List<string> captions = new List<string>();
				// The answer is queued before Press because the box shows a blocking message box.
				// The idle handler closes that box with OK.
				Db.AnswerMessageBox("OK", captions);
				box.EditValue = "E";
				// "E" is a single character, so no search starts and the message box is shown
				// instead. Its caption is recorded as "achtung".
				box.Press(Keys.Return);
				Assert.Equal(2, started);
				Assert.Equal(new[] { "achtung" }, captions.ToArray());
			}
		}
	}

	public class MeldavelTextEditTests
	{
		private class Edit : meldavelTextEdit
		{
			public void Enter() { OnEnter(EventArgs.Empty); }
			public void Leave() { OnLeave(EventArgs.Empty); }
			/// <summary>
			/// Reports the outcome of OnValidating: false when a handler or the control set Cancel.
			/// </summary>
			public bool Validate() { CancelEventArgs e = new CancelEventArgs(); OnValidating(e); return !e.Cancel; }
		}

		/// <summary>
		/// Range checks use MinValue and MaxValue only with a numeric mask. The text edit at the
		/// end of the last test shows a value outside MaxValue passing without one.
		/// </summary>
		private static Edit Numeric()
		{
			Edit edit = new Edit { MinValue = 0, MaxValue = 100 };
			edit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			return edit;
		}

		[Fact]
		public void RangeErrorsResetAndValidation()
		{
			using (Form form = new Form())
			{
				Edit edit = Numeric();
				form.Controls.Add(edit);
				// The range is checked as soon as EditValue changes, so ErrorText is set or
				// cleared without any validation call.
				edit.EditValue = 50;
				Assert.Equal(string.Empty, edit.ErrorText);
				Assert.True(edit.Validate());
				edit.EditValue = 150;
				Assert.Equal("Der eingegebene Wert muss <= 100 sein.", edit.ErrorText);
				// IsValdid returns the same message while the value is out of range, and null once
				// it is within range.
				Assert.Equal("Der eingegebene Wert muss <= 100 sein.", edit.IsValdid());
				Assert.False(edit.Validate());
				edit.AllowLeaveOnError = true;
				// AllowLeaveOnError lets validation succeed even though the error text is still
				// set.
				Assert.True(edit.Validate());
				// In the custom message, {0} receives MinValue and {1} receives MaxValue, so -1
				// produces "Mindestens 0 (bis 100)".
				edit.Fehlertext_Min = "Mindestens {0} (bis {1})";
				edit.EditValue = -1;
				Assert.Equal("Mindestens 0 (bis 100)", edit.ErrorText);
				edit.EditValue = 10;
				Assert.Equal(string.Empty, edit.ErrorText);
				Assert.Null(edit.IsValdid());

				edit.ResetOnError = true;
				edit.Enter();
				// With ResetOnError on, leaving with the out-of-range text "500" restores the
				// value the edit had on Enter, which is 10.
				edit.Text = "500";
				edit.Leave();
				Assert.Equal(10, edit.EditValue);
				edit.Enter();
				edit.Text = "";
				edit.Leave();
				// Empty text on leave becomes DBNull.Value and is treated as valid, not reset.
				Assert.Equal(DBNull.Value, edit.EditValue);
				Assert.Null(edit.IsValdid());
			}
		}

		[Fact]
		public void ErrorProviderEmptyBoxAndOtherMasks()
		{
			using (Form form = new Form())
			{
				Edit edit = Numeric();
				DXErrorProvider provider = new DXErrorProvider();
				edit.SetErrorProvider(provider);
				form.Controls.Add(edit);
				edit.EditValue = 101;
				// When an error provider is set, the message goes to the provider and ErrorText
				// stays empty.
				Assert.Equal("Der eingegebene Wert muss <= 100 sein.", provider.GetError(edit));
				Assert.Equal(string.Empty, edit.ErrorText);
				edit.EditValue = null;
				// A null edit value is stored as DBNull.Value while IsDBNullValue is on. After it
				// is turned off below, the same empty value reads as null.
				Assert.Equal(DBNull.Value, edit.EditValue);
				int validating = 0;
				edit.Validating += delegate { validating++; };
				Assert.True(edit.Validate());
				// The Validate helper calls OnValidating, which also raises the public Validating
				// event once.
				Assert.Equal(1, validating);
				edit.IsDBNullValue = false;
				Assert.Null(edit.EditValue);

				Edit text = new Edit { MaxValue = 1 };
				text.EditValue = 5;
				Assert.True(text.Validate());
				Assert.Equal(string.Empty, text.ErrorText);
			}
		}
	}
}
