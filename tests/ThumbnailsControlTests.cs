/*
 * Tests a page-thumbnail strip by hosting it in a shown form through StripHost and handing it a
 * GdPicturePDF made from generated pages of known widths. The tests then check the strip's
 * captions, box images, selection and the page order the document saves with. Each rebuild is
 * waited out through StripHost.Rebuild, which watches the ProgressChanged reports until they
 * settle on "0/0". Every generated page has a distinct width, so a saved width array such as 350,
 * 400, 300 shows where each page went. Delete tests remove the page from the document first and
 * then tell the strip, in that order.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GdPicture10;
using Xunit;

namespace ExtendedPDFViewer.Tests
{
    public class ThumbnailsControlTests
    {
        /// <summary>
        /// Saves the document to a fresh temp file and reads back its page widths, which tell the
        /// pages apart.
        /// </summary>
        static int[] Saved(GdPicturePDF pdf)
        {
            string path = Files.Temp(".pdf");
            pdf.SaveToFile(path);
            return Files.Widths(path);
        }

        // The height of the white sheet drawn down the middle of a box's image: pages 400 high
        // and wider than that are drawn the lower, the wider they are.
        static int SheetHeight(Image image)
        {
            Bitmap b = (Bitmap)image;
            // Counts pixels in the centre column that are exactly opaque white; the cast expects
            // the strip to hold Bitmap images.
            return Enumerable.Range(0, b.Height).Count(y => b.GetPixel(b.Width / 2, y).ToArgb() == Color.White.ToArgb());
        }

        [Fact]
        public void StripShowsOneCaptionedPageBoxPerPageAndSelectsTheFirst()
        {
            using (StripHost h = new StripHost())
            {
                h.Show(Files.Pdf(300, 350, 400));
                // One report per page, 0/3 to 3/3, then 0/0 when the build ends, which is what
                // Rebuild waits for.
                Assert.Equal(new[] { "0/3", "1/3", "2/3", "3/3", "0/0" }, h.Progress);
                Assert.Equal(new[] { "Page 1 of 3", "Page 2 of 3", "Page 3 of 3" }, h.Captions());
                Bitmap first = (Bitmap)h.Boxes()[0].Image;
                // The middle of the first box is the white page sheet, so the page image was
                // drawn.
                Assert.Equal(Color.White.ToArgb(), first.GetPixel(first.Width / 2, first.Height / 2).ToArgb());
                Assert.Equal(0, h.Strip.SelectedIndex);
                // The selected box is marked by the Highlight back color.
                Assert.Equal(SystemColors.Highlight, h.Boxes()[0].BackColor);
            }
        }

        [Fact]
        public void WindowShowsLockCountPagesFromLockBase()
        {
            using (StripHost h = new StripHost())
            {
                // Set before Show, so the first build already uses a window of two pages from base
                // 0.
                h.Strip.LockCount = 2;
                h.Show(Files.Pdf(300, 350, 400, 450, 500));
                Assert.Equal(new[] { "Page 1 of 5", "Page 2 of 5" }, h.Captions());
                // A base of 2 is zero-based, so the window shows pages 3 and 4, and SelectedPage
                // moves to the new base.
                h.Rebuild(() => h.Strip.LockBase = 2);
                Assert.Equal(new[] { "Page 3 of 5", "Page 4 of 5" }, h.Captions());
                Assert.Equal(2, h.Strip.SelectedPage);
                // Base 4 with count 2 leaves one page, since there is no sixth page.
                h.Rebuild(() => h.Strip.LockBase = 4);
                Assert.Equal(new[] { "Page 5 of 5" }, h.Captions());
                // A count of 0 removes the window and all five pages show again.
                h.Rebuild(() => h.Strip.LockCount = 0);
                Assert.Equal(5, h.Captions().Length);
            }
        }

        [Fact]
        public void ClicksSelectOneToggleWithCtrlAndRangeWithShift()
        {
            using (StripHost h = new StripHost())
            {
                h.Show(Files.Pdf(300, 350, 400, 450, 500));
                int multi = 0;
                SelectedIndexChangedEventArgs changed = null;
                int rightClicked = -1;
                h.Strip.MultiselectionChanged += e => multi++;
                h.Strip.SelectedIndexChanged += e => changed = e;
                h.Strip.PageRightClicked += e => rightClicked = e.PageIndex;

                // A plain press selects only box 2, and the event carries it as the new index.
                h.Down(2);
                Assert.Equal(2, h.Strip.SelectedIndex);
                Assert.Equal(2, changed.NewIndex);
                Assert.Equal(new[] { 2 }, h.Strip.GetSelectedPages());
                try
                {
                    // Hold writes into Mono's keyboard state, so the finally block must release
                    // it, or later presses in this and other tests would see Control held.
                    Host.Hold(Keys.Control);
                    h.Down(4);
                    Assert.Equal(new[] { 2, 4 }, h.Strip.GetSelectedPages());
                    // With more than one page selected, SelectedIndexChanged reports -1.
                    Assert.Equal(-1, changed.NewIndex);
                    Host.Hold(Keys.Shift);
                    // Shift extends from the last plain or Control press, box 4, down to 0, and
                    // the range replaces the earlier selection: 0..2.
                    h.Down(0);
                    Assert.Equal(new[] { 0, 1, 2 }, h.Strip.GetSelectedPages());
                    // The Shift-range runs from box 2 to 3, not from 4 or from 0, and again
                    // replaces the earlier range.
                    h.Down(3);
                    Assert.Equal(new[] { 2, 3 }, h.Strip.GetSelectedPages());
                }
                finally
                {
                    Host.Hold(Keys.None);
                }
                Assert.Equal(new[] { false, false, true, true, false }, h.Boxes().Select(b => b.BackColor == SystemColors.Highlight));
                // At least the Control press and the two Shift presses changed the multiselection;
                // how often each press fires is not pinned.
                Assert.True(multi >= 3);
                h.Down(1, MouseButtons.Right);
                Assert.Equal(1, rightClicked);
                // Select replaces the whole selection with one page.
                h.Strip.Select(1);
                Assert.Equal(new[] { 1 }, h.Strip.GetSelectedPages());
                h.Strip.ClearSelection();
                Assert.Empty(h.Strip.GetSelectedPages());
            }
        }

        [Fact]
        public void DraggingABoxReordersTheDocumentAlsoInAWindow()
        {
            using (StripHost h = new StripHost())
            {
                GdPicturePDF pdf = h.Show(Files.Pdf(300, 350, 400, 450, 500));
                Image dragged = h.Boxes()[0].Image;
                // Letting go just right of box 2's centre puts page 0 after the 400-wide page:
                // 300, 350, 400 becomes 350, 400, 300.
                h.Drag(0, h.Center(2) + new Size(5, 0));
                // The same Image object moves with the page rather than being redrawn.
                Assert.Same(dragged, h.Boxes()[2].Image);
                Assert.Equal(2, h.Strip.SelectedIndex);
                Assert.Equal(new[] { 350, 400, 300, 450, 500 }, Saved(pdf));

                // After the first move, a window of 3 from base 2 shows the 300, 450 and 500 wide
                // pages.
                h.Rebuild(() => h.Strip.LockCount = 3);
                h.Rebuild(() => h.Strip.LockBase = 2);
                // Dragging the window's last box (500) to just left of its first box puts it at
                // document index 2: 350, 400, 500, 300, 450.
                h.Drag(2, h.Center(0) - new Size(5, 0));
                Assert.Equal(new[] { 350, 400, 500, 300, 450 }, Saved(pdf));
                // GetSelectedPages gives document indices, so box 0 at base 2 is reported as 2.
                Assert.Equal(new[] { 2 }, h.Strip.GetSelectedPages());
            }
        }

        [Fact]
        public void DragLandingOnItsOwnSlotMovesNothing()
        {
            using (StripHost h = new StripHost())
            {
                GdPicturePDF pdf = h.Show(Files.Pdf(300, 350, 400));
                // Letting go on the box's own centre leaves the order as it was.
                h.Drag(1, h.Center(1));
                Assert.Equal(new[] { 300, 350, 400 }, Saved(pdf));
                // Just left of box 2's centre is the gap right after box 1, which is where box 1
                // already is.
                h.Drag(1, h.Center(2) - new Size(5, 0));
                Assert.Equal(new[] { 300, 350, 400 }, Saved(pdf));
            }
        }

        [Fact]
        public void DeleteReloadAndRefreshFollowTheHost()
        {
            using (StripHost h = new StripHost())
            {
                GdPicturePDF pdf = h.Show(Files.Pdf(300, 350, 400));
                Image last = h.Boxes()[2].Image;
                // The document's DeletePage takes the page number 2, while the strip's takes the
                // zero-based index 1 of the same page.
                pdf.DeletePage(2);
                h.Strip.DeletePage(1);
                Assert.Equal(new[] { "Page 1 of 2", "Page 2 of 2" }, h.Captions());
                // The surviving boxes keep their images; only the captions renumber.
                Assert.Same(last, h.Boxes()[1].Image);

                h.Strip.ReloadImage(1);
                Assert.NotSame(last, h.Boxes()[1].Image);
                // An index past the end is accepted without an exception.
                h.Strip.ReloadImage(5);

                h.Strip.Select(1);
                // Refresh rebuilds the boxes and keeps the selected index.
                h.Rebuild(() => h.Strip.Refresh());
                Assert.Equal(2, h.Boxes().Length);
                Assert.Equal(1, h.Strip.SelectedIndex);

                // A document handed in while a build runs replaces all of the old boxes.
                GdPicturePDF next = new GdPicturePDF();
                next.LoadFromFile(Files.Pdf(300, 350, 400), true);
                h.Strip.ProgressChanged += e =>
                {
                    // The PdfDoc check makes the swap happen once, during the first build; the
                    // handler stays attached but skips later builds.
                    if (e.Crt == 1 && h.Strip.PdfDoc == pdf)
                        h.Strip.PdfDoc = next;
                };
                h.Rebuild(() => h.Strip.Refresh());
                Assert.Equal(new[] { "Page 1 of 3", "Page 2 of 3", "Page 3 of 3" }, h.Captions());

                // A strip too low to draw in fails its build; the next build still runs.
                h.Strip.Dock = DockStyle.None;
                // Pumped instead of awaited with Rebuild, whose loop would run all 100 rounds if
                // the failing build never reports 0/0.
                h.Strip.Height = 30;
                h.Strip.Refresh();
                Host.Pump();
                Host.Pump();
                h.Strip.Dock = DockStyle.Fill;
                h.Rebuild(() => h.Strip.Refresh());
                Assert.Equal(new[] { "Page 1 of 3", "Page 2 of 3", "Page 3 of 3" }, h.Captions());
            }
        }

        [Fact]
        public void DeleteInsideAWindowShiftsItsBoxesAndDropsSlotsPastTheEnd()
        {
            using (StripHost h = new StripHost())
            {
                h.Strip.LockCount = 3;
                GdPicturePDF pdf = h.Show(Files.Pdf(300, 350, 400, 450, 500));
                // Base 1 shows the 350, 400 and 450 wide pages.
                h.Rebuild(() => h.Strip.LockBase = 1);
                Image[] before = h.Boxes().Select(b => b.Image).ToArray();
                // Kept to compare with the box that fills the freed slot.
                int height450 = SheetHeight(before[2]);
                pdf.DeletePage(3);
                // Deleting page index 2 (400 wide) inside the window: box 0 keeps its image, the
                // 450 box slides to box 1, and box 2 gets the 500-wide page drawn afresh.
                h.Strip.DeletePage(2);
                Assert.Equal(new[] { "Page 2 of 4", "Page 3 of 4", "Page 4 of 4" }, h.Captions());
                Assert.Same(before[0], h.Boxes()[0].Image);
                Assert.Same(before[2], h.Boxes()[1].Image);
                // Wider pages have a lower sheet, so a shorter sheet here shows that box 2 now
                // holds the 500-wide page.
                Assert.True(SheetHeight(h.Boxes()[2].Image) < height450);

                // A fresh document; the window count of 3 set earlier still holds.
                pdf = h.Show(Files.Pdf(300, 350, 400, 450, 500));
                h.Rebuild(() => h.Strip.LockBase = 2);
                before = h.Boxes().Select(b => b.Image).ToArray();
                pdf.DeletePage(3);
                // Deleting the window's first page leaves 450 and 500 in boxes 0 and 1, and the
                // window shrinks to two because no page follows 500.
                h.Strip.DeletePage(2);
                Assert.Equal(new[] { "Page 3 of 4", "Page 4 of 4" }, h.Captions());
                Assert.Equal(new[] { before[1], before[2] }, h.Boxes().Select(b => b.Image));

                // A page deleted before the window shifts every box.
                pdf = h.Show(Files.Pdf(300, 350, 400, 450, 500));
                h.Rebuild(() => h.Strip.LockBase = 1);
                before = h.Boxes().Select(b => b.Image).ToArray();
                pdf.DeletePage(1);
                // The base stays 1, so after the shift the window holds the 400, 450 and 500 wide
                // pages.
                h.Strip.DeletePage(0);
                Assert.Equal(new[] { "Page 2 of 4", "Page 3 of 4", "Page 4 of 4" }, h.Captions());
                // Only the first two boxes are compared; box 2 shows a page that was outside the
                // window before.
                Assert.Equal(new[] { before[1], before[2] }, h.Boxes().Take(2).Select(b => b.Image));
            }
        }
    }
}
