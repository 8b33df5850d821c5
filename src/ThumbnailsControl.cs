/*
 * Shows the pages of a GdPicture PDF as a horizontal strip of square thumbnails inside an
 * auto-scrolling panel, each thumbnail a picture box with a caption label. The strip holds a
 * window of at most lockCount pages starting at page lockBase. Setting the document or the window,
 * or calling Refresh, clears the strip and queues a rebuild on a short timer; the rebuild renders
 * each page, reports progress and then selects a page. Box tags hold window-relative slots while
 * public members take and report 0-based document pages, so lockBase is added or subtracted
 * wherever the two meet. Clicks select one box or, with Ctrl or Shift, several, and dragging a box
 * reorders the pages both in the document and in the strip.
 */
namespace ExtendedPDFViewer {
    using System.Threading;
    using System.Drawing.Imaging;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System;
    using GdPicture10;


    /// <summary>
    /// Box tags run 0..n-1 and caption tags 1..n, both by slot in the window; layout, drop
    /// detection and caption renumbering all rely on that.
    /// </summary>
    public class ThumbnailsControl : UserControl {
        private GdPicturePDF pdfDoc = null;

        /// <summary>
        /// First document page (0-based) shown in the first slot; selectedIndex and box tags are
        /// stored relative to it.
        /// </summary>
        private int lockBase = 0; // lock base
        /// <summary>
        /// Largest number of boxes built; zero or less shows the whole document.
        /// </summary>
        private int lockCount = 5; // lock count
        /// <summary>
        /// Screen position of the cursor at the last drag step, shifted along with any scrolling so
        /// the next step's delta stays correct.
        /// </summary>
        private Point crtPoint = Point.Empty;
        /// <summary>
        /// Panel location of the dragged box when the drag began, kept in step with scrolling;
        /// MouseUp uses it to put the box back and to measure the box at its original slot.
        /// </summary>
        private Point crtLocation = Point.Empty;
        /// <summary>
        /// Picture boxes in slot order, so a box's list index equals its tag.
        /// </summary>
        private List<PictureBox> thumbs = new List<PictureBox>();
        /// <summary>
        /// Boxes in the current multiselection; GetSelectedPages, ShowMulti and the Shift and Ctrl
        /// clicks read or rebuild it.
        /// </summary>
        private List<Control> selectedThumbs = new List<Control>();

        internal Size oldSize = Size.Empty;
        private int crt = 0;
        private int total = 1;
        private int crtWidth = 0;
        /// <summary>
        /// Horizontal scroll maximum captured when a drag starts; it bounds auto-scrolling to the
        /// right.
        /// </summary>
        private int crtScroll = 0;

        /// <summary>
        /// Set to stop a running build before its next box; cleared when a queued build starts.
        /// </summary>
        private bool cancelShow = false;
        /// <summary>
        /// True while ShowThumbsWork runs; a timer tick that sees it waits for a later tick.
        /// </summary>
        private bool showingThumbs = false;

        private System.ComponentModel.IContainer components = null;
        private Panel panelThumbs;

