/*
 * A group control that stacks search-result links one below another and grows its own height by
 * ItemHeight for each link it adds.
 */
using System.Drawing;

namespace Alredor.Common.Navigation
{
    public class SearchResultControl : DevExpress.XtraEditors.GroupControl
    {
        private int _itemHeight = 25;

        public SearchResultControl()
        {
        }

        public int ItemHeight
        {
            get { return this._itemHeight; }
            set { this._itemHeight = value; }
        }

        public SearchResultItemLink AddSearchResult(Image image, string text, object tag)
        {
            int titleBarHeight = 27;
            SearchResultItemLink item = new SearchResultItemLink();
            item.Appearance.Image = image;
            item.BackColor = Color.Transparent;
            item.Text = text;
            item.Tag = tag;
            // The offset counts all child controls, not just result links. With ItemHeight 25 and
            // two existing children, y = 50 + 27 + 3 = 80.
            int posY = this._itemHeight * base.Controls.Count;
            item.Location = new Point(10, posY + titleBarHeight+3);
            // The link is 10 pixels in from each side and anchored left and right, so it stretches
            // with the box.
            item.Size = new Size(base.Size.Width - 20, _itemHeight);
            item.Anchor = (System.Windows.Forms.AnchorStyles.Top 
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right);
            base.Controls.Add(item);
            // die Breite wird automatisch auf die Elternbreite eingestellt also nur die Höhe einstellen.
            base.Size = new Size(base.Width, base.Height + _itemHeight);
            return item;
        }
    }
}
