using System.Windows.Forms;

namespace ExtendedPDFViewer
{
    /// <summary>
    /// Three display modes for an open PDF, from showing to editing.
    /// </summary>
    public enum ViewMode { show, view, edit }
}
