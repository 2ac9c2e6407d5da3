using System;
using System.Drawing;
using Alredor.Common;
using Alredor.Common.AlredorGrid;
using Alredor.Common.ClientControl;
using Alredor.Common.Navigation;

namespace Alredor.Common.Tests
{
	/// <summary>A caller's view as far as the history and the result pool see it.</summary>
	public class FakeClient : ISearchResultClientControl
	{
		public int DataCount;
		public FakeClient(int dataCount = 0) { DataCount = dataCount; }
		public IDockControl CalculateDockControl { get { return null; } }
		public string CaptionForHistoryItem { get; set; }
		public DatapoolParam DatapoolParam { get; set; }
		public IDockControl DetailDockControl { get { return null; } }
		public Image LargeCaptionImage { get; set; }
		public void ClientAdded() { }
		public void ClientActivated() { }
		public void ClientLeave() { }
		public void Translate() { }
		public IAlredorGridControl GridControl { get { return null; } }
		public SearchResultItem SearchResultItem { get { return null; } }
		public int GetDataCount() { return DataCount; }
	}
}
