/*
 * Checks the start page control, shown in an 800 by 700 host form with German texts. It covers
 * search groups added to the navigation bar, retranslation, the collapsible footer and the start
 * form that hosts the page. Private fields are read by name through reflection, and protected
 * Control methods such as OnDoubleClick are invoked directly. SearchControl stands in for a
 * caller's search panel and counts its Translate calls.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Alredor.Common.Start;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using Xunit;

namespace Alredor.Common.Tests
{
	public class StartPageTests : IDisposable
	{
		/// <summary>A caller's search control for the start page.</summary>
		private class SearchControl : XtraUserControl, IStartControl
		{
			public readonly string Key;
			public int Translated;
			/// <summary>
			/// The key serves as both the control name and the text key for the group caption. The
			/// height becomes the group's client height, 120 below.
			/// </summary>
			public SearchControl(string key, int height) { Key = key; Name = key; Size = new Size(300, height); }
			public string GetCaptionText() { return AlredorApp.GetString(Key); }
			public void Translate() { Translated++; }
		}

		private readonly RecordingMainWindow _main = new RecordingMainWindow();
		private readonly Form _host = new Form();
		private readonly StartClientControl _start;

		public StartPageTests()
		{
			AlredorApp.MainWindow = _main;
			AlredorApp.PropManager = new AlredorPropertyManager(typeof(StartPageTests));
			AlredorApp.LangManager = new AlredorLanguageManager("Alredor.Common.Tests.Texts", typeof(Db));
			AlredorApp.LangManager.Culture = "de";
			_start = new StartClientControl();
			_start.Dock = DockStyle.Fill;
			_host.Size = new Size(800, 700);
			_host.Controls.Add(_start);
			_host.Show();
		}

		public void Dispose() { _host.Dispose(); }

		private T Field<T>(string name)
		{
			// GetField returns null for a wrong name, and the following GetValue then throws
			// NullReferenceException.
			return (T)typeof(StartClientControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_start);
		}

		private static void Raise(Control control, string method)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void SearchGroupsWithCaptionHeightAndExpansion()
		{
			SearchControl materials = new SearchControl("werkstoffe", 120), standards = new SearchControl("normen", 80);
			// true leaves the group expanded and false collapses it. The captions come from the
			// language manager, so "werkstoffe" shows as "Werkstoffe".
			_start.AddSearchControl(materials, true);
			_start.AddSearchControl(standards, false);
			NavBarControl navBar = Field<NavBarControl>("navBarControl2");
			Assert.Equal(2, navBar.Groups.Count);
			NavBarGroup first = navBar.Groups[0], second = navBar.Groups[1];
			Assert.Equal("Werkstoffe", first.Caption);
			Assert.Same(materials, first.ControlContainer.Controls[0]);
			Assert.Equal(120, first.GroupClientHeight);
			Assert.True(first.ControlContainer.Visible);
			Assert.Equal("Normen", second.Caption);
			Assert.False(second.ControlContainer.Visible);
			Assert.Equal(3, navBar.LargeImages.Images.Count);

			// Translate after a culture change rereads the group captions and passes Translate on
			// to each search control, once here.
			AlredorApp.LangManager.Culture = "en";
			_start.Translate();
			Assert.Equal("Materials", first.Caption);
			Assert.Equal("Standards", second.Caption);
			Assert.Equal(1, standards.Translated);
			Assert.Equal("www.materials.example", Field<LinkLabel>("_linkHomepage").Text);
			Assert.Equal("SoDat", Field<Label>("label2").Text);
		}

		[Fact]
		public void FooterCollapsesAndExpands()
		{
			// The footer is 110 high with the logo and 30 when collapsed. The button toggles it
			// and flips its image index from 1 to 0, a double-click on the footer expands it
			// again, and ColapseFooter(true) collapses it.
			PanelControl footer = Field<PanelControl>("_pcFooter");
			SimpleButton collapse = Field<SimpleButton>("_pbCollapse");
			PictureBox logo = Field<PictureBox>("pictureBoxLogo");
			Assert.Equal(243, logo.Image.Width);
			Assert.Equal(110, footer.Height);
			Assert.True(logo.Visible);
			Assert.Equal(1, collapse.ImageIndex);
			Assert.NotNull(collapse.Image);
			collapse.PerformClick();
			Assert.Equal(30, footer.Height);
			Assert.False(logo.Visible);
			Assert.Equal(0, collapse.ImageIndex);
			Raise(footer, "OnDoubleClick");
			Assert.Equal(110, footer.Height);
			_start.ColapseFooter(true);
			Assert.Equal(30, footer.Height);

			// With ShowStartFooter false in the properties, a new start control begins with its
			// footer collapsed to 30.
			AlredorApp.PropManager[PropertyName.ShowStartFooter.ToString()] = false;
			using (StartClientControl hidden = new StartClientControl())
			{
				FieldInfo hiddenFooter = typeof(StartClientControl).GetField("_pcFooter", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal(30, ((PanelControl)hiddenFooter.GetValue(hidden)).Height);
			}
		}

		[Fact]
		public void StartFormShowsTheStartPage()
		{
			// _start leaves the host first so the start form can become its parent.
			_host.Controls.Remove(_start);
			using (StartForm form = new StartForm())
			{
				form.StartControl = _start;
				form.OnFormAdded();
				Assert.Same(_start, form.CurrentClient);
				Assert.Same(form, _start.Parent);
				_main.Calls.Clear();
				form.OnFormActivated();
				// Activating the start form makes the main window hide the datapool controls and
				// empty the calc and detail docks, in exactly this order. No detail control is
				// left afterwards.
				Assert.Equal(new[] { "SetAllDatapoolControlsUnvisible", "SetCalcDockControlToEmpty", "SetDetailDockControlToEmpty", "SetDetailDockControl" }, _main.Calls.ToArray());
				Assert.Null(_main.DetailDock);
			}
		}
	}

	public class ResourceLoaderHelperTests
	{
		[Fact]
		public void BundledImages()
		{
			foreach (ResourceNameCommon name in Enum.GetValues(typeof(ResourceNameCommon)))
				Assert.NotNull(ResourceLoaderHelper.GetResource(name));
			// Every enum value must resolve to a resource, and a value outside the enum yields
			// null.
			Assert.Null(ResourceLoaderHelper.GetResource((ResourceNameCommon)99));
		}
	}
}
