// Stand-in for the GdPicture.NET 10 SDK: only the enum members that ExtendedPDFViewer uses.
namespace GdPicture10
{
    public enum GdPictureStatus { OK, GenericError }
    public enum PdfMeasurementUnit { PdfMeasurementUnitPoint, PdfMeasurementUnitInch }
    public enum MouseButton { Left, Right }
    public enum SearchDirectionHint { Up, Down }
    public enum ViewerMouseMode { None, Pan }
    public enum ViewerMouseWheelMode { Scroll }
    public enum ViewerZoomMode { ZOOMFREE }
    public enum DisplayQuality { OnDemand }
    public enum ViewerDocumentAlignment { Innapplicable }
    public enum ViewerDocumentPosition { TopLeft }
    public enum TextAlignment { Center }
    public enum ThumbnailAlignment { Stretch }

    /// <summary>
    /// Stand-in: registers no key. Every key is refused and nothing is kept; no other part of the
    /// stand-in looks at it.
    /// </summary>
    public class LicenseManager
    {
        public bool RegisterKEY(string key)
        {
            return false;
        }
    }
}
