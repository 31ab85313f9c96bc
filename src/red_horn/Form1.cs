/*
 * The main window that holds the comparison tabs, with a menu and a toolbar. Every menu command
 * and toolbar button goes through Run, which clears the cancel flag, marks the window busy, turns
 * an exception into an error dialog, hides the progress window and refreshes the status label. The
 * static _current field lets the comparison code reach this window through ProgressChange_Send and
 * TabAppend_Send without holding a reference to it. Preferences are loaded first in the
 * constructor, feed the colours, toolbar and screen settings, and are saved when the window
 * closes. SetViewMode must run only after the split menu items exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls;
using ixmeren.controls.common;
using ixmeren.controls.container;
using ixmeren.controls.fileview;
using ixmeren.controls.inputview;
using ixmeren.controls.progressview;
using ixmeren.controls.propertyview;
using ixmeren.controls.tabs;
using ixmeren.preferences.xml;
using ixmeren.utils.diff;
using ixmeren.utils.encode;
using ixmeren.utils.file;

using red_horn.Properties;

namespace red_horn
{
    /// <summary>
    /// メインウィンドウ
    /// <br/>Holds the tabs and starts every command from its menu and toolbar.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// The preference file beside the executable.
        /// </summary>
        internal static string PreferencePath = Path.Combine(Application.StartupPath, "preference.xml");

        /// <summary>
        /// The window that the static entry points act on. It is set in the constructor and cleared
        /// only when that same window closes, so ProgressChange_Send and TabAppend_Send do nothing
        /// while no window is open.
        /// </summary>
        private static Form1 _current;
        /// <summary>
        /// One progress window shared by every command. It is created lazily and rebuilt once
        /// disposed, and Run only hides it, so successive comparisons reuse the same instance.
        /// </summary>
        private static ProgressViewer _progress;
        /// <summary>
        /// Set by the progress window's cancel button and returned by ProgressChange_Send. It is
        /// static, is cleared only at the start of each Run, and so stays true for the rest of a
        /// cancelled command.
        /// </summary>
        private static bool _cancel;

        internal PreferenceStructer Preference { get; private set; }
        internal ExTabControl Tabs { get; private set; }

        /// <summary>
        /// True while a command runs, so its own window activations start no reload.
        /// </summary>
        private bool _running;
        /// <summary>
        /// The window state saved on entering full screen, which is restored on leaving it.
        /// </summary>
        private FormWindowState _windowState;

        private ToolStrip _toolbar = new ToolStrip();
        private StatusStrip _statusbar = new StatusStrip();
        private ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel();
        /// <summary>
        /// Its check mark mirrors whether full screen is on; ToggleFullScreen sets it.
        /// </summary>
        private ToolStripMenuItem _menuScreen;
        /// <summary>
        /// This and _menuHorizon are assigned once per parent in the constructor's loop. Because
        /// the loop ends on the menu's 2画面表示 submenu, they hold that submenu's items, and
        /// SetViewMode checks only those.
        /// </summary>
        private ToolStripMenuItem _menuVertical;
        private ToolStripMenuItem _menuHorizon;

        /// <summary>
        /// 符号化方式の表示名 (Auto … Utf8)
        /// </summary>
        private static readonly string[] EncodeNames = { "自動判定", "Shift_JIS", "ISO-2022-JP", "EUC-JP", "UTF-16LE", "UTF-16BE", "UTF-8" };

        public Form1()
        {
            // Loaded before anything else, because every following step reads the preferences.
            Preference = PreferenceFile.Load(PreferencePath);
            // DifferencesManager keeps its colours in a static field, so this replaces the default
            // colours for every view.
            DifferencesManager.ColorInfo = Preference.DiffColor;
            _current = this;

            Text = Preference.AppInfo.Name;
            Icon = Resources.icon;
            Size = new Size(1000, 700);

            // The tab control receives the extension-to-type preference at construction.
            Tabs = new ExTabControl(Preference.TypeOfExtension);
            // Room at the right of each title for its [×] button.
            Tabs.Padding = new Point(18, 3);
            Tabs.DragEnter += Tabs_DragEnter;
            Tabs.DragDrop += Tabs_DragDrop;
            // Switching tabs refreshes the status label with the paths of the newly selected tab.
            Tabs.SelectedIndexChanged += (sender, e) => UpdateStatus();

            // Each ToolbarInfo flag decides whether a command's toolbar button is visible. Passing
            // null instead of a flag gives a command that appears only in the menu.
            ToolbarInfo tb = Preference.Toolbar;
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = AddMenu(menu.Items, "ファイル(&F)");
            AddCommand(file, "ファイルを開く", Resources.OpenFile, tb.Open, OpenFiles);
            AddCommand(file, "フォルダを開く", Resources.openfolderHS, tb.Open, OpenFolder);
            file.DropDownItems.Add(new ToolStripSeparator());
            AddCommand(file, "タブ追加", Resources.InsertTabControlHS, tb.Tab, () => Tabs.NewEmptyPage(true));
            AddCommand(file, "タブを閉じる", Resources._305_Close_16x16_72, null, () => Tabs.RemoveTab());
            AddCommand(file, "すべてのタブを閉じる", null, null, () => Tabs.RemoveTabAll());
            file.DropDownItems.Add(new ToolStripSeparator());
            AddCommand(file, "プロパティ", Resources.Properties, tb.Property, ShowProperty);
            file.DropDownItems.Add(new ToolStripSeparator());
            AddCommand(file, "終了", null, null, Close);

            ToolStripMenuItem edit = AddMenu(menu.Items, "編集(&E)");
            // The view commands call the active view's handlers directly with a null sender and do
            // nothing when no view exists.
            AddCommand(edit, "コピー", Resources.CopyHS, tb.Copy, () => OnActiveView(v => v.ItemCopy_Click(null, EventArgs.Empty)));
            AddCommand(edit, "前の差分", Resources.FillPrevHS, tb.DiffPrev, () => OnActiveView(v => v.DiffPointPrev_Click(null, EventArgs.Empty)));
            AddCommand(edit, "次の差分", Resources.FillNextHS, tb.DiffNext, () => OnActiveView(v => v.DiffPointNext_Click(null, EventArgs.Empty)));
            edit.DropDownItems.Add(new ToolStripSeparator());
            // The sender carries the target line: "1" for the head, null for the foot, and the
            // user's input in MoveLine.
            AddCommand(edit, "先頭へ移動", Resources.GoToHeadRecord, tb.MoveHead, () => OnActiveView(v => v.MoveToLocation_Click("1", EventArgs.Empty)));
            AddCommand(edit, "末尾へ移動", Resources.GoToFootRecord, tb.MoveFoot, () => OnActiveView(v => v.MoveToLocation_Click(null, EventArgs.Empty)));
            AddCommand(edit, "指定行へ移動", Resources.List_NumberedHS, tb.MoveLine, MoveLine);

            ToolStripMenuItem view = AddMenu(menu.Items, "表示(&V)");
            _menuScreen = AddCommand(view, "全画面表示", Resources.ActualSizeHS, tb.ViewScreen, ToggleFullScreen);
            ToolStripMenuItem split = AddMenu(view.DropDownItems, "2画面表示");
            // The toolbar drop-downs are separate items from the menu entries and are filled with
            // the same choices by the loops below.
            ToolStripDropDownButton splitButton = AddDropDown("2画面表示", Resources.ArrangeWindowsVS, tb.ViewMode);
            ToolStripMenuItem encode = AddMenu(view.DropDownItems, "エンコード");
            ToolStripDropDownButton encodeButton = AddDropDown("エンコード", Resources.FontDialogHS, tb.ViewEncode);
            // The menu and the toolbar drop-downs hold the same choices.
            foreach (ToolStripDropDownItem parent in new ToolStripDropDownItem[] { splitButton, split })
            {
                _menuVertical = AddCommand(parent, "垂直", Resources.ArrangeWindowsVS, null, () => SetViewMode(PanelSplitType.Vertical));
                _menuHorizon = AddCommand(parent, "水平", Resources.ArrangeWindowsHS, null, () => SetViewMode(PanelSplitType.Horizon));
            }
            foreach (ToolStripDropDownItem parent in new ToolStripDropDownItem[] { encode, encodeButton })
            {
                // The enum range is walked from Auto upward, and the offset from Auto indexes
                // EncodeNames, so Auto maps to 0 (自動判定). The array order must follow the enum
                // order.
                for (EncodingTypes type = EncodingTypes.Auto; type <= EncodingTypes.Utf8; type++)
                {
                    // A for loop variable is shared across all iterations, so each lambda needs
                    // its own copy. Without it, every item would capture the value left after the
                    // loop ends.
                    EncodingTypes chosen = type;
                    AddCommand(parent, EncodeNames[type - EncodingTypes.Auto], null, null, () => Reencode(chosen));
                }
            }
            AddCommand(view, "再描画", Resources.RepeatHS, tb.Refresh, RefreshPage);
            // These items get no click handler because the action is null; BindCheck gives them
            // their behaviour through CheckOnClick.
            ToolStripMenuItem autoRefresh = AddCommand(view, "自動リロード", null, null, null);
            view.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem statusbar = AddCommand(view, "ステータスバー", null, null, null);
            ToolStripMenuItem toolbar = AddCommand(view, "ツールバー", null, null, null);

            BindCheck(autoRefresh, Preference.Screen.AutoRefresh, on => Preference.Screen.AutoRefresh = on);
            // The chained assignment stores the setting in the preferences and shows or hides the
            // bar in one step.
            BindCheck(statusbar, Preference.Screen.Statusbar, on => _statusbar.Visible = Preference.Screen.Statusbar = on);
            BindCheck(toolbar, Preference.Screen.Toolbar, on => _toolbar.Visible = Preference.Screen.Toolbar = on);
            // This call must come after _menuVertical and _menuHorizon exist, because SetViewMode
            // checks them. No tabs exist yet, so it only records the mode and sets the check
            // marks.
            SetViewMode(Preference.Screen.ViewMode);

            _statusbar.Items.Add(_statusLabel);
            Controls.Add(Tabs);
            // WinForms docks the controls added later first. The menu, added after the toolbar,
            // therefore sits above it, and the tabs take the remaining space.
            Controls.Add(_toolbar);
            Controls.Add(menu);
            Controls.Add(_statusbar);
            MainMenuStrip = menu;

            Activated += Form1_Activated;
            FormClosed += (sender, e) =>
            {
                // The preferences, including the toggles changed through the menu, are written
                // when the window closes. _current is cleared only if it still points at this
                // window.
                PreferenceFile.Save(PreferencePath, Preference);
                if (_current == this)
                {
                    _current = null;
                }
            };
        }

        #region 通知

        /// <summary>
        /// Shows the progress of a comparison; true once キャンセル was pressed, until the next
        /// command starts. False while no window is shown.
        /// </summary>
        public static bool ProgressChange_Send(object sender, int max, int value)
        {
            // With no visible window, no progress is shown and the comparison is never cancelled.
            if (_current == null || !_current.Visible)
            {
                return false;
            }

            // The window is rebuilt if it was disposed, for example after the user closed it.
            if (_progress == null || _progress.IsDisposed)
            {
                _progress = new ProgressViewer();
                _progress.StartPosition = FormStartPosition.CenterParent;
                _progress._btnCancel.Click += (s, e) => _cancel = true;
                _progress._progressBar.Maximum = 100;
            }

            // The window processes events only when the bar moves, at most a hundred times a pass.
            int percent = (max <= 0) ? 0 : (int)Math.Min(100, Math.Max(0, (long)value * 100 / max));
            // The window is shown, and events are pumped, only on the first call of a pass or when
            // the percentage changes.
            if (!_progress.Visible || _progress._progressBar.Value != percent)
            {
                _progress._progressBar.Value = percent;
                if (!_progress.Visible)
                {
                    _progress.Show(_current);
                }
                // The comparison runs on the UI thread, so pumping events here is what lets a
                // click on キャンセル set _cancel.
                Application.DoEvents();
            }
            return _cancel;
        }

        /// <summary>
        /// Opens the paths in a new tab; a null slot is dropped.
        /// </summary>
        public static void TabAppend_Send(string[] paths)
        {
            if (_current != null)
            {
                Form1 form = _current;
                // The page is opened through Run so that a failure shows as a dialog and the
                // status label updates afterwards.
                form.Run(() => form.Tabs.NewPage(paths, true, form.Preference.Screen.ViewMode));
            }
        }

        #endregion

        #region コマンド

        /// <summary>
        /// Runs a command: a new comparison may run, an error reaches the user as a dialog, and the
        /// progress window closes at its end.
        /// </summary>
        internal void Run(Action action)
        {
            _cancel = false;
            // The flag makes Form1_Activated ignore activations caused while the command runs,
            // such as a dialog closing.
            _running = true;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // Only the exception's message reaches the user; the command stops at the point of
                // failure.
                Dialogs.Error(ex.Message);
            }
            finally
            {
                // The progress window is hidden rather than disposed, so the next comparison can
                // reuse it.
                if (_progress != null && _progress.Visible)
                {
                    _progress.Hide();
                }
                _running = false;
                // The 終了 command calls Close through Run, so the window may already be disposed at
                // this point.
                if (!IsDisposed)
                {
                    Application.DoEvents();
                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Opens the start arguments as one comparison; the executable itself is dropped.
        /// </summary>
        internal void OpenStartPaths(string[] args)
        {
            // Called from the Shown handler, so the window is visible and progress can be
            // displayed.
            Run(() => Tabs.AddPage(args, Preference.Screen.ViewMode));
        }

        private void OpenFiles()
        {
            // An empty array means nothing was chosen.
            string[] paths = Dialogs.FileSelection("すべてのファイル (*.*)|*.*");
            if (paths.Length > 0)
            {
                Tabs.AddPage(paths, Preference.Screen.ViewMode);
            }
        }

        private void OpenFolder()
        {
            string path = Dialogs.FolderSelection("比較するフォルダを選択してください");
            // An empty string means no folder was chosen.
            if (path != "")
            {
                Tabs.AddPage(new string[] { path }, Preference.Screen.ViewMode);
            }
        }

        internal void Tabs_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; any other data shows the no-drop cursor.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        internal void Tabs_DragDrop(object sender, DragEventArgs e)
        {
            // The as cast yields null for any other payload, which is then ignored.
            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths != null)
            {
                Run(() => Tabs.AddPage(paths, Preference.Screen.ViewMode));
            }
        }

        /// <summary>
        /// The views of the page, the docked (first) one before the filling one.
        /// </summary>
        internal static List<IViewer> Viewers(ExTabPage page)
        {
            // OrderBy is a stable sort that puts false before true, so the non-Fill panel comes
            // first and panels of equal kind keep their control order.
            return page.Controls.OfType<PanelViewer>()
                .OrderBy(p => p.Dock == DockStyle.Fill)
                .SelectMany(p => p.Controls.OfType<IViewer>())
                .ToList();
        }

        /// <summary>
        /// The view of the selected tab that holds the focus, else its first.
        /// </summary>
        internal IViewer ActiveView()
        {
            ExTabPage page = Tabs.SelectedTab as ExTabPage;
            if (page == null)
            {
                return null;
            }
            List<IViewer> views = Viewers(page);
            // The view holding the focus is preferred; otherwise the first view is used, and null
            // is returned for a page with no views.
            return views.FirstOrDefault(v => ((Control)v).ContainsFocus) ?? views.FirstOrDefault();
        }

        private void OnActiveView(Action<IViewer> action)
        {
            IViewer view = ActiveView();
            if (view != null)
            {
                action(view);
            }
        }

        private void MoveLine()
        {
            IViewer view = ActiveView();
            if (view == null)
            {
                return;
            }
            // The dialog is disposed when it closes; Cancel leaves the view where it was.
            using (InputViewer input = new InputViewer(this, "指定行へ移動"))
            {
                if (input.ShowDialog(this) == DialogResult.OK)
                {
                    view.MoveToLocation_Click(input.Value, EventArgs.Empty);
                }
            }
        }

        internal void ShowProperty()
        {
            // ActiveView returns null whenever there is no page, so page is non-null once the
            // check below passes.
            ExTabPage page = Tabs.SelectedTab as ExTabPage;
            IViewer view = ActiveView();
            if (view == null)
            {
                return;
            }

            // The property window is modeless and owned by this window; a new one opens on each
            // call.
            Form form = new Form();
            form.Text = "プロパティ";
            form.Icon = Resources.icon;
            form.Size = new Size(420, 520);
            form.ShowInTaskbar = false;
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            // The second argument is true when the page shows two views.
            grid.SelectedObject = new PropertyData(view, Viewers(page).Count == 2);
            form.Controls.Add(grid);
            form.Show(this);
        }

        private void ToggleFullScreen()
        {
            // True while the border is still there, meaning the window is entering full screen.
            bool full = FormBorderStyle != FormBorderStyle.None;
            if (full)
            {
                _windowState = WindowState;
                FormBorderStyle = FormBorderStyle.None;
                // Setting Normal first makes the following Maximized a real state change, so even
                // a window that was already maximized is maximized again with no border.
                WindowState = FormWindowState.Normal;
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                WindowState = _windowState;
            }
            // The check mark is on exactly while the window is in full screen.
            _menuScreen.Checked = full;
        }

        /// <summary>
        /// Splits every tab the new way; new tabs take it too.
        /// </summary>
        internal void SetViewMode(PanelSplitType mode)
        {
            Preference.Screen.ViewMode = mode;
            foreach (ExTabPage page in Tabs.TabPages)
            {
                // Every existing page is rebuilt with the new split, and the page records it.
                Tabs.RePlaceGroupBox(page, mode);
                page.PanelSplit = mode;
            }
            _menuVertical.Checked = (mode == PanelSplitType.Vertical);
            _menuHorizon.Checked = (mode == PanelSplitType.Horizon);
        }

        /// <summary>
        /// Reopens the selected text or CSV/TSV tab with the encoding for each file.
        /// </summary>
        internal void Reencode(EncodingTypes type)
        {
            ExTabPage page = Tabs.SelectedTab as ExTabPage;
            // Only text, CSV and TSV pages are reopened; other formats and folder pages are left
            // as they are.
            if (page != null && (page.ReservedFormat == FileFormats.Text ||
                page.ReservedFormat == FileFormats.Csv || page.ReservedFormat == FileFormats.Tab))
            {
                // Every file of the page gets the same chosen encoding. The page is passed by ref
                // so the tab control can hand back a replacement.
                Tabs.FilesReplacemant(page.Files, page.ReservedFormat, page.PanelSplit, ref page,
                    page.Files.Select(f => type).ToArray());
            }
        }

        /// <summary>
        /// Rereads the selected tab: folders through ReloadListView, files with their encodings.
        /// </summary>
        internal void RefreshPage()
        {
            ExTabPage page = Tabs.SelectedTab as ExTabPage;
            if (page == null)
            {
                return;
            }

            List<IViewer> views = Viewers(page);
            if (page.ReservedFormat == FileFormats.Directory)
            {
                Tabs.ReloadListView(views.OfType<FileViewer>().ToArray(), ref page, page.PanelSplit);
            }
            else
            {
                // Each file keeps the encoding its view currently shows. A file with no matching
                // view falls back to Auto; for example, two files with one view give {view 0's
                // encoding, Auto}.
                EncodingTypes[] types = page.Files.Select((f, i) => (i < views.Count) ? views[i].EncodeType : EncodingTypes.Auto).ToArray();
                Tabs.FilesReplacemant(page.Files, page.ReservedFormat, page.PanelSplit, ref page, types);
            }
        }

        /// <summary>
        /// With 自動リロード on, the selected folder tab is rebuilt in place.
        /// </summary>
        internal void Form1_Activated(object sender, EventArgs e)
        {
            ExTabPage page = Tabs.SelectedTab as ExTabPage;
            // No reload happens while a command runs, when 自動リロード is off, or when the selected tab
            // is not a folder comparison.
            if (_running || !Preference.Screen.AutoRefresh || page == null || page.ReservedFormat != FileFormats.Directory)
            {
                return;
            }

            // Run sets _running, so the reload's own activations cannot start a second reload.
            Run(() =>
            {
                // The file viewers are passed by ref so the existing views can be rebuilt in
                // place.
                List<FileViewer> flvs = Viewers(page).OfType<FileViewer>().ToList();
                Tabs.DirectorysReplacemant(ref flvs, ref page);
            });
        }

        private void UpdateStatus()
        {
            ExTabPage page = Tabs.SelectedTab as ExTabPage;
            // The label shows all paths of the page, joined by "  |  ", for example "a.txt  |
            // b.txt", or nothing when no tab is selected.
            _statusLabel.Text = (page == null) ? "" : string.Join("  |  ", page.Files);
        }

        #endregion

        #region メニュー

        private static ToolStripMenuItem AddMenu(ToolStripItemCollection items, string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            items.Add(item);
            return item;
        }

        private ToolStripDropDownButton AddDropDown(string text, Image image, bool visible)
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton(text, image);
            // The drop-down shows only its image; its visibility follows the ToolbarInfo flag.
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.Visible = visible;
            _toolbar.Items.Add(button);
            return button;
        }

        /// <summary>
        /// A menu item that runs the command, with a toolbar button beside it when a ToolbarInfo
        /// flag is given, shown as that flag says.
        /// </summary>
        private ToolStripMenuItem AddCommand(ToolStripDropDownItem parent, string text, Image image, bool? toolbar, Action action)
        {
            // Every click goes through Run. A null action gives a menu item without a handler.
            EventHandler click = (action == null) ? (EventHandler)null : (sender, e) => Run(action);
            ToolStripMenuItem item = new ToolStripMenuItem(text, image, click);
            parent.DropDownItems.Add(item);

            if (toolbar != null)
            {
                // The toolbar button shares the menu item's handler, so both run the same command.
                ToolStripButton button = new ToolStripButton(text, image, click);
                button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                // A button whose flag is off is still added, only hidden.
                button.Visible = toolbar.Value;
                _toolbar.Items.Add(button);
            }
            return item;
        }

        private static void BindCheck(ToolStripMenuItem item, bool on, Action<bool> apply)
        {
            item.CheckOnClick = true;
            // The handler is attached before Checked is set, so a value that changes runs apply
            // through this event.
            item.CheckedChanged += (sender, e) => apply(item.Checked);
            item.Checked = on;
            // apply is called once more here because setting Checked to its current value raises
            // no event. For example, on false on a new, unchecked item would otherwise never be
            // applied.
            apply(on);
        }

        #endregion
    }
}
