/*
 * Shows a list of files in a five-column details list, colors each row by its difference type, and
 * can be paired with a second viewer through Sync so that sorting, scrolling, jumps between
 * differences and focus colors apply to both. Rows are filled through Add, which also picks an
 * icon and counts each difference type in DiffInfo, and Sort rebuilds the row order from the path
 * column. Rows with the Remove back color act as placeholders: they can't stay selected, they are
 * skipped when opening a comparison and, for every order but Name, they move to the bottom when
 * sorting. WndProc pushes scrolling to the partner only while ControlRight is true; entering a
 * viewer with the mouse sets it, and each push clears the partner's flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.InteropServices;

using ixmeren.api;
using ixmeren.preferences.xml;
using ixmeren.controls.container;
using ixmeren.controls.fileview;
using ixmeren.utils.diff;
using ixmeren.utils.encode;
using ixmeren.utils.file;

using red_horn.Properties;

namespace ixmeren.controls.fileview
{
    /// <summary>
    /// Holds one direction flag per column for Sort. Sort flips a flag after each use, so the
    /// stored value is the direction the next click on that column gets. Name starts false and the
    /// rest true, so the first Name click uses the descending comparer and the first click on any
    /// other column uses the ascending one.
    /// </summary>
    public class SortAscendingManaged
    {
        internal Boolean Name { get; set; }
        internal Boolean Size { get; set; }
        internal Boolean Type { get; set; }
        internal Boolean Date { get; set; }
        internal Boolean Path { get; set; }
        internal Boolean Diff { get; set; }

        public SortAscendingManaged()
        {
            this.Name = false;
            this.Size = true;
            this.Type = true;
            this.Date = true;
            this.Path = true;
            this.Diff = true;
        }
    }

    class FileViewer : ListView, IViewer
    {
        /// <summary>
        /// Used only by WndProc, to send a line scroll after a mouse wheel message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

        [DllImport("user32", EntryPoint = "GetKeyState", CharSet = CharSet.Auto)]
        private static extern short GetKeyState(int nVirtKey);

        [DllImport("USER32.dll", EntryPoint = "GetScrollPos", CharSet = CharSet.Auto)]
        private static extern int GetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("USER32.dll", EntryPoint = "SetScrollPos", CharSet = CharSet.Auto)]
        private static extern IntPtr SetScrollPos(IntPtr hWnd, int nBar, IntPtr nPos, bool bRedraw);

        const int WM_PAINT = 0x000F;

        const int SB_HORZ = 0;
        const int SB_VERT = 1;
        const int SB_THUMBPOSITION = 4;
        const int SB_THUMBTRACK = 5;
        const int WM_KEYDOWN = 0x100;
        const int WM_HSCROLL = 0x0114;
        const int WM_VSCROLL = 0x0115;
        const int LVM_FIRST = 0x1000;
        const int LVM_SCROLL = 0x1014;

        const int SB_LINEUP = 0;
        const int SB_LINELEFT = 0;
        const int SB_LINEDOWN = 1;
        const int SB_PAGEUP = 2;
        const int SB_PAGEDOWN = 3;
        const int SB_PAGETOP = 6;
        const int SB_PAGEBOTTOM = 7;
        const int SB_RIGHT = 7;

        const int WM_MOUSEHOVER = 0x02A1;
        const int WM_MOUSELEAVE = 0x02A3;
        const int WM_NCMOUSEHOVER = 0x2A0;
        const int WM_NCMOUSELEAVE = 0x2A2;
        const int WM_MOUSEFIRST = 0x0200;
        const int WM_MOUSEMOVE = 0x0200;
        const int WM_MOUSEWHEEL = 0x020A;

        private System.ComponentModel.IContainer _components;
        public List<String> TypeFilter = new List<string>();
        private ExColumn _headerName;
        private ExColumn _headerSize;
        private ExColumn _headerType;
        private ExColumn _headerModified;
        private ExColumn _headerPath;
        private ImageList _images;
        public String RootPath { get; set; }
        public EncodingTypes EncodeType { get; set; }
        /// <summary>
        /// Partner viewer kept in step with this one; null means the viewer stands alone and every
        /// sync branch is skipped.
        /// </summary>
        public FileViewer Sync { get; set; }
        /// <summary>
        /// Chooses which slot of the path array ListViewItem_Click fills with this viewer's path: 0
        /// puts it in slot 0, any other value in slot 1.
        /// </summary>
        public int SyncItemIndex { get; set; }
        /// <summary>
        /// Gate for WndProc scroll sync: set by OnMouseEnter and cleared on the partner by
        /// SyncItemTopPosition, so a scroll caused by the partner is not sent back to it.
        /// </summary>
        public Boolean ControlRight { get; set; }

        /// <summary>
        /// Per-type row counts, raised by Add and reset to zeros by Clear.
        /// </summary>
        public DifferenceInfo DiffInfo { get; set; }

        public SortAscendingManaged SortAscending { get; private set; }
        public SortOrders CurrentSort { get; private set; }

        /// <summary>
        /// Disposing _components also disposes the ImageList that the constructor created inside
        /// it.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (this._components != null))
            {
                this._components.Dispose();
            }
            base.Dispose(disposing);
        }

        public FileViewer(String path) 
        {
            this._components = new System.ComponentModel.Container();
            this.RootPath = path;

            this.EncodeType = EncodingTypes.Null;
            this.Sync = null;
            this.SyncItemIndex = 0;
            this.ControlRight = true;

            this.DiffInfo = new DifferenceInfo(0, 0, 0, 0);
            this.SortAscending = new SortAscendingManaged();
            this.CurrentSort = SortOrders.Name;

            this._headerName = new ExColumn("名前", 140);
            this._headerSize = new ExColumn("サイズ", 77, HorizontalAlignment.Right);
            this._headerType = new ExColumn("種類", 77);
            this._headerModified = new ExColumn("更新日時", 131);
            this._headerPath = new ExColumn("パス", 210);

            // Add appends one icon per row to this list, and each row's ImageIndex points into it.
            this._images = new ImageList(this._components);
            this._images.ColorDepth = ColorDepth.Depth32Bit;
            this._images.ImageSize = new Size(16, 16);
            this._images.TransparentColor = Color.Transparent;

            // The column order fixes the subitem indexes used throughout: 0 name, 1 size, 2 type,
            // 3 modified date, 4 full path.
            this.Columns.AddRange(new ColumnHeader[] { 
                this._headerName, 
                this._headerSize, 
                this._headerType, 
                this._headerModified, 
                this._headerPath 
            });
            this.FullRowSelect = true;
            this.LabelEdit = false;
            this.Location = new Point(0, 54);
            this.Name = "FileListViewer";
            this.Dock = DockStyle.Fill;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Scrollable = true;
            this.SmallImageList = this._images;
            this.TabIndex = 3;
            this.UseCompatibleStateImageBehavior = false;
            this.View = View.Details;
            this.ColumnClick += new ColumnClickEventHandler(this.FileListViewer_ColumnClick);
            this.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.FileListViewer_ItemSelectionChanged);
            this.DoubleClick += new EventHandler(this.FileListView_DoubleClick);
            this.KeyDown += new KeyEventHandler(this.FileListView_KeyDown);
            this.KeyUp += new KeyEventHandler(this.FileListView_KeyUp);

            // The copy items pass a column key to ItemCopy_Click, the all-columns item passes
            // null, and the comparison item opens the same comparison as a double-click.
            ContextMenu cm = new ContextMenu();

            cm.MenuItems.Add(new MenuItem("名前をコピー", ItemNameCopy_Click));
            cm.MenuItems.Add(new MenuItem("サイズをコピー", ItemSizeCopy_Click));
            cm.MenuItems.Add(new MenuItem("種類をコピー", ItemTypeCopy_Click));
            cm.MenuItems.Add(new MenuItem("更新日時をコピー", ItemDateCopy_Click));
            cm.MenuItems.Add(new MenuItem("パスをコピー", ItemPathCopy_Click));
            cm.MenuItems.Add(new MenuItem("全項目をコピー", ItemAllCopy_Click));
            cm.MenuItems.Add("-");
            cm.MenuItems.Add(new MenuItem("ファイル比較", ItemCompare_Click));

            this.ContextMenu = cm;
            this.MouseClick += new MouseEventHandler(this.FileListView_MouseClick);
        }

        /// <summary>
        /// Clears rows and icons together so image indexes restart at 0 with the next Add, and
        /// resets the counters to zeros rather than -1.
        /// </summary>
        internal void Clear()
        {
            this.Items.Clear();
            this.SmallImageList.Images.Clear();
            this.DiffInfo = new DifferenceInfo(0, 0, 0, 0);
        }

        private void ItemNameCopy_Click(object sender, EventArgs e)
        {
            this.ItemCopy_Click("Name", EventArgs.Empty);
        }

        private void ItemSizeCopy_Click(object sender, EventArgs e)
        {
            this.ItemCopy_Click("Size", EventArgs.Empty);
        }

        private void ItemTypeCopy_Click(object sender, EventArgs e)
        {
            this.ItemCopy_Click("Type", EventArgs.Empty);
        }

        private void ItemDateCopy_Click(object sender, EventArgs e)
        {
            this.ItemCopy_Click("Date", EventArgs.Empty);
        }

        private void ItemPathCopy_Click(object sender, EventArgs e)
        {
            this.ItemCopy_Click("Path", EventArgs.Empty);
        }

        private void ItemAllCopy_Click(object sender, EventArgs e)
        {
            this.ItemCopy_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// The sender is a column key string (Name, Size, Type, Date, Path), or null for all five
        /// columns separated by tabs. Selected rows are visited in list order and joined with a
        /// newline. An unknown key builds no text, and the clipboard is written only when some text
        /// was built, so an empty selection leaves the clipboard unchanged.
        /// </summary>
        public void ItemCopy_Click(Object sender, EventArgs e)
        {
            String item = (String)sender;

            StringBuilder sb = new StringBuilder();
            foreach(ListViewItem lvi in this.Items)
            {
                if(lvi.Selected)
                {
                    // Reads all five subitems by index, so every row needs at least five; rows
                    // built by Add have six.
                    String name = lvi.SubItems[0].Text;
                    String size = lvi.SubItems[1].Text;
                    String type = lvi.SubItems[2].Text;
                    String lastModified = lvi.SubItems[3].Text;
                    String fullpath = lvi.SubItems[4].Text;

                    if(sb.Length > 0) 
                    {
                        sb.Append("\n");
                    }

                    if(item == null)
                    {
                        sb.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}", name, size, type, lastModified, fullpath);
                    }
                    else if(item == "Name")
                    {
                        sb.Append(name);
                    }
                    else if(item == "Size")
                    {
                        sb.Append(size);
                    }
                    else if(item == "Type")
                    {
                        sb.Append(type);
                    }
                    else if(item == "Date")
                    {
                        sb.Append(lastModified);
                    }
                    else if(item == "Path")
                    {
                        sb.Append(fullpath);
                    }
                }
            }

            if(sb.Length > 0)
            {
                Clipboard.SetText(sb.ToString());
            }
        }

        private void ItemCompare_Click(Object sender, EventArgs e)
        {
            this.ListViewItem_Click();
        }

        /// <summary>
        /// The menu opens on a right-click only when at least one row is selected, at the click
        /// point in client coordinates.
        /// </summary>
        private void FileListView_MouseClick(Object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right && this.SelectedItems.Count > 0)
            {
                this.ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Jumps to the nearest row above the topmost selected row whose back color is the Add or
        /// Change color. With nothing selected, offset stays Items.Count, so the search starts at
        /// the last row; the i != offset test runs before the indexer, so Items[Items.Count] is
        /// never read. Example: with the selection at row 5 and Change rows at 1 and 3, row 3 is
        /// selected. With no hit, result stays -1 and FocusLine does nothing.
        /// </summary>
        public void DiffPointPrev_Click(Object sender, EventArgs e)
        {
            Color[] registry = new Color[] 
            { 
                DifferencesManager.GetBackColor(DifferenceTypes.Add), 
                DifferencesManager.GetBackColor(DifferenceTypes.Change) 
            };

            int offset = this.Items.Count;
            foreach(ListViewItem lvi in this.SelectedItems)
            {
                if(lvi.Index < offset)
                    offset = lvi.Index;
            }

            int result = -1;
            for(int i = offset; i >= 0; i--)
            {
                if(i != offset && this.IsTargetCompare(this.Items[i], registry))
                {
                    result = i;
                    break;
                }
            }

            this.FocusLine(result, 0, true);
        }

        /// <summary>
        /// Works like DiffPointPrev but searches downward; with no hit, FocusLine receives -1 and
        /// the selection is left as it is.
        /// </summary>
        public void DiffPointNext_Click(Object sender, EventArgs e)
        {
            Color[] registry = new Color[] 
            { 
                DifferencesManager.GetBackColor(DifferenceTypes.Add), 
                DifferencesManager.GetBackColor(DifferenceTypes.Change) 
            };

            // Starts from the lowest selected row, or -1 when nothing is selected, and then
            // searches downward. The i != offset test skips the starting row itself.
            int offset = -1;
            foreach(ListViewItem lvi in this.SelectedItems)
            {
                if(lvi.Index > offset)
                    offset = lvi.Index;
            }

            int result = -1;
            for(int i = offset; i < this.Items.Count; i++)
            {
                if(i != offset && this.IsTargetCompare(this.Items[i], registry))
                {
                    result = i;
                    break;
                }
            }

            this.FocusLine(result, 0, true);
        }

        /// <summary>
        /// A null sender jumps to the last row. Otherwise the sender's text is read as a 1-based
        /// line number, so "5" selects row 4. Text that does not parse is ignored, and numbers out
        /// of range, including the -1 an empty list gives, fail FocusLine's bounds check.
        /// </summary>
        public void MoveToLocation_Click(Object sender, EventArgs e)
        {
            Int32 line;
            if(sender == null)
            {
                line = this.Items.Count - 1;
                this.FocusLine(line, 0, false);
                return;
            }

            if(Int32.TryParse(sender.ToString(), out line))
            {
                this.FocusLine(line - 1, 0, false);
            }

        }

        /// <summary>
        /// Clears the selection, selects the row and scrolls it to the top. With a partner, the row
        /// must exist in both lists or neither list changes; the partner is then moved to the same
        /// index so both show the same position.
        /// </summary>
        private void FocusLine(Int32 row, Int32 col, Boolean isSync)
        {
            if(this.Sync == null)
            {
                if(row >= 0 && col >= 0 && this.Items.Count > row)
                {
                    this.SelectionClear(this);

                    this.Items[row].Selected = true;
                    this.TopItem = this.Items[row];
                }
            }
            else if(row >= 0 && col >= 0 && this.Sync != null && this.Items.Count > row && this.Sync.Items.Count > row)
            {
                this.SelectionClear(this);
                this.Items[row].Selected = true;
                this.TopItem = this.Items[row];

                this.SelectionClear(this.Sync);
                this.Sync.Items[row].Selected = true;
                this.Sync.TopItem = this.Sync.Items[row];
            }
        }

        /// <summary>
        /// A row counts as a difference point when its back color equals any of the given colors;
        /// the difference type is read back from the row color, as Sort also does.
        /// </summary>
        private Boolean IsTargetCompare(ListViewItem item, Color[] colors)
        {
            Boolean result = false;
            foreach(Color c in colors)
            {
                if(item.BackColor == c)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Works through the given viewer's SelectedItems, so the same helper clears either this
        /// list or the partner.
        /// </summary>
        private void SelectionClear(FileViewer view)
        {
            foreach(ListViewItem lvi in view.SelectedItems)
            {
                lvi.Selected = false;
            }
        }

        private void FileListView_DoubleClick(object sender, EventArgs e)
        {

            this.ListViewItem_Click();
        }

        private void FileListView_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                this.ListViewItem_Click();
            }
        }

        /// <summary>
        /// Arrow keys move the selection and may scroll the list; syncing on key up copies the new
        /// top row to the partner, and this path is not gated by ControlRight.
        /// </summary>
        private void FileListView_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                this.SyncItemTopPosition();
            }
        }

        /// <summary>
        /// Collects the full path of the first selected row and, with a partner, of the row at the
        /// same index there, then hands the paths to Form1.TabAppend_Send. A selected row with the
        /// Remove color ends the call, and a partner row with that color leaves its slot null. Each
        /// path goes to slot 0 or 1 by its own viewer's SyncItemIndex, so the pair keeps a fixed
        /// order whichever viewer was clicked.
        /// </summary>
        private void ListViewItem_Click()
        {
            if(this.SelectedItems.Count <= 0)
                return;

            ListViewItem lvi = this.SelectedItems[0];
            Color c = DifferencesManager.GetBackColor(DifferenceTypes.Remove);
            if(c == lvi.BackColor)
                return;

            Int32 length = (this.Sync == null) ? 1 : 2;
            String[] texts = new String[length];

            if(texts.Length >= 1)
            {
                if(this.SyncItemIndex == 0)
                {
                    texts[0] = lvi.SubItems[4].Text;
                }
                else
                {
                    texts[1] = lvi.SubItems[4].Text;
                }
            }

            if(texts.Length >= 2)
            {
                // Row i of the partner is taken as the counterpart of row i here.
                ListViewItem focus = this.Sync.Items[lvi.Index];

                c = DifferencesManager.GetBackColor(DifferenceTypes.Remove);
                if(c != focus.BackColor)
                {
                    if(this.Sync.SyncItemIndex == 0)
                    {
                        texts[0] = focus.SubItems[4].Text;
                    }
                    else
                    {
                        texts[1] = focus.SubItems[4].Text;
                    }
                }
            }

            if(texts.Length > 0)
            {
                global::red_horn.Form1.TabAppend_Send(texts);
            }
        }

        /// <summary>
        /// Maps the clicked column to a sort order and sorts with switching true, so each click
        /// alternates the direction. The partner is sorted by the same column using its own
        /// direction flags. A column index outside 0 to 4 sorts again by the previous order.
        /// </summary>
        private void FileListViewer_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int column = e.Column;
            if(column == 0)
            {
                this.CurrentSort = SortOrders.Name;
            }
            else if(column == 1)
            {
                this.CurrentSort = SortOrders.Size;
            }
            else if(column == 2)
            {
                this.CurrentSort = SortOrders.Type;
            }
            else if(column == 3)
            {
                this.CurrentSort = SortOrders.Date;
            }
            else if(column == 4)
            {
                this.CurrentSort = SortOrders.Path;
            }

            this.Sort(this.CurrentSort, true);
            if(this.Sync != null)
            {
                this.Sync.Sort(this.CurrentSort, true);
            }
        }

        /// <summary>
        /// Rows with the Remove color are deselected as soon as they become selected, so they never
        /// stay selected for copying or comparing.
        /// </summary>
        private void FileListViewer_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            System.Drawing.Color c = DifferencesManager.GetBackColor(DifferenceTypes.Remove);
            if(c == e.Item.BackColor)
            {
                e.Item.Selected = false;
            }
        }

        /// <summary>
        /// Builds a row from the file's name, size, type, modified time and path, colors it by
        /// difference type and appends one icon: the shell icon for the path, or a fixed resource
        /// image for Remove entries. It then raises the matching counter in DiffInfo. Example:
        /// after three successful Adds the images are 0, 1 and 2, and the third row gets ImageIndex
        /// 2. Any exception inside the try is swallowed and the row is still added, possibly
        /// without colors or an icon.
        /// </summary>
        public void Add(FileManager fobj)
        {
            string[] item = { fobj.Name, fobj.Size, fobj.Type, fobj.LastModified.ToString(), fobj.FullPath, null };
            ListViewItem lvItem = new ListViewItem(item);

            try
            {
                lvItem.ForeColor = DifferencesManager.GetForeColor(fobj.Difference);
                lvItem.BackColor = DifferencesManager.GetBackColor(fobj.Difference);

                if (fobj.Difference != DifferenceTypes.Remove)
                {
                    SmallImageList.Images.Add(ShFileInfo.GetIcon(fobj.FullPath));
                }
                else
                {
                    SmallImageList.Images.Add(Resources.folder_empty);
                }

                if (fobj.Difference == DifferenceTypes.Change)
                {
                    this.DiffInfo.CountContent += 1;
                }
                else if (fobj.Difference == DifferenceTypes.Add)
                {
                    this.DiffInfo.CountExists += 1;
                }
                else if (fobj.Difference == DifferenceTypes.Remove)
                {
                    this.DiffInfo.CountNotExists += 1;
                }
                else if (fobj.Difference == DifferenceTypes.None)
                {
                    this.DiffInfo.CountNone += 1;
                }

                // Set after the icon is appended, so Count - 1 is that icon's index.
                lvItem.ImageIndex = SmallImageList.Images.Count - 1;
            }
            catch
            {
            }

            this.Items.Add(lvItem);
        }

        public void Add(String path, DifferenceTypes diff)
        {
            this.Add(new FileManager(path, diff));
        }

        /// <summary>
        /// An index past the end removes nothing and leaves image indexes alone, since image stays
        /// -1. Example: removing a row whose icon is 2 out of 5 turns indexes 3 and 4 into 2 and 3.
        /// </summary>
        public void Remove(Int32 index)
        {
            Int32 image = -1;
            if(this.Items.Count > index)
            {
                image = this.Items[index].ImageIndex;
                this.Items.RemoveAt(index);
                // Removing the row's own image shifts the later images down, so every ImageIndex
                // above it moves down by one.
                if(image >= 0)
                    this.SmallImageList.Images.RemoveAt(image);
            }

            for(Int32 i = 0, j = this.Items.Count; i < j; i++)
            {
                if(image >= 0 && this.Items[i].ImageIndex > image)
                    this.Items[i].ImageIndex -= 1;
            }
        }

        /// <summary>
        /// Rebuilds the row order. It makes a FileManager per row from the path column and the
        /// difference type read back from the row color, sorts these with the comparer for the
        /// order, then matches each sorted entry back to its row by path. With switching true the
        /// direction flag is used and then flipped, so repeated calls alternate. With switching
        /// false it is flipped before and after, so the previous direction is applied again.
        /// Example: with the Name flag false, Sort(Name, true) sorts descending and leaves the flag
        /// true; Sort(Name, false) then sorts descending again and leaves it true.
        /// </summary>
        public void Sort(SortOrders order, Boolean switching)
        {
            try
            {
                this.CurrentSort = order;
                FileManager[] sorts = new FileManager[this.Items.Count];
                DifferenceTypes diff;

                for(Int32 i = 0; i < this.Items.Count; i++)
                {
                    diff = DifferencesManager.GetType(this.Items[i].BackColor);
                    sorts[i] = new FileManager(this.Items[i].SubItems[4].Text, diff);
                }

                if(order == SortOrders.Name)
                {
                    if(switching == false)
                    {
                        this.SortAscending.Name = !this.SortAscending.Name;
                    }

                    if(this.SortAscending.Name == true)
                    {
                        Array.Sort(sorts, FileManager.SortFileNameAscending());
                    }
                    else
                    {
                        Array.Sort(sorts, FileManager.SortFileNameDescending());
                    }

                    this.SortAscending.Name = !this.SortAscending.Name;
                }
                else if(order == SortOrders.Size)
                {
                    if(switching == false)
                    {
                        this.SortAscending.Size = !this.SortAscending.Size;
                    }

                    if(this.SortAscending.Size == true)
                    {
                        Array.Sort(sorts, FileManager.SortFileSizeAscending());
                    }
                    else
                    {
                        Array.Sort(sorts, FileManager.SortFileSizeDescending());
                    }

                    this.SortAscending.Size = !this.SortAscending.Size;
                }
                else if(order == SortOrders.Type)
                {
                    if(switching == false)
                    {
                        this.SortAscending.Type = !this.SortAscending.Type;
                    }

                    if(this.SortAscending.Type == true)
                    {
                        Array.Sort(sorts, FileManager.SortFileTypeAscending());
                    }
                    else
                    {
                        Array.Sort(sorts, FileManager.SortFileTypeDescending());
                    }

                    this.SortAscending.Type = !this.SortAscending.Type;
                }
                else if(order == SortOrders.Date)
                {
                    if(switching == false)
                    {
                        this.SortAscending.Date = !this.SortAscending.Date;
                    }

                    if(this.SortAscending.Date == true)
                    {
                        Array.Sort(sorts, FileManager.SortFileDateAscending());
                    }
                    else
                    {
                        Array.Sort(sorts, FileManager.SortFileDateDescending());
                    }

                    this.SortAscending.Date = !this.SortAscending.Date;
                }
                else if(order == SortOrders.Path)
                {
                    if(switching == false)
                    {
                        this.SortAscending.Path = !this.SortAscending.Path;
                    }

                    if(this.SortAscending.Path == true)
                    {
                        Array.Sort(sorts, FileManager.SortFilePathAscending());
                    }
                    else
                    {
                        Array.Sort(sorts, FileManager.SortFilePathDescending());
                    }

                    this.SortAscending.Path = !this.SortAscending.Path;
                }

                // For every order but Name, Remove rows fill the array from the end backward, so
                // they gather at the bottom in reverse of their sorted order while the other rows
                // keep sorted order from the top.
                ListViewItem[] list = new ListViewItem[sorts.Length];

                Int32 at = 0,
                      last = sorts.Length - 1;

                foreach(var val in sorts)
                {
                    for(Int32 c = 0; c < this.Items.Count; c++)
                    {
                        if(val.FullPath == this.Items[c].SubItems[4].Text)
                        {
                            if(order != SortOrders.Name)
                            {
                                if(val.Difference == DifferenceTypes.Remove)
                                {
                                    list[last--] = this.Items[c];
                                }
                                else
                                {
                                    list[at++] = this.Items[c];
                                }
                            }
                            else
                            {
                                list[at++] = this.Items[c];
                            }
                            break;
                        }
                    }
                }

                // Items are replaced only here, so an exception swallowed from the building steps
                // above leaves the rows as they were.
                this.Items.Clear();
                this.Items.AddRange(list);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Entering with the mouse makes this viewer the one whose scrolling drives the partner.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.ControlRight = true;
        }

        /// <summary>
        /// The base handler runs first, so TopItem already reflects the scroll when it is copied to
        /// the partner. Only vertical scrolling is forwarded: the scroll code is the low word of
        /// WParam, and all the listed codes lead to the same sync.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if(this.Sync == null)
                return;

            if(this.ControlRight == false)
                return;

            if(m.Msg == WM_VSCROLL)
            {
                int w = (int)(long)m.WParam & 0xFFFF;
                switch(w)
                {
                    case SB_LINEUP:
                    case SB_LINEDOWN:
                    case SB_PAGEUP:
                    case SB_PAGEDOWN:
                    case SB_PAGETOP:
                    case SB_PAGEBOTTOM:
                        this.SyncItemTopPosition();
                        break;

                    case SB_THUMBPOSITION:
                    case SB_THUMBTRACK:
                        this.SyncItemTopPosition();
                        break;

                    default:
                        break;
                }
            }
            else if(m.Msg == WM_MOUSEWHEEL) // マウスホイール
            {
                // The wheel is turned into one line scroll in the direction given by the sign of
                // WParam's low 32 bits, so the synced scroll path also handles it.
                SendMessage(this.Handle, WM_VSCROLL, ((int)(long)m.WParam > 0) ? SB_LINEUP : SB_LINEDOWN, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Copies this viewer's top row index to the partner when that index exists there. It
        /// clears the partner's ControlRight first, so the scroll this causes in the partner is not
        /// forwarded back. An empty list gives pos -1, and then only the flag is cleared.
        /// </summary>
        private void SyncItemTopPosition()
        {
            Int32 pos = (this.TopItem != null) ? this.TopItem.Index : -1;
            if(this.Sync != null)
            {
                this.Sync.ControlRight = false;
                if(pos >= 0 && pos < this.Sync.Items.Count)
                {
                    this.Sync.TopItem = this.Sync.Items[pos];
                }
            }
        }

        /// <summary>
        /// The focused viewer gets its PanelViewer's focused selection color and the partner gets
        /// the other color, so only one pane looks active.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.SetSelectionChangeColor(this, this.Focused);
            if(this.Sync != null)
            {
                this.SetSelectionChangeColor(this.Sync, !this.Focused);
            }
        }

        /// <summary>
        /// Does nothing unless the control sits directly inside a PanelViewer, which owns the
        /// selection color.
        /// </summary>
        public void SetSelectionChangeColor(Control self, Boolean focus)
        {
            Control parent = self.Parent;
            if(parent is PanelViewer)
            {
                ((PanelViewer)parent).SetSelectionColor(focus);
            }
        }
    }
}
