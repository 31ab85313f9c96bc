/*
 * A tab control whose pages each compare up to two files or folders of one format side by side.
 * NewPage, AddPage and FilesReplacemant take the same path: PlaceableFiles filters paths by
 * format, duplicates and the item limit, GroupBoxSetting lays out one or two PanelViewer panels,
 * and GroupBoxPlacement runs the matching difference engine and fills each panel with a viewer,
 * linking pairs through Sync. The directory, document and binary difference objects are shared by
 * all pages and renewed before each use. Close boxes are painted on the tabs, and a mouse-up
 * inside one removes the selected page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.IO;

using ixmeren.controls.container;
using ixmeren.controls.fileview;
using ixmeren.controls.textview;
using ixmeren.controls.tableview;
using ixmeren.controls.binaryview;
using ixmeren.controls.helpview;

using ixmeren.utils.file;
using ixmeren.utils.encode;
using ixmeren.utils.csv;


namespace ixmeren.controls.tabs
{
    class ExTabControl : TabControl
    {

        #region comparing variable

        /// <summary>
        /// Shared by GroupBoxPlacement and DirectorysReplacemant. Each call renews it first, so it
        /// holds only the folders of the most recent comparison.
        /// </summary>
        private ixmeren.utils.file.DirectoryDifference _dirdiffs;

        private ixmeren.utils.document.DocumentsDifference _docdiffs;

        private ixmeren.utils.binary.BinaryDifference _bindiffs;

        /// <summary>
        /// Passed to FileFormat.CheckFormat for every path. It decides which format each file is
        /// classified as and which files count as loadable.
        /// </summary>
        internal ixmeren.preferences.xml.TypeOfExtensions TypeExtension { get; set; }

        #endregion


        #region include component limitation

        /// <summary>
        /// The most files one page holds. PlaceableFiles stops accepting paths beyond it, and
        /// AddPage opens a new page once a page reaches it. GroupBoxSetting builds layouts only for
        /// one or two panels, so a count above 2 would leave a page without panels.
        /// </summary>
        internal readonly int ComponentLimiter = 2;

        #endregion



        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="type"></param>
        internal ExTabControl(ixmeren.preferences.xml.TypeOfExtensions type)
        {
            //Control
            base.Dock = DockStyle.Fill;
            base.HotTrack = true;
            base.AllowDrop = true;


            //変数の初期化
            _dirdiffs = new utils.file.DirectoryDifference();
            _docdiffs = new utils.document.DocumentsDifference();
            _bindiffs = new utils.binary.BinaryDifference();
            // The three difference objects are created once here and reused by every page of this
            // control.
            TypeExtension = type;
        }





        #region New Tab操作


        /// <summary>
        /// 空のタブの作成
        /// </summary>
        /// <param name="isActive">偽：次回開くタブの予約、真：即時開く</param>
        internal void NewEmptyPage(bool isActive)
        {
            // An empty file list and the Null format leave the page undecided, so the first
            // loadable file added later through AddPage fixes its format.
            ExTabPage tab = new ExTabPage(new string[0]);
            // The title number is the page count plus one; for example, with two pages open the
            // new one is numbered 3.
            tab.Text = string.Format("(無題{0})", this.TabPages.Count + 1);
            tab.ReservedFormat = FileFormats.Null;

            base.Controls.Add(tab);

            if (isActive)
            {
                // Add appends the page at the end, so selecting the last index shows the page just
                // created.
                this.SelectedIndex = this.TabPages.Count - 1;
            }
        }

        /// <summary>
        /// 直接表示する場合
        /// </summary>
        internal void NewPage(string[] paths, bool isActive, PanelSplitType splittype)
        {
            try
            {
                //読み込める対象物のみ
                FileFormats newformat = FileFormats.Null;
                // This overload starts from the Null format, so the first loadable path decides
                // the page format. Paths of another format are dropped instead of going to a
                // second page, and at most ComponentLimiter paths are kept.
                paths = this.PlaceableFiles(paths, ref newformat);

                //読み込める対象物がなければ処理をやめる
                if (paths.Length <= 0)
                {
                    // If nothing is loadable, the control is left unchanged and no page is
                    // created.
                    return;
                }


                //タブを生成
                ExTabPage tab = new ExTabPage(paths);
                tab.ReservedFormat = newformat;
                tab.PanelSplit = splittype;


                //タブの幅に合わせて表示要素(FilesesView)を作成
                List<PanelViewer> groups;
                // Because of the limit, paths.Length is 1 or 2 here, which matches the two layouts
                // GroupBoxSetting builds.
                GroupBoxSetting(ref tab, paths.Length, out groups, splittype);                
                //group boxを設置する
                GroupBoxPlacement(paths, ref tab, ref groups, new EncodingTypes[] { EncodingTypes.Auto, EncodingTypes.Auto });


                //タブを設置する
                this.Controls.Add(tab);
                

                //初回最新化のため、タブを変更する
                if (isActive)
                {
                    this.SelectedIndex = this.TabPages.Count - 1;
                }

                // The count is stored after the page is shown. AddPage compares it with
                // ComponentLimiter to decide whether the page can take more files.
                tab.ComponentCount = paths.Length;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        #endregion


        #region Addition Tab操作

        /// <summary>
        /// Tabタブ追加用関数
        /// </summary>
        internal void AddPage(string[] paths, PanelSplitType splittype)
        {
            try
            {
                //現在表示しているwinタブを取得する
                int selectd = this.SelectedIndex;
              
                //新しいタブを作成
                if (selectd < 0)
                {
                    //未選択の場合
                    NewPage(paths, true, splittype);
                    return;
                }


                //winタブのキャストを行う
                ExTabPage currentPage = (ExTabPage)this.TabPages[selectd];


                //制限値以上のタブに追加することは許可しない
                if (currentPage.ComponentCount >= ComponentLimiter)
                { 
                    //新しいタブを作成
                    NewPage(paths, true, splittype);                  
                    // A page already holding ComponentLimiter files, for example two, is never
                    // extended. All the paths go to a new page, which runs its own filtering.
                    return;
                }


                //読み込める対象物のみ
                string[] outertypes;
                // Starting from the page's reserved format means new files must match what the
                // page already shows. An empty page still holding Null takes the format of the
                // first loadable file.
                FileFormats newformat = currentPage.ReservedFormat;
                // One default encoding per incoming path. PlaceableFiles shrinks the array to the
                // entries of the paths it keeps.
                EncodingTypes[] types = new EncodingTypes[paths.Length];
                // Passing the current count and file list lets only the remaining slots be filled
                // and skips files already on the page. Example: a page with one file given paths
                // [x, y] of its format keeps only x, while files of another format come back in
                // outertypes.
                paths = this.PlaceableFiles(paths, ref newformat, currentPage.ComponentCount, currentPage.Files, out outertypes, ref types);


                //テキストとCSVはファイル間の互換性を保持しないようにする
                if (newformat == FileFormats.Text || 
                    newformat == FileFormats.Csv)
                {
                    // Only the encodings of the incoming files are reset to Auto here. The
                    // encodings of files already on the page are gathered from their viewers
                    // below.
                    for (int i = 0; i < types.Length; i++)
                    {
                        types[i] = EncodingTypes.Auto;
                    }
                }


                //格納したfilepathをpagesに格納する
                currentPage.ReservedFormat = newformat;

                //読み込めるファイルが存在した場合 
                if (paths.Length > 0)
                {

                    //初期化する前に、タブタイプを予約しておく
                    List<EncodingTypes> prev_type = new List<EncodingTypes>(); 
                    // Before the viewers are cleared, the encoding each existing IViewer uses is
                    // read from the panels, in the order the page's Controls are enumerated, so
                    // the rebuilt viewers can be given those encodings.
                    foreach (var prev_ctrl in currentPage.Controls)
                    {
                        if (prev_ctrl is PanelViewer)
                        {
                            foreach (var prev_ctrl2 in ((PanelViewer)prev_ctrl).Controls)
                            {
                                if (prev_ctrl2 is IViewer)
                                {
                                    //前回ファイルのすべての情報を予約する
                                    prev_type.Add(((IViewer)prev_ctrl2).EncodeType);
                                }
                            }
                        }
                    }


                    //すでに読み込んでいる Filesを結合する
                    paths = currentPage.Files.Concat(paths).ToArray();
                    // Existing files come first in both arrays, so the incoming files are placed
                    // after them in the rebuilt layout, and the encoding lists are joined in the
                    // same order.
                    types = prev_type.Concat(types).ToArray();


                    //控えていたファイルを破棄する
                    currentPage.ClearComponent();


                    //タブの幅に合わせて表示要素(FilesesView)を作成
                    List<PanelViewer> groups;
                    // The whole layout is rebuilt for the combined count, so a one-panel page
                    // becomes a two-panel page.
                    GroupBoxSetting(ref currentPage, paths.Length, out groups, splittype);
                    //group boxを設置する
                    GroupBoxPlacement(paths, ref currentPage, ref groups, types);


                    //ファイル群を更新する
                    currentPage.FilesUpdate(paths);

                    //要素数を登録
                    currentPage.ComponentCount = paths.Length;
                }



                //読み込めないファイルが存在した場合
                //現在のページでは表示ができないため
                //新しいページを作成し、ファイルを設置する
                if (outertypes.Length > 0)
                { 
                    
                    // Files of a different format cannot share this page, so they open one new
                    // page. NewPage filters them again and keeps at most ComponentLimiter of them.
                    NewPage(outertypes, true, splittype);
                }
       

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #endregion


        #region Replacement Tab操作

        /// <summary>
        /// Tabの置換を行う
        /// </summary>
        internal void FilesReplacemant(
            string[] paths, FileFormats format, PanelSplitType splittype, 
            ref ExTabPage tab, EncodingTypes[] types)
        {
            try
            {

                //親コントロールを空にする
                tab.Controls.Clear();


                // The page is emptied before filtering, so if nothing below is loadable the page
                // is left blank.
                string[] outfiles;
                // A zero count and no earlier files make every matching path a candidate. The
                // caller may already have set format, in which case only paths of that format
                // survive, and types is cut down to the survivors. Paths of another format are
                // discarded.
                paths = this.PlaceableFiles(paths, ref format, 0, new string[0], out outfiles, ref types);


                //読み込み可能なfileがなければやめる
                if (paths.Length <= 0)
                {
                    return;
                }


                //格納したfilepathをpagesに格納する
                tab.ReservedFormat = format;
                tab.PanelSplit = splittype;


                //タブの幅に合わせて表示要素(FilesesView)を作成
                List<PanelViewer> groups;
                GroupBoxSetting(ref tab, paths.Length, out groups, splittype);
                //group boxを設置する
                GroupBoxPlacement(paths, ref tab, ref groups, types);


                // ComponentCount tracks how many files were actually placed, which AddPage later
                // compares with the limit.
                tab.ComponentCount = paths.Length;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Tabの置換を行う
        /// 独立型
        /// </summary>
        internal void DirectorysReplacemant(
            ref List<FileViewer> flvs, ref ExTabPage tab)
        {
            // Refreshes the given file viewers in place: the shared directory difference is
            // renewed, refilled from each viewer's root folder and compared again.
            _dirdiffs.Renew();


            //List<FileViewer>をDirectoryList型に追加
            for (int i = 0; i < flvs.Count; i++)
            {
                _dirdiffs.AddRoot(flvs[i].RootPath);
                // Index i ties each root to its viewer. GetFiles and GetDirectories list only the
                // folder's own entries, not those inside subfolders.
                _dirdiffs.AddContents(i, Directory.GetFiles(flvs[i].RootPath), Directory.GetDirectories(flvs[i].RootPath));
                // Viewers are emptied before the comparison, so if it fails they stay empty.
                flvs[i].Clear();
            }

            //パース
            bool iserr = _dirdiffs.CheckContents();

            //出力結果をfileviewに格納する
            if (iserr == false)
            {
                // CheckContents reports failure with true, so the viewers are refilled only when
                // it returns false.
                for (int i = 0; i < flvs.Count; i++)
                {
                    List<FileManager> files = _dirdiffs.GetContents(i);
                    foreach (FileManager file in files)
                    {
                        flvs[i].Add(file);
                    }

                    //更新
                    if (flvs[i].CurrentSort != ixmeren.controls.fileview.SortOrders.Name 
                        || flvs[i].SortAscending.Name)
                    {
                        // Sort is skipped only when the viewer sorts by Name and
                        // SortAscending.Name is false. In every other case Sort is called with the
                        // current order and false.
                        flvs[i].Sort(flvs[i].CurrentSort, false);
                    }        
                }        
            }           
        }



        /// <summary>
        /// 最新情報に更新する
        /// 同一なら更新の効果はない
        /// 異なるならば、fileViewタイプの場合のみ
        /// </summary>
        internal void ReloadListView(ixmeren.controls.fileview.FileViewer[] flvs, 
            ref ExTabPage tab, 
            PanelSplitType splittype)
        {
            try
            {
                //使用しているFileviewのパス数の取得
                int length = flvs.Count();
                // Each viewer's root folder becomes a path to reload, so the page's folders are
                // read from the file system again.
                string[] filepaths = new string[length];
                for (int i = 0; i < length; i++)
                {
                    filepaths[i] = flvs[i].RootPath;
                }

                // Keeping the page's format means only paths that still classify as that format
                // are reloaded. The page's file list is reset with an empty array before it is
                // read back at the concatenation below.
                FileFormats format = tab.ReservedFormat;
                //重複check用の変数を新規にしているため
                //無効にする
                tab.SetFiles(new string[0]);
                


                //最新情報を更新したうえで読み込める対象物のみ
                filepaths = this.PlaceableFiles(filepaths, ref format);
                

                //tabのreserveに更新してあげる
                tab.ReservedFormat = format;
                

                //読み込めるFileが存在していた時
                if (filepaths.Length > 0)
                {
                    //読み込んでいるFILEと、読み込み予定FILEのpasを結合する
                    filepaths = tab.Files.Concat(filepaths).ToArray();


                    //いったんコントロールをクリアする
                    tab.ClearComponent();
                    // The layout and viewers are rebuilt from scratch for the combined list. Two
                    // default encodings are passed below, which directory viewers do not read.
                    List<PanelViewer> groups;


                    //タブの幅に合わせて表示要素(FilesesView)を作成
                    GroupBoxSetting(ref tab, filepaths.Length, out groups, splittype);
                    

                    //group boxを設置する
                    GroupBoxPlacement(filepaths, ref tab, ref groups, new EncodingTypes[2]);


                    //ファイル群を更新する
                    tab.FilesUpdate(filepaths);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }


        #endregion




        /// <summary>
        /// タブutilsのgroupboxを置き換える
        /// この前に、placeable系から実体を呼び出す必要があるため
        /// この中では処理を行わない
        /// </summary>
        internal void RePlaceGroupBox(ExTabPage page, PanelSplitType splittype)
        {
            // Switches an existing two-panel page between side-by-side and stacked layouts without
            // recreating its viewers. The docked panel is found as the PanelViewer not docked
            // Fill.
            PanelViewer pviewer = null;
            ExSplitter splitter = null;

            foreach (Control ctrl in page.Controls )
            {
                if (ctrl is PanelViewer)
                {
                    PanelViewer temp = (PanelViewer)ctrl;
                    // If several non-Fill panels existed, the last one enumerated would be used. A
                    // two-item page built by GroupBoxSetting has exactly one.
                    if ( temp.Dock != DockStyle.Fill)
                    { 
                        pviewer = temp;
                    }
                }

                else if (ctrl is ExSplitter)
                { 
                    splitter  = (ExSplitter)ctrl;
                }

            }



            // A single-panel page has neither a splitter nor a docked panel, so it is left as it
            // is.
            if (splitter != null && pviewer != null)
            {
                //分割比率を変える
                if (splittype == PanelSplitType.Vertical)
                {
                    pviewer.Dock   = DockStyle.Left;
                    // Half the tab control's width; for example, 900 pixels gives 450. The Fill
                    // panel takes what remains beside the splitter.
                    pviewer.Width = SplittableWidth(2);

                    splitter.Dock = DockStyle.Left;
                }
                else
                {
                    pviewer.Dock   = DockStyle.Top;
                    pviewer.Height = SplittableHeight(2);
                    
                    splitter.Dock = DockStyle.Top;
                }

            }


        }








        #region Local Services

        /// <summary>
        /// パスに存在するファイルのうち、読み込める物のみを呼び出す
        /// </summary>
        private string[] PlaceableFiles(string[] paths, ref FileFormats format)
        {
            // Shortcut for a fresh page: no earlier files, a zero count and default encodings.
            // Paths of a different format are thrown away.
            string[] placefiles = new string[0];

            try
            {
                string[] outfiles;

                EncodingTypes[] types = new EncodingTypes[paths.Length];
                placefiles = this.PlaceableFiles(paths, ref format, 0, new string[0], out outfiles, ref types);

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return placefiles;
        }


        /// <summary>
        /// パスに存在するファイルのうち、読み込める物のみを呼び出す
        /// </summary>
        private string[] PlaceableFiles(string[] paths, ref FileFormats format, ref EncodingTypes[] types)
        {
            // Same as the overload above, but keeps the caller's encodings, which must have an
            // entry for every path.
            string[] placefiles = new string[0];

            try
            {
                string[] outfiles;

                placefiles = this.PlaceableFiles(paths, ref format, 0, new string[0], out outfiles, ref types);

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return placefiles;
        }



        /// <summary>
        /// <para>パスに存在するファイルのうち、読み込める物のみを呼び出す</para>
        /// <para>既に読み込み済ファイルを除外しつつ、formatが異なるファイルも除外する作業を行う</para>
        /// <para>複数回より拡張子を読み込まれていた場合は行わない</para>
        /// </summary>
        private string[] PlaceableFiles(string[] paths, ref FileFormats format, int preCompoCount, string[] prefiles,
            out string[] outertypes, ref EncodingTypes[] types)
        {
            //読み込み要素数の更新
            int loadcompoCounter = preCompoCount;



            //読み込み予定reserveするためのパス
            List<string> reserveFiles = new List<string>();
            // Kept paths, paths of a different format and the encodings of kept paths are
            // collected separately. Kept paths and their encodings stay in matching order.
            List<string> reserveOutFiles = new List<string>();
            List<EncodingTypes> reserveTypes = new List<EncodingTypes>();


            try
            {
                //読み込み予定対象物のみ
                for (int i = 0; i < paths.Length; i++)
                {
                    string path = paths[i];

                    // None marks a path that cannot be loaded at all. Such paths are skipped
                    // silently and appear in neither result.
                    FileFormats evalformat = FileFormat.CheckFormat(path, TypeExtension);


                    //読み込みが可能なファイルの場合
                    if (evalformat != FileFormats.None)
                    {

                        if (format == FileFormats.Null)
                        {
                            // The first loadable path fixes a Null format. Since format is passed
                            // by ref, the caller sees the chosen value.
                            format = evalformat;
                        }


                        //タブタイプが異なることは許可しない
                        //なので、読み込み要素数の更新も行わない
                        if (format != evalformat)
                        {
                            // A path of a different format is set aside for another page and does
                            // not use up one of the slots.
                            reserveOutFiles.Add(path);
                            continue;
                        }


                        //すでに読み込み済のFilesを除外する
                        bool isAlReadyRead = false;
                        // Only earlier files are checked. Two equal entries within paths itself
                        // are both kept if slots allow.
                        foreach (string preFile in prefiles)
                        {
                            if (preFile == path)
                            {
                                isAlReadyRead = true;
                                break;
                            }
                        }
                        //読み込み済であった場合
                        if (isAlReadyRead)
                        {
                            continue;
                        }


                        //読み込み要素制限にかかった場合
                        //要素数の更新を行い、これ以上は読み込まない
                        if (++loadcompoCounter > ComponentLimiter)
                        {
                            // Reaching the limit ends the whole scan, so later paths are not
                            // examined, and those of another format are not returned in outertypes
                            // either. Example: preCompoCount 1 with paths [a, b] keeps a (count 2)
                            // and stops at b (count 3).
                            break;
                        }


                        //予約ファイルパス
                        reserveFiles.Add(path);
                        //予約要素タイプ
                        reserveTypes.Add(types[i]);

                    }

                }

                //予約ファイル型の更新
                types = reserveTypes.ToArray();


            }
            catch (Exception ex)
            {
                throw ex;
            }



            // types now holds only the encodings of the kept paths, taken from their original
            // positions, so the caller's array must be at least as long as paths.
            outertypes = reserveOutFiles.ToArray();
            return reserveFiles.ToArray();
        }






        /// <summary>
        /// 分割数に合わせてcontrolを生成する
        /// </summary>
        private void GroupBoxSetting(ref ExTabPage tab, int len, out List<PanelViewer> groups, PanelSplitType splittype)
        {
            // Builds the panel layout for len items and returns the panels in display order,
            // docked panel first. Any count other than 1 or 2 creates nothing and returns an empty
            // list.
            groups = new List<PanelViewer>();

            if (len == 1)
            {
                // A single item gets one panel filling the whole page.
                PanelViewer groupbox = new PanelViewer(DockStyle.Fill);
                tab.Controls.Add(groupbox);
                groups.Add(groupbox);
            }
            else if (len == 2)
            {
                //1/2分割
                int splitWidth = splittype == PanelSplitType.Vertical ?
                    SplittableWidth(2) : SplittableHeight(2);


                // A vertical split puts the first panel on the left at half the control's width; a
                // horizontal split puts it on top at half its height. For example, a
                // 600-pixel-high control gives a 300-pixel top panel.
                DockStyle commondock = splittype == PanelSplitType.Vertical ?
                    DockStyle.Left : DockStyle.Top;



                //reviewsAの設定
                // Docking overrides the size across the split, so one value serves both ways.
                PanelViewer left = new PanelViewer(commondock, splitWidth, splitWidth);
                //tabにviewを追加する
                PanelViewer fill = new PanelViewer(DockStyle.Fill);
                //tabにviewを追加する
                tab.Controls.Add(fill);

                //分割線を追加する
                tab.Controls.Add(new ExSplitter(commondock));
                

                //leftを設置する
                tab.Controls.Add(left);


                //返却用のgroupsにinstanceを格納する
                groups.Add(left);
                // groups lists the docked panel before the Fill panel, so index 0 shows the first
                // file. In the page's controls the order is reversed, with Fill added first and
                // the docked panel last, because docking works from the end of the collection and
                // Fill must be laid out after the others.
                groups.Add(fill);
            }

        }





        /// <summary>
        /// 新しいタブにgroupboxを設置する
        /// </summary>
        private void GroupBoxPlacement(string[] paths, ref ExTabPage tab, ref List<PanelViewer> groups,
            EncodingTypes[] types)
        {
            // Fills the panels from GroupBoxSetting with viewers for tab.ReservedFormat. paths,
            // groups and, where used, types share indexes, so groups needs a panel for each path.
            try
            {
                //リソース競合による替え
                SuspendLayout();


                //初期化
                FileFormats format = tab.ReservedFormat;


                //ディレクトリ
                if (format == FileFormats.Directory )
                { 
                    //フォルダチェック
                    bool iserr = false;


                    //フォルダリスト
                    _dirdiffs.Renew();
                    // Each folder's own files and subfolders are registered under its index, which
                    // GetContents(i) reads back after the comparison.
                    for (int i = 0; i < paths.Length; i++)
                    {
                        _dirdiffs.AddRoot(paths[i]);
                        _dirdiffs.AddContents(i, Directory.GetFiles(paths[i]), Directory.GetDirectories(paths[i]));
                    }


                    //パース
                    iserr = _dirdiffs.CheckContents();


                    //差異確認
                    if (iserr == false)
                    {
                        List<FileViewer> flvs = new List<FileViewer>();

                        // Viewers are created only when CheckContents reports no error; otherwise
                        // the panels stay empty.
                        for (int i = 0; i < paths.Length; i++)
                        {

                            flvs.Add(new FileViewer(paths[i]));
                            List<FileManager> files = _dirdiffs.GetContents(i);
                            foreach (FileManager file in files)
                            {
                                flvs[i].Add(file);
                            }
                            // SyncItemIndex records which side of the comparison this viewer
                            // shows.
                            flvs[i].SyncItemIndex = i;

                            groups[i].AddComponent(flvs[i]);

                        }

                        // The two viewers point at each other through Sync, so a pair is linked
                        // only when both folders are shown.
                        if(flvs.Count == 2)
                        {
                            flvs[0].Sync = flvs[1];
                            flvs[1].Sync = flvs[0];
                        }
                    }

                }
                //テキスト情報
                else if( format == FileFormats.Text)
                {
                    //テキストチェック
                    bool iserr = false;


                    //テキストリスト
                    _docdiffs.Renew();


                    // Each text file is registered with its own encoding from types, so types
                    // needs an entry for every path.
                    for (int i = 0; i < paths.Length; i++)
                    {
                        _docdiffs.AddRoot(paths[i]);
                        _docdiffs.AddContents(i, paths[i], types[i]);
                    }

                    
                    //パース
                    iserr = _docdiffs.CheckContents();


                    //差異確認
                    if (iserr == false)
                    {
                        List<TextViewer> tviewers = new List<TextViewer>();

                        for (int i = 0; i < paths.Length; i++)
                        {
                            tviewers.Add(new TextViewer(paths[i], types[i]));
                            tviewers[i].DocumentList = _docdiffs.GetContents(i);  
                            // SetText returns true on failure. The loop then stops, earlier
                            // viewers stay in their panels, and the Sync pairing is skipped.
                            iserr = tviewers[i].SetText();
                            if (iserr)
                            {
                                break;
                            }
                            groups[i].AddComponent(tviewers[i]);
                            
                        }

                        if (iserr == false)
                        {
                            if (tviewers.Count == 2)
                            {
                                tviewers[0].Sync = tviewers[1];
                                tviewers[1].Sync = tviewers[0];
                            }
                        }
                    }

                }
                //csvタイプの場合はtableViewerを生成する
                else if (format == FileFormats.Csv || format == FileFormats.Tab)
                {
                    //table-viewerで見れるかどうか
                    bool iserr = false;

                    //区切り文字の確認
                    string splitChar = format == FileFormats.Csv ? "," : "\t";

                    //解析用
                    CsvDifference cdiff = new CsvDifference();

                    //source file parseの実施
                    int sourceLen =  cdiff.SetSource(paths[0], splitChar, false, types[0]);
                    //targetファイル（２つ以上は扱わない予定）
                    if (paths.Length == 1)
                    { 
                        //csvManagerのviewを表示する
                        TableViewer tableview = new TableViewer(paths[0], cdiff.CsvSource, sourceLen, types[0], out iserr);
                        // With one file there is nothing to compare, so a single table shows the
                        // source rows with sourceLen columns. No DiffParse call marks its cells.
                        if (iserr == false)
                        {
                            groups[0].AddComponent(tableview);
                        }
                    }
                    else if (paths.Length == 2)
                    { 
                        //差分解析を開始する
                        int targetLen = cdiff.SetTarget(paths[1], splitChar, false, types[1]);

                        //ファイルコンテンツのperse行為
                        iserr = cdiff.DiffParse();

                        // DiffParse pads both tables to the same rows and columns and marks each
                        // cell. It returns true when stopped early, and then no views are made.
                        if (iserr == false)
                        {
                            bool sourceErr = false;
                            bool targetErr = false;

                            //列数は多い方に合わせる
                            int maxLen = sourceLen > targetLen ? sourceLen : targetLen;

                            // Both tables get the larger column count so their columns line up;
                            // for example, 3 source and 5 target columns give 5 in each view.
                            TableViewer sourceView = new TableViewer(paths[0], cdiff.CsvSource, maxLen, types[0], out sourceErr);
                            if (sourceErr == false)
                            {
                                // The target view is built only after the source view succeeds,
                                // and neither view is placed unless both succeed.
                                TableViewer targetView = new TableViewer(paths[1], cdiff.CsvTarget, maxLen, types[1], out targetErr);
                                if (targetErr == false)
                                {
                                    groups[0].AddComponent(sourceView);
                                    groups[1].AddComponent(targetView);

                                    sourceView.Sync = targetView;
                                    targetView.Sync = sourceView;
                                }
                            }
                        }
                    }
                        
                }
                //binaryの場合はbinary-viewerを生成する
                else if (format == FileFormats.Binary)
                {
                    //バイナリチェック
                    bool iserr = false;


                    //バイナリリスト
                    _bindiffs.Renew();
                    // Each binary file is registered under its index. GetBytes(i) and GetTypes(i)
                    // read back the byte list and type list for viewer i after CheckContents.
                    for (int i = 0; i < paths.Length; i++)
                    {
                        _bindiffs.AddRoot(paths[i]);
                        _bindiffs.AddContents(i, paths[i]);
                    }


                    //パース
                    iserr = _bindiffs.CheckContents();


                    //差異確認
                    if (iserr == false)
                    {
                        List<BinaryViewer> bviewers = new List<BinaryViewer>();

                        for (int i = 0; i < paths.Length; i++)
                        {
                            bviewers.Add(new BinaryViewer(paths[i]));
                            bviewers[i].ByteList = _bindiffs.GetBytes(i);
                            bviewers[i].TypeList = _bindiffs.GetTypes(i);
                            // As with text, a failed SetText stops placing further viewers and
                            // leaves the pair unlinked.
                            iserr = bviewers[i].SetText();
                            if (iserr)
                            {
                                break;
                            }
                            groups[i].AddComponent(bviewers[i]);
                        }

                        if (iserr == false && bviewers.Count == 2)
                        {
                            bviewers[0].Sync = bviewers[1];
                            bviewers[1].Sync = bviewers[0];
                        }
                    }

                }




            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Resuming in finally keeps the control's layout from staying suspended when a
                // viewer or difference step throws.
                ResumeLayout();
            }
        }




        /// <summary>
        /// 横の長さに合わせて
        /// 画面を特定方向に分割する場合
        /// </summary>
        private int SplittableWidth(int split)
        {
            // Integer division of the tab control's width; for example, 801 / 2 gives 400. The
            // size is taken from the control, not from the page.
            int length = this.Width / split;
            return length;
        }

        /// <summary>
        /// 縦の長さに合わせて
        /// 画面を特定方向に分割する場合
        /// </summary>
        private int SplittableHeight(int split)
        {
            // Same as SplittableWidth but for the height; for example, 500 / 2 gives 250.
            int length = this.Height / split;
            return length;
        }

        #endregion


        #region tab procedure


        /// <summary>
        /// 選択中のタブを削除
        /// </summary>
        internal void RemoveTab()
        {
            ExTabPage tab = (ExTabPage)SelectedTab;
            if (tab != null)
            {
                // Focus moves to the tab control before the page is removed, and then the last
                // remaining page is selected. With no pages left, nothing is selected.
                Focus();
                base.TabPages.Remove(tab);

                if (TabPages.Count > 0)
                {
                    SelectedIndex = TabPages.Count - 1;
                }
            }

        }


        /// <summary>
        /// 全てのタブを削除する
        /// </summary>
        internal void RemoveTabAll()
        {
            Focus();
            // ToArray takes a copy first, because removing pages while enumerating TabPages itself
            // would change the collection under the loop.
            foreach (ExTabPage tab in base.TabPages.Cast<ExTabPage>().ToArray())
            {
                base.TabPages.Remove(tab);
            }
        }
        #endregion








        #region カスタム描画


        /// <summary>
        /// ボタンがクリックされた際
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The base handler runs first. A mouse-up counts as a close only when it lands inside
            // some tab's close box.
            Point pt = new Point(e.X, e.Y);


            //[X]の矩形を取得
            Rectangle rc = GetTabCloseButtonRect(pt);

            //ポイントした矩形が×ボタンの矩形内にあるかどうか
            if (rc.Contains(pt))
            {
                //×ボタンのクリック処理を呼び出す
                OnCloseButtonClick(new EventArgs());
                //クリックした箇所を再描画する
                Invalidate(rc);
            }

        }


        /// <summary>
        /// マウスカーソル位置のタブの[×]部の矩形を返す
        /// </summary>
        /// <param name="pt">マウスカーソル位置</param>
        /// <returns>[×]部の矩形。[×]領域外の場合はRectangle.Empty</returns>
        private Rectangle GetTabCloseButtonRect(Point pt)
        {
            // Scans every tab's close box and returns the first one containing the point.
            // Rectangle.Empty has no area, so the Contains test in OnMouseUp fails for it.
            for (int i = 0; i < base.TabCount; i++)
            {
                Rectangle rc = GetTabCloseButtonRect(i);
                if (rc.Contains(pt))
                {
                    return rc;
                }
            }

            return Rectangle.Empty;
        }


        /// <summary>
        /// ×ボタンがクリックされた際の処理
        /// </summary>
        protected void OnCloseButtonClick(EventArgs e)
        {
            //選択中のTabページを削除する
            ExTabPage tab = (ExTabPage)SelectedTab;
            // The page removed is the one selected when the button is released, found through
            // SelectedTab and not from the tab whose box was hit.
            if (tab != null)
            {
                TabPages.Remove(tab);
            }
        }



        /// <summary>
        /// 指定したタブの[×]部の矩形を返す
        /// </summary>
        private Rectangle GetTabCloseButtonRect(int index)
        {
            Rectangle rc = GetTabRect(index);
            // A square of side Height - 3 placed at the tab's right edge. Example: a tab from x
            // 100 to 180 with top 2 and height 20 gives a box at x 158, y 4, 17 by 17.
            rc.X = rc.Right - (rc.Height + 2);
            rc.Y = rc.Top + 2;
            rc.Width = rc.Height - 3;
            rc.Height = rc.Height - 3;
            return rc;
        }

        /// <summary>
        /// ×ボタンの描画
        /// </summary>
        private void DrawTabCloseButton()
        {
            // The boxes are drawn straight onto the control's surface with a Graphics object that
            // is disposed after the loop, so they last only until the next repaint.
            Graphics g = CreateGraphics();

            for (int i = 0; i < TabPages.Count; i++)
            {
                ControlPaint.DrawCaptionButton
                    (g, GetTabCloseButtonRect(i), CaptionButton.Close, ButtonState.Flat);
            }

            g.Dispose();
            g = null;
        }


        /// <summary>
        /// Tab部の描画
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // After the base handler finishes painting for message 0xf, the close boxes are drawn
            // over the finished tabs so the default painting does not cover them.
            if (m.Msg == 0xf)
            {
                DrawTabCloseButton();
            }
        }


        #endregion



    }
}
