using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GdPicture10;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;

namespace ExtendedPDFViewer.Tests
{
    /// <summary>
    /// Files the tests read and write.
    /// </summary>
    static class Files
    {
        public static string Temp(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        /// <summary>
        /// A PDF whose pages are the given widths in points, 400 high, each with a red box.
        /// </summary>
        public static string Pdf(params int[] widths)
        {
            PdfDocument doc = new PdfDocument();
            foreach (int width in widths)
            {
                PdfPage page = doc.AddPage();
                page.Width = XUnit.FromPoint(width);
                page.Height = XUnit.FromPoint(400);
                using (XGraphics g = XGraphics.FromPdfPage(page))
                    g.DrawRectangle(XBrushes.Red, 10, 10, 20, 20);
            }
            string path = Temp(".pdf");
            doc.Save(path);
            return path;
        }

        public static PdfDocument Read(string path)
        {
            return PdfReader.Open(path, PdfDocumentOpenMode.Import);
        }

        public static int[] Widths(string path)
        {
            return Read(path).Pages.Cast<PdfPage>().Select(p => (int)p.MediaBox.Width).ToArray();
        }

        public static int[] Rotations(string path)
        {
            return Read(path).Pages.Cast<PdfPage>().Select(p => p.Rotate).ToArray();
        }

        /// <summary>
        /// What a page draws, in order: "page" for its own box, then each image or form it
        /// places, with its size and the corner it is placed at.
        /// </summary>
        public static string Layers(string path, int page)
        {
            PdfPage p = Read(path).Pages[page];
            PdfDictionary placed = p.Resources.Elements.GetDictionary("/XObject");
            List<string> layers = new List<string>();
            foreach (PdfItem item in p.Contents.Elements)
            {
                string text = Encoding.ASCII.GetString(((PdfDictionary)((PdfReference)item).Value).Stream.UnfilteredValue);
                foreach (Match m in Regex.Matches(text, @" re\b|(\S+) (\S+) cm[^/]*/(\w+) Do"))
                {
                    if (!m.Groups[3].Success)
                    {
                        layers.Add("page");
                        continue;
                    }
                    PdfDictionary x = placed.Elements.GetDictionary("/" + m.Groups[3].Value);
                    PdfArray box = x.Elements.GetArray("/BBox");
                    string size = box == null ? x.Elements["/Width"] + "x" + x.Elements["/Height"] : box.Elements[2] + "x" + box.Elements[3];
                    layers.Add((box == null ? "image " : "form ") + size + " at " + m.Groups[1] + "," + m.Groups[2]);
                }
            }
            return string.Join(" | ", layers);
        }

        public static string Png(int width, int height)
        {
            string path = Temp(".png");
            using (Bitmap bitmap = new Bitmap(width, height))
                bitmap.Save(path, ImageFormat.Png);
            return path;
        }

        /// <summary>
        /// An uncompressed 8-bit grey TIFF at 72 dpi with one page per width, each 50 high.
        /// System.Drawing under Mono cannot write several pages, so the file is laid out here.
        /// </summary>
        public static string Tiff(params int[] widths)
        {
            string path = Temp(".tif");
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 0, 0, 0, 0 });
                long next = 4;
                foreach (int width in widths)
                {
                    long data = ms.Position;
                    w.Write(new byte[width * 50]);
                    long resolution = ms.Position;
                    w.Write(72);
                    w.Write(1);
                    long ifd = ms.Position;
                    ms.Position = next;
                    w.Write((int)ifd);
                    ms.Position = ifd;
                    int[][] tags = {
                        new[] { 256, 4, width }, new[] { 257, 4, 50 }, new[] { 258, 3, 8 }, new[] { 259, 3, 1 },
                        new[] { 262, 3, 1 }, new[] { 273, 4, (int)data }, new[] { 277, 3, 1 }, new[] { 278, 4, 50 },
                        new[] { 279, 4, width * 50 }, new[] { 282, 5, (int)resolution }, new[] { 283, 5, (int)resolution },
                        new[] { 296, 3, 2 } };
                    w.Write((short)tags.Length);
                    foreach (int[] tag in tags)
                    {
                        w.Write((short)tag[0]);
                        w.Write((short)tag[1]);
                        w.Write(1);
                        w.Write(tag[1] == 3 ? (int)(short)tag[2] : tag[2]);
                    }
                    next = ms.Position;
                    w.Write(0);
                }
                File.WriteAllBytes(path, ms.ToArray());
            }
            return path;
        }
    }

    /// <summary>
    /// A shown Form that hosts a control, with the WinForms plumbing the tests need.
    /// </summary>
    class Host : IDisposable
    {
        public readonly Form Form = new Form { Width = 800, Height = 600 };
        public static int Answered;

        public Host(Control control)
        {
            control.Dock = DockStyle.Fill;
            Form.Controls.Add(control);
            Form.Show();
            Pump();
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers the next modal dialog, a MessageBox or AskFirstPage, with result.
        /// </summary>
        public static void Answer(DialogResult result)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Dispose();
                Answered++;
                dialog.DialogResult = result;
            };
            timer.Start();
        }

        /// <summary>
        /// Holds Shift or Control down as Mono's X11 keyboard records it; Keys.None lets go.
        /// </summary>
        public static void Hold(Keys modifiers)
        {
            object driver = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
                .GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(driver);
            byte[] state = Get<byte[]>(keyboard, "key_state_table");
            state[16] = (byte)((modifiers & Keys.Shift) != 0 ? 0x80 : 0);
            state[17] = (byte)((modifiers & Keys.Control) != 0 ? 0x80 : 0);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    /// <summary>
    /// A Viewer in a shown Form, with its private parts by name.
    /// </summary>
    class ViewerHost : Host
    {
        public readonly Viewer Viewer;

        public ViewerHost(string pdf) : this(new Viewer(), pdf)
        {
        }

        private ViewerHost(Viewer viewer, string pdf) : base(viewer)
        {
            Viewer = viewer;
            if (pdf != null)
                Viewer.LoadPdf(pdf);
            Pump();
        }

        public T Get<T>(string field)
        {
            return Get<T>(Viewer, field);
        }

        public object Call(string method, params object[] args)
        {
            return Call(Viewer, method, args);
        }

        public ThumbnailEx Thumbs
        {
            get { return Get<ThumbnailEx>("thumbnailEx1"); }
        }

        public GdViewer View
        {
            get { return Get<GdViewer>("gdViewer1"); }
        }

        public string PageBox
        {
            get { return Get<ToolStripTextBox>("toolStripTextBoxPage").Text; }
        }

        public string PagesLabel
        {
            get { return Get<ToolStripLabel>("toolStripLabelPages").Text; }
        }

        public bool Enabled(string item)
        {
            return Get<ToolStripItem>(item).Enabled;
        }

        public void Click(string item)
        {
            Get<ToolStripItem>(item).PerformClick();
            Pump();
        }

        /// <summary>
        /// A key press as the message filter sees it, sent to the page view unless told.
        /// </summary>
        public void Key(Keys key, string to = "gdViewer1")
        {
            Message m = Message.Create(Get<Control>(to).Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            Viewer.PreFilterMessage(ref m);
            Pump();
        }

        public void Select(params int[] items)
        {
            for (int i = 0; i < Thumbs.ItemCount; i++)
                Thumbs.SetItemSelectState(i, items.Contains(i));
        }

        public int[] Selected()
        {
            return Enumerable.Range(0, Thumbs.ItemCount).Where(i => Thumbs.GetItemSelectState(i)).ToArray();
        }

        /// <summary>
        /// Types a page number into the page box and presses Enter.
        /// </summary>
        public void TypePage(string text)
        {
            ToolStripTextBox box = Get<ToolStripTextBox>("toolStripTextBoxPage");
            box.Text = text;
            Call("toolStripTextBoxPage_KeyPress", box, new KeyPressEventArgs('\r'));
            Pump();
        }

        /// <summary>
        /// Chooses an action of the drop menu for a file, as after a drop on the thumbnails.
        /// </summary>
        public void DropMenu(string item, string file)
        {
            Get<ContextMenuStrip>("contextMenuStripDrop").Tag = file;
            Click(item);
        }

        public string[] Captions()
        {
            ListView list = (ListView)Thumbs.Controls[0];
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Saves through the Viewer and returns the page widths of the saved file.
        /// </summary>
        public int[] Saved()
        {
            string path = Files.Temp(".pdf");
            Viewer.SavePdf(path);
            return Files.Widths(path);
        }
    }

    /// <summary>
    /// A ThumbnailsControl in a shown Form, with its boxes and captions in strip order.
    /// </summary>
    class StripHost : Host
    {
        public readonly ThumbnailsControl Strip;
        public readonly List<string> Progress = new List<string>();

        public StripHost() : this(new ThumbnailsControl())
        {
        }

        private StripHost(ThumbnailsControl strip) : base(strip)
        {
            Strip = strip;
            Form.Height = 220;
            Strip.ProgressChanged += e => Progress.Add(e.Crt + "/" + e.Count);
        }

        /// <summary>
        /// Runs an action that rebuilds the strip and waits until every build it started has
        /// ended: a build starts from a 100 ms timer, and waits for one that is running.
        /// </summary>
        public void Rebuild(Action action)
        {
            Progress.Clear();
            action();
            int seen = -1;
            for (int i = 0; i < 100 && (seen != Progress.Count || Progress.LastOrDefault() != "0/0"); i++)
            {
                seen = Progress.Count;
                Pump();
                Pump();
            }
        }

        public GdPicturePDF Show(string path)
        {
            GdPicturePDF pdf = new GdPicturePDF();
            pdf.LoadFromFile(path, true);
            Rebuild(() => Strip.PdfDoc = pdf);
            return pdf;
        }

        public PictureBox[] Boxes()
        {
            return Get<Panel>(Strip, "panelThumbs").Controls.OfType<PictureBox>().OrderBy(c => c.Left).ToArray();
        }

        public string[] Captions()
        {
            return Get<Panel>(Strip, "panelThumbs").Controls.OfType<Label>().OrderBy(c => c.Left).Select(c => c.Text).ToArray();
        }

        public Point Center(int box)
        {
            PictureBox b = Boxes()[box];
            return b.Parent.PointToScreen(new Point(b.Left + b.Width / 2, b.Top + b.Height / 2));
        }

        public void Down(int box, MouseButtons button = MouseButtons.Left)
        {
            Call(Strip, "p_MouseDown", Boxes()[box], new MouseEventArgs(button, 1, 5, 5, 0));
        }

        /// <summary>
        /// Drags a box with the left button and lets go with the pointer at a screen point.
        /// </summary>
        public void Drag(int box, Point to)
        {
            PictureBox b = Boxes()[box];
            Cursor.Position = Center(box);
            Down(box);
            Cursor.Position = to;
            Call(Strip, "p_MouseUp", b, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Pump();
        }
    }
}