        public ThumbnailsControl() {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// Converts each selected box's slot to a document page by adding lockBase, then sorts
        /// ascending, so click order does not matter. Example: with lockBase 10 and slots 3 and 1
        /// selected, the result is {11, 13}.
        /// </summary>
        public int[] GetSelectedPages() {
            List<int> pages = new List<int>();
            foreach (Control c in this.selectedThumbs) {
                pages.Add(this.lockBase + (int)c.Tag);
            }
            pages.Sort();
            return pages.ToArray();
        }
        public int LockCount {
            get { return this.lockCount; }
            // Changing the count sends the window back to the document start, clears the selection
            // index and rebuilds, selecting page 0.
            set {
                this.lockCount = value;
                this.lockBase = 0;
                if (pdfDoc != null) {
                    this.ResetThumbs();
                    this.selectedIndex = -1;
                    this.ShowThumbs(0);
                }
            }
        }
        /// <summary>
        /// Setting the base rebuilds the strip from that page and selects it; ShowThumbsWork cuts
        /// the window at the document's last page.
        /// </summary>
        public int LockBase {
            get { return this.lockBase; }
            set {
                this.lockBase = value;
                if (this.pdfDoc != null) {
                    this.ResetThumbs();
                    this.ShowThumbs(this.lockBase);
                }
            }
        }
        private int selectedIndex = -1;

        public int SelectedIndex {
            get { return this.selectedIndex; }
        }

        /// <summary>
        /// With no selection selectedIndex is -1, so this gives lockBase - 1.
        /// </summary>
        public int SelectedPage {
            get { return this.selectedIndex + this.lockBase; }
        }
        public GdPicturePDF PdfDoc {
            get { return this.pdfDoc; }
            // Selection and boxes are cleared and lockBase reset before the new document is
            // stored; a null document leaves the strip empty.
            set {
                this.selectedThumbs.Clear();
                this.ResetThumbs();
                this.lockBase = 0;
                this.pdfDoc = value;
                if (value != null) {
                    try {
                        // switch pdf doc
                        this.ShowThumbs(0);
                    } catch { }
                }
            }
        }
        /// <summary>
        /// ShowMulti then paints every box unselected and reports -1 as the new selection.
        /// </summary>
        public void ClearSelection() {
            this.selectedThumbs.Clear();
            this.ShowMulti();
        }

        /// <summary>
        /// Shifts images one slot left from the deleted page. If the window now runs past the
        /// document's last page, the last box and one label are removed. Otherwise the last slot is
        /// filled from the page now at its position.
        /// </summary>
        public void DeletePage(int pageIndex) {
            // pageIndex is zero based
            int size = this.ClientRectangle.Height - 22 - SystemInformation.HorizontalScrollBarHeight;
            int i;
            if (pageIndex < this.lockBase) {
                // a page before the window shifts every box, as the window's first page would
                pageIndex = this.lockBase;
            }
            // Copies each image one slot left, from the deleted page's slot up to the last slot,
            // so the last box keeps its old image until it is handled below. Example: with
            // lockBase 0 and five boxes, deleting page 1 copies slots 2, 3 and 4 into 1, 2 and 3.
            for (i = pageIndex; i < this.lockBase + this.thumbs.Count - 1; i++) {
                this.thumbs[i - this.lockBase].Image = this.thumbs[i + 1 - this.lockBase].Image;
            }

            // The page count is read from the document as it stands now, so when the window
            // reaches past the new last page the strip shrinks by one box.
            if (this.lockBase + this.thumbs.Count > this.pdfDoc.GetPageCount()) {
                // remove last thumbnail
                for (i = 0; i < this.panelThumbs.Controls.Count; i++) {
                    // The caption removed is the one tagged with the deleted slot plus one, the
                    // caption under that slot; the remaining captions are renumbered and moved
                    // below.
                    if (this.panelThumbs.Controls[i].GetType() == typeof(Label) && ((int)this.panelThumbs.Controls[i].Tag) == (pageIndex - this.lockBase + 1)) {
                        this.panelThumbs.Controls.RemoveAt(i);
                        break;
                    }
                }
                this.panelThumbs.Controls.Remove(this.thumbs[thumbs.Count - 1]);
                this.thumbs.RemoveAt(this.thumbs.Count - 1);
            } else {
                // reload last thumbnail
                this.thumbs[this.thumbs.Count - 1].Image = this.GetThumbnail(this.lockBase + this.thumbs.Count - 1, size - 10);
            }

            int count = this.pdfDoc.GetPageCount();
            // change numbers
            int j = 1;
            Label l;
            // Captions are renumbered 1, 2, ... in the order they sit in the panel's collection,
            // which is the order they were added. Each one is moved under the slot of its number,
            // at the box's bottom edge 4 + size, so the gap left by a removed caption closes.
            foreach (Control c in this.panelThumbs.Controls) {
                if (c.GetType() == typeof(Label)) {
                    l = (Label)c;
                    l.Text = ExtendedPDFViewer.Properties.Resources.thPage + " " + (j + this.lockBase) + " " + ExtendedPDFViewer.Properties.Resources.thOf + " " + count;
                    l.Location = new Point(4 + (j - 1) * (size + 14), 4 + size);
                    l.Tag = j;
                    j++;
                }
            }
            this.crtWidth = this.Width;
            // After a delete no box is reported as the single selection.
            this.selectedIndex = -1;
        }

        /// <summary>
        /// old is a document page, so the rebuilt strip selects the same page number; with no
        /// selection it passes lockBase - 1.
        /// </summary>
        public override void Refresh() {
            base.Refresh();
            if (this.pdfDoc != null) {
                int old = this.selectedIndex + this.lockBase;
                this.ResetThumbs();
                this.ShowThumbs(old);
            }
        }
        /// <summary>
        /// index is a 0-based document page; pages outside the window have no box and are ignored.
        /// </summary>
        public void ReloadImage(int index) {
            if (index < this.lockBase || index >= this.lockBase + this.thumbs.Count) {
                // the page is not loaded
                return;
            }
            // Same square size as in the build, so the new image fits the box with the same
            // 5-pixel border.
            int size = this.ClientRectangle.Height - 22 - SystemInformation.HorizontalScrollBarHeight;
            this.thumbs[index - this.lockBase].Image = this.GetThumbnail(index, size - 10);
        }
        /// <summary>
        /// The rebuild runs later, on a WinForms timer tick on the UI thread, at the earliest 100
        /// ms after this call; toSelect travels in the timer's Tag, and each call creates its own
        /// timer.
        /// </summary>
        private void ShowThumbs(int toSelect) {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tag = toSelect;
            t.Tick += new EventHandler(this.t_Tick);
            t.Start();
        }
        private void t_Tick(object sender, EventArgs e) {
            // A build that yields through DoEvents is still running: it is asked to stop, and this
            // timer keeps running so it tries again 100 ms later.
            if (this.showingThumbs) {
                this.cancelShow = true;
                return;
            }
            try {
                System.Windows.Forms.Timer t = ((System.Windows.Forms.Timer)sender);
                int toSelect = (int)t.Tag;
                // Stopping and disposing the timer before building keeps it from firing again
                // while DoEvents runs inside the build.
                t.Stop();
                t.Dispose();
                // Clears a stop request meant for the previous build so that this build adds all
                // its boxes.
                this.cancelShow = false;
                this.ShowThumbsWork();
                // toSelect is a document page; Select subtracts lockBase.
                this.Select(toSelect);
            } catch {
                // a failed build must not keep later ones waiting for it
                this.showingThumbs = false;
            }
        }
        private void ShowThumbsWork() {
            this.showingThumbs = true;
            // Box side is the client height less 22 pixels, room for the top margin and the
            // 16-pixel caption, and less the horizontal scroll bar. Example: a height of 158 with
            // a 17-pixel bar gives 119-pixel boxes holding 109-pixel images.
            int size = this.ClientRectangle.Height - 22 - SystemInformation.HorizontalScrollBarHeight;
            int count = this.pdfDoc.GetPageCount();
            // Progress counts against the whole document even when the window holds fewer pages.
            this.total = count;
            this.crt = 0;
            this.FireProgressChanged(0, count);

            // A lockCount of zero or less, or a document no longer than lockCount, shows every
            // page. A window is cut at the document's last page.
            int max = count;
            if (this.lockCount > 0 && count > this.lockCount) {
                max = this.lockCount;
            }
            // Example: 12 pages, lockCount 5 and lockBase 10 give max = min(5, 2) = 2, so only
            // pages 10 and 11 get slots.
            max = Math.Min(max, count - this.lockBase);
            for (int i = 0; i < max; i++) {
                // Set by ResetThumbs, or by a waiting tick while DoEvents runs.
                if (this.cancelShow) {
                    break;
                }
                PictureBox p = new PictureBox();
                p.MouseDown += new MouseEventHandler(this.p_MouseDown);
                p.MouseMove += new MouseEventHandler(this.p_MouseMove);
                p.MouseUp += new MouseEventHandler(this.p_MouseUp);

                // Slots sit size + 14 apart after a 4-pixel margin, so slot i starts at x = 4 +
                // i*(size + 14); caption renumbering uses the same spacing, and drop detection
                // relies on x growing with the tag.
                p.Location = new Point(4 + i * (size + 14), 4);
                p.Size = new Size(size, size);
                p.BorderStyle = BorderStyle.FixedSingle;
                // CenterImage with an image 10 pixels smaller than the box leaves a 5-pixel border
                // where the box's BackColor shows; that border is the selection highlight.
                p.SizeMode = PictureBoxSizeMode.CenterImage;
                p.Tag = i;
                this.thumbs.Add(p);
                // Rendering uses the document page, slot plus lockBase.
                p.Image = this.GetThumbnail(i + this.lockBase, size - 10);
                this.panelThumbs.Controls.Add(p);
                p.Refresh();

                Label l = new Label();
                l.Text = ExtendedPDFViewer.Properties.Resources.thPage + " " + (i + 1 + this.lockBase) + " " + ExtendedPDFViewer.Properties.Resources.thOf + " " + count;
                l.TextAlign = ContentAlignment.MiddleCenter;
                l.BackColor = Color.Transparent;
                l.Size = new Size(size - 1, 16);
                l.Location = new Point(p.Left, p.Bottom);
                // Caption tag is slot + 1, which DeletePage matches against.
                l.Tag = i + 1;
                this.panelThumbs.Controls.Add(l);
                l.Refresh();
                this.crt++;
                this.FireProgressChanged(this.crt, count);
                // DoEvents lets the strip paint and timers tick during a long build; a tick or a
                // reset in that time sets cancelShow and ends the loop early.
                Application.DoEvents();
            }

            // (0, 0) tells listeners the build has ended, whether it finished or was stopped.
            this.FireProgressChanged(0, 0);

            foreach (Control c in this.panelThumbs.Controls) {
                c.Anchor = AnchorStyles.Left;
            }
            this.crtWidth = this.Width;
            this.showingThumbs = false;
        }
        /// <summary>
        /// page is 0-based and the document call is given page + 1, matching the 1-based numbers
        /// MovePage is also given. The returned bitmap is a new size-by-size square.
        /// </summary>
        private Bitmap GetThumbnail(int page, int size) {
            Bitmap thumb = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(thumb)) {
                this.pdfDoc.DrawPlainPage(g, page + 1, new Rectangle(0, 0, size, size));
            }
            return thumb;
        }

