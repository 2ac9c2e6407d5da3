/*
 * Value pair of a search result client control and a flag telling whether that control is to be
 * selected; a default instance holds null and false.
 */
using System;

using Alredor.Common.ClientControl;

namespace Alredor.Common.Suche
{
    public struct SearchResult2
    {
        public ISearchResultClientControl SearchClientControl;
        public Boolean IsClientControlToSelect;

        public SearchResult2(ISearchResultClientControl clientControl, Boolean isClientControlToSelect) 
        {
            this.SearchClientControl = clientControl;
            this.IsClientControlToSelect = isClientControlToSelect;
        }

    }
}
