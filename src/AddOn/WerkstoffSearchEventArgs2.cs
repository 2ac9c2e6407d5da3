/*
 * Event data carrying a search text, which handlers may replace through the setter, and a
 * read-only reference to a SearchResultPool2 set at construction.
 */
using System;
using System.Windows.Forms;

using Alredor.Common.ClientControl;
using Alredor.Common.Suche;

namespace Alredor.Common.AddOn
{
    public class WerkstoffSearchEventArgs2 : EventArgs
    {
        private String _suchtext;
        private SearchResultPool2 _searchResultPool;

        public WerkstoffSearchEventArgs2(String suchtext, SearchResultPool2 searchResultPool)
        {
            _suchtext = suchtext;
            _searchResultPool = searchResultPool;
        }

        public String Suchtext
        {
            get { return _suchtext; }
            set { _suchtext = value; }
        }

        public SearchResultPool2 SearchResultPool
        {
            get { return _searchResultPool; }
        }
    }
}
