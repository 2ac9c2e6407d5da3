/*
 * Event data that hands a NavigationControl, set at construction, to handlers through a read-only
 * property.
 */
using System;
using System.Windows.Forms;

using Alredor.Common.Navigation;

namespace Alredor.Common.AlredorForm
{
    public class NavigationEventArgs : EventArgs
    {
        NavigationControl _nc;

        public NavigationEventArgs(NavigationControl nc)
        {
            _nc = nc;
        }

        public NavigationControl NavigationControl
        {
            get { return _nc; }
        }

    }
}
