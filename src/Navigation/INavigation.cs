/*
 * Describes the navigation panel: datapool tab pages and search result items, a tree of datapool
 * nodes built from a source row, and moving between nodes by Guid or DatapoolParam. Refresh and
 * deletion address a datapool by Guid, and RefreshDatapool runs with or without firing a change
 * event.
 */
using System;
using Alredor.Common.Datapool;
using System.Data;
using Alredor.Common.ClientControl;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace Alredor.Common.Navigation {
    public interface INavigation {
        DataRow DatapoolSourceRow { get; }
        void AddDatapoolTabPage(Image image, DatapoolControl dpControl, Guid dpId, bool showAllDatapoolNodes);
        void AddSearchResultItem(SearchResultItem searchResultItem);

        void SetDatapool(DatapoolNodeCollection nodes, DataRow sourceRow, string caption);
        void DeleteSelectedNodes(Guid prgDatapoolIdent);
        DatapoolControl GetDatapoolControl(Guid prgDatapoolId);
        /// <summary>
        /// Looks nodes up by an int id, unlike the Guid ids used by the other members.
        /// </summary>
        TreeListNode GetTreeListNodeById(int datapoolNodeId);

        void GoToNode(Guid sourceId);
        void GoToNode(DatapoolParam dpParam);
        void GoToNodeWithoutAction(DatapoolParam dpParam);
        void OnRemove();
        void RefreshResultpool();
        void RefreshDatapool(bool fireDatapoolChangeEvent);
        void RefreshDatapool(bool fireDatapoolChangeEvent, Guid prgDatapoolId);
        void Translate();
    }
}
