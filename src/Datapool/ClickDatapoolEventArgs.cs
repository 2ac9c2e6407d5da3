/*
 * Event data for a datapool click: the clicked DatapoolNode is fixed at construction, and a client
 * control can be attached afterwards.
 */
using System;
using Alredor.Common.ClientControl;

namespace Alredor.Common.Datapool
{
    public class ClickDatapoolEventArgs : EventArgs
    {
        private IClientControl _clientControl;
        private DatapoolNode _datapoolNode;

        public ClickDatapoolEventArgs(DatapoolNode datapoolNode)
        {
            this._datapoolNode = datapoolNode;
        }

        /// <summary>
        /// Stays null until a handler or caller sets it.
        /// </summary>
        public IClientControl ClientControl
        {
            get { return this._clientControl; }
            set { this._clientControl = value; }
        }

        public DatapoolNode DatapoolNode
        {
            get { return this._datapoolNode; }
        }
    }
}
