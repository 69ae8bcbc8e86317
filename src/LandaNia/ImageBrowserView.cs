/*
 * A thumbnail list view that widens the selection to whole chains of linked clips and passes them
 * between views by drag and drop under one custom data format. GetSelectedItems gathers every clip
 * in each selected clip's chain and returns them in list order with their track paths. OnItemDrag
 * sends that list, and setDropEffect accepts only the same format. OnDrawItem paints a centred
 * thumbnail with the name at the bottom, and it takes effect only when OwnerDraw is on.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LandaNia
{
    /// <summary>
    /// クリップのサムネイル一覧（ソースビュー・アーカイブビュー共通）
    /// </summary>
    public class ImageBrowserView : ListView
    {
        /// <summary>
        /// ドラッグ・クリップボードで選択クリップを受け渡すデータ形式名
        /// </summary>
        public const string DALVITRO4KImageItem = "LandaNia.ImageItem.ImageItem";

        /// <summary>
        /// 選択クリップのドラッグを許可する
        /// </summary>
        [DefaultValue(false)]
        public bool AllowDragItem { get; set; }

        public ImageBrowserView()
            : base()
        {
            // Double buffering avoids flicker while the owner-drawn thumbnails repaint.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// 選択クリップを、連結されたクリップの先頭から最後まで広げてリストの順に返す。
        /// pathsには各クリップのA～Dトラックのパスをその順に入れる
        /// </summary>
        public void GetSelectedItems(out List<ImageItem.ImageItem> items, out List<string> paths)
        {
            // A set keeps each clip once when several selected clips belong to the same chain.
            HashSet<ImageItem.ImageItem> chainItems = new HashSet<ImageItem.ImageItem>();
            foreach (ImageItem.ImageItem item in SelectedItems)
            {
                ImageItem.ImageItem first = item;
                // Walking back to the chain head means that selecting a middle clip still brings
                // in its predecessors.
                while (first.PreviousImageItem != null)
                {
                    first = first.PreviousImageItem;
                }
                for (ImageItem.ImageItem each = first; each != null; each = each.NextImageItem)
                {
                    chainItems.Add(each);
                }
            }

            items = new List<ImageItem.ImageItem>();
            paths = new List<string>();
            // Iterating Items rather than the set gives view order, not selection order. Chain
            // members that are not in Items are left out.
            foreach (ImageItem.ImageItem item in Items)
            {
                if (chainItems.Contains(item))
                {
                    items.Add(item);
                    // paths holds each clip's FileURLs back to back, in the same order as items.
                    paths.AddRange(item.FileURLs);
                }
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (AllowDragItem && SelectedItems.Count > 0)
            {
                List<ImageItem.ImageItem> items;
                List<string> paths;
                GetSelectedItems(out items, out paths);
                // Only the clip list travels in the drag data, and the paths are not used here.
                DoDragDrop(new DataObject(DALVITRO4KImageItem, items), DragDropEffects.Copy);
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            setDropEffect(drgevent);
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            setDropEffect(drgevent);
            base.OnDragOver(drgevent);
        }

        // クリップのデータだけ受け付ける
        private void setDropEffect(DragEventArgs drgevent)
        {
            // Both enter and over reset the effect, so anything other than clip data, files for
            // example, is refused.
            if (AllowDrop && drgevent.Data.GetDataPresent(DALVITRO4KImageItem))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// サムネイルとクリップ名を描く。選択中のアイテムは背景を強調する
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            Color textColor = ForeColor;
            if (e.Item.Selected)
            {
                using (Brush brush = new SolidBrush(SystemColors.Highlight))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                textColor = SystemColors.HighlightText;
            }

            int textHeight = Font.Height + 2;
            // The index check skips the thumbnail for items that have no image or an index past
            // the list, and only the name is drawn.
            if (LargeImageList != null && e.Item.ImageIndex >= 0 && e.Item.ImageIndex < LargeImageList.Images.Count)
            {
                Size imageSize = LargeImageList.ImageSize;
                // The image is centred horizontally and placed 2 pixels below the top. The text
                // strip takes one font height plus 2 pixels at the bottom.
                int x = bounds.X + (bounds.Width - imageSize.Width) / 2;
                int y = bounds.Y + 2;
                e.Graphics.DrawImage(LargeImageList.Images[e.Item.ImageIndex], new Rectangle(new Point(x, y), imageSize));
            }

            Rectangle textBounds = new Rectangle(bounds.X, bounds.Bottom - textHeight, bounds.Width, textHeight);
            TextRenderer.DrawText(e.Graphics, e.Item.Text, Font, textBounds, textColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);

            // The base call comes after the custom painting, so DrawItem handlers draw over it.
            base.OnDrawItem(e);
        }
    }
}
