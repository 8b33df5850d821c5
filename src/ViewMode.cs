using System.Windows.Forms;

namespace ExtendedPDFViewer
{
    /// <summary>
    /// Three display modes for an open PDF, from preview to editing.
    /// </summary>
    public enum ViewMode { preview, view, edit }
}
