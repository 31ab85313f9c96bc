/*
 * Bordered panel that hosts one viewer control with a top-docked label showing a path.
 * AddComponent puts the control and the label into the panel and remembers the control when it is
 * an IViewer. Mouse enter and mouse leave both call SetControlRight. If the remembered viewer is a
 * FileViewer, BinaryViewer, TextViewer or TableViewer, that sets its ControlRight to true; for any
 * other viewer it does nothing.
 */
namespace ixmeren.controls.detailview
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using ixmeren.controls.binaryview;
    using ixmeren.controls.fileview;
    using ixmeren.controls.tableview;
    using ixmeren.controls.textview;

    /// <summary>
    /// 詳細表示領域のパネル
    /// <br/>Panelの拡張
    /// </summary>
    internal class PanelDetail : Panel
    {
        /// <summary>
        /// The viewer added by AddComponent; null for a control that is no IViewer.
        /// </summary>
        private IViewer _view;

        internal PanelDetail() : this(DockStyle.Fill)
        {
        }

        /// <summary>
        /// Passing zero for both sizes keeps the panel's default width and height, because only
        /// positive values are applied.
        /// </summary>
        internal PanelDetail(DockStyle dock) : this(dock, 0, 0)
        {
        }

        /// <summary>
        /// Configured in the constructor but only added to Controls by AddComponent, so a panel
        /// without a component shows no label.
        /// </summary>
        private Label _label = new Label();

        internal PanelDetail(DockStyle dock, int width, int height)
        {
            Dock = dock;
            BorderStyle = BorderStyle.Fixed3D;
            Padding = new Padding(2, 0, 2, 0);

            _label.Dock = DockStyle.Top;
            _label.Text = "";
            _label.Location = new Point(0, 0);
            _label.AutoSize = true;
            _label.Font = new Font("ＭＳ ゴシック", 9.0f);
            _label.Padding = new Padding(2, 3, 0, 5);

            if (width > 0)
            {
                Width = width;
            }

            if (height > 0)
            {
                Height = height;
            }

            // Both events lead to the same result, so ControlRight is set on entry and is still
            // true after the pointer leaves.
            this.MouseEnter += new EventHandler(ExGroupBox_MouseEnter);
            this.MouseLeave += new EventHandler(ExGroupBox_MouseLeave);
        }

        private void ExGroupBox_MouseLeave(object sender, EventArgs e)
        {
            this.SetControlRight();
        }

        private void ExGroupBox_MouseEnter(object sender, EventArgs e)
        {
            this.SetControlRight();
        }

        /// <summary>
        /// Does nothing before AddComponent has stored an IViewer, or when the stored viewer is
        /// none of the four types tested below.
        /// </summary>
        private void SetControlRight()
        {
            if (_view == null)
            {
                return;
            }

            if (_view is FileViewer)
            {
                FileViewer view = (FileViewer)_view;
                view.ControlRight = true;

                if (view.Sync != null)
                {
                    view.ControlRight = true;
                    return;
                }
            }
            else if (_view is BinaryViewer)
            {
                BinaryViewer view = (BinaryViewer)_view;
                view.ControlRight = true;

                if (view.Sync != null)
                {
                    view.ControlRight = true;
                    return;
                }
            }
            else if (_view is TextViewer)
            {
                TextViewer view = (TextViewer)_view;
                view.ControlRight = true;

                if (view.Sync != null)
                {
                    view.ControlRight = true;
                    return;
                }
            }
            else if (_view is TableViewer)
            {
                TableViewer view = (TableViewer)_view;
                view.ControlRight = true;

                if (view.Sync != null)
                {
                    view.ControlRight = true;
                }
            }
        }

        internal void AddComponent(Control value, string path)
        {
            // The viewer is added before the label. Docking is laid out in reverse z-order, so the
            // label, added last, takes the top strip first and a fill-docked viewer gets the rest.
            this.Controls.Add(value);
            _view = value as IViewer;
            _label.Text = path;
            this.Controls.Add(_label);
        }
    }
}
