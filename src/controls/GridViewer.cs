using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ixmeren.controls.container;
using ixmeren.controls.detailview;
using ixmeren.utils.diff;
using ixmeren.utils.encode;

namespace ixmeren.controls
{
    /// <summary>
    /// Read-only grid shared by the text, table and binary views. Each cell is painted with the
    /// DifferencesManager colours of its type. When Sync is set, scrolling and line focus are
    /// mirrored onto the paired view at the same row, so both grids keep equal row counts.
    /// </summary>
    abstract class GridViewer : DataGridView, IViewer
    {
        public string RootPath { get; set; }
        public EncodingTypes EncodeType { get; set; }
        public GridViewer Sync { get; set; }
        /// <summary>
        /// When false, a scroll is not passed on to Sync; cleared while this view follows Sync.
        /// </summary>
        public bool ControlRight { get; set; }
        public DifferenceInfo DiffInfo { get; set; }

        /// <summary>
        /// First column copied by ItemCopy_Click; columns before it are row labels.
        /// </summary>
        private int _copyFrom;
        private Dictionary<DifferenceTypes, DataGridViewCellStyle> _styles = new Dictionary<DifferenceTypes, DataGridViewCellStyle>();

        protected GridViewer(string path, EncodingTypes type, int copyFrom)
        {
            RootPath = path;
            EncodeType = type;
            Sync = null;
            ControlRight = true;
            DiffInfo = new DifferenceInfo(0, 0, 0, 0);
            _copyFrom = copyFrom;

            Dock = DockStyle.Fill;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            Font = new Font("ＭＳ ゴシック", 9.0f);
            RowTemplate.Height = 18;
        }

        protected void AddColumn(string header, int width)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = header;
            column.Width = width;
            column.FillWeight = 1;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            Columns.Add(column);
        }

