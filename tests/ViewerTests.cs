/*
 * Tests the Viewer control in a shown form through ViewerHost, covering navigation, zoom, view
 * modes, rotation, deletion, reordering, insertion from dropped files, stamping, saving and
 * closing. Each test builds its input files with Files and drives the Viewer through toolbar
 * clicks, key messages passed to its message filter, or private handlers invoked by reflection. It
 * then checks the toolbar text, the thumbnail selection and the PDF the Viewer saves. Host.Answer
 * polls for a modal form, so it is called before the action that raises the dialog. Page widths
 * and /Rotate values read back from saved files show which pages ended up where.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ExtendedPDFViewer.Tests
{
    public class ViewerTests
    {
        /// <summary>
        /// Checks that the current page, page box and thumbnail selection agree on a one-based
        /// page. The count label is fixed at "/ 3", so it only suits three-page documents.
        /// </summary>
        static void AssertAt(ViewerHost h, int page)
        {
            Assert.Equal(page, h.Viewer.CurrentPage);
            Assert.Equal(page.ToString(), h.PageBox);
            Assert.Equal("/ 3", h.PagesLabel);
            // The thumbnail list counts from zero, hence page - 1.
            Assert.Equal(new[] { page - 1 }, h.Selected());
        }

        /// <summary>
        /// Hands the page view's private DragDrop handler a file-drop payload holding one path,
        /// then pumps so any dialog and reload it starts can run.
        /// </summary>
        static void DropOnPageView(ViewerHost h, string file)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
            h.Call("gdViewer1_DragDrop", h.View, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Host.Pump();
        }

        [Fact]
        public void OpenShowsFirstPageAndCount()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                AssertAt(h, 1);
                Assert.Equal(new[] { "Page 1", "Page 2", "Page 3" }, h.Captions());
                // A fresh load starts at 100% zoom and with no unsaved change.
                Assert.Equal("100%", h.Get<ToolStripComboBox>("toolStripComboBoxZoom").Text);
                Assert.False(h.Viewer.Dirty);
            }
        }

        [Fact]
        public void PdfDroppedOnPageViewReplacesDocumentUnlessCancelled()
        {
            string first = Files.Pdf(300, 350, 400);
            string second = Files.Pdf(500, 550);
            using (ViewerHost h = new ViewerHost(first))
            {
                h.Select(0);
                // The rotation leaves an unsaved change, so the drop asks what to do first.
                h.Click("toolStripButtonRotRight");
                // Cancel keeps the loaded document: the same path and "/ 3".
                Host.Answer(DialogResult.Cancel);
                DropOnPageView(h, second);
                Assert.Equal(first, h.Viewer.GetPdfPath());
                Assert.Equal("/ 3", h.PagesLabel);

                // No replaces the document without saving; the first file on disk still has
                // rotation 0 on every page.
                Host.Answer(DialogResult.No);
                DropOnPageView(h, second);
                Assert.Equal(second, h.Viewer.GetPdfPath());
                Assert.Equal(new[] { "Page 1", "Page 2" }, h.Captions());
                Assert.Equal("/ 2", h.PagesLabel);
                Assert.False(h.Viewer.Dirty);
                Assert.Equal(new[] { 0, 0, 0 }, Files.Rotations(first));
            }
        }

        [Fact]
        public void NavigationKeepsPageBoxLabelButtonsAndThumbnailInStep()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                // On page 1, Prev is disabled; after End, Next is disabled on the last page.
                Assert.False(h.Enabled("toolStripButtonPrev"));
                h.Click("toolStripButtonNext");
                AssertAt(h, 2);
                h.Key(Keys.End);
                AssertAt(h, 3);
                Assert.False(h.Enabled("toolStripButtonNext"));
                // PageUp goes back one page.
                h.Key(Keys.PageUp);
                AssertAt(h, 2);
                h.Click("firstPageToolStripMenuItem");
                AssertAt(h, 1);
                h.TypePage("2");
                AssertAt(h, 2);
                // Setting CurrentPage in code updates the box, label and thumbnail like the
                // controls do.
                h.Viewer.CurrentPage = 3;
                AssertAt(h, 3);
                Assert.True(h.Enabled("toolStripButtonFirst"));
            }
        }

        [Fact]
        public void TypedPageIsKeptWithinTheDocument()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                // Numbers outside 1..3 are clamped: 9 goes to page 3 and 0 to page 1.
                h.TypePage("9");
                AssertAt(h, 3);
                h.TypePage("0");
                AssertAt(h, 1);
                // Empty text moves nowhere, and the box stays empty rather than being refilled.
                h.TypePage("");
                Assert.Equal(1, h.Viewer.CurrentPage);
                Assert.Equal("", h.PageBox);
            }
        }

        [Fact]
        public void ZoomStepsTypedValuesAndFitModes()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350)))
            {
                ToolStripComboBox box = h.Get<ToolStripComboBox>("toolStripComboBoxZoom");
                // The button, the Add key and the menu item all step through the same presets:
                // 100, 125, 150, then back to 125.
                h.Click("toolStripButtonZoomIn");
                Assert.Equal("125%", box.Text);
                h.Key(Keys.Add);
                Assert.Equal("150%", box.Text);
                h.Click("zoomOutToolStripMenuItem");
                Assert.Equal("125%", box.Text);

                // The B key sets ZoomSettings 2, under which the page needs no vertical scrolling.
                // W gives 4, the fit-height item gives 3, and the actual-view button gives 1 at
                // zoom 1.
                h.Key(Keys.B);
                Assert.Equal(2, h.Viewer.ZoomSettings);
                Assert.Equal(0, h.View.GetVScrollBarMaxPosition());
                h.Key(Keys.W);
                Assert.Equal(4, h.Viewer.ZoomSettings);
                h.Click("fitHeightToolStripMenuItem");
                Assert.Equal(3, h.Viewer.ZoomSettings);
                h.Click("toolStripButtonActualView");
                Assert.Equal(1, h.Viewer.ZoomSettings);
                Assert.Equal(1, h.View.Zoom);

                // Only the number is read from the typed text: "200 x" becomes 200%, and
                // ZoomSettings then holds the percentage itself.
                box.Text = "200 x";
                h.Call("toolStripComboBoxZoom_KeyPress", box, new KeyPressEventArgs('\r'));
                Assert.Equal("200%", box.Text);
                Assert.Equal(200, h.Viewer.ZoomSettings);
                // The first preset is 10%.
                box.SelectedIndex = 0;
                Assert.Equal(10, h.Viewer.ZoomSettings);
                // Setting 4 in code checks the fit-width button as well.
                h.Viewer.ZoomSettings = 4;
                Assert.True(h.Get<ToolStripButton>("toolStripButtonFitWidth").Checked);
            }
        }

        [Fact]
        public void ZoomStopsAtThePresetEndsAndIgnoresNoNumber()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300)))
            {
                ToolStripComboBox box = h.Get<ToolStripComboBox>("toolStripComboBoxZoom");
                h.Viewer.ZoomSettings = 10;
                // 10% and 500% are the preset ends; stepping past either one leaves the zoom where
                // it is.
                h.Click("toolStripButtonZoomOut");
                Assert.Equal("10%", box.Text);
                h.Viewer.ZoomSettings = 500;
                h.Click("toolStripButtonZoomIn");
                Assert.Equal("500%", box.Text);
                h.Viewer.ZoomSettings = 7;
                // Text with no number is not taken. Box and ZoomSettings both show 500%, the last
                // preset shown, not the 7 set just before.
                box.Text = "%";
                h.Call("toolStripComboBoxZoom_KeyPress", box, new KeyPressEventArgs('\r'));
                Assert.Equal("500%", box.Text);
                Assert.Equal(500, h.Viewer.ZoomSettings);
            }
        }

        [Fact]
        public void ArrowKeysPanALargePage()
        {
            // Declared outside the using block so the Viewer can still be checked after Dispose.
            ViewerHost h;
            using (h = new ViewerHost(Files.Pdf(300)))
            {
                // At 400% the page is larger than the view. Each Right or Down moves the document
                // 50 pixels, and the second Left stops at 0.
                h.Viewer.ZoomSettings = 400;
                h.Key(Keys.Right);
                h.Key(Keys.Down);
                Assert.Equal(-50, h.View.GetDocumentLeft());
                Assert.Equal(-50, h.View.GetDocumentTop());
                h.Key(Keys.Left);
                h.Key(Keys.Left);
                Assert.Equal(0, h.View.GetDocumentLeft());
            }
            // A disposed Viewer no longer takes the application's keys: Mono keeps the filters in
            // message_filters.
            ArrayList filters = (ArrayList)typeof(Application).GetField("message_filters", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(h.Viewer, filters.Cast<object>());
        }

        [Fact]
        public void ThumbnailsButtonHidesAndShowsTheStrip()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300)))
            {
                // The button clears ThumbnailsVisible, hides the strip and collapses its split
                // panel; setting the property shows the strip again.
                h.Click("toolStripButtonThumbs");
                Assert.False(h.Viewer.ThumbnailsVisible);
                Assert.False(h.Thumbs.Visible);
                Assert.True(h.Get<SplitContainer>("splitContainer1").Panel1Collapsed);
                h.Viewer.ThumbnailsVisible = true;
                Assert.True(h.Thumbs.Visible);
            }
        }

        [Fact]
        public void ModesSwitchToolbarThumbnailsAndNavigator()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                // Show mode hides the toolbar and thumbnails and shows the page navigator, whose
                // Next button moves pages too.
                h.Viewer.SetViewMode(ViewMode.show);
                Assert.False(h.Get<ToolStrip>("toolStrip1").Visible);
                Assert.False(h.Thumbs.Visible);
                PageNavi navi = h.Get<PageNavi>("pageNavi1");
                Assert.True(navi.Visible);
                Host.Get<Button>(navi, "buttonNext").PerformClick();
                Host.Pump();
                Assert.Equal(2, h.Viewer.CurrentPage);
                Assert.Equal("Page 2 of 3", Host.Get<Label>(navi, "labelPage").Text);
                // No scroll range in either direction, so the whole page fits.
                Assert.Equal(0, h.View.GetHScrollBarMaxPosition() + h.View.GetVScrollBarMaxPosition());
                bool doubleClicked = false;
                h.Viewer.MouseDoubleClick += (s, e) => doubleClicked = true;
                // A double click on the page view is raised again as the Viewer's own
                // MouseDoubleClick.
                h.Call("gdViewer1_MouseDoubleClick", h.View, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Assert.True(doubleClicked);

                // View mode brings back the toolbar but hides rotation, and the R key leaves the
                // document unchanged.
                h.Viewer.SetViewMode(ViewMode.view);
                Assert.True(h.Get<ToolStrip>("toolStrip1").Visible);
                Assert.False(h.Get<ToolStripItem>("toolStripButtonRotLeft").Visible);
                h.Select(0);
                h.Key(Keys.R);
                Assert.False(h.Viewer.Dirty);
                h.Viewer.SetViewMode(ViewMode.edit);
                Assert.True(h.Get<ToolStripItem>("toolStripButtonRotLeft").Visible);
                Assert.Equal(ViewMode.edit, h.Viewer.ViewMode);
            }
        }

        [Fact]
        public void RotateTurnsSelectedPages()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                // One DocumentChanged for each of the three rotations.
                int changed = 0;
                h.Viewer.DocumentChanged += () => changed++;
                h.Select(0);
                h.Click("toolStripButtonRotLeft");
                h.Select(1);
                h.Key(Keys.R);
                h.Select(2);
                h.Click("rotate180ToolStripMenuItem");
                Assert.True(h.Viewer.Dirty);
                Assert.Equal(3, changed);
                string saved = Files.Temp(".pdf");
                h.Viewer.SavePdf(saved);
                // From rotation 0, left gives 270, R gives 90 and the 180 item gives 180.
                Assert.Equal(new[] { 270, 90, 180 }, Files.Rotations(saved));
            }
        }

        [Fact]
        public void DeleteRemovesSelectedPagesAfterYes()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                h.Select(0, 2);
                // No keeps all three pages and leaves no unsaved change.
                Host.Answer(DialogResult.No);
                h.Click("toolStripButtonDelete");
                Assert.Equal(3, h.Thumbs.ItemCount);
                Assert.False(h.Viewer.Dirty);
                Host.Answer(DialogResult.Yes);
                // The Delete key asks again; Yes removes pages 1 and 3, leaving only the 350-wide
                // page as "Page 1".
                h.Key(Keys.Delete);
                Assert.Equal(new[] { "Page 1" }, h.Captions());
                Assert.Equal(1, h.Viewer.CurrentPage);
                Assert.Equal(new[] { 350 }, h.Saved());
            }
        }

        [Fact]
        public void SelectAllSelectsEveryPageAndDisablesDelete()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                h.Click("selectAllPagesToolStripMenuItem");
                Assert.Equal(new[] { 0, 1, 2 }, h.Selected());
                // With every page selected, delete is disabled; selecting a single page enables it
                // again.
                Assert.False(h.Enabled("toolStripButtonDelete"));
                h.Select(1);
                Assert.True(h.Enabled("toolStripButtonDelete"));
                // Control+A sent to the thumbnail list also selects all. Hold is released in
                // finally so the keyboard state does not carry over into later tests.
                Host.Hold(Keys.Control);
                try
                {
                    h.Key(Keys.A, "thumbnailEx1");
                }
                finally
                {
                    Host.Hold(Keys.None);
                }
                Assert.Equal(new[] { 0, 1, 2 }, h.Selected());
                Assert.False(h.Enabled("deletePageToolStripMenuItem"));
            }
        }

        [Fact]
        public void DraggedThumbnailReordersPages()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                // Moving index 0 to 2 saves widths 350, 400, 300, while the captions still number
                // by position.
                h.Call("thumbnailEx1_ItemMoved", 0, 2);
                Assert.True(h.Viewer.Dirty);
                Assert.Equal(new[] { "Page 1", "Page 2", "Page 3" }, h.Captions());
                Assert.Equal(new[] { 350, 400, 300 }, h.Saved());
            }
        }

        [Fact]
        public void InsertAppendReplaceFromPdfTiffAndImage()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                h.Select(1);
                // Insert goes before the selected page 2, and No takes both pages: 300, 500, 550,
                // 350, 400. The view then stands on the first inserted page.
                Host.Answer(DialogResult.No);
                h.DropMenu("toolStripMenuItemDropInsert", Files.Pdf(500, 550));
                Assert.Equal(2, h.Viewer.CurrentPage);
                h.Select(0);
                // Append goes after the selected page 1, and Yes takes only the TIFF's first page:
                // 300, 100, 500, 550, 350, 400.
                Host.Answer(DialogResult.Yes);
                h.DropMenu("toolStripMenuItemDropAppend", Files.Tiff(100, 200));
                h.Select(5);
                // Replace swaps the sixth page, 400 wide, for the PNG.
                h.DropMenu("toolStripMenuItemDropReplace", Files.Png(120, 80));
                Assert.Equal(new[] { "Page 1", "Page 2", "Page 3", "Page 4", "Page 5", "Page 6" }, h.Captions());
                // The image has no resolution of its own, so 96 dpi: 120 pixels are 90 points.
                Assert.Equal(new[] { 300, 100, 500, 550, 350, 90 }, h.Saved());
            }
        }

        [Fact]
        public void CancelledChoiceOrBadFileChangesNothing()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350)))
            {
                h.Select(0);
                // Cancel inserts nothing.
                Host.Answer(DialogResult.Cancel);
                h.DropMenu("toolStripMenuItemDropInsert", Files.Tiff(100, 200));
                string bad = Files.Temp(".png");
                File.WriteAllText(bad, "no image");
                int answered = Host.Answered;
                Host.Answer(DialogResult.OK);
                h.DropMenu("toolStripMenuItemDropAppend", bad);
                // The count rising by exactly one shows the bad file raised one modal dialog,
                // which OK closed.
                Assert.Equal(answered + 1, Host.Answered);
                Assert.False(h.Viewer.Dirty);

                // With Silent set, the same error is thrown instead of shown, and the document
                // stays at 300, 350.
                h.Viewer.Silent = true;
                Exception error = Assert.Throws<Exception>(() => h.DropMenu("toolStripMenuItemDropReplace", bad));
                Assert.Equal("Invalid file format", error.Message);
                Assert.Equal(new[] { 300, 350 }, h.Saved());
            }
        }

        [Fact]
        public void StampAndUnderlaySitTopLeftOverAndUnderThePage()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                h.Select(0);
                // Stamps on page 1: a 72-pixel TIFF at 72 dpi, which is 72 by 50 points, then a
                // 100-wide PDF page.
                h.DropMenu("toolStripMenuItemDropStamp", Files.Tiff(72));
                h.Select(0);
                h.DropMenu("toolStripMenuItemDropStamp", Files.Pdf(100));
                h.Select(1);
                h.DropMenu("toolStripMenuItemDropUnder", Files.Tiff(72));
                h.Select(2);
                h.DropMenu("toolStripMenuItemDropUnder", Files.Pdf(100));
                string saved = Files.Temp(".pdf");
                h.Viewer.SavePdf(saved);
                Assert.Equal(new[] { 300, 350, 400 }, Files.Widths(saved));
                // Both stamps come after the page's own drawing. The image sits at y 350 so its
                // top meets the top of the 400-high page, as PDF coordinates run up from the
                // bottom.
                Assert.Equal("page | image 72x50 at 0,350 | form 100x400 at 0,0", Files.Layers(saved, 0));
                // On underlaid pages the underlay comes first, and the page's own drawing follows
                // as a form of the page's size, 350 or 400 wide.
                Assert.Equal("image 72x50 at 0,350 | form 350x400 at 0,0", Files.Layers(saved, 1));
                Assert.Equal("form 100x400 at 0,0 | form 400x400 at 0,0", Files.Layers(saved, 2));
            }
        }

        [Fact]
        public void FileDroppedOnThumbnailSelectsItAndOffersDropMenu()
        {
            using (ViewerHost h = new ViewerHost(Files.Pdf(300, 350, 400)))
            {
                string file = Files.Pdf(500);
                ListView list = (ListView)h.Thumbs.Controls[0];
                Rectangle item = list.Items[1].Bounds;
                // DragEventArgs carry screen coordinates, so the centre of thumbnail 1 is
                // converted to screen space.
                Point p = list.PointToScreen(new Point(item.X + item.Width / 2, item.Y + item.Height / 2));
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
                h.Call("listView_DragEnter", list, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                h.Call("listView_DragDrop", list, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                // After the drop the drag timer is stopped, thumbnail 1 is selected and the drop
                // menu is open with the file path in its Tag for its items to use.
                Assert.False(h.Get<System.Windows.Forms.Timer>("dragTimer").Enabled);
                ContextMenuStrip menu = h.Get<ContextMenuStrip>("contextMenuStripDrop");
                Assert.Equal(new[] { 1 }, h.Selected());
                Assert.True(menu.Visible);
                Assert.Equal(file, menu.Tag);
                Assert.Equal(new[] { "Insert", "Append", "Replace", "Stamp", "Underlay" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                // Closed so the open menu does not outlive the test.
                menu.Close();
            }
        }

        [Fact]
        public void SaveWritesBackOnlyInEditMode()
        {
            string path = Files.Pdf(300, 350);
            using (ViewerHost h = new ViewerHost(path))
            {
                h.Select(1);
                h.Click("toolStripButtonRot180");
                h.Viewer.SetViewMode(ViewMode.view);
                string other = Files.Temp(".pdf");
                // In view mode SavePdf writes no file and the unsaved change remains.
                h.Viewer.SavePdf(other);
                Assert.False(File.Exists(other));
                Assert.True(h.Viewer.Dirty);
                h.Viewer.SetViewMode(ViewMode.edit);
                // In edit mode an empty path saves back to the loaded file and clears Dirty.
                h.Viewer.SavePdf("");
                Assert.False(h.Viewer.Dirty);
                Assert.Equal(new[] { 0, 180 }, Files.Rotations(path));
                h.Click("toolStripButtonRotLeft");
                // ResetDirty clears the flag without saving the new rotation.
                h.Viewer.ResetDirty();
                Assert.False(h.Viewer.Dirty);
            }
        }

        [Fact]
        public void CloseAsksAboutUnsavedChanges()
        {
            string path = Files.Pdf(300, 350);
            using (ViewerHost h = new ViewerHost(path))
            {
                h.Select(0);
                h.Click("toolStripButtonRotRight");
                Host.Answer(DialogResult.Cancel);
                // Cancel keeps the document open with its change.
                Assert.Equal(DialogResult.Cancel, h.Viewer.ClosePdf(true));
                Assert.Equal(2, h.Thumbs.ItemCount);
                Assert.True(h.Viewer.Dirty);

                Host.Answer(DialogResult.No);
                // No closes without saving: page 0, no thumbnails, empty box and label, and the
                // file keeps rotation 0.
                Assert.Equal(DialogResult.No, h.Viewer.ClosePdf(true));
                Assert.False(h.Viewer.Dirty);
                Assert.Equal(0, h.Viewer.CurrentPage);
                Assert.Equal(0, h.Thumbs.ItemCount);
                Assert.Equal("", h.PageBox);
                Assert.Equal("", h.PagesLabel);
                Assert.Equal(new[] { 0, 0 }, Files.Rotations(path));

                h.Viewer.LoadPdf(path);
                h.Select(0);
                h.Click("toolStripButtonRotRight");
                Host.Answer(DialogResult.Yes);
                // Yes saves before closing, so the file on disk gets the 90 rotation.
                Assert.Equal(DialogResult.Yes, h.Viewer.ClosePdf(true));
                Assert.Equal(new[] { 90, 0 }, Files.Rotations(path));
            }
        }

        [Fact]
        public void SinglePageCopyLeavesNavigationUntilReset()
        {
            string path = Files.Pdf(300, 350, 400);
            using (ViewerHost h = new ViewerHost(path))
            {
                h.Viewer.CurrentPage = 2;
                h.Viewer.SetCurrentImage();
                // The page view now reports page 1 of its own, while the box, label and thumbnail
                // still show page 2.
                h.Viewer.DisplayCurrentImage();
                Assert.Equal(1, h.View.CurrentPage);
                Assert.Equal("2", h.PageBox);
                Assert.Equal("/ 3", h.PagesLabel);
                Assert.Equal(new[] { 1 }, h.Selected());
                h.Viewer.ResetCurrentImage();
                // After ResetCurrentImage the page view reports page 0; a reload brings back
                // normal navigation up to page 3.
                Assert.Equal(0, h.View.CurrentPage);
                h.Viewer.LoadPdf(path);
                h.Click("toolStripButtonLast");
                AssertAt(h, 3);
            }
        }
    }
}
