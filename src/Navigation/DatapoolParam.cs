/*
 * Holds a datapool node and its tree list node together so they can be passed as one parameter;
 * both fields stay null unless the second constructor sets them.
 */
using Alredor.Common.Datapool;
using DevExpress.XtraTreeList.Nodes;

namespace Alredor.Common.Navigation
{
	/// <summary>
	/// Parameterklasse für die Datapools 
	/// </summary>
	public class DatapoolParam
	{
		#region Variablen
		public TreeListNode DatapoolTreeListNode;
		public DatapoolNode DatapoolNode;
		#endregion

		#region Konstruktoren
		public DatapoolParam()
		{
			DatapoolTreeListNode = null;
			DatapoolNode = null;
		}

		public DatapoolParam(DatapoolNode dpNode, TreeListNode datapoolTreeListNode)
		{
			DatapoolTreeListNode = datapoolTreeListNode;
			DatapoolNode = dpNode;
		} 
		#endregion
	}
}
