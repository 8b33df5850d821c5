/*
 * Page navigator made of a track bar, first/previous/next/last buttons and a label reading the
 * current page of maxPage. The host sets the range and position through SetPages, which raises no
 * event. Each user action moves the track bar, then refreshes the buttons and label in
 * EnableButtons, then raises PageChanged with the new 1-based page.
 */
namespace ExtendedPDFViewer
{
    using ExtendedPDFViewer.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PageNavi : UserControl
    {
        private IContainer components;
        private Button buttonFirst;
        private Button buttonPrev;
        private Button buttonNext;
        private Button buttonLast;
        private TrackBar trackBarPage;
        private Label labelPage;
        /// <summary>
        /// Highest page number, kept equal to the track bar's Maximum by SetPages, and 1 when there
        /// are no pages.
        /// </summary>
        private int maxPage = 1;

        public event PageChangedDelegate PageChanged;

        public PageNavi()
        {
            this.InitializeComponent();
        }

        private void buttonFirst_Click(object sender, EventArgs e)
        {
            this.trackBarPage.Value = 1;
            this.EnableButtons();
            this.RisePageChanged();
        }

        private void buttonLast_Click(object sender, EventArgs e)
        {
            this.trackBarPage.Value = this.maxPage;
            this.EnableButtons();
            this.RisePageChanged();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // buttonNext is disabled once the value reaches maxPage, so this increment stays
            // inside the track bar's range.
            this.trackBarPage.Value += 1;
            this.EnableButtons();
            this.RisePageChanged();
        }

        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.trackBarPage.Value -= 1;
            this.EnableButtons();
            this.RisePageChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void EnableButtons()
        {
            // A button is enabled only when a move in its direction exists, so with maxPage 1 all
            // four are disabled.
            this.buttonFirst.Enabled = this.trackBarPage.Value > 1;
            this.buttonPrev.Enabled = this.trackBarPage.Value > 1;
            this.buttonLast.Enabled = this.trackBarPage.Value < this.maxPage;
            this.buttonNext.Enabled = this.trackBarPage.Value < this.maxPage;
            this.labelPage.Text = Resources.thPage + " " + this.trackBarPage.Value.ToString() + " " + Resources.thOf + " " + this.maxPage.ToString();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageNavi));
            this.buttonFirst = new Button();
            this.buttonPrev = new Button();
            this.buttonNext = new Button();
            this.buttonLast = new Button();
            this.trackBarPage = new TrackBar();
            this.labelPage = new Label();
            this.trackBarPage.BeginInit();
            base.SuspendLayout();
            this.buttonFirst.FlatAppearance.BorderColor = SystemColors.Window;
            this.buttonFirst.FlatAppearance.BorderSize = 0;
            this.buttonFirst.FlatStyle = FlatStyle.Flat;
            this.buttonFirst.Image = (Image) resources.GetObject("buttonFirst.Image");
            this.buttonFirst.Location = new Point(6, 18);
            this.buttonFirst.Name = "buttonFirst";
            this.buttonFirst.Size = new Size(16, 16);
            this.buttonFirst.TabIndex = 0;
            this.buttonFirst.UseVisualStyleBackColor = true;
            this.buttonFirst.Click += new EventHandler(this.buttonFirst_Click);
            this.buttonPrev.FlatAppearance.BorderColor = SystemColors.Window;
            this.buttonPrev.FlatAppearance.BorderSize = 0;
            this.buttonPrev.FlatStyle = FlatStyle.Flat;
            this.buttonPrev.Image = (Image) resources.GetObject("buttonPrev.Image");
            this.buttonPrev.Location = new Point(24, 18);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new Size(16, 16);
            this.buttonPrev.TabIndex = 1;
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new EventHandler(this.buttonPrev_Click);
            this.buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonNext.FlatAppearance.BorderColor = SystemColors.Window;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = FlatStyle.Flat;
            this.buttonNext.Image = (Image) resources.GetObject("buttonNext.Image");
            this.buttonNext.Location = new Point(161, 18);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(16, 16);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            this.buttonLast.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonLast.FlatAppearance.BorderColor = SystemColors.Window;
            this.buttonLast.FlatAppearance.BorderSize = 0;
            this.buttonLast.FlatStyle = FlatStyle.Flat;
            this.buttonLast.Image = (Image) resources.GetObject("buttonLast.Image");
            this.buttonLast.Location = new Point(179, 18);
            this.buttonLast.Name = "buttonLast";
            this.buttonLast.Size = new Size(16, 16);
            this.buttonLast.TabIndex = 3;
            this.buttonLast.UseVisualStyleBackColor = true;
            this.buttonLast.Click += new EventHandler(this.buttonLast_Click);
            this.trackBarPage.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.trackBarPage.Location = new Point(41, 18);
            this.trackBarPage.Minimum = 1;
            this.trackBarPage.Name = "trackBarPage";
            this.trackBarPage.Size = new Size(121, 45);
            this.trackBarPage.TabIndex = 4;
            this.trackBarPage.TickStyle = TickStyle.None;
            this.trackBarPage.Value = 1;
            this.trackBarPage.Scroll += new EventHandler(this.trackBarPage_Scroll);
            this.labelPage.Dock = DockStyle.Top;
            this.labelPage.Location = new Point(0, 0);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new Size(200, 17);
            this.labelPage.TabIndex = 5;
            this.labelPage.TextAlign = ContentAlignment.BottomCenter;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.labelPage);
            base.Controls.Add(this.trackBarPage);
            base.Controls.Add(this.buttonLast);
            base.Controls.Add(this.buttonNext);
            base.Controls.Add(this.buttonPrev);
            base.Controls.Add(this.buttonFirst);
            this.Font = new Font("Microsoft Sans Serif", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.MinimumSize = new Size(200, 40);
            base.Name = "PageNavi";
            base.Size = new Size(200, 40);
            this.trackBarPage.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void RisePageChanged()
        {
            if (this.PageChanged != null)
            {
                this.PageChanged(this.trackBarPage.Value);
            }
        }

        public void SetPages(int crt, int max)
        {
            // Zero pages or a zero current page hides the label and falls back to a range of 1 of
            // 1.
            if ((max == 0) || (crt == 0))
            {
                this.labelPage.Visible = false;
                crt = max = 1;
            }
            else
            {
                this.labelPage.Visible = true;
            }
            this.maxPage = max;
            // Value drops to 1 before Maximum changes, so a shrinking range never holds an
            // out-of-range position, for example page 8 of 10 going to 3 pages; crt must still lie
            // between 1 and max.
            this.trackBarPage.Minimum = 1;
            this.trackBarPage.Value = 1;
            this.trackBarPage.Maximum = max;
            this.trackBarPage.Value = crt;
            this.trackBarPage.Enabled = this.maxPage > 1;
            // No PageChanged here, so the host isn't called back for its own update.
            this.EnableButtons();
        }

        private void trackBarPage_Scroll(object sender, EventArgs e)
        {
            this.EnableButtons();
            this.RisePageChanged();
        }

        public delegate void PageChangedDelegate(int page);
    }
}
