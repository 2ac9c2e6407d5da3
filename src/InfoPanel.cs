/*
 * Toolbox-visible subclass of NotePanel8_1 that adds no behavior of its own.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Frames;

namespace Alredor.Common
{
    [ToolboxItem(true)]
    public class InfoPanel : NotePanel8_1
    {
        public InfoPanel()
        {
        }
    }
}