        /// <summary>
        /// Finishes a drag: finds the target slot from the cursor, puts the box back at its slot,
        /// then moves images between boxes and moves the page in the document.
        /// </summary>
        private void p_MouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left && this.pdfDoc.GetPageCount() > 1) {
                int newIndex = 0;
                Point p = Cursor.Position;
                // Rectangles are built in screen coordinates so they compare with Cursor.Position;
                // the dragged box is measured at crtLocation, its original slot, not where it was
                // dropped.
                List<RectControl> thumbRects = new List<RectControl>();
                foreach (Control c in this.panelThumbs.Controls) {
                    if (c.GetType() == typeof(PictureBox)) {
                        Point crt = c.Location;
                        if (c == sender) {
                            crt = this.crtLocation;
                        }
                        thumbRects.Add(new RectControl(new Rectangle(this.panelThumbs.PointToScreen(crt), c.Size), c as PictureBox));
                    }
                }
                // Sorting by left edge puts the rectangles in slot order, since slot x grows with
                // the tag, so a list index matches a box tag.
                thumbRects.Sort(new RectComparer());
                // newIndex counts the boxes whose center lies left of the cursor. Example:
                // dropping between the centers of slots 3 and 4 gives newIndex 4.
                foreach (RectControl rc in thumbRects) {
                    if (p.X < ((rc.Rect.Left + rc.Rect.Right) / 2)) {
                        break;
                    }
                    newIndex++;
                }
                PictureBox thumb = (PictureBox)sender;
                thumb.Location = this.crtLocation;
                {
                    // Moving right lands the page in slot newIndex - 1, because the dragged box's
                    // own original center is among those counted. Example: dragging slot 1 to
                    // newIndex 4 shifts the images of slots 2 and 3 into 1 and 2, puts the dragged
                    // image in slot 3, and calls MovePage(lockBase + 2, lockBase + 4). A newIndex
                    // equal to the tag or the tag plus one changes nothing.
                    if ((int)thumb.Tag < newIndex - 1) {
                        // move thumb to right
                        Image img = thumbRects[(int)thumb.Tag].Ctrl.Image;
                        for (int i = (int)thumb.Tag; i < newIndex - 1; i++) {
                            thumbRects[i].Ctrl.Image = thumbRects[i + 1].Ctrl.Image;
                        }
                        thumbRects[newIndex - 1].Ctrl.Image = img;

                        // The slots are window-relative and 0-based. MovePage takes 1-based page
                        // numbers and Select a 0-based page number, so both add lockBase.
                        this.pdfDoc.MovePage(this.lockBase + (int)thumb.Tag + 1, this.lockBase + newIndex);
                        this.Select(this.lockBase + newIndex - 1);
                    }
                    // Moving left lands the page in slot newIndex. Example: dragging slot 3 and
                    // dropping between the centers of slots 0 and 1 gives newIndex 1; the images
                    // of slots 1 and 2 shift into 2 and 3, the dragged image goes to slot 1, and
                    // MovePage(lockBase + 4, lockBase + 2) is called.
                    if ((int)thumb.Tag > newIndex) {
                        // move thumb to left
                        Image img = thumbRects[(int)thumb.Tag].Ctrl.Image;
                        for (int i = (int)thumb.Tag; i > newIndex; i--) {
                            thumbRects[i].Ctrl.Image = thumbRects[i - 1].Ctrl.Image;
                        }
                        thumbRects[newIndex].Ctrl.Image = img;

                        this.pdfDoc.MovePage(this.lockBase + (int)thumb.Tag + 1, this.lockBase + newIndex + 1);
                        this.Select(this.lockBase + newIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Drags the pressed box sideways with the cursor and scrolls the panel while the cursor is
        /// beyond either of its edges.
        /// </summary>
        private void p_MouseMove(object sender, MouseEventArgs e) {
            // drag n drop
            if (this.pdfDoc.GetPageCount() > 1 && e.Button == MouseButtons.Left) {
                // left and right are how many screen pixels the cursor lies beyond the panel's
                // left or right edge; each is positive only when the cursor is outside that edge.
                int left = this.PointToScreen(new Point(this.panelThumbs.Left, 0)).X - Cursor.Position.X;
                int right = Cursor.Position.X - this.PointToScreen(new Point(this.panelThumbs.Right, 0)).X;

                if (right > 0) {
                    // move right
                    if (-this.panelThumbs.AutoScrollPosition.X + right + this.panelThumbs.Width >= this.crtScroll) {
                        right = this.crtScroll + this.panelThumbs.AutoScrollPosition.X - this.panelThumbs.Width;
                    }
                    if (right > 0) {
                        this.panelThumbs.AutoScrollPosition = new Point(-this.panelThumbs.AutoScrollPosition.X + right, -this.panelThumbs.AutoScrollPosition.Y);
                        // Scrolling moves every child, the dragged box included, left by the step;
                        // lowering crtPoint by the same amount makes the next delta carry the box
                        // back under the cursor, and crtLocation stays on the original slot.
                        this.crtPoint.X -= right;
                        this.crtLocation.X -= right;
                        // The pause limits how fast the panel scrolls while the button is held.
                        Thread.Sleep(100);
                    }
                }

                if (left > 0) {
                    // move left
                    if (-this.panelThumbs.AutoScrollPosition.X - left <= 0) {
                        left = -this.panelThumbs.AutoScrollPosition.X;
                    }
                    if (left > 0) {
                        this.panelThumbs.AutoScrollPosition = new Point(-this.panelThumbs.AutoScrollPosition.X - left, -this.panelThumbs.AutoScrollPosition.Y);
                        this.crtPoint.X += left;
                        this.crtLocation.X += left;
                        Thread.Sleep(100);
                    }
                }
                // Moves the box by the cursor's travel since the last step, then takes the cursor
                // as the new reference.
                if (this.crtPoint.X != Cursor.Position.X) {
                    // prevent move 0
                    PictureBox p = (PictureBox)sender;
                    p.Location = new Point(p.Location.X + Cursor.Position.X - this.crtPoint.X, p.Location.Y);
                    this.crtPoint = Cursor.Position;
                    if (right > 0 || left > 0) {
                        // refresh screen
                        this.panelThumbs.Refresh();
                    }
                }

            }
        }

        private void p_MouseDown(object sender, MouseEventArgs e) {
            this.Focus();
            Control c = sender as Control;

            // drag n drop
            if (e.Button == MouseButtons.Right) {
                // Reports the box's slot tag as it is, without adding lockBase.
                if (c.GetType() == typeof(PictureBox)) {
                    this.FirePageRightClicked((int)c.Tag);
                }
            } else if (this.pdfDoc.GetPageCount() > 1) {
                // Any button other than right starts a drag when there is more than one page: it
                // records the cursor, the box location and the scroll maximum for MouseMove and
                // MouseUp, and brings the box to the front so it draws over its neighbours.
                this.crtPoint = Cursor.Position;
                c.BringToFront();
                this.crtLocation = c.Location;
                this.crtScroll = this.panelThumbs.HorizontalScroll.Maximum;
            }
            // multiselect
            PictureBox pb = sender as PictureBox;
            if (e.Button == MouseButtons.Left) {
                if ((ModifierKeys & Keys.Control) == Keys.Control) {
                    // ctrl key - toggle the clicked thumb
                    int index = -1;
                    for (int i = 0; i < this.selectedThumbs.Count; i++) {
                        if (pb == this.selectedThumbs[i]) {
                            index = i;
                            break;
                        }
                    }
                    // Ctrl adds an unselected box; a selected box is removed only while others
                    // stay selected, so Ctrl never leaves the selection empty.
                    if (index < 0) {
                        this.selectedThumbs.Add(pb);
                        this.FireMultiselectionChanged();
                    } else if (this.selectedThumbs.Count > 1) {
                        this.selectedThumbs.Remove(pb);
                        this.FireMultiselectionChanged();
                    }
                } else if ((ModifierKeys & Keys.Shift) == Keys.Shift) {
                    // shift key
                    this.selectedThumbs.Clear();
                    // Shift selects the inclusive slot range between selectedIndex and the clicked
                    // box, in either direction, and leaves selectedIndex as the anchor. Example:
                    // selectedIndex 1 and a click on slot 4 select slots 1 to 4.
                    if (this.selectedIndex < (int)pb.Tag) {
                        foreach (Control cc in this.thumbs) {
                            if ((int)cc.Tag >= this.selectedIndex && (int)cc.Tag <= (int)pb.Tag) {
                                this.selectedThumbs.Add(cc);
                            }
                        }
                    }
                    if (this.selectedIndex > (int)pb.Tag) {
                        foreach (Control cc in this.thumbs) {
                            if ((int)cc.Tag <= this.selectedIndex && (int)cc.Tag >= (int)pb.Tag) {
                                this.selectedThumbs.Add(cc);
                            }
                        }
                    }
                    this.FireMultiselectionChanged();
                } else {
                    // A plain click reselects only when it picks another box or collapses a
                    // multiselection.
                    if (((int)pb.Tag) != this.selectedIndex || this.selectedThumbs.Count > 1) {
                        this.Select(((int)pb.Tag) + this.lockBase);
                    }
                }
                this.ShowMulti();
            }
        }

        private void c_Paint(object sender, PaintEventArgs e) {
            // draw mark
            e.Graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle(6, 0, 4, 16));
        }

        /// <summary>
        /// Paints each box by whether it is in selectedThumbs. With exactly one box selected, that
        /// box becomes selectedIndex and the old and new pages are reported; otherwise the new
        /// value is -1. Example: lockBase 5, selectedIndex 2 and slot 0 as the only selection
        /// report (7, 5).
        /// </summary>
        private void ShowMulti() {
            foreach (Control c in this.thumbs) {
                bool found = false;
                foreach (Control cc in this.selectedThumbs) {
                    if (c == cc) {
                        found = true;
                        break;
                    }
                }
                c.BackColor = found ? SystemColors.Highlight : SystemColors.Control;
            }

            if (this.selectedThumbs.Count == 1) {
                int crt = this.selectedIndex;
                this.selectedIndex = (int)this.selectedThumbs[0].Tag;
                this.FireSelectedIndexChanged((crt + this.lockBase), (this.selectedIndex + this.lockBase));
            } else {
                this.FireSelectedIndexChanged(this.selectedIndex + this.lockBase, -1);
            }
        }
        /// <summary>
        /// index is a 0-based document page, turned into a slot. The previous box is unhighlighted,
        /// the new one highlighted and made the only selected box, and the old and new pages are
        /// reported with lockBase added back. A page outside the window matches no box, so nothing
        /// is highlighted, though selectedIndex still changes.
        /// </summary>
        public void Select(int index) {
            index -= this.lockBase;
            foreach (Control c in this.thumbs) {
                if ((int)c.Tag == this.selectedIndex) {
                    c.BackColor = SystemColors.Control;
                    c.Refresh();
                }
                if ((int)c.Tag == index) {
                    c.BackColor = SystemColors.Highlight;
                    c.Refresh();
                    this.selectedThumbs.Clear();
                    this.selectedThumbs.Add(c);
                    this.FireMultiselectionChanged();
                }
            }
            int old = this.selectedIndex;
            this.selectedIndex = index;
            this.FireSelectedIndexChanged((old + this.lockBase), (this.selectedIndex + this.lockBase));
        }

        /// <summary>
        /// Each Fire method calls its handlers synchronously on the caller's thread and does
        /// nothing when none is attached.
        /// </summary>
        public delegate void MultiselectionChangedDelegate(EventArgs e);
        public event MultiselectionChangedDelegate MultiselectionChanged;
        internal void FireMultiselectionChanged() {
            if (this.MultiselectionChanged != null) {
                this.MultiselectionChanged(new EventArgs());
            }
        }

        public delegate void SelectedIndexChangedDelegate(SelectedIndexChangedEventArgs e);
        public event SelectedIndexChangedDelegate SelectedIndexChanged;
        internal void FireSelectedIndexChanged(int oldIndex, int newIndex) {
            if (this.SelectedIndexChanged != null) {
                this.SelectedIndexChanged(new SelectedIndexChangedEventArgs(oldIndex, newIndex));
            }
        }

        public delegate void SplitChangedDelegate(SplitChangedEventArgs e);
        public event SplitChangedDelegate SplitChanged;
        internal void FireSplitChanged(int page, bool splitted) {
            if (this.SplitChanged != null) {
                this.SplitChanged(new SplitChangedEventArgs(page, splitted));
            }
        }

        public delegate void PageRightClickedDelegate(PageRightClickedEventArgs e);
        public event PageRightClickedDelegate PageRightClicked;
        internal void FirePageRightClicked(int page) {
            if (this.PageRightClicked != null) {
                this.PageRightClicked(new PageRightClickedEventArgs(page));
            }
        }

        public delegate void ProgressChangedDelegate(ProgressChangedEventArgs e);
        public event ProgressChangedDelegate ProgressChanged;
        /// <summary>
        /// crt is the number of boxes built and cnt the document's page count; (0, 0) marks the end
        /// of a build.
        /// </summary>
        private void FireProgressChanged(int crt, int cnt) {
            if (this.ProgressChanged != null) {
                this.ProgressChanged(new ProgressChangedEventArgs(crt, cnt));
            }
        }

        /// <summary>
        /// Images are detached before the boxes and captions are disposed and removed from the
        /// panel and the list.
        /// </summary>
        private void ResetThumbs() {
            foreach (PictureBox pb in this.thumbs) {
                if (pb.Image != null) {
                    pb.Image = null;
                }
            }
            // A build still running stops adding boxes for the old window.
            this.cancelShow = true;
            // Disposing a child removes it from the panel's collection, so taking index 0 each
            // time empties it; the boxes listed in thumbs are disposed this way too.
            while (this.panelThumbs.Controls.Count > 0) {
                this.panelThumbs.Controls[0].Dispose();
            }
            this.panelThumbs.Controls.Clear();
            this.thumbs.Clear();
        }

        private void panelThumbs_MouseDown(object sender, MouseEventArgs e) {
            this.Focus();
        }

        private void ThumbnailsControl_Leave(object sender, EventArgs e) {
            this.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// The panel is inset by one pixel, so the control's own BackColor shows as a thin frame
        /// that is highlighted while the control has focus.
        /// </summary>
        private void ThumbnailsControl_Enter(object sender, EventArgs e) {
            this.BackColor = SystemColors.Highlight;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.panelThumbs = new Panel();
            this.SuspendLayout();
            // panelThumbs
            this.panelThumbs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelThumbs.AutoScroll = true;
            this.panelThumbs.BackColor = SystemColors.Control;
            this.panelThumbs.Location = new Point(1, 1);
            this.panelThumbs.Name = "panelThumbs";
            this.panelThumbs.Size = new Size(563, 155);
            this.panelThumbs.TabIndex = 1;
            this.panelThumbs.MouseDown += new MouseEventHandler(this.panelThumbs_MouseDown);
            // ThumbnailsControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelThumbs);
            this.Name = "ThumbnailsControl";
            this.Size = new Size(566, 158);
            this.Enter += new EventHandler(this.ThumbnailsControl_Enter);
            this.Leave += new EventHandler(this.ThumbnailsControl_Leave);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Both values are document pages; a NewIndex of -1 means no single page is selected.
    /// </summary>
    public class SelectedIndexChangedEventArgs : EventArgs {
        public int OldIndex {
            get { return this.oldIndex; }
        }
        public int NewIndex {
            get { return this.newIndex; }
        }

        private int oldIndex = -1;
        private int newIndex = -1;

        public SelectedIndexChangedEventArgs(int oldIndex, int newIndex) {
            this.oldIndex = oldIndex;
            this.newIndex = newIndex;
        }
    }
    /// <summary>
    /// PageIndex carries the slot tag passed by the right-click handler.
    /// </summary>
    public class PageRightClickedEventArgs : EventArgs {
        public int PageIndex {
            get { return this.pageIndex; }
        }

        private int pageIndex = -1;

        public PageRightClickedEventArgs(int pageIndex) {
            this.pageIndex = pageIndex;
        }
    }

    public class SplitChangedEventArgs : EventArgs {
        private bool splitted = false;
        public int Page {
            get { return this.page; }
        }
        public bool Splitted {
            get { return this.splitted; }
        }

        private int page = -1;

        public SplitChangedEventArgs(int page, bool split) {
            this.page = page;
            this.splitted = split;
        }
    }

    /// <summary>
    /// Crt counts boxes done and Count the document's pages; both 0 signal the end of a build.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs {
        private int crt = 0;
        private int count = 0;
        public int Crt {
            get { return this.crt; }
        }
        public int Count {
            get { return this.count; }
        }
        public ProgressChangedEventArgs(int crt, int count) {
            this.crt = crt;
            this.count = count;
        }
    }

    /// <summary>
    /// Pairs a box with the screen rectangle measured for a drop.
    /// </summary>
    class RectControl {
        private Rectangle rect;
        private PictureBox ctrl;

        internal Rectangle Rect {
            get { return this.rect; }
        }
        internal PictureBox Ctrl {
            get { return this.ctrl; }
        }

        internal RectControl(Rectangle rect, PictureBox ctrl) {
            this.rect = rect;
            this.ctrl = ctrl;
        }
    }

    class RectComparer : IComparer<RectControl> {
        #region IComparer<RectControl> Members

        /// <summary>
        /// Orders by left edge; subtracting the two x values gives the sign the sort needs.
        /// </summary>
        public int Compare(RectControl x, RectControl y) {
            return x.Rect.X - y.Rect.X;
        }

        #endregion
    }
}
