/*
 * Builds one of two WinForms windows from the command-line arguments and runs it on the STA
 * thread. The viewer window wires its File and Mode menus, its Load and its FormClosing to one
 * Viewer. After each action it rebuilds the title from the viewer's path and Dirty flag. Replacing
 * the document or closing the window first goes through ClosePdf(true), and a Cancel result stops
 * that step. The strip window loads the PDF with GdPicturePDF before the form is shown, hands it
 * to the ThumbnailsControl on Load, and its Save writes back to the same path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GdPicture10;

namespace ExtendedPDFViewer.Example
{
    /// <summary>
    /// Example.exe [file.pdf] [show|view|edit] hosts a Viewer; Example.exe --strip file.pdf hosts a
    /// ThumbnailsControl.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Only exactly two arguments with "--strip" first take the strip path; "--strip"
            // alone, or with extra arguments, goes to ViewerForm as ordinary arguments.
            if (args.Length == 2 && args[0] == "--strip")
                Application.Run(StripForm(args[1]));
            else
                Application.Run(ViewerForm(args));
        }

        static Form ViewerForm(string[] args)
        {
            Form form = new Form { Width = 900, Height = 700 };
            Viewer viewer = new Viewer { Dock = DockStyle.Fill };
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            ToolStripMenuItem mode = new ToolStripMenuItem("&Mode");
            menu.Items.AddRange(new ToolStripItem[] { file, mode });
            form.Controls.Add(viewer);
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;

            // For a dirty document at C:\docs\a.pdf the title reads "Example - a.pdf *".
            Action title = () => form.Text = "Example - " + Path.GetFileName(viewer.GetPdfPath()) + (viewer.Dirty ? " *" : "");
            // Keeps the title current for changes made inside the viewer, between menu actions.
            viewer.DocumentChanged += () => title();
            file.DropDownItems.Add("&Open...", null, (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "PDF files|*.pdf" })
                {
                    // ClosePdf runs only after a file was chosen, so cancelling the dialog leaves
                    // the open document alone; a Cancel from ClosePdf keeps it and skips the load.
                    if (dialog.ShowDialog(form) == DialogResult.OK && viewer.ClosePdf(true) != DialogResult.Cancel)
                        viewer.LoadPdf(dialog.FileName);
                }
                title();
            });
            // The title is rebuilt after saving so the " *" follows the Dirty flag.
            file.DropDownItems.Add("&Save", null, (s, e) => { viewer.SavePdf(""); title(); });
            file.DropDownItems.Add("Save &As...", null, (s, e) =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = "PDF files|*.pdf" })
                {
                    if (dialog.ShowDialog(form) == DialogResult.OK)
                        viewer.SavePdf(dialog.FileName);
                }
                title();
            });
            file.DropDownItems.Add("&Close", null, (s, e) => { viewer.ClosePdf(true); title(); });
            foreach (ViewMode m in Enum.GetValues(typeof(ViewMode)))
            {
                // Each handler captures its own copy, so every item sets the mode it is labelled
                // with.
                ViewMode chosen = m;
                mode.DropDownItems.Add(m.ToString(), null, (s, e) => viewer.SetViewMode(chosen));
            }
            // Returning Cancel from ClosePdf keeps the window open.
            form.FormClosing += (s, e) => e.Cancel = viewer.ClosePdf(true) == DialogResult.Cancel;

            form.Load += (s, e) =>
            {
                // The first argument is made absolute against the current directory before
                // loading.
                if (args.Length > 0)
                    viewer.LoadPdf(Path.GetFullPath(args[0]));
                // The second argument must spell a ViewMode member exactly, e.g. "view" gives
                // ViewMode.view, because Enum.Parse here is case-sensitive and throws on anything
                // else; with no second argument the mode is edit.
                viewer.SetViewMode(args.Length > 1 ? (ViewMode)Enum.Parse(typeof(ViewMode), args[1]) : ViewMode.edit);
                title();
            };
            return form;
        }

        static Form StripForm(string path)
        {
            Form form = new Form { Width = 900, Height = 260, Text = "Example - " + Path.GetFileName(path) };
            GdPicturePDF pdf = new GdPicturePDF();
            pdf.LoadFromFile(path, true);
            ThumbnailsControl strip = new ThumbnailsControl { Dock = DockStyle.Fill };
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            // Saving writes over the file the document was loaded from.
            file.DropDownItems.Add("&Save", null, (s, e) => pdf.SaveToFile(path));
            menu.Items.Add(file);
            form.Controls.Add(strip);
            form.Controls.Add(menu);
            // The document reaches the control only once the form loads, after its controls exist.
            form.Load += (s, e) => strip.PdfDoc = pdf;
            return form;
        }
    }
}
