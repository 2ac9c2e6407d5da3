/*
 * Collects search results from several client controls and marks which of them should be selected.
 * The one-argument Add marks the first control that reports data and then stops marking. The
 * two-argument Add takes the mark from the caller and leaves the pool's flag unchanged.
 */
using Alredor.Common.ClientControl;
using Alredor.Common.AlredorForm;
using System.Collections;

namespace Alredor.Common.Suche
{
	public class SearchResultPool2 : System.Collections.CollectionBase
	{
        private IAlredorFormDatapool2 _parentForm;
		/// <summary>
		/// Set once the one-argument Add has marked a result; it is never reset for the life of the
		/// pool.
		/// </summary>
		private bool _isSetClientControlToSelect;

		public SearchResultPool2()
		{
			_isSetClientControlToSelect = false;
		}

		/// <summary>
		/// Liefert Suchkriterium für Parameter index
		/// </summary>
		public SearchResult2 this[int index]
		{
			get {return (SearchResult2)List[index];}
		}

		public IAlredorFormDatapool2 ParentForm 
		{
			get {return this._parentForm;}
			set {this._parentForm = value;}
		}

		private void Add(
			SearchResult2 searchResult)
		{
			this.List.Add(searchResult);
		}
		
		public void Add (
			ISearchResultClientControl scc)
		{
			SearchResult2 searchResult = new SearchResult2(scc, false);

			// For example, adding controls with 0, 3 and 5 records marks only the second one.
			if (!_isSetClientControlToSelect)
				if (scc.GetDataCount() > 0)
				{
					searchResult.IsClientControlToSelect = true;
					_isSetClientControlToSelect = true;
				}

			this.Add(searchResult);
		}

		public void Add (
			ISearchResultClientControl scc,
			bool isClientControlToSelect)
		{
			// Marking a result here does not set _isSetClientControlToSelect, so a later
			// one-argument Add can still mark another result.
			SearchResult2 searchResult = new SearchResult2(scc, isClientControlToSelect);
			
			this.Add(searchResult);
		}


		/// <summary>
		/// Asks each result for its data count and stops at the first one above zero; an empty pool
		/// gives false.
		/// </summary>
		public bool IsDataFound
		{
			get
			{
				bool retVal = false;

				foreach (SearchResult2 cs in this.List)
					if (cs.SearchClientControl.GetDataCount()>0)
					{
						retVal = true;
						break;
					}

				return retVal;
			}
		}
	}
}
