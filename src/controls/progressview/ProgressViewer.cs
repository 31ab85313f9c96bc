/*
 * A fixed-size dialog showing a status label, a progress bar and a cancel button. The controls are
 * internal fields, so other code in the assembly can update the text and the bar. No click handler
 * is attached in this file.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ixmeren.controls.progressview
{
    public class ProgressViewer : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.Label _label;
        internal System.Windows.Forms.ProgressBar _progressBar;
        internal System.Windows.Forms.Button _btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container _components = null;

        public ProgressViewer()
        {
            InitializeComponent();
            // Set after InitializeComponent so the resource icon replaces whatever the designer
            // code left on the form.
            this.Icon = red_horn.Properties.Resources.icon;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.Location = new System.Drawing.Point(16, 8);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(288, 40);
            this._label.TabIndex = 0;
            this._label.Text = "解析中…";
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(8, 32);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(216, 23);
            this._progressBar.TabIndex = 1;
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(232, 32);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "キャンセル";
            // 
            // ProgressViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(320, 68);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressViewer";
            this.ShowInTaskbar = false;
            this.Text = " - 進行状況 - ";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
