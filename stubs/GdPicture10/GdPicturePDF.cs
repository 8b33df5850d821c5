// Stand-in for the GdPicture.NET 10 SDK's GdPicturePDF: only the page work that ExtendedPDFViewer
// calls, handed on to PDFsharp. It leaves out the rest of the SDK (text, forms, annotations,
// security), and DrawPlainPage draws a page as a plain framed sheet, not its content.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace GdPicture10
{
    public class GdPicturePDF : IDisposable
    {
        private PdfDocument doc;
        private int current;
        // Points per measurement unit: 1 for points, 72 for inches.
        private float unit = 1;
        private readonly Dictionary<string, XImage> images = new Dictionary<string, XImage>();

        private PdfPage Page
        {
            get { return doc.Pages[current - 1]; }
        }

        public GdPictureStatus NewPDF()
        {
            doc = new PdfDocument();
            current = 0;
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// The file is read into memory, so it can be saved over later.
        /// </summary>
        public GdPictureStatus LoadFromFile(string path, bool loadInMemory)
        {
            try
            {
                Open(File.ReadAllBytes(path));
                current = doc.PageCount > 0 ? 1 : 0;
                return GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return GdPictureStatus.GenericError;
            }
        }

        public GdPictureStatus SaveToFile(string path)
        {
            try
            {
                File.WriteAllBytes(path, Snapshot());
                return GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return GdPictureStatus.GenericError;
            }
        }

        public void CloseDocument()
        {
            doc = null;
            current = 0;
            images.Clear();
        }

        public void Dispose()
        {
            CloseDocument();
        }

        public int GetPageCount()
        {
            return doc == null ? 0 : doc.PageCount;
        }

        public GdPictureStatus SelectPage(int page)
        {
            if (page < 1 || page > GetPageCount())
                return GdPictureStatus.GenericError;
            current = page;
            return GdPictureStatus.OK;
        }

        public int GetCurrentPage()
        {
            return current;
        }

        public void SetMeasurementUnit(PdfMeasurementUnit measurementUnit)
        {
            unit = measurementUnit == PdfMeasurementUnit.PdfMeasurementUnitInch ? 72 : 1;
        }

        public float GetPageWidth()
        {
            return (float)Page.MediaBox.Width / unit;
        }

        public float GetPageHeight()
        {
            return (float)Page.MediaBox.Height / unit;
        }

        /// <summary>
        /// Both numbers are 1-based: the page at from ends at position to.
        /// </summary>
        public GdPictureStatus MovePage(int from, int to)
        {
            doc.Pages.MovePage(from - 1, to - 1);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus DeletePage(int page)
        {
            doc.Pages.RemoveAt(page - 1);
            current = Math.Min(current, doc.PageCount);
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Turns the selected page clockwise by a further angle.
        /// </summary>
        public GdPictureStatus RotatePage(int angle)
        {
            Page.Rotate = (Page.Rotate + angle) % 360;
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Appends a copy of src's page; src may be this document.
        /// </summary>
        public GdPictureStatus ClonePage(GdPicturePDF src, int page)
        {
            try
            {
                PdfDocument source = PdfReader.Open(new MemoryStream(src.Snapshot()), PdfDocumentOpenMode.Import);
                doc.AddPage(source.Pages[page - 1]);
                return GdPictureStatus.OK;
            }
            catch (Exception)
            {
                return GdPictureStatus.GenericError;
            }
        }

        public GdPictureStatus ClonePage(int page)
        {
            return ClonePage(this, page);
        }

        /// <summary>
        /// Draws src's page scaled into the rectangle on the selected page. The origin is the
        /// bottom left corner, as in PDF.
        /// </summary>
        public GdPictureStatus DrawPage(GdPicturePDF src, int page, float x, float y, float width, float height)
        {
            XPdfForm form = XPdfForm.FromStream(new MemoryStream(src.Snapshot()));
            form.PageNumber = page;
            Draw(form, x, y, width, height);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus ClearPageContent()
        {
            Page.Contents.Elements.Clear();
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// With newPage, appends a page the size of the image holding it and returns "". Otherwise
        /// returns the key that DrawImage takes.
        /// </summary>
        public string AddImageFromGdPictureImage(int imageId, bool imageMask, bool newPage)
        {
            Bitmap bitmap = GdPictureImaging.Get(imageId);
            MemoryStream png = new MemoryStream();
            bitmap.Save(png, ImageFormat.Png);
            png.Position = 0;
            XImage image = XImage.FromStream(png);
            if (!newPage)
            {
                string key = "Image" + (images.Count + 1);
                images[key] = image;
                return key;
            }
            PdfPage page = doc.AddPage();
            page.Width = XUnit.FromInch(bitmap.Width / bitmap.HorizontalResolution);
            page.Height = XUnit.FromInch(bitmap.Height / bitmap.VerticalResolution);
            current = doc.PageCount;
            Draw(image, 0, 0, GetPageWidth(), GetPageHeight());
            return "";
        }

        public GdPictureStatus DrawImage(string imageKey, float x, float y, float width, float height)
        {
            Draw(images[imageKey], x, y, width, height);
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// The one plain page drawing of the stand-in: a framed white sheet of the page's size and
        /// rotation, fitted into bounds. A page outside the document draws nothing.
        /// </summary>
        public void DrawPlainPage(Graphics g, int page, Rectangle bounds)
        {
            if (page < 1 || page > GetPageCount())
                return;
            SizeF size = GetDisplaySize(page);
            float scale = Math.Min((bounds.Width - 1) / size.Width, (bounds.Height - 1) / size.Height);
            int w = (int)(size.Width * scale);
            int h = (int)(size.Height * scale);
            Rectangle sheet = new Rectangle(bounds.X + (bounds.Width - 1 - w) / 2, bounds.Y + (bounds.Height - 1 - h) / 2, w, h);
            g.FillRectangle(Brushes.White, sheet);
            g.DrawRectangle(Pens.Black, sheet);
        }

        /// <summary>
        /// The page's size in points as it is shown, after its rotation.
        /// </summary>
        internal SizeF GetDisplaySize(int page)
        {
            PdfPage p = doc.Pages[page - 1];
            SizeF size = new SizeF((float)p.MediaBox.Width, (float)p.MediaBox.Height);
            return p.Rotate % 180 == 0 ? size : new SizeF(size.Height, size.Width);
        }

        private void Draw(XImage image, float x, float y, float width, float height)
        {
            using (XGraphics g = XGraphics.FromPdfPage(Page, XGraphicsPdfPageOptions.Append))
            {
                g.DrawImage(image, x * unit, g.PageSize.Height - (y + height) * unit, width * unit, height * unit);
            }
        }

        /// <summary>
        /// PDFsharp saves a document only once, so the saved bytes are opened again to go on.
        /// </summary>
        private byte[] Snapshot()
        {
            MemoryStream stream = new MemoryStream();
            doc.Save(stream, false);
            byte[] bytes = stream.ToArray();
            Open(bytes);
            return bytes;
        }

        private void Open(byte[] bytes)
        {
            doc = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
        }
    }
}
