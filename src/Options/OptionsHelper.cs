/*
 * Holds a static Create event that OnCreate raises with the given sender and null EventArgs;
 * nothing happens when there are no subscribers.
 */
using System;
using System.Windows.Forms;

using TaldaVo.Data;

namespace Alredor.Common.Options
{
    public static class OptionsHelper
    {
        public static event EventHandler Create;

        public static void OnCreate(Object sender)
        {
            if (Create != null)
            { 
                Create(sender, null);
            }
        }
    }
}
