// Stand-in for the GdPicture.NET 10 SDK's GdViewer: shows one page of a GdPicturePDF with zoom,
// scrolling and panning. It is no renderer: the page is drawn as a plain framed sheet of its size
// and rotation (GdPicturePDF.DrawPlainPage). The properties that only the designer sets are kept
// and do nothing; annotations, magnifier, links and the SDK's own menus are left out.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GdPicture10
{
    public class GdViewer : UserControl
    {
        public delegate void PageChangedEventHandler();
        public event PageChangedEventHandler PageChanged;

        private GdPicturePDF document;
        private int currentPage;
        private double zoom = 1;
        private int hPosition;
        private int vPosition;
        private Point panStart;

        public GdViewer()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            TabStop = true;
        }

        public bool AllowDropFile { get; set; }
        public bool AnimateGIF { get; set; }
        public bool AnnotationDropShadow { get; set; }
        public bool ContinuousViewMode { get; set; }
        public DisplayQuality DisplayQuality { get; set; }
        public bool DisplayQualityAuto { get; set; }
        public ViewerDocumentAlignment DocumentAlignment { get; set; }
        public ViewerDocumentPosition DocumentPosition { get; set; }
        public bool EnabledProgressBar { get; set; }
        public bool EnableICM { get; set; }
        public bool EnableMenu { get; set; }
        public bool EnableMouseWheel { get; set; }
        public bool ForceScrollBars { get; set; }
        public bool ForceTemporaryModeForImage { get; set; }
        public bool ForceTemporaryModeForPDF { get; set; }
        public float Gamma { get; set; }
        public bool HQAnnotationRendering { get; set; }
        public bool IgnoreDocumentResolution { get; set; }
        public bool KeepDocumentPosition { get; set; }
        public bool LockViewer { get; set; }
        public int MagnifierHeight { get; set; }
        public int MagnifierWidth { get; set; }
        public float MagnifierZoomX { get; set; }
        public float MagnifierZoomY { get; set; }
        public MouseButton MouseButtonForMouseMode { get; set; }
        public ViewerMouseMode MouseMode { get; set; }
        public ViewerMouseWheelMode MouseWheelMode { get; set; }
        public bool OptimizeDrawingSpeed { get; set; }
        public bool PdfDisplayFormField { get; set; }
        public bool PdfEnableFileLinks { get; set; }
        public bool PdfEnableLinks { get; set; }
        public bool PdfShowDialogForPassword { get; set; }
        public bool PdfVerifyDigitalCertificates { get; set; }
        public Color RectBorderColor { get; set; }
        public int RectBorderSize { get; set; }
        public bool RectIsEditable { get; set; }
        public bool RegionsAreEditable { get; set; }
        public bool ScrollBars { get; set; }
        public short ScrollLargeChange { get; set; }
        public short ScrollSmallChange { get; set; }
        public bool SilentMode { get; set; }
        public bool ZoomCenterAtMousePosition { get; set; }
        public ViewerZoomMode ZoomMode { get; set; }
        public int ZoomStep { get; set; }

        internal GdPicturePDF Document
        {
            get { return document; }
        }

        /// <summary>
        /// The page shown, 0 with none.
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }
        }

        /// <summary>
        /// 1 is actual size: 96 pixels to 72 points.
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                Redraw();
            }
        }

        public GdPictureStatus DisplayFromGdPicturePDF(GdPicturePDF pdf)
        {
            if (pdf == null)
                return GdPictureStatus.GenericError;
            document = pdf;
            currentPage = 0;
            DisplayPage(1);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus DisplayPage(int page)
        {
            if (document == null || page < 1 || page > document.GetPageCount())
                return GdPictureStatus.GenericError;
            currentPage = page;
            hPosition = vPosition = 0;
            Invalidate();
            if (PageChanged != null)
                PageChanged();
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Reads the document again; when the current page is gone, the last page is shown.
        /// </summary>
        public void Redraw()
        {
            int count = document == null ? 0 : document.GetPageCount();
            if (currentPage > count)
            {
                currentPage = count;
                DisplayPage(count);
            }
            SetHScrollBarPosition(hPosition);
            SetVScrollBarPosition(vPosition);
            Invalidate();
        }

        public void Clear()
        {
            document = null;
            currentPage = 0;
            Invalidate();
        }

        public void CloseDocument()
        {
            Clear();
        }

        public void SetZoomFitViewer()
        {
            SizeF page = PageSizeAtZoomOne();
            if (!page.IsEmpty)
                Zoom = Math.Min(ClientSize.Width / page.Width, ClientSize.Height / page.Height);
        }

        public void SetZoomWidthViewer()
        {
            SizeF page = PageSizeAtZoomOne();
            if (!page.IsEmpty)
                Zoom = ClientSize.Width / page.Width;
        }

        public void SetZoomHeightViewer()
        {
            SizeF page = PageSizeAtZoomOne();
            if (!page.IsEmpty)
                Zoom = ClientSize.Height / page.Height;
        }

        public int GetHScrollBarPosition()
        {
            return hPosition;
        }

        public int GetVScrollBarPosition()
        {
            return vPosition;
        }

        public int GetHScrollBarMaxPosition()
        {
            return Math.Max(0, PageBounds().Width - ClientSize.Width);
        }

        public int GetVScrollBarMaxPosition()
        {
            return Math.Max(0, PageBounds().Height - ClientSize.Height);
        }

        public void SetHScrollBarPosition(int position)
        {
            hPosition = Math.Max(0, Math.Min(position, GetHScrollBarMaxPosition()));
            Invalidate();
        }

        public void SetVScrollBarPosition(int position)
        {
            vPosition = Math.Max(0, Math.Min(position, GetVScrollBarMaxPosition()));
            Invalidate();
        }

        /// <summary>
        /// The page's left edge in client pixels, negative once scrolled.
        /// </summary>
        public int GetDocumentLeft()
        {
            return -hPosition;
        }

        public int GetDocumentTop()
        {
            return -vPosition;
        }

        private SizeF PageSizeAtZoomOne()
        {
            if (currentPage == 0)
                return SizeF.Empty;
            SizeF points = document.GetDisplaySize(currentPage);
            return new SizeF(points.Width * 96 / 72, points.Height * 96 / 72);
        }

        private Rectangle PageBounds()
        {
            SizeF page = PageSizeAtZoomOne();
            return new Rectangle(-hPosition, -vPosition, (int)(page.Width * zoom), (int)(page.Height * zoom));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (currentPage > 0)
                document.DrawPlainPage(e.Graphics, currentPage, PageBounds());
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Redraw();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            panStart = e.Location;
        }

        /// <summary>
        /// In Pan mode, dragging with MouseButtonForMouseMode scrolls the page with the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseButtons button = MouseButtonForMouseMode == MouseButton.Left ? MouseButtons.Left : MouseButtons.Right;
            if (MouseMode == ViewerMouseMode.Pan && e.Button == button)
            {
                SetHScrollBarPosition(hPosition + panStart.X - e.X);
                SetVScrollBarPosition(vPosition + panStart.Y - e.Y);
                panStart = e.Location;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (EnableMouseWheel)
                SetVScrollBarPosition(vPosition - e.Delta / 2);
        }
    }
}
