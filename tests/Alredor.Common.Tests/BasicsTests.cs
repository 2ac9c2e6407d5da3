/*
 * xUnit tests of small Alredor.Common types: the add-in's semicolon-separated stored form, the
 * client history's focus and back/forward moves, the command builder's WHERE clause and
 * material-number search text, datapool nodes and their collection, the search result pool's
 * selection marks and the options helper's static event. Each test builds its own objects. The
 * only shared state is the static OptionsHelper.Create event, and its test unsubscribes before it
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Alredor.Common.Datapool;
using Alredor.Common.Options;
using Alredor.Common.Suche;
using DevExpress.Utils;
using TaldaVo;
using Xunit;

namespace Alredor.Common.Tests
{
	public class AddInTests
	{
		/// <summary>
		/// The stored form is name;path;start, and ToString writes it back in the same order and
		/// with the same bool text, so a loaded line comes back unchanged.
		/// </summary>
		[Fact]
		public void StoredFormRoundTrips()
		{
			AddIn addIn = new AddIn();
			Assert.True(addIn.LoadFromString("Tool;C:\\x.dll;True"));
			Assert.Equal("Tool", addIn.Name);
			Assert.Equal("C:\\x.dll", addIn.Path);
			Assert.True(addIn.Start);
			Assert.Equal("Tool;C:\\x.dll;True", addIn.ToString());
			Assert.Equal("A;p;False", new AddIn("A", "p", false).ToString());
		}

		[Fact]
		public void OnlyThreeFieldsLoadAndStartMustBeABool()
		{
			AddIn addIn = new AddIn("kept", "kept", false);
			// The path holds a semicolon, so the line splits into four fields. The load then gives
			// false and leaves the existing values untouched.
			Assert.False(addIn.LoadFromString("Tool;C:\\a;b.dll;True"));
			Assert.Equal("kept", addIn.Name);
			// A start field that is not True or False, such as yes, throws rather than returning
			// false.
			Assert.Throws<FormatException>(() => addIn.LoadFromString("Tool;x;yes"));
		}
	}

	public class ClientHistoryTests
	{
		[Fact]
		public void BackAndForward()
		{
			ClientHistory history = new ClientHistory();
			FakeClient a = new FakeClient(), b = new FakeClient(), c = new FakeClient();
			int changed = 0;
			// Each focused Add raises OnClientChanged once, so three adds give 3, and focus sits
			// on the newest entry, index 2.
			history.OnClientChanged += delegate { changed++; };
			history.Add(a, true);
			history.Add(b, true);
			history.Add(c, true);
			Assert.Equal(3, changed);
			Assert.Equal(2, history.FocusedClientIndex);
			// GetPrevClient answers with the entry before the focus. The test moves the focus
			// itself with FocusByClient before it asks again.
			Assert.Same(b, history.GetPrevClient());
			history.FocusByClient(b);
			Assert.Same(a, history.GetPrevClient());
			Assert.Same(c, history.GetNextClient());
		}

		[Fact]
		public void AddingAfterGoingBackCutsTheForwardPart()
		{
			ClientHistory history = new ClientHistory();
			FakeClient a = new FakeClient(), b = new FakeClient(), c = new FakeClient(), d = new FakeClient();
			List<object> removed = new List<object>();
			// The sender of OnClientRemoved is the history entry, not the client, so the test
			// unwraps ClientControl.
			history.OnClientRemoved += delegate(object sender, EventArgs e) { removed.Add(((ClientHistoryParam)sender).ClientControl); };
			history.Add(a, true);
			history.Add(b, true);
			history.Add(c, true);
			history.FocusedClientIndex = 0;
			// With the focus at 0, adding d drops the entries after it, b and then c in that
			// order, even through the add that raises no change event. The result is a, d with the
			// focus on d.
			history.AddWithoutChangeEvent(d, true);
			Assert.Equal(new object[] { b, c }, removed.ToArray());
			Assert.Equal(2, history.Count);
			Assert.Same(d, history[1].ClientControl);
			Assert.Equal(1, history.FocusedClientIndex);
		}

		[Fact]
		public void UnfocusedAddKeepsFocusAndClearReportsEachEntry()
		{
			ClientHistory history = new ClientHistory();
			FakeClient a = new FakeClient(), b = new FakeClient();
			history.Add(a, true);
			// An add with false appends without moving the focus off a.
			history.Add(b, false);
			Assert.Equal(0, history.FocusedClientIndex);
			int removed = 0;
			// Clear reports every entry on its own, so two entries give two events.
			history.OnClientRemoved += delegate { removed++; };
			history.Clear();
			Assert.Equal(2, removed);
		}

		[Fact]
		public void UnknownClientOrNoEarlierEntry()
		{
			ClientHistory history = new ClientHistory();
			FakeClient a = new FakeClient();
			history.Add(a, true);
			// With the focus on the first entry there is no earlier one, and asking for it throws
			// instead of returning null.
			Assert.Throws<ArgumentOutOfRangeException>(() => history.GetPrevClient());
			// A client that is not in the history sets the focus to -1, so the next entry is the
			// one at index 0.
			history.FocusByClient(new FakeClient());
			Assert.Equal(-1, history.FocusedClientIndex);
			Assert.Same(a, history.GetNextClient());
		}
	}

	public class CommandBuilderTests
	{
		/// <summary>
		/// Gives the builder a table and a default condition, so that the tests can see that
		/// condition come back after Where.Clear.
		/// </summary>
		private class StatusBuilder : AlredorCommandBuilder
		{
			public StatusBuilder() { TableName = "wks"; DefaultWhere = "wks_status='G'"; }
		}

		[Fact]
		public void SearchWordIsContainedInEachField()
		{
			StatusBuilder builder = new StatusBuilder();
			builder.Where.Clear();
			builder.SearchInFields = "wks_name,wks_nummer";
			// Contained wraps the word in % on both sides. Each field in SearchInFields gets its
			// own condition, and each condition carries the parameter value %X5%.
			builder.AddSearchWordLike("X5", SearchOption.Contained);
			Assert.Contains("wks_name", builder.Where.ToString());
			Assert.Contains("wks_nummer", builder.Where.ToString());
			Assert.Contains("%X5%", builder.Where.Parameters.Values);
		}

		[Fact]
		public void DefaultWhereComesBackAfterClear()
		{
			StatusBuilder builder = new StatusBuilder();
			// Where.ToString puts " WHERE " in front of the conditions, and Clear leaves the
			// default condition in place.
			Assert.Equal(" WHERE wks_status='G'", builder.Where.ToString());
			builder.Where.Add("wks_name='a'");
			builder.Where.Clear();
			Assert.Equal(" WHERE wks_status='G'", builder.Where.ToString());
			// A builder with no default condition and nothing added gives an empty string, not a
			// bare WHERE.
			Assert.Equal(string.Empty, new WksSearchCommandBuilder().Where.ToString());
		}

		[Fact]
		public void FormCaption()
		{
			Assert.Equal("Werkstoff 'X5'", AlredorCommandBuilder.GetFormCaptionText("Werkstoff", "X5"));
			// An empty id gives the title alone. Otherwise the id follows in single quotes.
			Assert.Equal("Werkstoff", AlredorCommandBuilder.GetFormCaptionText("Werkstoff", ""));
		}

		/// <summary>
		/// Traced from the data: one digit, a comma or dot and four digits is an exact number,
		/// searched with a dot (1,4301 becomes 1.4301). Fewer digits after the separator is a
		/// fragment (1,43 becomes 1.43). None of the digits after the comma (1,), five digits
		/// (1,43011), two digits before it (14,301), letters or empty text count, and those texts
		/// are searched unchanged.
		/// </summary>
		[Theory]
		[InlineData("1.4301", WksNummerSearchForm.WksNummerExact, "1.4301")]
		[InlineData("1,4301", WksNummerSearchForm.WksNummerExact, "1.4301")]
		[InlineData("1,43", WksNummerSearchForm.WksNummerFragment, "1.43")]
		[InlineData("1,", WksNummerSearchForm.None, "1,")]
		[InlineData("1,43011", WksNummerSearchForm.None, "1,43011")]
		[InlineData("14,301", WksNummerSearchForm.None, "14,301")]
		[InlineData("X5CrNi", WksNummerSearchForm.None, "X5CrNi")]
		[InlineData("", WksNummerSearchForm.None, "")]
		public void MaterialNumberForms(string text, WksNummerSearchForm form, string searched)
		{
			WksSearchCommandBuilder builder = new WksSearchCommandBuilder(text);
			Assert.Equal(form, builder.IsSuchTextWksNummer());
			Assert.Equal(searched, builder.Suchtext);
		}
	}

	public class DatapoolNodeTests
	{
		private static meldavelLangManager Lang(string culture)
		{
			meldavelLangManager lang = new meldavelLangManager("Alredor.Common.Tests.NoTexts", typeof(DatapoolNodeTests));
			lang.Culture = culture;
			return lang;
		}

		[Fact]
		public void TextPerLanguageWithCountAndNumber()
		{
			meldavelLangManager lang = Lang("de");
			DatapoolNode node = new DatapoolNode(Guid.NewGuid(), true, string.Empty, lang, 1, null, 0);
			node.CountData = 3;
			node.Number = 2;
			node.SetText("Analyse", "Analysis");
			node.SetToolTip("Tipp", "Tip");
			// The shown text is the count, the text for the current culture and the number, joined
			// by spaces.
			Assert.Equal("3 Analyse 2", node.Text);
			Assert.Equal("Tipp", node.ToolTip);
			lang.Culture = "en";
			node.Translate();
			Assert.Equal("3 Analysis 2", node.Text);
			Assert.Equal("Tip", node.ToolTip);
			// With a count of 0 and a number of -1 neither is added, and the text to translate
			// comes back as given.
			node.CountData = 0;
			node.Number = -1;
			node.TextToTranslate = "werkstoffe";
			node.Translate();
			Assert.Equal("werkstoffe", node.Text);
		}
	}

	public class DatapoolNodeCollectionTests
	{
		private static ImageCollection Images(int count)
		{
			ImageCollection images = new ImageCollection();
			for (int i = 0; i < count; i++) images.AddImage(new Bitmap(16, 16));
			return images;
		}

		private static DatapoolNode Node(Guid prg, string text, DatapoolNode parent)
		{
			meldavelLangManager lang = new meldavelLangManager("Alredor.Common.Tests.NoTexts", typeof(DatapoolNodeCollectionTests));
			return new DatapoolNode(prg, parent == null, text, lang, 1, parent, 0);
		}

		[Fact]
		public void IdsLookupsAndDelete()
		{
			Guid prg = Guid.NewGuid();
			DatapoolNodeCollection nodes = new DatapoolNodeCollection(Images(2));
			DatapoolNode root = Node(prg, "root", null);
			// AddNode returns the new node's id, counting up from 1 in the order of adding.
			Assert.Equal(1, nodes.AddNode(root));
			DatapoolNode child = Node(prg, "child", root);
			child.DataSourceId = Guid.NewGuid();
			child.DatapoolIdent = (int)DatapoolIdent.Wks_Analysen;
			Assert.Equal(2, nodes.AddNode(child));
			Assert.Equal(1, nodes.GetSubNodesCount(root));
			Assert.Same(child, nodes.GetItemById(2));
			Assert.Same(child, nodes.GetDatapoolNode(child.DataSourceId));
			Assert.Same(child, nodes.GetDatapoolNode((int)DatapoolIdent.Wks_Analysen));
			Assert.Null(nodes.GetDatapoolNode(Guid.NewGuid()));
			// Deleting the root by id removes only that node, so its child stays as the single
			// entry.
			nodes.DeleteNode(1);
			Assert.Null(nodes.GetItemById(1));
			Assert.Single(nodes);
		}

		[Fact]
		public void AddedNodesGetNewIdsAndImageOffsets()
		{
			Guid prg = Guid.NewGuid();
			DatapoolNodeCollection main = new DatapoolNodeCollection(Images(2));
			main.AddNode(Node(prg, "a", null));
			DatapoolNodeCollection other = new DatapoolNodeCollection(Images(3));
			DatapoolNode b = Node(prg, "b", null);
			other.AddNode(b);
			// Merging appends the other collection's 3 images to main's 2 and gives b the next
			// free id in main, 2.
			main.AddDatapoolNodes(other);
			Assert.Equal(5, main.DatapoolImages.Images.Count);
			Assert.Equal(2, b.Id);
			// b's image index moves up by the number of images main had before the merge, 2, on
			// top of the 1 it was created with.
			Assert.Equal(2 + 1, b.ImageIndex);

			DatapoolNodeCollection empty = new DatapoolNodeCollection();
			DatapoolNode c = Node(prg, "c", null);
			DatapoolNodeCollection third = new DatapoolNodeCollection(Images(1));
			third.AddNode(c);
			// A collection without images takes over the other's image collection itself, so c's
			// image index stays 1.
			empty.AddDatapoolNodes(third);
			Assert.Same(third.DatapoolImages, empty.DatapoolImages);
			Assert.Equal(1, c.ImageIndex);

			DatapoolNodeCollection withoutImages = new DatapoolNodeCollection();
			withoutImages.AddNode(Node(prg, "d", null));
			// Merging a collection with no images still adds its node, and main's images stay at
			// 5.
			main.AddDatapoolNodes(withoutImages);
			Assert.Equal(3, main.Count);
			Assert.Equal(5, main.DatapoolImages.Images.Count);
		}
	}

	public class SearchResultPoolTests
	{
		[Fact]
		public void FirstViewWithDataIsMarked()
		{
			SearchResultPool2 pool = new SearchResultPool2();
			// Only the first view built with a non-zero argument gets the select mark, here the
			// one at index 1, not the later one at index 2. A view added with true is marked
			// whatever its argument.
			pool.Add(new FakeClient(0));
			Assert.False(pool.IsDataFound);
			pool.Add(new FakeClient(2));
			pool.Add(new FakeClient(5));
			// Adding a view with true marks it even when it holds 0.
			pool.Add(new FakeClient(0), true);
			Assert.False(pool[0].IsClientControlToSelect);
			Assert.True(pool[1].IsClientControlToSelect);
			Assert.False(pool[2].IsClientControlToSelect);
			Assert.True(pool[3].IsClientControlToSelect);
			Assert.True(pool.IsDataFound);
		}
	}

	public class OptionsHelperTests
	{
		[Fact]
		public void CreateReachesTheHandlers()
		{
			object seen = null;
			EventHandler handler = delegate(object sender, EventArgs e) { seen = sender; };
			OptionsHelper.Create += handler;
			// OnCreate passes its argument on to the handlers as the sender.
			OptionsHelper.OnCreate(this);
			OptionsHelper.Create -= handler;
			Assert.Same(this, seen);
			// With the handler removed there is none left, and OnCreate must still return without
			// throwing.
			OptionsHelper.OnCreate(this);
		}
	}
}
