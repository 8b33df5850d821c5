// Stand-in for the GdPicture.NET 10 SDK's ThumbnailEx: a ListView (Controls[0]) with one item per
// page, each image the stand-in's plain page drawing (GdPicturePDF.DrawPlainPage). Items can be
// selected, clicked to show their page in the linked GdViewer, and dragged to another place. The
// properties that only the designer sets are kept and do nothing; check boxes, annotations, hot
// tracking and the SDK's own file drops are left out.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GdPicture10
{
    public class ThumbnailEx : UserControl
    {
        public delegate void ItemClickedEventHandler(int Idx, MouseButton Button);
        public delegate void ItemSelectionChangedEventHandler(int Idx, bool Selected);
        public delegate void ItemMovedEventHandler(int srcIdx, int dstIdx);
        public event ItemClickedEventHandler ItemClicked;
        public event ItemSelectionChangedEventHandler ItemSelectionChanged;
        public event ItemMovedEventHandler ItemMoved;

        private readonly ListView list = new ListView();
        private readonly ImageList images = new ImageList();
        private GdPicturePDF document;
        private GdViewer viewer;
        private int dragIndex = -1;

        public ThumbnailEx()
        {
            images.ColorDepth = ColorDepth.Depth24Bit;
            list.Dock = DockStyle.Fill;
            list.LargeImageList = images;
            list.HideSelection = false;
            list.AllowDrop = true;
            list.MouseUp += new MouseEventHandler(list_MouseUp);
            list.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(list_ItemSelectionChanged);
            list.ItemDrag += new ItemDragEventHandler(list_ItemDrag);
            list.DragEnter += new DragEventHandler(list_DragOver);
            list.DragOver += new DragEventHandler(list_DragOver);
            list.DragDrop += new DragEventHandler(list_DragDrop);
            Controls.Add(list);
        }

        public bool AllowDropFiles { get; set; }
        public bool AllowMoveItems { get; set; }
        public bool CheckBoxes { get; set; }
        public int CheckBoxesMarginLeft { get; set; }
        public int CheckBoxesMarginTop { get; set; }
        public bool DisplayAnnotations { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public bool HotTracking { get; set; }
        public bool LockGdViewerEvents { get; set; }
        public bool OwnDrop { get; set; }
        public bool PauseThumbsLoading { get; set; }
        public bool PreloadAllItems { get; set; }
        public bool RotateExif { get; set; }
        public Color SelectedThumbnailBackColor { get; set; }
        public bool ShowText { get; set; }
        public int TextMarginLeft { get; set; }
        public int TextMarginTop { get; set; }
        public ThumbnailAlignment ThumbnailAlignment { get; set; }
        public Color ThumbnailBackColor { get; set; }
        public bool ThumbnailBorder { get; set; }
        public Size ThumbnailSize { get; set; }
        public Size ThumbnailSpacing { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }

        public bool MultiSelect
        {
            get { return list.MultiSelect; }
            set { list.MultiSelect = value; }
        }

        public int ItemCount
        {
            get { return list.Items.Count; }
        }

        /// <summary>
        /// One item per page of the viewer's document; a click on an item shows its page there, and
        /// while the items show the viewer's document, the selection follows the viewer's page.
        /// </summary>
        public void LoadFromGdViewer(GdViewer gdViewer)
        {
            if (viewer != null)
                viewer.PageChanged -= new GdViewer.PageChangedEventHandler(viewer_PageChanged);
            viewer = gdViewer;
            viewer.PageChanged += new GdViewer.PageChangedEventHandler(viewer_PageChanged);
            LoadFromGdPicturePDF(viewer.Document);
        }

        public void LoadFromGdPicturePDF(GdPicturePDF pdf)
        {
            ClearAllItems();
            document = pdf;
            images.ImageSize = ThumbnailSize;
            for (int i = 0; i < pdf.GetPageCount(); i++)
            {
                images.Images.Add(DrawPage(i + 1));
                list.Items.Add((i + 1).ToString(), i);
            }
            if (viewer != null)
                viewer_PageChanged();
        }

        public void ClearAllItems()
        {
            list.Items.Clear();
            images.Images.Clear();
        }

        public bool GetItemSelectState(int index)
        {
            return index >= 0 && index < ItemCount && list.Items[index].Selected;
        }

        public void SetItemSelectState(int index, bool selected)
        {
            if (index >= 0 && index < ItemCount)
                list.Items[index].Selected = selected;
        }

        public void RemoveItem(int index)
        {
            list.Items.RemoveAt(index);
        }

        /// <summary>
        /// Draws page index + 1 again.
        /// </summary>
        public void RedrawItem(int index)
        {
            images.Images.Add(DrawPage(index + 1));
            list.Items[index].ImageIndex = images.Images.Count - 1;
        }

        public void SetItemText(int index, string text)
        {
            // Mono's ListView lays a changed caption out again only at the end of an update.
            list.BeginUpdate();
            list.Items[index].Text = text;
            list.EndUpdate();
        }

        /// <summary>
        /// The item at a point of this control, or -1.
        /// </summary>
        public int GetItemAt(int x, int y)
        {
            Point p = ToList(x, y);
            ListViewItem item = list.GetItemAt(p.X, p.Y);
            return item == null ? -1 : item.Index;
        }

        /// <summary>
        /// The nearest item below or above a point of this control, or -1.
        /// </summary>
        public int FindNearestItem(SearchDirectionHint direction, int x, int y)
        {
            Point p = ToList(x, y);
            int found = -1;
            int best = int.MaxValue;
            foreach (ListViewItem item in list.Items)
            {
                int distance = direction == SearchDirectionHint.Down ? item.Bounds.Top - p.Y : p.Y - item.Bounds.Bottom;
                if (distance >= 0 && distance < best)
                {
                    best = distance;
                    found = item.Index;
                }
            }
            return found;
        }

        private Point ToList(int x, int y)
        {
            return list.PointToClient(PointToScreen(new Point(x, y)));
        }

        private Bitmap DrawPage(int page)
        {
            Bitmap bitmap = new Bitmap(ThumbnailSize.Width, ThumbnailSize.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(ThumbnailBackColor);
                document.DrawPlainPage(g, page, new Rectangle(Point.Empty, ThumbnailSize));
            }
            return bitmap;
        }

        private void viewer_PageChanged()
        {
            int index = viewer.CurrentPage - 1;
            if (!LockGdViewerEvents && viewer.Document == document && !GetItemSelectState(index))
            {
                for (int i = 0; i < ItemCount; i++)
                    SetItemSelectState(i, i == index);
            }
        }

        private void list_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem item = list.GetItemAt(e.X, e.Y);
            if (item == null)
                return;
            MouseButton button = e.Button == MouseButtons.Right ? MouseButton.Right : MouseButton.Left;
            if (button == MouseButton.Left && viewer != null)
                viewer.DisplayPage(item.Index + 1);
            if (ItemClicked != null)
                ItemClicked(item.Index, button);
        }

        private void list_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(e.ItemIndex, e.IsSelected);
        }

        private void list_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!AllowMoveItems)
                return;
            dragIndex = ((ListViewItem)e.Item).Index;
            list.DoDragDrop(list.SelectedItems, DragDropEffects.Move);
            dragIndex = -1;
        }

        private void list_DragOver(object sender, DragEventArgs e)
        {
            if (dragIndex >= 0 && e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The dragged item takes the place of the item it is dropped on.
        /// </summary>
        private void list_DragDrop(object sender, DragEventArgs e)
        {
            if (dragIndex < 0 || !e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                return;
            Point p = list.PointToClient(new Point(e.X, e.Y));
            ListViewItem target = list.GetItemAt(p.X, p.Y);
            if (target == null || target.Index == dragIndex)
                return;
            int to = target.Index;
            ListViewItem item = list.Items[dragIndex];
            list.Items.RemoveAt(dragIndex);
            list.Items.Insert(to, item);
            if (ItemMoved != null)
                ItemMoved(dragIndex, to);
        }
    }
}
