/*
 * Event data carrying a material DataRow and a datapool node collection, both fixed by the
 * constructor and exposed read-only.
 */
using System;

namespace Alredor.Common.Datapool
{
	public class WksDatapoolEventArgs : EventArgs
	{
		private System.Data.DataRow _wksRow;
		private DatapoolNodeCollection _datapoolNodeCollection;

		public WksDatapoolEventArgs(System.Data.DataRow wksRow, DatapoolNodeCollection nodes)
		{
			_wksRow = wksRow;
			_datapoolNodeCollection = nodes;
		}

		public DatapoolNodeCollection DatapoolNodeCollection
		{
			get { return _datapoolNodeCollection; }
		}

		public System.Data.DataRow WksRow
		{
			get{return _wksRow;}
		}
	}
}
