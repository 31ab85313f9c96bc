/*
 * Modal single-line text prompt: the caller builds it with an optional parent and a title, seeds
 * Value, shows it, and then reads DialogResult and Value. Only the OK button or Enter in the text
 * box sets the result to OK. The Cancel button, Escape and the window close all leave the Cancel
 * result set in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ixmeren.controls.inputview
{
    /// <summary>
    /// 入力用モーダルフォーム
    /// </summary>
    public class InputViewer : Form
    {
        /// <summary>
        /// 汎用入力用
        /// </summary>
        private TextBox _inputbox;
        /// <summary>
        /// OKボタン
        /// </summary>
        private Button _btnok;
        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private Button _btnCancel;

        /// <summary>
        /// 入力設定
        /// </summary>
        internal string Value
        {
            // Reads and writes the text box directly, so the value can be set before showing and
            // read back after the dialog closes.
            get { return _inputbox.Text; }
            set { _inputbox.Text = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="form">親にしたいフォーム（未指定でMessageBoxみたいな出し方）</param>
        /// <param name="title">フォームタイトル名</param>
        public InputViewer(Form form, String title)
        {
            InitializeComponent();

            // 親フォームのセンターに出す
            if (form != null)
            {
                this.StartPosition = FormStartPosition.Manual;
                // Centres on the parent using outer sizes and integer division; for a parent at
                // Left 100 with Width 600 and a dialog 200 wide, Left becomes 100 + 400 / 2 = 300.
                this.Left = form.Left + ((form.Width - this.Width) / 2);
                this.Top = form.Top + ((form.Height - this.Height) / 2);
            }

            // フォームタイトル
            this.Text = title;

            // デフォルト値
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// クラス部品の初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputViewer));
            this._btnok = new System.Windows.Forms.Button();
            this._inputbox = new System.Windows.Forms.TextBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnok
            // 
            this._btnok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnok.Location = new System.Drawing.Point(65, 37);
            this._btnok.Name = "_btnok";
            this._btnok.Size = new System.Drawing.Size(56, 22);
            this._btnok.TabIndex = 2;
            this._btnok.Text = "OK";
            this._btnok.Click += new System.EventHandler(this.OnInputSet);
            // 
            // _inputbox
            // 
            this._inputbox.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this._inputbox.Location = new System.Drawing.Point(12, 12);
            this._inputbox.Name = "_inputbox";
            this._inputbox.Size = new System.Drawing.Size(171, 19);
            this._inputbox.TabIndex = 1;
            this._inputbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnInputSet);
            // 
            // _btnCancel
            // 
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnCancel.Location = new System.Drawing.Point(127, 37);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(56, 22);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this.OnInputCancel);
            // 
            // InputViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(195, 71);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._inputbox);
            this.Controls.Add(this._btnok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputViewer";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 汎用入力用キーイベント処理メソッド
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void OnInputSet(object sender, KeyEventArgs e)
        {
            // Wired to the text box KeyDown: Enter accepts, Escape closes and keeps the Cancel
            // result, and other keys fall through to normal typing.
            if (e.KeyCode == Keys.Return)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// 設定ボタン用クリックイベント処理メソッド
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void OnInputSet(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// キャンセルボタン用クリックイベント処理メソッド
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void OnInputCancel(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 終了時に呼ばれる処理
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
    }
}
