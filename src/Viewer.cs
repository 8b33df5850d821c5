/*
 * Wraps a GdPicture viewer, a thumbnail list and a toolbar into a WinForms user control that
 * loads, shows, edits and saves one PDF. A single GdPicturePDF held in pdf is the document model:
 * gdViewer1 renders it and thumbnailEx1 mirrors its pages, with item i standing for page i + 1.
 * Each edit changes pdf first, then redraws or reloads the viewer and thumbnails, then calls
 * Recount to renumber captions and RiseDocumentChanged to set dirty and notify subscribers.
 * ChangeFile adds pages from another PDF, TIFF or image, or draws one over or under a page;
 * GetFile first picks and probes that file. Key presses reach the control through PreFilterMessage
 * as an application-wide message filter, and a timer scrolls the thumbnail list while something is
 * dragged over it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GdPicture10;
using System.Runtime.InteropServices;
using System.Resources;
using System.Threading;
using System.IO;

namespace ExtendedPDFViewer
{
	public partial class Viewer : UserControl, IMessageFilter
	{
		/// <summary>
		/// Used to send raw window messages to the list view inside thumbnailEx1, for item spacing
		/// and for scrolling during drags.
		/// </summary>
		[DllImport("User32.DLL", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Runs once, before the first Viewer is built, so the keys are registered before any
		/// instance creates GdPicture objects.
		/// </summary>
		static Viewer()
		{
			GdPicture10.LicenseManager licenseManager1 = new GdPicture10.LicenseManager();
			licenseManager1.RegisterKEY("GDPICTURE_LICENSE_KEY_1");
			licenseManager1.RegisterKEY("GDPICTURE_LICENSE_KEY_2");
			licenseManager1.RegisterKEY("GDPICTURE_LICENSE_KEY_3");
		}

		/// <summary>
		/// Path of the open file, or empty when none is open; SavePdf falls back to it for an empty
		/// target, and GetDrop refuses list drops while it is empty.
		/// </summary>
		private string pdfPath = "";
		/// <summary>
		/// Zoom stops in percent, kept in ascending order because ZoomIn and ZoomOut scan them for
		/// the next larger or smaller value; the constructor also fills the zoom combo box with
		/// them.
		/// </summary>
		internal static int[]  zooms = {10, 20, 30, 50, 75, 100, 125, 150, 200, 250, 300, 400, 500};
		/// <summary>
		/// Shared document model; OnControlAdded creates it and OnControlRemoved disposes it and
		/// sets it to null.
		/// </summary>
		private GdPicturePDF  pdf = null;
		/// <summary>
		/// Non-null while a one-page copy made by SetCurrentImage exists; LoadPdf, ClosePdf and
		/// gdViewer1_PageChanged skip their navigation updates while it is set.
		/// </summary>
		private GdPicturePDF pdfPage = null;
		/// <summary>
		/// When true, load errors in ChangeFile and GetFile are rethrown to the caller instead of
		/// shown in a message box.
		/// </summary>
		private bool silent = false;
		/// <summary>
		/// Set by RiseDocumentChanged; cleared by LoadPdf, SavePdf, ClosePdf and ResetDirty.
		/// ClosePdf asks to save only when it is true.
		/// </summary>
		private bool dirty = false;
		/// <summary>
		/// Starts in edit mode; show mode turns off editing, zooming and panning, as SetViewMode
		/// and the guards in those methods enforce.
		/// </summary>
		private ViewMode viewMode = ViewMode.edit;
		private ListView listView = null;
		/// <summary>
		/// Ticks every 100 ms while a drag is over the thumbnail list and scrolls it when the
		/// cursor nears the top or bottom edge.
		/// </summary>
		private System.Windows.Forms.Timer dragTimer = null;

		public delegate void DocumentChangedDelegate();

		public string GetPdfPath()
		{
			return pdfPath;
		}

		public bool Silent
		{
			get
			{
				return silent;
			}

			set
			{
				silent = value;
			}
		}

		public bool Dirty
		{
			get
			{
				return dirty;
			}
		}

		public void ResetDirty()
		{
			dirty = false;
		}

		/// <summary>
		/// Backed by the toolbar button's Checked state, so setting it raises CheckedChanged, which
		/// shows or hides the thumbnail pane.
		/// </summary>
		public bool ThumbnailsVisible
		{
			get
			{
				return toolStripButtonThumbs.Checked;
			}
			set
			{
				toolStripButtonThumbs.Checked = value;
			}
		}

		/// <summary>
		/// Returns the viewer's 1-based page, or 0 when no document model exists or the viewer
		/// throws; the setter is ignored while pdf is null.
		/// </summary>
		public int CurrentPage
		{
			get
			{
                if (pdf != null)
                {
                    try
                    {
                        return gdViewer1.CurrentPage;
                    }
                    catch
                    {
                    }
                }
                return 0;
			}

			set
			{
                if (pdf != null)
                {
                    gdViewer1.DisplayPage(value);
                }
			}
		}

        /// <summary>
        /// Encodes the zoom state in one int: 1 actual size, 2 best fit, 3 fit height, 4 fit width,
        /// otherwise the zoom in percent. The getter checks the buttons in that order, so the first
        /// checked one wins.
        /// </summary>
        public int ZoomSettings
        {
            get
            {
                if (toolStripButtonActualView.Checked)
                    return 1;
                if (toolStripButtonBestFit.Checked)
                    return 2;
                if (toolStripButtonFitHeight.Checked)
                    return 3;
                if (toolStripButtonFitWidth.Checked)
                    return 4;
                // Truncates, so a zoom of 1.5 gives 150, while a stored 0.749 would give 74.
                return (int)(100 * gdViewer1.Zoom);
            }

            set
            {
                // Each code calls the matching fit method; values from 5 to 9, and zero or
                // negatives, change nothing.
                if (value == 1)
                    ActualView();
                if (value == 2)
                    FitAll();
                if (value == 3)
                    FitHeight();
                if (value == 4)
                    FitWidth();
                // A percent such as 150 is written into the combo box without a sign, and SetZoom
                // parses it and applies a zoom of 1.5.
                if (value >= 10)
                {
                    toolStripComboBoxZoom.Text = value.ToString();
                    SetZoom();
                }
            }
        }

        public ViewMode ViewMode
        {
            get
            {
                return viewMode;
            }
        }

        public event DocumentChangedDelegate DocumentChanged;

        /// <summary>
        /// Sets dirty before raising the event so a handler reading Dirty already sees true.
        /// </summary>
        private void RiseDocumentChanged()
		{
			dirty = true;
            if (DocumentChanged != null)
                DocumentChanged();
		}

		#region Things
		/// <summary>
		/// InitializeComponent adds splitContainer1 to this control, so this runs during
		/// construction and pdf exists once the constructor returns; every later child addition
		/// replaces pdf with a fresh instance.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
            pdf = new GdPicturePDF();
        }

		/// <summary>
		/// Runs whenever any child control is removed; afterwards pdf and dragTimer are null.
		/// Dispose exceptions are swallowed so both fields are still cleared.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);

            if (pdf != null)
			{
                try
                {
                    pdf.Dispose();
                }
                catch
                {
                }
                pdf = null;
            }
			if (dragTimer != null)
			{
				try
				{
					dragTimer.Dispose();
				}
				catch
				{
				}
				dragTimer = null;
			}
		}

        /// <summary>
        /// The viewer must display pdf before the thumbnails are built, because LoadFromGdViewer
        /// reads the pages from gdViewer1; the GdPictureStatus of the load is not checked here.
        /// </summary>
        public void LoadPdf(string pdfPath)
        {
            this.pdfPath = pdfPath;
            pdf.LoadFromFile(pdfPath, true);
            gdViewer1.DisplayFromGdPicturePDF(pdf);
            thumbnailEx1.LoadFromGdViewer(gdViewer1);
            if (pdfPage == null)
            {
                // Resets the page navigator to page 1, then PageNav syncs the page box, thumbnail
                // selection and buttons, ShowZoom refreshes the percentage and Recount numbers the
                // captions.
                pageNavi1.SetPages(1, pdf.GetPageCount());
                PageNav();
                ShowZoom();
                Recount();
            }
            dirty = false;
        }

        /// <summary>
        /// Handles a file dropped on the thumbnail list: stops the scroll timer, selects only the
        /// thumbnail under the drop point so that ChangeFile's GetSelectedPage targets it, and
        /// opens the drop menu, whose items pass the path kept in Tag to ChangeFile.
        /// </summary>
        void listView_DragDrop(object sender, DragEventArgs e)
        {
            dragTimer.Stop();
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string filePath = GetDrop(e, false);
                if (filePath.Length > 0)
                {
                    // DragEventArgs gives screen coordinates, so they are mapped to the thumbnail
                    // control's client area before hit testing.
                    Point p = thumbnailEx1.PointToClient(new Point(e.X, e.Y));
                    int idx = thumbnailEx1.GetItemAt(p.X, p.Y);
                    // When the drop lands between items, the nearest item below is tried, then the
                    // nearest above; if both fail the current selection is kept.
                    if (idx < 0)
                        idx = thumbnailEx1.FindNearestItem(GdPicture10.SearchDirectionHint.Down, p.X, p.Y);
                    if (idx < 0)
                        idx = thumbnailEx1.FindNearestItem(GdPicture10.SearchDirectionHint.Up, p.X, p.Y);
                    if (idx >= 0)
                    {
                        for (int i = 0; i < thumbnailEx1.ItemCount; i++)
                        {
                            thumbnailEx1.SetItemSelectState(i, i == idx);
                        }
                    }
                    contextMenuStripDrop.Tag = filePath;
                    contextMenuStripDrop.Show(Cursor.Position);
                }
                // Runs even when GetDrop refused the path, so captions are renumbered after every
                // file drop.
                Recount();
            }
        }

        /// <summary>
        /// Shows the copy cursor only when GetDrop accepts the data: exactly one file, an open
        /// document and edit mode; data that is not a file list leaves Effect unchanged.
        /// </summary>
        void listView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string filePath = GetDrop(e, false);
                if (filePath.Length > 0)
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Starts the scroll timer both for accepted file drags and for dragged list view items, so
        /// reordering thumbnails also auto-scrolls the list.
        /// </summary>
        void listView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string filePath = GetDrop(e, false);
                if (filePath.Length > 0)
                {
                    e.Effect = DragDropEffects.Copy;
                    dragTimer.Start();
                }
                else
                    e.Effect = DragDropEffects.None;
            }
            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)) == true)
                dragTimer.Start();
        }

        /// <summary>
        /// Returns Cancel without closing anything when the user cancels; Yes saves to the current
        /// path first and No discards. Without a prompt (ask false, show mode or not dirty) the
        /// result is Yes. gdViewer1_DragDrop loads a new file only when the result is not Cancel.
        /// </summary>
        public DialogResult ClosePdf(bool ask)
        {
            DialogResult result = DialogResult.Yes;
            if (ask && viewMode == ViewMode.edit && dirty)
            {
                result = MessageBox.Show(Properties.Resources.unsaved, Properties.Resources.warning,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                    return result;
                if (result == DialogResult.Yes)
                    SavePdf(pdfPath);
            }
            pdfPath = "";
            dirty = false;
            pdf.CloseDocument();
            gdViewer1.Clear();
            thumbnailEx1.ClearAllItems();
            // With no page copy shown, the navigator gets zero pages and EnableNav disables every
            // navigation and rotate button, since the page count is now 0.
            if (pdfPage == null)
            {
                pageNavi1.SetPages(1, 0);
                toolStripTextBoxPage.Text = "";
                toolStripLabelPages.Text = "";
                EnableNav();
            }
            return result;
        }

        /// <summary>
        /// Does nothing in show mode. An empty target saves over the loaded file, so SavePdf("")
        /// writes back to pdfPath; the save status is not checked before dirty is cleared.
        /// </summary>
        public void SavePdf(string pdfPath)
        {
            if (viewMode != ViewMode.edit)
                return;
            if (pdfPath.Length == 0)
                pdfPath = this.pdfPath;
            pdf.SaveToFile(pdfPath);
            dirty = false;
        }
        #endregion

        /// <summary>
        /// Packs two 16-bit values into one int, low part in bits 0 to 15 and high part in bits 16
        /// to 31. The ushort cast stops sign extension: a low part of -1 becomes 0xFFFF, not a full
        /// negative int. For 120 and 132 the result is 132 * 65536 + 120 = 8650872.
        /// </summary>
        private int MakeLong(short lowPart, short highPart)
        {
            return (ushort)lowPart | highPart << 16;
        }

        /// <summary>
        /// Sends message 4149 to the list view's window with the packed horizontal and vertical
        /// values as lParam; reading Handle creates the window if it does not exist yet.
        /// </summary>
        private void ListView_SetSpacing(ListView listview, short cx, short cy)
        {
            SendMessage(listview.Handle, 4149, IntPtr.Zero, (IntPtr)MakeLong(cx, cy));
        }

        // Drag
        public Viewer()
		{
			InitializeComponent();

			// Sizes the thumbnail pane to 123 pixels plus the system's vertical scroll bar width.
			splitContainer1.SplitterDistance = 123 + SystemInformation.VerticalScrollBarWidth;

            try
            {
                // https://stackoverflow.com/questions/693731/how-to-change-listview-spacing-when-largeicon
                listView = thumbnailEx1.Controls[0] as ListView;
                // When the first child of thumbnailEx1 is a ListView, it gets the 120 by 132
                // spacing and the drag handlers; otherwise listView stays null and the drag
                // scrolling in dragTimer_Tick does nothing.
                if (listView != null)
                {
                    ListView_SetSpacing(listView, 120, 132);
                    listView.DragEnter += new DragEventHandler(listView_DragEnter);
                    listView.DragOver += new DragEventHandler(listView_DragOver);
                    listView.DragDrop += new DragEventHandler(listView_DragDrop);
                    listView.DragLeave += new EventHandler(listView_DragLeave);
                    listView.AllowDrop = true;
                }
            }
            catch
            {
            }
			
            // Fills the zoom combo with entries from 10% to 500%; SetZoom later strips the percent
            // sign from whichever entry is picked.
            foreach (int i in zooms)
            {
                toolStripComboBoxZoom.Items.Add(i.ToString() + "%");
	        }

			// Created after InitializeComponent, so a child removal during construction could not
			// dispose it; it only ticks between the Start calls in the drag-enter handler and the
			// Stop calls on leave or drop.
			dragTimer = new System.Windows.Forms.Timer();
			dragTimer.Tick += new EventHandler(dragTimer_Tick);
			dragTimer.Interval = 100;
			// The control receives application-wide messages from here on, until Dispose removes
			// the filter. PreFilterMessage narrows them to its own child windows.
			Application.AddMessageFilter(this);
		}

		void dragTimer_Tick(object sender, EventArgs e)
		{
            // https://social.msdn.microsoft.com/Forums/en-US/43c54f41-a41b-4629-bad0-2270ae9079a0/scrolling-a-listview-during-a-drag-drop-operation?forum=winforms
            if (listView != null)
            {
                // Every tick, if the cursor is inside the list, a message 4116 is sent with a
                // signed pixel amount: within 12 pixels of the bottom 80, within 24 pixels 30,
                // within 36 pixels 10, and negative amounts for the same bands at the top. For a
                // 300-pixel list and a cursor at y 280, the 12-pixel test (y > 288) fails and the
                // 24-pixel test (y > 276) passes, giving 30. The bottom bands are tested first and
                // the middle of the list sends nothing.
                Point p = thumbnailEx1.PointToClient(Cursor.Position);
                Rectangle r = thumbnailEx1.ClientRectangle;
                if (r.Contains(p))
                {
                    if (p.Y > thumbnailEx1.ClientRectangle.Bottom - 12)
                        SendMessage(listView.Handle, 4116, IntPtr.Zero, (IntPtr)80); //down
                    else if (p.Y > thumbnailEx1.ClientRectangle.Bottom - 24)
                        SendMessage(listView.Handle, 4116, IntPtr.Zero, (IntPtr)30);
                    else if (p.Y > thumbnailEx1.ClientRectangle.Bottom - 36)
                        SendMessage(listView.Handle, 4116, IntPtr.Zero, (IntPtr)10);
                    else if (p.Y < 12)
                        SendMessage(listView.Handle, 4116, IntPtr.Zero, (IntPtr)(-80)); //up
                    else if (p.Y < 24)
                        SendMessage(listView.Handle, 4116, IntPtr.Zero, (IntPtr)(-30));
                    else if (p.Y < 36)
                        SendMessage(listView.Handle, 4116, IntPtr.Zero, (IntPtr)(-10));
                }
            }
		}

		/// <summary>
		/// The timer is stopped when the drag leaves the list, and by a drop inside it.
		/// </summary>
		void listView_DragLeave(object sender, EventArgs e)
		{
			dragTimer.Stop();
		}

		/// <summary>
		/// Sets the caption of each thumbnail from index 0 to the page count minus one to the
		/// resource text, a space and the 1-based page number. This is needed after moves, inserts
		/// and deletes, because captions otherwise keep their old numbers.
		/// </summary>
		void Recount()
		{
			for (int i = 0; i < pdf.GetPageCount(); i++)
			{
				thumbnailEx1.SetItemText(i, Properties.Resources.thPage + " " + (i + 1).ToString());
			}
		}

        /// <summary>
        /// Thumbnail indices are 0-based and PDF pages 1-based, so moving item 0 to position 2
        /// calls MovePage(1, 3).
        /// </summary>
        private void thumbnailEx1_ItemMoved(int srcIdx, int dstIdx)
        {
            pdf.MovePage(srcIdx + 1, dstIdx + 1);
            Recount();
            RiseDocumentChanged();
        }

        /// <summary>
        /// A right click in edit mode adds the clicked item to the selection without clearing
        /// others; DoEvents lets the selection change be processed before the menu opens, because
        /// the menu's Opening handler counts selected items.
        /// </summary>
        private void thumbnailEx1_ItemClicked(int Idx, MouseButton Button)
        {
            if (viewMode == ViewMode.edit)
            {
                if (Idx >= 0 && Button == MouseButton.Right)
                {
                    thumbnailEx1.SetItemSelectState(Idx, true);
                    Application.DoEvents();
                    contextMenuStripThumbnail.Show(Cursor.Position);
                }
            }
        }

		/// <summary>
		/// Counts selected thumbnails; the thumbnail menu uses the count to allow the insert,
		/// append and replace items only when it is exactly one.
		/// </summary>
		private int GetSelectedCount()
		{
			int n = 0;
			for (int i = 0; i < thumbnailEx1.ItemCount; i++)
			{
				if (thumbnailEx1.GetItemSelectState(i))
					n++;
			}
			return n;
		}

		/// <summary>
		/// Returns the 1-based page number of the first selected thumbnail, or 0 when none is
		/// selected.
		/// </summary>
		private int GetSelectedPage()
		{
			for (int i = 0; i < thumbnailEx1.ItemCount; i++)
			{
				if (thumbnailEx1.GetItemSelectState(i))
					return i + 1;
			}
			return 0;
		}

		private void deletePageToolStripMenuItem_Click(object sender, EventArgs e)
		{
            Delete();
		}

        /// <summary>
        /// Walks pages from last to first so deleting page i does not shift the indices of pages
        /// still to be checked. The warning is shown once, before the first deletion; answering No
        /// deletes nothing. Each page is removed from pdf and from the thumbnail list in the same
        /// step to keep them aligned.
        /// </summary>
        private void Delete()
        {
            if (viewMode != ViewMode.edit)
                return;
            int idx = -1;
            bool showQuestion = true;
            for (int i = pdf.GetPageCount() - 1; i >= 0; i--)
            {
                if (thumbnailEx1.GetItemSelectState(i))
                {
                    if (showQuestion)
                    {
                        if (MessageBox.Show(Properties.Resources.delPage, Properties.Resources.warning,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;
                        showQuestion = false;
                    }
                    pdf.DeletePage(i + 1);
                    thumbnailEx1.RemoveItem(i);
                    RiseDocumentChanged();
                    // idx ends at the highest deleted page number minus the number of further
                    // deletions. Deleting pages 2 and 5 of 6: i = 4 sets idx to 5, then i = 1
                    // lowers it to 4, and the old page 6 has become page 4 after both deletions.
                    if (idx < 0)
                    {
                        idx = i + 1;
                    }
                    else
                    {
                        idx--;
                    }
                }
            }
            Recount();
            if (idx >= 0)
            {
                gdViewer1.DisplayPage(idx);
                PageNav();
            }
            gdViewer1.Redraw();
            // RiseDocumentChanged runs once per deleted page and once more here, so subscribers
            // can receive several events for one delete.
            RiseDocumentChanged();
        }

        /// <summary>
        /// Adding pages needs a single target position, so those items need exactly one selected
        /// thumbnail; overlay, underlay and delete are not gated here.
        /// </summary>
        private void contextMenuStripThumbnail_Opening(object sender, CancelEventArgs e)
        {
            int n = GetSelectedCount();
            insertFileToolStripMenuItem.Enabled = (n == 1);
            appendFileToolStripMenuItem.Enabled = (n == 1);
            replaceWithFileToolStripMenuItem.Enabled = (n == 1);
        }

        private void appendFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.append, "");
        }

        /// <summary>
        /// The first three values add pages at the selected position; overlay and underlay draw a
        /// page or image onto the selected page.
        /// </summary>
        private enum ChangeFileAction
        {
            insert, append, replace, overlay, underlay
        }

		/// <summary>
		/// Central edit path for adding or drawing content from another file. GetFile picks or
		/// probes the file and sets first; the work then branches on the extension to PDF, TIFF or
		/// any other image. Every branch ends with the wait cursor removed and captions renumbered,
		/// also after a handled error.
		/// </summary>
		private void ChangeFile(ChangeFileAction action, string filePath)
		{
			int first = 0;
			// first comes back as 0 to abort (dialog closed, load failed or page question
			// cancelled), 1 to take only the first page, or 2 to take all pages. Only page-adding
			// actions may ask the question; overlay and underlay always get 1.
			string imagePath = GetFile(ref first, action == ChangeFileAction.append ||
				action == ChangeFileAction.insert || action == ChangeFileAction.replace, filePath);
			if (first == 0)
				return;
			if (imagePath.Length > 0)
			{
                this.Cursor = Cursors.WaitCursor;
				// The extension is lowercased so .PDF and .Tif take the same branches as their
				// lowercase forms.
				string ext = Path.GetExtension(imagePath).ToLower();
				if (ext == ".pdf")
				{
                    try
					{
                        using (GdPicturePDF pdfLoaded = new GdPicturePDF())
						{
                            GdPictureStatus status = pdfLoaded.LoadFromFile(imagePath, true);
							if (status != GdPictureStatus.OK)
								throw new Exception("Error loading the PDF file");
							// Target page, 1-based; every branch reads it before changing the
							// document.
							int idx = GetSelectedPage();
							if (action == ChangeFileAction.append ||
				                action == ChangeFileAction.insert || action == ChangeFileAction.replace)
							{
                                // Remembers where the new content starts for display: the selected
                                // position for insert and replace, one page later for append.
                                int curIdx = idx;
                                // Replace deletes the selected page first, so the new pages are
                                // then moved into the gap at the same number.
                                if (action == ChangeFileAction.replace)
                                    pdf.DeletePage(idx);
                                // np is the count before cloning; the clones are appended at the
                                // end and become pages np + 1 to gp.
                                int np = pdf.GetPageCount();
                                int lp = pdfLoaded.GetPageCount();
                                for (int i = 1; i <= lp; i++)
								{
									pdf.ClonePage(pdfLoaded, i);
                                    if (first == 1)
                                        break;
								}
                                int gp = pdf.GetPageCount();
                                // Moves each clone from the end to the target and advances the
                                // target so the clones keep their source order. With 5 pages, page
                                // 2 selected and a 3-page insert, the clones are pages 6 to 8;
                                // they move to 2, 3 and 4, giving old 1, the three new pages, then
                                // old 2 to 5. Append moves them to 3, 4 and 5 instead.
                                for (int i = np + 1; i <= gp; i++)
								{
                                    if (action == ChangeFileAction.insert || action == ChangeFileAction.replace)
                                        pdf.MovePage(i, idx);
									if (action == ChangeFileAction.append)
										pdf.MovePage(i, idx + 1);
									idx++;
								}
                                if (action == ChangeFileAction.append)
                                    curIdx++;
                                gdViewer1.DisplayPage(curIdx);
                                // Thumbnails are rebuilt from the viewer because pages were added
                                // and moved, so the item list no longer matches pdf.
                                thumbnailEx1.LoadFromGdViewer(gdViewer1);
							}
							else
							{
								// Overlay and underlay use only page 1 of the loaded file, drawn
								// onto the selected page.
								pdf.SelectPage(idx);
								pdfLoaded.SelectPage(1);
                                // Draws the source page at its own width and height, with no
                                // scaling, at x 0 and y equal to the target height minus the
                                // source height.
                                if (action == ChangeFileAction.overlay)
                                    pdf.DrawPage(pdfLoaded, 1, 0, pdf.GetPageHeight() - pdfLoaded.GetPageHeight(),
                                        pdfLoaded.GetPageWidth(), pdfLoaded.GetPageHeight());
                                // Underlay keeps the target's size, appends a copy of the target
                                // as the last page, clears the target, draws the source on it
                                // first, then draws the copy's content on top at full size and
                                // deletes the copy, so the original content lies over the source.
                                if (action == ChangeFileAction.underlay)
                                {
                                    float w = pdf.GetPageWidth();
                                    float h = pdf.GetPageHeight();
                                    pdf.ClonePage(idx);
                                    pdf.SelectPage(idx);
                                    pdf.ClearPageContent();
                                    pdf.DrawPage(pdfLoaded, 1, 0, pdf.GetPageHeight() - pdfLoaded.GetPageHeight(),
                                        pdfLoaded.GetPageWidth(), pdfLoaded.GetPageHeight());
                                    // The copy is the last page, so GetPageCount gives its number;
                                    // it has to be drawn before the DeletePage below removes it.
                                    pdf.DrawPage(pdf, pdf.GetPageCount(), 0, 0, w, h);
                                    pdf.DeletePage(pdf.GetPageCount());
                                }
								// Only the changed page's thumbnail is redrawn; its index is the
								// page number minus one.
								thumbnailEx1.RedrawItem(idx - 1);
								gdViewer1.Redraw();
							}
							pdfLoaded.CloseDocument();
							RiseDocumentChanged();
						}
					}
					catch (System.Exception ex)
					{
                        // In silent mode the exception goes to the caller; otherwise the message
                        // is shown and the branch ends, leaving the document as the failed steps
                        // left it.
                        if (silent)
                            throw ex;
                        MessageBox.Show(ex.Message);
						imagePath = "";
					}
				}
                else if (ext == ".tif" || ext == ".tiff")
                {
                    try
                    {
                        using (GdPictureImaging gdImage = new GdPictureImaging())
                        {
                            // A returned image id of 0 means the TIFF could not be loaded.
                            int imageId = gdImage.TiffCreateMultiPageFromFile(imagePath, true);
                            if (imageId == 0)
                                throw new Exception("Error loading the TIFF file");
                            int idx = GetSelectedPage();
                            if (action == ChangeFileAction.append || action == ChangeFileAction.insert
                                || action == ChangeFileAction.replace)
                            {
                                int curIdx = idx;
                                if (action == ChangeFileAction.replace)
                                    pdf.DeletePage(idx);
                                int np = pdf.GetPageCount();
                                int ltp = gdImage.TiffGetPageCount(imageId);
                                // Selects each TIFF frame in turn and adds it to pdf; the move
                                // loop below treats every page beyond np as newly added, and first
                                // == 1 stops after one frame.
                                for (int i = 1; i <= ltp; i++)
                                {
                                    gdImage.TiffSelectPage(imageId, i);
                                    pdf.AddImageFromGdPictureImage(imageId, false, true);
                                    if (first == 1)
                                        break;
                                }
                                int gp = pdf.GetPageCount();
                                for (int i = np + 1; i <= gp; i++)
                                {
                                    // Positions the new pages exactly as in the PDF branch: at the
                                    // selected position for insert and replace, after it for
                                    // append.
                                    if (action == ChangeFileAction.insert || action == ChangeFileAction.replace)
                                        pdf.MovePage(i, idx);
                                    if (action == ChangeFileAction.append)
                                        pdf.MovePage(i, idx + 1);
                                    idx++;
                                }
                                if (action == ChangeFileAction.append)
                                    curIdx++;
                                gdViewer1.DisplayPage(curIdx);
                                thumbnailEx1.LoadFromGdViewer(gdViewer1);
                            }
                            else
                            {
                                pdf.SelectPage(idx);
                                gdImage.TiffSelectPage(imageId, 1);
                                // The unit is switched to inches so the page size and the image's
                                // GetHeightInches and GetWidthInches are in the same unit, and back
                                // to points afterwards for the other edits.
                                pdf.SetMeasurementUnit(PdfMeasurementUnit.PdfMeasurementUnitInch);
                                if (action == ChangeFileAction.overlay)
                                {
                                    // Adds the frame to pdf without creating a page and draws it
                                    // at its size in inches, at x 0 and y equal to page height
                                    // minus image height.
                                    string objKey = pdf.AddImageFromGdPictureImage(imageId, false, false);
                                    float h = (float)gdImage.GetHeightInches(imageId);
                                    pdf.DrawImage(objKey, 0, pdf.GetPageHeight() - h,
                                        (float)gdImage.GetWidthInches(imageId), h);
                                }
                                if (action == ChangeFileAction.underlay)
                                {
                                    // Page size is read after the unit switch, so w and h are in
                                    // inches like the image size; the steps then match the PDF
                                    // underlay: copy the page, clear it, draw the image, draw the
                                    // copy on top and delete it.
                                    float w = pdf.GetPageWidth();
                                    float h = pdf.GetPageHeight();
                                    pdf.ClonePage(idx);
                                    pdf.SelectPage(idx);
                                    pdf.ClearPageContent();
                                    string objKey = pdf.AddImageFromGdPictureImage(imageId, false, false);
                                    float ih = (float)gdImage.GetHeightInches(imageId);
                                    pdf.DrawImage(objKey, 0, h - ih,
                                        (float)gdImage.GetWidthInches(imageId), (float)gdImage.GetHeightInches(imageId));
                                    pdf.DrawPage(pdf, pdf.GetPageCount(), 0, 0, w, h);
                                    pdf.DeletePage(pdf.GetPageCount());
                                }
                                pdf.SetMeasurementUnit(PdfMeasurementUnit.PdfMeasurementUnitPoint);
                                // Unlike the PDF branch, every thumbnail is reloaded here rather
                                // than redrawing one item.
                                thumbnailEx1.LoadFromGdPicturePDF(pdf);
                                gdViewer1.Redraw();
                            }
                            // Frees the TIFF image handle once its frames have been used.
                            gdImage.ReleaseGdPictureImage(imageId);
                            RiseDocumentChanged();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        if (silent)
                            throw ex;
                        MessageBox.Show(ex.Message);
                        imagePath = "";
                    }
                }
				else
				{
                    try
                    {
                        using (GdPictureImaging gdImage = new GdPictureImaging())
                        {
                            // A returned image id of 0 means the file is not a readable image.
                            int imageId = gdImage.CreateGdPictureImageFromFile(imagePath, true);
                            if (imageId == 0)
                                throw new Exception("Invalid file format");
                            int idx = GetSelectedPage();
                            // Only the page-adding actions change the document on this branch;
                            // overlay and underlay leave pdf as it was.
                            if (action == ChangeFileAction.append ||
                                action == ChangeFileAction.insert || action == ChangeFileAction.replace)
                            {
                                if (action == ChangeFileAction.replace)
                                    pdf.DeletePage(idx);
                                int np = pdf.GetPageCount();
                                pdf.AddImageFromGdPictureImage(imageId, false, true);
                                // The single new page is np + 1; it moves to the selected position
                                // for insert and replace, or one after for append, and idx is
                                // raised so the viewer shows the new page.
                                if (action == ChangeFileAction.insert || action == ChangeFileAction.replace)
                                    pdf.MovePage(np + 1, idx);
                                if (action == ChangeFileAction.append)
                                    pdf.MovePage(np + 1, idx + 1);
                                if (action == ChangeFileAction.append)
                                    idx++;
                                gdViewer1.DisplayPage(idx);
                                thumbnailEx1.LoadFromGdViewer(gdViewer1);
                            }
                            gdImage.ReleaseGdPictureImage(imageId);
                        }
                        RiseDocumentChanged();
                    }
                    catch (System.Exception ex)
                    {
                        if (silent)
                            throw ex;
                        MessageBox.Show(ex.Message);
                        imagePath = "";
                    }
				}
                // Reached after success and after a handled error, but not after a rethrow in
                // silent mode.
                this.Cursor = Cursors.Default;
                Recount();
			}
		}
		
        private void stampWithFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.overlay, "");
        }

        private void replaceWithFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.replace, "");
        }

		/// <summary>
		/// Returns the chosen or given path and sets first, or returns an empty path with first 0.
		/// An empty filePath opens a file dialog; a non-empty one skips it. The file is opened once
		/// to count its pages, so a file that fails to load aborts before ChangeFile touches the
		/// document.
		/// </summary>
		private string GetFile(ref int first, bool ask, string filePath)
		{
			string fileName = "";
			// Reset up front so every path that ends without a valid file reports 0.
			first = 0;
			if (filePath.Length == 0)
			{
				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.Filter = "PDF files|*.pdf|Image files|*.*";
					if (dialog.ShowDialog() == DialogResult.OK)
						fileName = dialog.FileName;
				}
			}
			else
				fileName = filePath;

			if (fileName.Length > 0)
			{
				string ext = Path.GetExtension(fileName).ToLower();
				if (ext == ".pdf")
				{
					try
					{
                        using (GdPicturePDF pdfFile = new GdPicturePDF())
						{
                            GdPictureStatus status = pdfFile.LoadFromFile(fileName, true);
							if (status != GdPictureStatus.OK)
								throw new Exception("Error loading the PDF file");
							int pn = pdfFile.GetPageCount();
							// Asks only when the caller allows it and the file has more than one
							// page; a 1-page file or ask = false takes first = 1.
							if (pn > 1 && ask)
								first = AskPages(pn);
							else
								first = 1;
							pdfFile.CloseDocument();
						}
					}
					catch (System.Exception ex)
					{
                        if (silent)
                            throw ex;
                        MessageBox.Show(ex.Message);
						fileName = "";
					}
				}
				else if (ext == ".tif" || ext == ".tiff")
				{
					try
					{
                        using (GdPictureImaging gdImage = new GdPictureImaging())
                        {
                            int imageid = gdImage.TiffCreateMultiPageFromFile(fileName, true);
                            if (imageid == 0)
                                throw new Exception("Error loading the TIFF file");
                            int pn = gdImage.TiffGetPageCount(imageid);
                            if (pn > 1 && ask)
                                first = AskPages(pn);
                            else
                                first = 1;
                            gdImage.ReleaseGdPictureImage(imageid);
                        }
					}
					catch (System.Exception ex)
					{
                        if (silent)
                            throw ex;
                        MessageBox.Show(ex.Message);
						fileName = "";
					}
				}
				else
				{
                    // Plain images are only opened and released to check they load; they always
                    // have one page, so first is 1.
                    using (GdPictureImaging gdImage = new GdPictureImaging())
                    {
                        try
                        {
                            int imageid = gdImage.CreateGdPictureImageFromFile(fileName);
                            gdImage.ReleaseGdPictureImage(imageid);
                            first = 1;
                        }
                        catch (System.Exception ex)
                        {
                            if (silent)
                                throw ex;
                            MessageBox.Show(ex.Message);
                            fileName = "";
                        }
                    }
				}
			}
			return fileName;
		}

		/// <summary>
		/// Shows the page-choice dialog for np pages and maps Yes to 1 (first page only), No to 2
		/// (all pages) and any other result to 0 (abort). The dialog is disposed after its result
		/// is read.
		/// </summary>
		private int AskPages(int np)
		{
			AskFirstPage dlg = new AskFirstPage(np);
			DialogResult res = dlg.ShowDialog();
			dlg.Dispose();
			if (res == DialogResult.Yes || res == DialogResult.No)
				return (res == DialogResult.Yes ? 1 : 2);
			else
				return 0;
		}

        private void insertFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.insert, "");
        }

        private void underlayWithFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.underlay, "");
        }

        private void rotateLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RotateLeft();
        }

        /// <summary>
        /// In edit mode rotates every selected page with RotatePage(270), where RotateRight uses 90
        /// and Rotate180 uses 180, redrawing each changed thumbnail; the document is marked changed
        /// even when nothing was selected.
        /// </summary>
        private void RotateLeft()
        {
            if (viewMode != ViewMode.edit)
                return;
            this.Cursor = Cursors.WaitCursor;
            for (int i = 0; i < pdf.GetPageCount(); i++)
            {
                if (thumbnailEx1.GetItemSelectState(i))
                {
                    pdf.SelectPage(i + 1);
                    pdf.RotatePage(270);
                    thumbnailEx1.RedrawItem(i);
                }
            }
            gdViewer1.Redraw();
            this.Cursor = Cursors.Default;
            RiseDocumentChanged();
        }

        private void rotateRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RotateRight();
        }

        private void RotateRight()
        {
            if (viewMode != ViewMode.edit)
                return;
            this.Cursor = Cursors.WaitCursor;
            for (int i = 0; i <pdf.GetPageCount(); i++)
            {
                if (thumbnailEx1.GetItemSelectState(i))
                {
                    pdf.SelectPage(i + 1);
                    pdf.RotatePage(90);
                    thumbnailEx1.RedrawItem(i);
                }
            }
            gdViewer1.Redraw();
            this.Cursor = Cursors.Default;
            RiseDocumentChanged();
        }

        private void rotate180ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rotate180();
        }

        private void Rotate180()
        {
            if (viewMode != ViewMode.edit)
                return;
            this.Cursor = Cursors.WaitCursor;
            for (int i = 0; i < pdf.GetPageCount(); i++)
            {
                if (thumbnailEx1.GetItemSelectState(i))
                {
                    pdf.SelectPage(i + 1);
                    pdf.RotatePage(180);
                    thumbnailEx1.RedrawItem(i);
                }
            }
            gdViewer1.Redraw();
            this.Cursor = Cursors.Default;
            RiseDocumentChanged();
        }

        private void selectAllPagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Selects every thumbnail; used by the thumbnail menu and by Ctrl+A in PreFilterMessage.
        /// </summary>
        private void SelectAll()
        {
            for (int i = 0; i < pdf.GetPageCount(); i++)
            {
                thumbnailEx1.SetItemSelectState(i, true);
            }
        }

        /// <summary>
        /// The show-mode navigator shows the chosen page and fits it to the viewer on every page
        /// change.
        /// </summary>
        private void pageNavi1_PageChanged(int pageNo)
        {
            gdViewer1.DisplayPage(pageNo);
            gdViewer1.SetZoomFitViewer();
        }

        /// <summary>
        /// In show mode the double click is raised again as this control's own event, with
        /// coordinates shifted by this control's Location: a click at (10, 20) with the control at
        /// (100, 50) becomes (110, 70).
        /// </summary>
        private void gdViewer1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (viewMode == ViewMode.show)
                this.OnMouseDoubleClick(new MouseEventArgs(e.Button, e.Clicks,
                    e.X + this.Location.X, e.Y + this.Location.Y, e.Delta));
        }

        /// <summary>
        /// Copies the current page into a new one-page document kept in pdfPage; a failed copy
        /// shows the status name. DisplayCurrentImage needs this to run first.
        /// </summary>
        public void SetCurrentImage()
        {
            pdfPage = new GdPicturePDF();
            pdfPage.NewPDF();
            GdPictureStatus status = pdfPage.ClonePage(pdf, pdf.GetCurrentPage());
            if (status != GdPictureStatus.OK)
            {
                MessageBox.Show(status.ToString());
            }
        }

        /// <summary>
        /// Points the viewer at the one-page copy instead of pdf; thumbnails and pdf are left
        /// unchanged.
        /// </summary>
        public void DisplayCurrentImage()
        {
            GdPictureStatus status = gdViewer1.DisplayFromGdPicturePDF(pdfPage);
            if (status != GdPictureStatus.OK)
            {
                MessageBox.Show(status.ToString());
            }
        }

        /// <summary>
        /// Requires a prior SetCurrentImage, since pdfPage is dereferenced. Closes the viewer's
        /// document and the copy and sets pdfPage to null, which re-enables navigation updates; pdf
        /// is not redisplayed here.
        /// </summary>
        public void ResetCurrentImage()
        {
            gdViewer1.CloseDocument();
            pdfPage.CloseDocument();
            pdfPage.Dispose();
            pdfPage = null;
        }

        /// <summary>
        /// Returns the path when exactly one file is dropped, otherwise an empty string. Drops on
        /// the thumbnail list (fromViewer false) also need an open document and edit mode; drops on
        /// the viewer skip that check.
        /// </summary>
        private string GetDrop(DragEventArgs e, bool fromViewer)
        {
            if (fromViewer || (pdfPath.Length > 0 && viewMode == ViewMode.edit))
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
                {
                    String[] files = ((String[])e.Data.GetData(DataFormats.FileDrop));
                    if (files.Length == 1)
                    {
                        return files[0];
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The drop menu items read the path that listView_DragDrop stored in the menu's Tag.
        /// </summary>
        private void toolStripMenuItemDropInsert_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.insert, contextMenuStripDrop.Tag.ToString());
        }

        private void toolStripMenuItemDropAppend_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.append, contextMenuStripDrop.Tag.ToString());
        }

        private void toolStripMenuItemDropReplace_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.replace, contextMenuStripDrop.Tag.ToString());
        }

        private void toolStripMenuItemDropStamp_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.overlay, contextMenuStripDrop.Tag.ToString());
        }

        private void toolStripMenuItemDropUnder_Click(object sender, EventArgs e)
        {
            ChangeFile(ChangeFileAction.underlay, contextMenuStripDrop.Tag.ToString());
        }

        /// <summary>
        /// The button toggles its own Checked state; the CheckedChanged handler then shows or hides
        /// the thumbnail pane.
        /// </summary>
        private void toolStripButtonThumbs_Click(object sender, EventArgs e)
        {
            toolStripButtonThumbs.Checked = !toolStripButtonThumbs.Checked;
        }

        /// <summary>
        /// Does nothing in show mode. Takes the current percent times 1.1, truncated, and jumps to
        /// the first stop above it, capped at 500. Zoom 1.0 gives 110 and picks 125; zoom 0.75
        /// gives 82 and picks 100; zoom 4.6 gives 506 and is capped at 500.
        /// </summary>
        private void ZoomIn()
        {
            if (viewMode == ViewMode.show)
                return;
            int z = (int)(gdViewer1.Zoom * 110); 
            if (z >= zooms[zooms.Length - 1])
                z = zooms[zooms.Length - 1];
            else
                for (int i = 0; i < zooms.Length; i++)
                {
                    if (zooms[i] > z)
                    {
                        z = zooms[i];
                        break;
                    }
                }
            gdViewer1.Zoom = z / 100f;
            ShowZoom();
        }

        /// <summary>
        /// Does nothing in show mode. Takes the current percent times 0.9, truncated, and jumps to
        /// the largest stop below it, with 10 as the floor. Zoom 1.0 gives 90 and picks 75; zoom
        /// 1.25 gives 112 and picks 100; zoom 0.12 gives 10 and stays 10.
        /// </summary>
        private void ZoomOut()
        {
            if (viewMode == ViewMode.show)
                return;
            int z = (int)(gdViewer1.Zoom * 90);
            if (z <= zooms[0])
                z = zooms[0];
            else
                for (int i = zooms.Length - 1; i >= 0; i--)
                {
                    if (zooms[i] < z)
                    {
                        z = zooms[i];
                        break;
                    }
                }
            gdViewer1.Zoom = z / 100f;
            ShowZoom();
        }

        private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        /// <summary>
        /// Unlike FitHeight, FitWidth and ActualView, this has no show-mode guard; SetViewMode
        /// calls it when switching to show. Each fit method checks only its own button, so at most
        /// one of the four is checked.
        /// </summary>
        private void FitAll()
        {
            gdViewer1.SetZoomFitViewer();
            ShowZoom();
            toolStripButtonBestFit.Checked = true;
            toolStripButtonFitHeight.Checked = false;
            toolStripButtonActualView.Checked = false;
            toolStripButtonFitWidth.Checked = false;
        }

        private void toolStripButtonBestFit_Click(object sender, EventArgs e)
        {
            FitAll();
        }

        private void toolStripButtonFitHeight_Click(object sender, EventArgs e)
        {
            FitHeight();
        }

        private void FitHeight()
        {
            if (viewMode == ViewMode.show)
                return;
            gdViewer1.SetZoomHeightViewer();
            ShowZoom();
            toolStripButtonFitHeight.Checked = true;
            toolStripButtonActualView.Checked = false;
            toolStripButtonFitWidth.Checked = false;
            toolStripButtonBestFit.Checked = false;
        }

        private void toolStripButtonFitWidth_Click(object sender, EventArgs e)
        {
            FitWidth();
        }

        private void FitWidth()
        {
            if (viewMode == ViewMode.show)
                return;
            gdViewer1.SetZoomWidthViewer();
            ShowZoom();
            toolStripButtonFitWidth.Checked = true;
            toolStripButtonActualView.Checked = false;
            toolStripButtonFitHeight.Checked = false;
            toolStripButtonBestFit.Checked = false;
        }

        private void toolStripButtonActualView_Click(object sender, EventArgs e)
        {
            ActualView();
        }

        private void ActualView()
        {
            if (viewMode == ViewMode.show)
                return;
            gdViewer1.Zoom = 1;
            ShowZoom();
            toolStripButtonActualView.Checked = true;
            toolStripButtonFitWidth.Checked = false;
            toolStripButtonFitHeight.Checked = false;
            toolStripButtonBestFit.Checked = false;
        }

        /// <summary>
        /// Adds 0.1 before truncating so a zoom stored as slightly under a whole percent, such as
        /// 28.9999, still shows 29. Focus goes back to the viewer so later key presses reach it.
        /// </summary>
        private void ShowZoom()
        {
            toolStripComboBoxZoom.Text = ((int)(100.0 * gdViewer1.Zoom + 0.1)).ToString() + "%";
            gdViewer1.Focus();
        }

        /// <summary>
        /// Refreshes the shown percentage after every resize of the control.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ShowZoom();
        }

        /// <summary>
        /// Applies the percentage typed or picked in the combo box. Only the leading digits count
        /// and leading zeros are dropped: "250x" gives 250, "007" gives 7, and "abc" or "0" leave
        /// the current zoom. If the viewer ends up more than 0.01 away from the request, the zoom
        /// it actually took is shown. A digit string too long for an int makes int.Parse throw.
        /// </summary>
        private void SetZoom()
        {
            // Skips the work when the text already shows the current zoom; this comparison has no
            // 0.1 rounding, unlike ShowZoom.
            if (toolStripComboBoxZoom.Text == ((int)(100.0 * gdViewer1.Zoom)).ToString() + "%")
                return;
            string scale = toolStripComboBoxZoom.Text;
            for (int c = 0; c < scale.Length; c++)
            {
                if (scale[c] < '0' || scale[c] > '9')
                {
                    scale = scale.Substring(0, c);
                    break;
                }
            }
            scale = scale.TrimStart('0');
            if (scale.Length == 0)
                scale = ((int)(100.0 * gdViewer1.Zoom)).ToString();
            else
            {
                int scl = int.Parse(scale);
                gdViewer1.Zoom = scl / 100f;
                if (Math.Abs(gdViewer1.Zoom - scl / 100f) > 0.01)
                    scale = ((int)(100.0 * gdViewer1.Zoom)).ToString();
            }
            scale += "%";
            toolStripComboBoxZoom.Text = scale;
            gdViewer1.Focus();
            toolStripButtonBestFit.Checked = false;
            toolStripButtonFitHeight.Checked = false;
            toolStripButtonFitWidth.Checked = false;
            // Typing a zoom clears all fit modes; actual view is marked again only when the zoom
            // is exactly 1.
            toolStripButtonActualView.Checked = (gdViewer1.Zoom == 1);
        }

        /// <summary>
        /// Enter, as 13 or 10, applies the zoom; other printable characters that are not digits are
        /// swallowed, while control characters such as backspace pass through.
        /// </summary>
        private void toolStripComboBoxZoom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13 || e.KeyChar == 10)
            {
                SetZoom();
            }
            else
            {
                if (e.KeyChar >= 32)
                {
                    if (e.KeyChar < '0' || e.KeyChar > '9')
                        e.Handled = true;
                }
            }
        }

        private void toolStripComboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZoom();
        }

        /// <summary>
        /// Clamps the typed page to 1 through the page count and returns it, or returns -1 and
        /// clears the box for text that is not a number. With 0 pages a typed 5 is clamped to 1 and
        /// then to 0, the box is cleared and 0 is returned.
        /// </summary>
        private int AdjustPage()
        {
            int n = -1;
            if (int.TryParse(toolStripTextBoxPage.Text, out n))
            {
                if (n < 1)
                    n = 1;
                int l = pdf.GetPageCount();
                if (n > l)
                    n = l;
            }
            else
                n = -1;
            if (n > 0)
                toolStripTextBoxPage.Text = n.ToString();
            else
                toolStripTextBoxPage.Text = "";
            return n;
        }

        private void GoTo(int page)
        {
            gdViewer1.DisplayPage(page);
            gdViewer1.Focus();
        }

        /// <summary>
        /// Blocks printable non-digits above code 32, so a space still passes; on Enter the page is
        /// clamped by AdjustPage and shown unless it returned -1.
        /// </summary>
        private void toolStripTextBoxPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar > 32 && (e.KeyChar < '0' || e.KeyChar > '9'))
                e.Handled = true;
            if (e.KeyChar == 10 || e.KeyChar == 13)
            {
                int n = AdjustPage();
                if (n >= 0)
                    GoTo(n);
            }
        }

        private void toolStripButtonFirst_Click(object sender, EventArgs e)
        {
            First();
        }

        /// <summary>
        /// Each page jump is followed by PageNav so the page box, thumbnail selection and buttons
        /// match the new page. Prev and Next do not clamp; EnableNav disables their buttons at the
        /// ends.
        /// </summary>
        private void First()
        {
            gdViewer1.DisplayPage(1);
            PageNav();
        }
        private void Prev()
        {
            gdViewer1.DisplayPage(gdViewer1.CurrentPage - 1);
            PageNav();
        }
        private void Last()
        {
            gdViewer1.DisplayPage(pdf.GetPageCount());
            PageNav();
        }

        private void Next()
        {
            gdViewer1.DisplayPage(gdViewer1.CurrentPage + 1);
            PageNav();
        }

        /// <summary>
        /// Selects only the current page's thumbnail, which clears any multi-selection, then
        /// refreshes the buttons.
        /// </summary>
        private void PageNav()
        {
            int cur = gdViewer1.CurrentPage;
            toolStripTextBoxPage.Text = cur.ToString();
            gdViewer1.Focus();
            for (int i = 0; i < pdf.GetPageCount(); i++)
                thumbnailEx1.SetItemSelectState(i, i == cur - 1);

            EnableNav();
        }

        /// <summary>
        /// First and Prev need a page before the current one, Next and Last a page after it, and
        /// the rotate buttons at least one page. On page 1 of 1 all four navigation buttons are
        /// disabled and the label reads "/ 1".
        /// </summary>
        private void EnableNav()
        {
            int cur = gdViewer1.CurrentPage;
            int max = pdf.GetPageCount();
            toolStripButtonFirst.Enabled = cur > 1;
            toolStripButtonPrev.Enabled = cur > 1;
            toolStripButtonNext.Enabled = cur < max;
            toolStripButtonLast.Enabled = cur < max;
            toolStripButtonRotLeft.Enabled = max > 0;
            toolStripButtonRotRight.Enabled = max > 0;
            toolStripButtonRot180.Enabled = max > 0;
            toolStripLabelPages.Text = max == 0 ? "" : "/ " + max.ToString();
            pageNavi1.SetPages(cur, max);
        }

        private void toolStripButtonPrev_Click(object sender, EventArgs e)
        {
            Prev();
        }

        private void toolStripButtonNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void toolStripButtonLast_Click(object sender, EventArgs e)
        {
            Last();
            EnableNav();
        }

        /// <summary>
        /// Follows page changes made inside the viewer, such as scrolling or DisplayPage, updating
        /// the page box and buttons but not the thumbnail selection; skipped while the one-page
        /// copy is shown.
        /// </summary>
        private void gdViewer1_PageChanged()
        {
            if (pdfPage == null)
            {
                int cur = gdViewer1.CurrentPage;
                toolStripTextBoxPage.Text = cur.ToString();
                EnableNav();
                gdViewer1.Focus();
            }
        }

        private void toolStripButtonRotRight_Click(object sender, EventArgs e)
        {
            RotateRight();
        }

        private void toolStripButtonRotLeft_Click(object sender, EventArgs e)
        {
            RotateLeft();
        }

        /// <summary>
        /// Depth-first search that is true when h is the handle of parent or of any descendant;
        /// reading Handle can create a window, and any exception counts as not found.
        /// </summary>
        private bool IsChild(Control parent, IntPtr h)
        {
            try
            {
                if (parent.Handle == h)
                    return true;
                foreach (Control child in parent.Controls)
                {
                    if (IsChild(child, h))
                        return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Does nothing in show mode. x and y are -1, 0 or 1 and move by ScrollLargeChange. Right
        /// and down need the scroll position below its maximum; left and up need a negative
        /// document offset, meaning the view is scrolled away from the start.
        /// </summary>
        private void Pan(int x, int y)
        {
            if (viewMode == ViewMode.show)
                return;
            int offsetX = gdViewer1.GetDocumentLeft();
            int offsetY = gdViewer1.GetDocumentTop();
            int hP = gdViewer1.GetHScrollBarPosition();
            int vP = gdViewer1.GetVScrollBarPosition();
            if (x == 1 && hP < gdViewer1.GetHScrollBarMaxPosition())
                gdViewer1.SetHScrollBarPosition(hP + gdViewer1.ScrollLargeChange);
            if (x == -1 && offsetX < 0)
                gdViewer1.SetHScrollBarPosition(gdViewer1.GetHScrollBarPosition() - gdViewer1.ScrollLargeChange);
            if (y == 1 && vP < gdViewer1.GetVScrollBarMaxPosition())
                gdViewer1.SetVScrollBarPosition(vP + gdViewer1.ScrollLargeChange);
            if (y == -1 && offsetY < 0)
                gdViewer1.SetVScrollBarPosition(gdViewer1.GetVScrollBarPosition() - gdViewer1.ScrollLargeChange);
        }

        /// <summary>
        /// Sees every message of the application's message loop and acts only on message 256 sent
        /// to windows inside this control. Text boxes, combo boxes and up-down edits are excluded
        /// by type name so typing is left alone. Returning true consumes the message; the method
        /// returns false for everything else, including when an exception is swallowed.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            try
            {
                Control parent = Control.FromHandle(m.HWnd);
                if (parent != null && IsChild(this, parent.Handle))
                {
                    if (parent != null)
                    {
                        string cls = parent.GetType().ToString().ToLower();
                        // The lowercased full type name is checked, so any type whose name
                        // contains these words counts. Arrow keys, Home and End are consumed only
                        // for tab controls and the viewer; elsewhere they also reach the focused
                        // control, such as the thumbnail list.
                        bool key = cls.Contains("tabcontrol") || cls.Contains("gdviewer");
                        if (!cls.Contains("textbox") && !cls.Contains("combobox") && !cls.Contains("updownedit") && m.Msg == 256)
                        {
                            if (m.WParam == (IntPtr)Keys.Left)
                            {
                                Pan(-1, 0);
                                if (key)
                                    return true;
                            }
                            if (m.WParam == (IntPtr)Keys.Up)
                            {
                                Pan(0, -1);
                                if (key)
                                    return true;
                            }
                            if (m.WParam == (IntPtr)Keys.Right)
                            {
                                Pan(1, 0);
                                if (key)
                                    return true;
                            }
                            if (m.WParam == (IntPtr)Keys.Down)
                            {
                                Pan(0, 1);
                                if (key)
                                    return true;
                            }
                            if (m.WParam == (IntPtr)Keys.Home)
                            {
                                First();
                                if (key)
                                    return true;
                            }
                            if (m.WParam == (IntPtr)Keys.End)
                            {
                                Last();
                                if (key)
                                    return true;
                            }
                            if (m.WParam == (IntPtr)Keys.PageUp && parent == gdViewer1)
                            {
                                Prev();
                            }
                            if (m.WParam == (IntPtr)Keys.PageDown && parent == gdViewer1)
                            {
                                Next();
                            }
                            if (m.WParam == (IntPtr)Keys.Home && parent == gdViewer1)
                            {
                                First();
                            }
                            if (m.WParam == (IntPtr)Keys.End && parent == gdViewer1)
                            {
                                Last();
                            }
                            // Delete, L, R and Ctrl+A work from any non-text child; Delete and the
                            // rotations check edit mode themselves.
                            if (m.WParam == (IntPtr)Keys.Delete)
                            {
                                Delete();
                            }
                            if (m.WParam == (IntPtr)Keys.L)
                            {
                                RotateLeft();
                            }
                            if (m.WParam == (IntPtr)Keys.R)
                            {
                                RotateRight();
                            }
                            if (m.WParam == (IntPtr)Keys.A && (ModifierKeys & Keys.Control) == Keys.Control)
                                SelectAll();
                            // Zoom and fit shortcuts apply only while the viewer itself has the
                            // message: numeric keypad plus and minus, B best fit, W width, H
                            // height and A actual size.
                            if (parent == gdViewer1)
                            {
                                if (m.WParam == (IntPtr)Keys.Add)
                                    ZoomIn();
                                if (m.WParam == (IntPtr)Keys.Subtract)
                                    ZoomOut();
                                if (m.WParam == (IntPtr)Keys.B)
                                    FitAll();
                                if (m.WParam == (IntPtr)Keys.W)
                                    FitWidth();
                                if (m.WParam == (IntPtr)Keys.H)
                                    FitHeight();
                                if (m.WParam == (IntPtr)Keys.A)
                                    ActualView();
                            }

                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Copies each toolbar button's enabled state to the matching menu item so the page menu
        /// and toolbar never disagree when it opens.
        /// </summary>
        private void contextMenuStripPage_Opening(object sender, CancelEventArgs e)
        {
            zoomInToolStripMenuItem.Enabled = toolStripButtonZoomIn.Enabled;
            zoomOutToolStripMenuItem.Enabled = toolStripButtonZoomOut.Enabled;
            bestFitToolStripMenuItem.Enabled = toolStripButtonBestFit.Enabled;
            fitWidthToolStripMenuItem.Enabled = toolStripButtonFitWidth.Enabled;
            fitHeightToolStripMenuItem.Enabled = toolStripButtonFitHeight.Enabled;
            actualViewToolStripMenuItem.Enabled = toolStripButtonActualView.Enabled;
            firstPageToolStripMenuItem.Enabled = toolStripButtonFirst.Enabled;
            previousPageToolStripMenuItem.Enabled = toolStripButtonPrev.Enabled;
            nextPageToolStripMenuItem.Enabled = toolStripButtonNext.Enabled;
            lastPageToolStripMenuItem.Enabled = toolStripButtonLast.Enabled;
            rotateLeftLToolStripMenuItem.Enabled = toolStripButtonRotLeft.Enabled;
            rotateRightRToolStripMenuItem.Enabled = toolStripButtonRotRight.Enabled;
            rotate180ToolStripMenuItem1.Enabled = toolStripButtonRot180.Enabled;
            deleteSelectedPagesDelToolStripMenuItem.Enabled = toolStripButtonDelete.Enabled;
        }

        /// <summary>
        /// Delete is enabled only when the document has at least two pages and not every page is
        /// selected. With 3 pages and 2 selected it is enabled; with a single page it stays
        /// disabled.
        /// </summary>
        private void thumbnailEx1_ItemSelectionChanged(int Idx, bool Selected)
        {
            bool all = true;
            if (pdf.GetPageCount() > 1)
            {
                for (int i = 0; i < pdf.GetPageCount(); i++)
                {
                    if (!thumbnailEx1.GetItemSelectState(i))
                    {
                        all = false;
                        break;
                    }
                }
            }
            toolStripButtonDelete.Enabled = !all;
            deletePageToolStripMenuItem.Enabled = !all;
        }

        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void bestFitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FitAll();
        }

        private void fitWidthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FitWidth();
        }

        private void fitHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FitHeight();
        }

        private void actualViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActualView();
        }

        private void firstPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            First();
        }

        private void previousPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Prev();
        }

        private void nextPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void lastPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Last();
        }

        /// <summary>
        /// Only .pdf files are loaded here; ClosePdf may ask to save, and a Cancel keeps the
        /// current document open.
        /// </summary>
        private void gdViewer1_DragDrop(object sender, DragEventArgs e)
        {
            string filePath = GetDrop(e, true);
            if (filePath.Length > 0 && Path.GetExtension(filePath).ToLower() == ".pdf")
            {
                if (ClosePdf(true) != DialogResult.Cancel)
                    LoadPdf(filePath);
            }
        }

        /// <summary>
        /// Any single file gets the copy cursor here; the extension check happens only at drop
        /// time.
        /// </summary>
        private void gdViewer1_DragEnter(object sender, DragEventArgs e)
        {
            string filePath = GetDrop(e, true);
            if (filePath.Length > 0)
                e.Effect = DragDropEffects.Copy;
        }

        private void gdViewer1_DragOver(object sender, DragEventArgs e)
        {
            string filePath = GetDrop(e, true);
            if (filePath.Length > 0)
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Collapsing the panel as well as hiding the thumbnails gives the viewer the full width.
        /// </summary>
        private void toolStripButtonThumbs_CheckedChanged(object sender, EventArgs e)
        {
            thumbnailEx1.Visible = toolStripButtonThumbs.Checked;
            splitContainer1.Panel1Collapsed = !toolStripButtonThumbs.Checked;
        }

        private void toolStripButtonRot180_Click(object sender, EventArgs e)
        {
            Rotate180();
        }

        private void rotateLeftLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RotateLeft();
        }

        private void rotateRightRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RotateRight();
        }

        private void rotate180ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Rotate180();
        }

        private void deleteSelectedPagesDelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Show mode hides the toolbar and thumbnails, shows the page navigator, fits the page and
        /// turns off mouse panning. Any other mode takes the second branch; inside it the rotate
        /// and delete buttons and multi-select appear only for edit. The page context menu is
        /// removed in show mode.
        /// </summary>
        public void SetViewMode(ViewMode mode)
        {
            if (mode == ViewMode.show) // showing
            {
                panelNavi.Visible = true;
                toolStrip1.Visible = false;
                thumbnailEx1.Visible = false;
                splitContainer1.Panel1Collapsed = true;
                pageNavi1.SetPages(gdViewer1.CurrentPage, pdf.GetPageCount());
                FitAll();
                gdViewer1.MouseMode = ViewerMouseMode.None;
            }
            else  //edit
            {
                panelNavi.Visible = false;
                toolStrip1.Visible = true;
                thumbnailEx1.Visible = toolStripButtonThumbs.Checked;
                splitContainer1.Panel1Collapsed = !toolStripButtonThumbs.Checked;
                pageNavi1.SetPages(gdViewer1.CurrentPage, pdf.GetPageCount());
                gdViewer1.MouseMode = ViewerMouseMode.Pan;
                toolStripSeparator1.Visible = mode == ViewMode.edit;
                toolStripSeparator2.Visible = mode == ViewMode.edit;
                toolStripButtonRotLeft.Visible = mode == ViewMode.edit;
                toolStripButtonRot180.Visible = mode == ViewMode.edit;
                toolStripButtonRotRight.Visible = mode == ViewMode.edit;
                toolStripButtonDelete.Visible = mode == ViewMode.edit;
                thumbnailEx1.MultiSelect = mode == ViewMode.edit;
            }
            // Stored after the branch, so the FitAll called on entering show mode still runs under
            // the previous mode.
            viewMode = mode;
            thumbnailEx1.AllowMoveItems = mode == ViewMode.edit;
			gdViewer1.ContextMenuStrip = mode == ViewMode.show ? null : contextMenuStripPage;
            toolStripMenuItem5.Visible = mode == ViewMode.edit;
            rotateLeftLToolStripMenuItem.Visible = mode == ViewMode.edit;
            rotateRightRToolStripMenuItem.Visible = mode == ViewMode.edit;
            rotate180ToolStripMenuItem1.Visible = mode == ViewMode.edit;
            toolStripMenuItem6.Visible = mode == ViewMode.edit;
            deleteSelectedPagesDelToolStripMenuItem.Visible = mode == ViewMode.edit;
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Removes the application-wide message filter added in the constructor; it is removed only
        /// when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
				Application.RemoveMessageFilter(this);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the child controls, menus and toolbar and wires their events; adding
		/// splitContainer1 to this control triggers OnControlAdded, which creates pdf.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Viewer));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panel2 = new System.Windows.Forms.Panel();
			this.thumbnailEx1 = new GdPicture10.ThumbnailEx();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gdViewer1 = new GdPicture10.GdViewer();
			this.contextMenuStripPage = new System.Windows.Forms.ContextMenuStrip();
			this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bestFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fitWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fitHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.actualViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.firstPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.previousPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nextPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lastPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.rotateLeftLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateRightRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotate180ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.deleteSelectedPagesDelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pageNavi1 = new ExtendedPDFViewer.PageNavi();
			this.panelNavi = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabelZoom = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBoxZoom = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonFitHeight = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonFitWidth = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonActualView = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonFirst = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPrev = new System.Windows.Forms.ToolStripButton();
			this.toolStripTextBoxPage = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripLabelPages = new System.Windows.Forms.ToolStripLabel();
			this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLast = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonThumbs = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonRotLeft = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRotRight = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRot180 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
			this.contextMenuStripThumbnail = new System.Windows.Forms.ContextMenuStrip();
			this.selectAllPagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.rotateLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotate180ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.insertFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.appendFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.replaceWithFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stampWithFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.underlayWithFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.deletePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripDrop = new System.Windows.Forms.ContextMenuStrip();
			this.toolStripMenuItemDropInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDropAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDropReplace = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDropStamp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDropUnder = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.contextMenuStripPage.SuspendLayout();
			this.panelNavi.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.contextMenuStripThumbnail.SuspendLayout();
			this.contextMenuStripDrop.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = System.Drawing.SystemColors.ButtonFace;
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.panel2);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panel1);
			this.splitContainer1.Panel2.Controls.Add(this.panelNavi);
			this.splitContainer1.Panel2.Controls.Add(this.toolStrip1);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.thumbnailEx1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// thumbnailEx1
			// 
			this.thumbnailEx1.AllowDrop = true;
			this.thumbnailEx1.AllowDropFiles = true;
			this.thumbnailEx1.AllowMoveItems = false;
			this.thumbnailEx1.BackColor = System.Drawing.SystemColors.Control;
			this.thumbnailEx1.CheckBoxes = false;
			this.thumbnailEx1.CheckBoxesMarginLeft = 0;
			this.thumbnailEx1.CheckBoxesMarginTop = 0;
			this.thumbnailEx1.DisplayAnnotations = true;
			resources.ApplyResources(this.thumbnailEx1, "thumbnailEx1");
			this.thumbnailEx1.HorizontalTextAlignment = GdPicture10.TextAlignment.Center;
			this.thumbnailEx1.HotTracking = false;
			this.thumbnailEx1.LockGdViewerEvents = false;
			this.thumbnailEx1.MultiSelect = true;
			this.thumbnailEx1.Name = "thumbnailEx1";
			this.thumbnailEx1.OwnDrop = false;
			this.thumbnailEx1.PauseThumbsLoading = false;
			this.thumbnailEx1.PreloadAllItems = true;
			this.thumbnailEx1.RotateExif = false;
			this.thumbnailEx1.SelectedThumbnailBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.thumbnailEx1.ShowText = true;
			this.thumbnailEx1.TextMarginLeft = 0;
			this.thumbnailEx1.TextMarginTop = 0;
			this.thumbnailEx1.ThumbnailAlignment = GdPicture10.ThumbnailAlignment.Stretch;
			this.thumbnailEx1.ThumbnailBackColor = System.Drawing.Color.Gray;
			this.thumbnailEx1.ThumbnailBorder = true;
			this.thumbnailEx1.ThumbnailSize = new System.Drawing.Size(100, 100);
			this.thumbnailEx1.ThumbnailSpacing = new System.Drawing.Size(0, 0);
			this.thumbnailEx1.VerticalTextAlignment = GdPicture10.TextAlignment.Center;
			this.thumbnailEx1.ItemClicked += new GdPicture10.ThumbnailEx.ItemClickedEventHandler(this.thumbnailEx1_ItemClicked);
			this.thumbnailEx1.ItemSelectionChanged += new GdPicture10.ThumbnailEx.ItemSelectionChangedEventHandler(this.thumbnailEx1_ItemSelectionChanged);
			this.thumbnailEx1.ItemMoved += new GdPicture10.ThumbnailEx.ItemMovedEventHandler(this.thumbnailEx1_ItemMoved);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.gdViewer1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// gdViewer1
			// 
			this.gdViewer1.AllowDrop = true;
			this.gdViewer1.AllowDropFile = true;
			resources.ApplyResources(this.gdViewer1, "gdViewer1");
			this.gdViewer1.AnimateGIF = true;
			this.gdViewer1.AnnotationDropShadow = false;
			this.gdViewer1.BackColor = System.Drawing.SystemColors.Control;
			this.gdViewer1.BackgroundImage = null;
			this.gdViewer1.ContextMenuStrip = this.contextMenuStripPage;
			this.gdViewer1.ContinuousViewMode = false;
			this.gdViewer1.Cursor = System.Windows.Forms.Cursors.Default;
			this.gdViewer1.DisplayQuality = GdPicture10.DisplayQuality.OnDemand;
			this.gdViewer1.DisplayQualityAuto = true;
			this.gdViewer1.DocumentAlignment = GdPicture10.ViewerDocumentAlignment.Innapplicable;
			this.gdViewer1.DocumentPosition = GdPicture10.ViewerDocumentPosition.TopLeft;
			this.gdViewer1.EnabledProgressBar = true;
			this.gdViewer1.EnableICM = false;
			this.gdViewer1.EnableMenu = false;
			this.gdViewer1.EnableMouseWheel = true;
			this.gdViewer1.ForceScrollBars = false;
			this.gdViewer1.ForceTemporaryModeForImage = false;
			this.gdViewer1.ForceTemporaryModeForPDF = false;
			this.gdViewer1.ForeColor = System.Drawing.Color.Black;
			this.gdViewer1.Gamma = 1F;
			this.gdViewer1.HQAnnotationRendering = true;
			this.gdViewer1.IgnoreDocumentResolution = false;
			this.gdViewer1.KeepDocumentPosition = true;
			this.gdViewer1.LockViewer = false;
			this.gdViewer1.MagnifierHeight = 90;
			this.gdViewer1.MagnifierWidth = 160;
			this.gdViewer1.MagnifierZoomX = 2F;
			this.gdViewer1.MagnifierZoomY = 2F;
			this.gdViewer1.MouseButtonForMouseMode = GdPicture10.MouseButton.Left;
			this.gdViewer1.MouseMode = GdPicture10.ViewerMouseMode.Pan;
			this.gdViewer1.MouseWheelMode = GdPicture10.ViewerMouseWheelMode.Scroll;
			this.gdViewer1.Name = "gdViewer1";
			this.gdViewer1.OptimizeDrawingSpeed = true;
			this.gdViewer1.PdfDisplayFormField = true;
			this.gdViewer1.PdfEnableFileLinks = true;
			this.gdViewer1.PdfEnableLinks = true;
			this.gdViewer1.PdfShowDialogForPassword = true;
			this.gdViewer1.PdfVerifyDigitalCertificates = false;
			this.gdViewer1.RectBorderColor = System.Drawing.Color.Black;
			this.gdViewer1.RectBorderSize = 1;
			this.gdViewer1.RectIsEditable = true;
			this.gdViewer1.RegionsAreEditable = true;
			this.gdViewer1.ScrollBars = true;
			this.gdViewer1.ScrollLargeChange = ((short)(50));
			this.gdViewer1.ScrollSmallChange = ((short)(1));
			this.gdViewer1.SilentMode = true;
			this.gdViewer1.Zoom = 1D;
			this.gdViewer1.ZoomCenterAtMousePosition = false;
			this.gdViewer1.ZoomMode = GdPicture10.ViewerZoomMode.ZOOMFREE;
			this.gdViewer1.ZoomStep = 25;
			this.gdViewer1.PageChanged += new GdPicture10.GdViewer.PageChangedEventHandler(this.gdViewer1_PageChanged);
			this.gdViewer1.DragDrop += new System.Windows.Forms.DragEventHandler(this.gdViewer1_DragDrop);
			this.gdViewer1.DragEnter += new System.Windows.Forms.DragEventHandler(this.gdViewer1_DragEnter);
			this.gdViewer1.DragOver += new System.Windows.Forms.DragEventHandler(this.gdViewer1_DragOver);
			this.gdViewer1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gdViewer1_MouseDoubleClick);
			// 
			// contextMenuStripPage
			// 
			this.contextMenuStripPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.bestFitToolStripMenuItem,
            this.fitWidthToolStripMenuItem,
            this.fitHeightToolStripMenuItem,
            this.actualViewToolStripMenuItem,
            this.toolStripMenuItem1,
            this.firstPageToolStripMenuItem,
            this.previousPageToolStripMenuItem,
            this.nextPageToolStripMenuItem,
            this.lastPageToolStripMenuItem,
            this.toolStripMenuItem5,
            this.rotateLeftLToolStripMenuItem,
            this.rotateRightRToolStripMenuItem,
            this.rotate180ToolStripMenuItem1,
            this.toolStripMenuItem6,
            this.deleteSelectedPagesDelToolStripMenuItem});
			this.contextMenuStripPage.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStripPage, "contextMenuStripPage");
			this.contextMenuStripPage.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPage_Opening);
			// 
			// zoomInToolStripMenuItem
			// 
			resources.ApplyResources(this.zoomInToolStripMenuItem, "zoomInToolStripMenuItem");
			this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
			this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
			// 
			// zoomOutToolStripMenuItem
			// 
			resources.ApplyResources(this.zoomOutToolStripMenuItem, "zoomOutToolStripMenuItem");
			this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
			this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
			// 
			// bestFitToolStripMenuItem
			// 
			resources.ApplyResources(this.bestFitToolStripMenuItem, "bestFitToolStripMenuItem");
			this.bestFitToolStripMenuItem.Name = "bestFitToolStripMenuItem";
			this.bestFitToolStripMenuItem.Click += new System.EventHandler(this.bestFitToolStripMenuItem_Click);
			// 
			// fitWidthToolStripMenuItem
			// 
			resources.ApplyResources(this.fitWidthToolStripMenuItem, "fitWidthToolStripMenuItem");
			this.fitWidthToolStripMenuItem.Name = "fitWidthToolStripMenuItem";
			this.fitWidthToolStripMenuItem.Click += new System.EventHandler(this.fitWidthToolStripMenuItem_Click);
			// 
			// fitHeightToolStripMenuItem
			// 
			resources.ApplyResources(this.fitHeightToolStripMenuItem, "fitHeightToolStripMenuItem");
			this.fitHeightToolStripMenuItem.Name = "fitHeightToolStripMenuItem";
			this.fitHeightToolStripMenuItem.Click += new System.EventHandler(this.fitHeightToolStripMenuItem_Click);
			// 
			// actualViewToolStripMenuItem
			// 
			resources.ApplyResources(this.actualViewToolStripMenuItem, "actualViewToolStripMenuItem");
			this.actualViewToolStripMenuItem.Name = "actualViewToolStripMenuItem";
			this.actualViewToolStripMenuItem.Click += new System.EventHandler(this.actualViewToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// firstPageToolStripMenuItem
			// 
			resources.ApplyResources(this.firstPageToolStripMenuItem, "firstPageToolStripMenuItem");
			this.firstPageToolStripMenuItem.Name = "firstPageToolStripMenuItem";
			this.firstPageToolStripMenuItem.Click += new System.EventHandler(this.firstPageToolStripMenuItem_Click);
			// 
			// previousPageToolStripMenuItem
			// 
			resources.ApplyResources(this.previousPageToolStripMenuItem, "previousPageToolStripMenuItem");
			this.previousPageToolStripMenuItem.Name = "previousPageToolStripMenuItem";
			this.previousPageToolStripMenuItem.Click += new System.EventHandler(this.previousPageToolStripMenuItem_Click);
			// 
			// nextPageToolStripMenuItem
			// 
			resources.ApplyResources(this.nextPageToolStripMenuItem, "nextPageToolStripMenuItem");
			this.nextPageToolStripMenuItem.Name = "nextPageToolStripMenuItem";
			this.nextPageToolStripMenuItem.Click += new System.EventHandler(this.nextPageToolStripMenuItem_Click);
			// 
			// lastPageToolStripMenuItem
			// 
			resources.ApplyResources(this.lastPageToolStripMenuItem, "lastPageToolStripMenuItem");
			this.lastPageToolStripMenuItem.Name = "lastPageToolStripMenuItem";
			this.lastPageToolStripMenuItem.Click += new System.EventHandler(this.lastPageToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			// 
			// rotateLeftLToolStripMenuItem
			// 
			resources.ApplyResources(this.rotateLeftLToolStripMenuItem, "rotateLeftLToolStripMenuItem");
			this.rotateLeftLToolStripMenuItem.Name = "rotateLeftLToolStripMenuItem";
			this.rotateLeftLToolStripMenuItem.Click += new System.EventHandler(this.rotateLeftLToolStripMenuItem_Click);
			// 
			// rotateRightRToolStripMenuItem
			// 
			resources.ApplyResources(this.rotateRightRToolStripMenuItem, "rotateRightRToolStripMenuItem");
			this.rotateRightRToolStripMenuItem.Name = "rotateRightRToolStripMenuItem";
			this.rotateRightRToolStripMenuItem.Click += new System.EventHandler(this.rotateRightRToolStripMenuItem_Click);
			// 
			// rotate180ToolStripMenuItem1
			// 
			resources.ApplyResources(this.rotate180ToolStripMenuItem1, "rotate180ToolStripMenuItem1");
			this.rotate180ToolStripMenuItem1.Name = "rotate180ToolStripMenuItem1";
			this.rotate180ToolStripMenuItem1.Click += new System.EventHandler(this.rotate180ToolStripMenuItem1_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			// 
			// deleteSelectedPagesDelToolStripMenuItem
			// 
			resources.ApplyResources(this.deleteSelectedPagesDelToolStripMenuItem, "deleteSelectedPagesDelToolStripMenuItem");
			this.deleteSelectedPagesDelToolStripMenuItem.Name = "deleteSelectedPagesDelToolStripMenuItem";
			this.deleteSelectedPagesDelToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedPagesDelToolStripMenuItem_Click);
			// 
			// pageNavi1
			// 
			resources.ApplyResources(this.pageNavi1, "pageNavi1");
			this.pageNavi1.Name = "pageNavi1";
			this.pageNavi1.PageChanged += new ExtendedPDFViewer.PageNavi.PageChangedDelegate(this.pageNavi1_PageChanged);
			// 
			// panelNavi
			// 
			this.panelNavi.Controls.Add(this.pageNavi1);
			resources.ApplyResources(this.panelNavi, "panelNavi");
			this.panelNavi.Name = "panelNavi";
			// 
			// toolStrip1
			// 
			this.toolStrip1.CanOverflow = false;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripLabelZoom,
            this.toolStripComboBoxZoom,
            this.toolStripButtonBestFit,
            this.toolStripButtonFitHeight,
            this.toolStripButtonFitWidth,
            this.toolStripButtonActualView,
            this.toolStripSeparator6,
            this.toolStripButtonFirst,
            this.toolStripButtonPrev,
            this.toolStripTextBoxPage,
            this.toolStripLabelPages,
            this.toolStripButtonNext,
            this.toolStripButtonLast,
            this.toolStripButtonThumbs,
            this.toolStripSeparator1,
            this.toolStripButtonRotLeft,
            this.toolStripButtonRotRight,
            this.toolStripButtonRot180,
            this.toolStripSeparator2,
            this.toolStripButtonDelete});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripButtonZoomIn
			// 
			this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
			this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
			this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
			// 
			// toolStripButtonZoomOut
			// 
			this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
			this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
			this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
			// 
			// toolStripLabelZoom
			// 
			this.toolStripLabelZoom.Name = "toolStripLabelZoom";
			resources.ApplyResources(this.toolStripLabelZoom, "toolStripLabelZoom");
			// 
			// toolStripComboBoxZoom
			// 
			this.toolStripComboBoxZoom.Name = "toolStripComboBoxZoom";
			resources.ApplyResources(this.toolStripComboBoxZoom, "toolStripComboBoxZoom");
			this.toolStripComboBoxZoom.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxZoom_SelectedIndexChanged);
			this.toolStripComboBoxZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripComboBoxZoom_KeyPress);
			// 
			// toolStripButtonBestFit
			// 
			this.toolStripButtonBestFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonBestFit, "toolStripButtonBestFit");
			this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
			this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
			// 
			// toolStripButtonFitHeight
			// 
			this.toolStripButtonFitHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonFitHeight, "toolStripButtonFitHeight");
			this.toolStripButtonFitHeight.Name = "toolStripButtonFitHeight";
			this.toolStripButtonFitHeight.Click += new System.EventHandler(this.toolStripButtonFitHeight_Click);
			// 
			// toolStripButtonFitWidth
			// 
			this.toolStripButtonFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonFitWidth, "toolStripButtonFitWidth");
			this.toolStripButtonFitWidth.Name = "toolStripButtonFitWidth";
			this.toolStripButtonFitWidth.Click += new System.EventHandler(this.toolStripButtonFitWidth_Click);
			// 
			// toolStripButtonActualView
			// 
			this.toolStripButtonActualView.Checked = true;
			this.toolStripButtonActualView.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButtonActualView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonActualView, "toolStripButtonActualView");
			this.toolStripButtonActualView.Name = "toolStripButtonActualView";
			this.toolStripButtonActualView.Click += new System.EventHandler(this.toolStripButtonActualView_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// toolStripButtonFirst
			// 
			this.toolStripButtonFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonFirst, "toolStripButtonFirst");
			this.toolStripButtonFirst.Name = "toolStripButtonFirst";
			this.toolStripButtonFirst.Click += new System.EventHandler(this.toolStripButtonFirst_Click);
			// 
			// toolStripButtonPrev
			// 
			this.toolStripButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonPrev, "toolStripButtonPrev");
			this.toolStripButtonPrev.Name = "toolStripButtonPrev";
			this.toolStripButtonPrev.Click += new System.EventHandler(this.toolStripButtonPrev_Click);
			// 
			// toolStripTextBoxPage
			// 
			this.toolStripTextBoxPage.Name = "toolStripTextBoxPage";
			resources.ApplyResources(this.toolStripTextBoxPage, "toolStripTextBoxPage");
			this.toolStripTextBoxPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxPage_KeyPress);
			// 
			// toolStripLabelPages
			// 
			this.toolStripLabelPages.Name = "toolStripLabelPages";
			resources.ApplyResources(this.toolStripLabelPages, "toolStripLabelPages");
			// 
			// toolStripButtonNext
			// 
			this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonNext, "toolStripButtonNext");
			this.toolStripButtonNext.Name = "toolStripButtonNext";
			this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripButtonNext_Click);
			// 
			// toolStripButtonLast
			// 
			this.toolStripButtonLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonLast, "toolStripButtonLast");
			this.toolStripButtonLast.Name = "toolStripButtonLast";
			this.toolStripButtonLast.Click += new System.EventHandler(this.toolStripButtonLast_Click);
			// 
			// toolStripButtonThumbs
			// 
			this.toolStripButtonThumbs.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButtonThumbs.Checked = true;
			this.toolStripButtonThumbs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButtonThumbs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonThumbs, "toolStripButtonThumbs");
			this.toolStripButtonThumbs.Name = "toolStripButtonThumbs";
			this.toolStripButtonThumbs.CheckedChanged += new System.EventHandler(this.toolStripButtonThumbs_CheckedChanged);
			this.toolStripButtonThumbs.Click += new System.EventHandler(this.toolStripButtonThumbs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButtonRotLeft
			// 
			this.toolStripButtonRotLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonRotLeft, "toolStripButtonRotLeft");
			this.toolStripButtonRotLeft.Name = "toolStripButtonRotLeft";
			this.toolStripButtonRotLeft.Click += new System.EventHandler(this.toolStripButtonRotLeft_Click);
			// 
			// toolStripButtonRotRight
			// 
			this.toolStripButtonRotRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonRotRight, "toolStripButtonRotRight");
			this.toolStripButtonRotRight.Name = "toolStripButtonRotRight";
			this.toolStripButtonRotRight.Click += new System.EventHandler(this.toolStripButtonRotRight_Click);
			// 
			// toolStripButtonRot180
			// 
			this.toolStripButtonRot180.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonRot180, "toolStripButtonRot180");
			this.toolStripButtonRot180.Name = "toolStripButtonRot180";
			this.toolStripButtonRot180.Click += new System.EventHandler(this.toolStripButtonRot180_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripButtonDelete
			// 
			this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
			this.toolStripButtonDelete.Name = "toolStripButtonDelete";
			this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
			// 
			// contextMenuStripThumbnail
			// 
			this.contextMenuStripThumbnail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllPagesToolStripMenuItem,
            this.toolStripMenuItem4,
            this.rotateLeftToolStripMenuItem,
            this.rotateRightToolStripMenuItem,
            this.rotate180ToolStripMenuItem,
            this.toolStripMenuItem3,
            this.insertFileToolStripMenuItem,
            this.appendFileToolStripMenuItem,
            this.replaceWithFileToolStripMenuItem,
            this.stampWithFileToolStripMenuItem,
            this.underlayWithFileToolStripMenuItem,
            this.toolStripMenuItem2,
            this.deletePageToolStripMenuItem});
			this.contextMenuStripThumbnail.Name = "contextMenuStripPage";
			resources.ApplyResources(this.contextMenuStripThumbnail, "contextMenuStripThumbnail");
			this.contextMenuStripThumbnail.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripThumbnail_Opening);
			// 
			// selectAllPagesToolStripMenuItem
			// 
			resources.ApplyResources(this.selectAllPagesToolStripMenuItem, "selectAllPagesToolStripMenuItem");
			this.selectAllPagesToolStripMenuItem.Name = "selectAllPagesToolStripMenuItem";
			this.selectAllPagesToolStripMenuItem.Click += new System.EventHandler(this.selectAllPagesToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			// 
			// rotateLeftToolStripMenuItem
			// 
			resources.ApplyResources(this.rotateLeftToolStripMenuItem, "rotateLeftToolStripMenuItem");
			this.rotateLeftToolStripMenuItem.Name = "rotateLeftToolStripMenuItem";
			this.rotateLeftToolStripMenuItem.Click += new System.EventHandler(this.rotateLeftToolStripMenuItem_Click);
			// 
			// rotateRightToolStripMenuItem
			// 
			resources.ApplyResources(this.rotateRightToolStripMenuItem, "rotateRightToolStripMenuItem");
			this.rotateRightToolStripMenuItem.Name = "rotateRightToolStripMenuItem";
			this.rotateRightToolStripMenuItem.Click += new System.EventHandler(this.rotateRightToolStripMenuItem_Click);
			// 
			// rotate180ToolStripMenuItem
			// 
			resources.ApplyResources(this.rotate180ToolStripMenuItem, "rotate180ToolStripMenuItem");
			this.rotate180ToolStripMenuItem.Name = "rotate180ToolStripMenuItem";
			this.rotate180ToolStripMenuItem.Click += new System.EventHandler(this.rotate180ToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			// 
			// insertFileToolStripMenuItem
			// 
			resources.ApplyResources(this.insertFileToolStripMenuItem, "insertFileToolStripMenuItem");
			this.insertFileToolStripMenuItem.Name = "insertFileToolStripMenuItem";
			this.insertFileToolStripMenuItem.Click += new System.EventHandler(this.insertFileToolStripMenuItem_Click);
			// 
			// appendFileToolStripMenuItem
			// 
			resources.ApplyResources(this.appendFileToolStripMenuItem, "appendFileToolStripMenuItem");
			this.appendFileToolStripMenuItem.Name = "appendFileToolStripMenuItem";
			this.appendFileToolStripMenuItem.Click += new System.EventHandler(this.appendFileToolStripMenuItem_Click);
			// 
			// replaceWithFileToolStripMenuItem
			// 
			resources.ApplyResources(this.replaceWithFileToolStripMenuItem, "replaceWithFileToolStripMenuItem");
			this.replaceWithFileToolStripMenuItem.Name = "replaceWithFileToolStripMenuItem";
			this.replaceWithFileToolStripMenuItem.Click += new System.EventHandler(this.replaceWithFileToolStripMenuItem_Click);
			// 
			// stampWithFileToolStripMenuItem
			// 
			resources.ApplyResources(this.stampWithFileToolStripMenuItem, "stampWithFileToolStripMenuItem");
			this.stampWithFileToolStripMenuItem.Name = "stampWithFileToolStripMenuItem";
			this.stampWithFileToolStripMenuItem.Click += new System.EventHandler(this.stampWithFileToolStripMenuItem_Click);
			// 
			// underlayWithFileToolStripMenuItem
			// 
			resources.ApplyResources(this.underlayWithFileToolStripMenuItem, "underlayWithFileToolStripMenuItem");
			this.underlayWithFileToolStripMenuItem.Name = "underlayWithFileToolStripMenuItem";
			this.underlayWithFileToolStripMenuItem.Click += new System.EventHandler(this.underlayWithFileToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// deletePageToolStripMenuItem
			// 
			resources.ApplyResources(this.deletePageToolStripMenuItem, "deletePageToolStripMenuItem");
			this.deletePageToolStripMenuItem.Name = "deletePageToolStripMenuItem";
			this.deletePageToolStripMenuItem.Click += new System.EventHandler(this.deletePageToolStripMenuItem_Click);
			// 
			// contextMenuStripDrop
			// 
			this.contextMenuStripDrop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDropInsert,
            this.toolStripMenuItemDropAppend,
            this.toolStripMenuItemDropReplace,
            this.toolStripMenuItemDropStamp,
            this.toolStripMenuItemDropUnder});
			this.contextMenuStripDrop.Name = "contextMenuStripPage";
			resources.ApplyResources(this.contextMenuStripDrop, "contextMenuStripDrop");
			// 
			// toolStripMenuItemDropInsert
			// 
			this.toolStripMenuItemDropInsert.Name = "toolStripMenuItemDropInsert";
			resources.ApplyResources(this.toolStripMenuItemDropInsert, "toolStripMenuItemDropInsert");
			this.toolStripMenuItemDropInsert.Click += new System.EventHandler(this.toolStripMenuItemDropInsert_Click);
			// 
			// toolStripMenuItemDropAppend
			// 
			this.toolStripMenuItemDropAppend.Name = "toolStripMenuItemDropAppend";
			resources.ApplyResources(this.toolStripMenuItemDropAppend, "toolStripMenuItemDropAppend");
			this.toolStripMenuItemDropAppend.Click += new System.EventHandler(this.toolStripMenuItemDropAppend_Click);
			// 
			// toolStripMenuItemDropReplace
			// 
			this.toolStripMenuItemDropReplace.Name = "toolStripMenuItemDropReplace";
			resources.ApplyResources(this.toolStripMenuItemDropReplace, "toolStripMenuItemDropReplace");
			this.toolStripMenuItemDropReplace.Click += new System.EventHandler(this.toolStripMenuItemDropReplace_Click);
			// 
			// toolStripMenuItemDropStamp
			// 
			this.toolStripMenuItemDropStamp.Name = "toolStripMenuItemDropStamp";
			resources.ApplyResources(this.toolStripMenuItemDropStamp, "toolStripMenuItemDropStamp");
			this.toolStripMenuItemDropStamp.Click += new System.EventHandler(this.toolStripMenuItemDropStamp_Click);
			// 
			// toolStripMenuItemDropUnder
			// 
			this.toolStripMenuItemDropUnder.Name = "toolStripMenuItemDropUnder";
			resources.ApplyResources(this.toolStripMenuItemDropUnder, "toolStripMenuItemDropUnder");
			this.toolStripMenuItemDropUnder.Click += new System.EventHandler(this.toolStripMenuItemDropUnder_Click);
			// 
			// Viewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "Viewer";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.contextMenuStripPage.ResumeLayout(false);
			this.panelNavi.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.contextMenuStripThumbnail.ResumeLayout(false);
			this.contextMenuStripDrop.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.SplitContainer splitContainer1;
		/// <summary>
		/// Item i stands for page i + 1 of pdf; Recount, Delete and the rotate methods rely on that
		/// alignment.
		/// </summary>
		private ThumbnailEx thumbnailEx1;
		/// <summary>
		/// Renders pdf, or the one-page copy while DisplayCurrentImage is in effect.
		/// </summary>
		private GdPicture10.GdViewer gdViewer1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripThumbnail;
		private System.Windows.Forms.ToolStripMenuItem deletePageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem insertFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem appendFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem replaceWithFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem stampWithFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem underlayWithFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem rotateLeftToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rotateRightToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rotate180ToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem selectAllPagesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		/// <summary>
		/// Page navigator shown only in show mode; its page changes display the page and fit it.
		/// </summary>
		private PageNavi pageNavi1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Carries the dropped file path in its Tag between listView_DragDrop and the drop menu
		/// handlers.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStripDrop;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDropInsert;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDropAppend;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDropReplace;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDropStamp;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDropUnder;
		private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
		private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
		private System.Windows.Forms.ToolStripLabel toolStripLabelZoom;
		private System.Windows.Forms.ToolStripButton toolStripButtonBestFit;
		/// <summary>
		/// Holds the zoom as text such as "150%", written by ShowZoom and parsed by SetZoom.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxZoom;
		private System.Windows.Forms.ToolStripButton toolStripButtonFitWidth;
		private System.Windows.Forms.ToolStripButton toolStripButtonFitHeight;
		private System.Windows.Forms.ToolStripButton toolStripButtonActualView;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton toolStripButtonRotRight;
		private System.Windows.Forms.ToolStripButton toolStripButtonRotLeft;
		private System.Windows.Forms.ToolStripButton toolStripButtonFirst;
		private System.Windows.Forms.ToolStripButton toolStripButtonPrev;
		/// <summary>
		/// Holds the typed page number, validated by its KeyPress handler and clamped by
		/// AdjustPage.
		/// </summary>
		private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPage;
		private System.Windows.Forms.ToolStripButton toolStripButtonNext;
		private System.Windows.Forms.ToolStripButton toolStripButtonLast;
		private System.Windows.Forms.ToolStripButton toolStripButtonThumbs;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private ContextMenuStrip contextMenuStripPage;
        private ToolStripMenuItem firstPageToolStripMenuItem;
        private ToolStripMenuItem previousPageToolStripMenuItem;
        private ToolStripMenuItem nextPageToolStripMenuItem;
        private ToolStripMenuItem lastPageToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem zoomInToolStripMenuItem;
        private ToolStripMenuItem zoomOutToolStripMenuItem;
        private ToolStripMenuItem bestFitToolStripMenuItem;
        private ToolStripMenuItem fitWidthToolStripMenuItem;
        private ToolStripMenuItem fitHeightToolStripMenuItem;
        private ToolStripMenuItem actualViewToolStripMenuItem;
        private ToolStripButton toolStripButtonRot180;
        /// <summary>
        /// Visible only in show mode, where it replaces the toolbar.
        /// </summary>
        private Panel panelNavi;
		private ToolStripLabel toolStripLabelPages;
		private ToolStripSeparator toolStripMenuItem5;
		private ToolStripMenuItem rotateLeftLToolStripMenuItem;
		private ToolStripMenuItem rotateRightRToolStripMenuItem;
		private ToolStripMenuItem rotate180ToolStripMenuItem1;
		private ToolStripSeparator toolStripMenuItem6;
		private ToolStripMenuItem deleteSelectedPagesDelToolStripMenuItem;
		#endregion
	}

}