        /// <summary>
        /// A row whose cell i shows values[i] in the colours of types[i].
        /// </summary>
        protected DataGridViewRow CreateRow(object[] values, DifferenceTypes[] types)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(this, values);
            for (int i = 0; i < values.Length; i++)
            {
                row.Cells[i].Style = GetStyle(types[i]);
            }
            return row;
        }

        private DataGridViewCellStyle GetStyle(DifferenceTypes type)
        {
            if (!_styles.ContainsKey(type))
            {
                DataGridViewCellStyle style = new DataGridViewCellStyle();
                style.ForeColor = DifferencesManager.GetForeColor(type);
                style.BackColor = DifferencesManager.GetBackColor(type);
                _styles[type] = style;
            }
            return _styles[type];
        }

        protected void CountType(DifferenceTypes type)
        {
            if (type == DifferenceTypes.Change)
            {
                DiffInfo.CountContent += 1;
            }
            else if (type == DifferenceTypes.Add)
            {
                DiffInfo.CountExists += 1;
            }
            else if (type == DifferenceTypes.Remove)
            {
                DiffInfo.CountNotExists += 1;
            }
            else
            {
                DiffInfo.CountNone += 1;
            }
        }

        /// <summary>
        /// Copies the selected rows, one per line, their cells joined with tabs.
        /// </summary>
        public void ItemCopy_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewRow row in SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
            {
                if (sb.Length > 0)
                {
                    sb.Append("\n");
                }
                sb.Append(string.Join("\t", row.Cells.Cast<DataGridViewCell>().Skip(_copyFrom).Select(c => c.Value)));
            }

            if (sb.Length > 0)
            {
                Clipboard.SetText(sb.ToString());
            }
        }

        /// <summary>
        /// Moves to the nearest Add or Change row above the selection, or above the end.
        /// </summary>
        public void DiffPointPrev_Click(object sender, EventArgs e)
        {
            int start = (SelectedRows.Count > 0) ? SelectedRows.Cast<DataGridViewRow>().Min(r => r.Index) - 1 : RowCount - 1;
            for (int i = start; i >= 0; i--)
            {
                if (IsDifferenceRow(i))
                {
                    FocusLine(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves to the nearest Add or Change row below the selection, or from the top.
        /// </summary>
        public void DiffPointNext_Click(object sender, EventArgs e)
        {
            int start = (SelectedRows.Count > 0) ? SelectedRows.Cast<DataGridViewRow>().Max(r => r.Index) + 1 : 0;
            for (int i = start; i < RowCount; i++)
            {
                if (IsDifferenceRow(i))
                {
                    FocusLine(i);
                    break;
                }
            }
        }

        /// <summary>
        /// A null sender means the last row; otherwise sender is a 1-based row number in text.
        /// </summary>
        public void MoveToLocation_Click(object sender, EventArgs e)
        {
            int line;
            if (sender == null)
            {
                FocusLine(RowCount - 1);
            }
            else if (int.TryParse(sender.ToString(), out line))
            {
                FocusLine(line - 1);
            }
        }

        private bool IsDifferenceRow(int row)
        {
            foreach (DataGridViewCell cell in Rows[row].Cells)
            {
                DifferenceTypes type = DifferencesManager.GetType(cell.Style.BackColor);
                if (type == DifferenceTypes.Add || type == DifferenceTypes.Change)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the row here and in Sync, and scrolls both to it.
        /// </summary>
        private void FocusLine(int row)
        {
            foreach (GridViewer view in new GridViewer[] { this, Sync })
            {
                if (view != null && row >= 0 && row < view.RowCount)
                {
                    view.ClearSelection();
                    view.CurrentCell = view.Rows[row].Cells[0];
                    view.Rows[row].Selected = true;
                    view.FirstDisplayedScrollingRowIndex = row;
                }
            }
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);

            if (Sync != null && ControlRight)
            {
                // Read once the scroll is done: Mono raises Scroll before the grid has moved.
                BeginInvoke(new MethodInvoker(SyncScroll));
            }
        }

        /// <summary>
        /// Moves Sync's scroll bars to this view's; Sync must not echo it back. The grids hold rows
        /// of one height, so equal bar values show the same rows.
        /// </summary>
        private void SyncScroll()
        {
            Sync.ControlRight = false;
            MoveBar(Sync.VerticalScrollBar, VerticalScrollBar.Value);
            MoveBar(Sync.HorizontalScrollBar, HorizontalScrollBar.Value);
            Sync.ControlRight = true;
        }

        /// <summary>
        /// Moves the bar and raises its Scroll as a user's move would; the grid follows that event
        /// (setting FirstDisplayedScrollingRowIndex does not move it under Mono).
        /// </summary>
        private static void MoveBar(ScrollBar bar, int value)
        {
            value = Math.Min(value, bar.Maximum);
            if (bar.Value == value)
            {
                return;
            }
            bar.Value = value;
            typeof(ScrollBar).GetMethod("OnScroll", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, value) });
        }

        /// <summary>
        /// The grid selects its first row when shown; no row starts selected, so its colours show.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ClearSelection();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            ControlRight = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // The focused view's panel is marked and its partner's unmarked.
            if (Parent is PanelViewer)
            {
                ((PanelViewer)Parent).SetSelectionColor(true);
            }
            if (Sync != null && Sync.Parent is PanelViewer)
            {
                ((PanelViewer)Sync.Parent).SetSelectionColor(false);
            }
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                ShowDetail(e.RowIndex, e.ColumnIndex);
            }
        }

        /// <summary>
        /// Opens the cell's text and Sync's at the same place diffed by character, the left
        /// (docked) view's first. Returns null for a view with no text to diff.
        /// </summary>
        internal FormDetailView ShowDetail(int row, int col)
        {
            GridViewer first = this;
            GridViewer second = Sync;
            if (Sync != null && Parent != null && Parent.Dock == DockStyle.Fill)
            {
                first = Sync;
                second = this;
            }

            FormDetailView form = new FormDetailView();
            form.AddRoot(first.RootPath);
            if (second != null)
            {
                form.AddRoot(second.RootPath);
            }

            if (!first.AddDetail(form, 0, row, col))
            {
                form.Dispose();
                return null;
            }
            if (second != null)
            {
                second.AddDetail(form, 1, row, col);
            }

            form.CheckContents();
            form.Show();
            return form;
        }

        /// <summary>
        /// Hands the text at row, col to the detail view as its index-th content.
        /// </summary>
        protected virtual bool AddDetail(FormDetailView form, int index, int row, int col)
        {
            return false;
        }
    }
}
