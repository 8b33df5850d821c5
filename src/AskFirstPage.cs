/*
 * Modal dialog that shows a page count and returns Yes from buttonFirst (also Enter), No from
 * buttonOk, or Cancel from buttonCancel (also Escape).
 */
namespace ExtendedPDFViewer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AskFirstPage : Form
    {
        private IContainer components;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelInfo;
        private Button buttonFirst;

        public AskFirstPage(int pages)
        {
            this.InitializeComponent();
            // The count appears only if the localized label text contains the token %d.
            this.labelInfo.Text = this.labelInfo.Text.Replace("%d", pages.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AskFirstPage));
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.labelInfo = new Label();
            this.buttonFirst = new Button();
            base.SuspendLayout();
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = DialogResult.No;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            resources.ApplyResources(this.buttonFirst, "buttonFirst");
            this.buttonFirst.DialogResult = DialogResult.Yes;
            this.buttonFirst.Name = "buttonFirst";
            this.buttonFirst.UseVisualStyleBackColor = true;
            base.AcceptButton = this.buttonFirst;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.Controls.Add(this.buttonFirst);
            base.Controls.Add(this.labelInfo);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOk);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AskFirstPage";
            base.ShowIcon = false;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
