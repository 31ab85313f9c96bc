/*
 * Wraps WinForms message boxes and file and folder pickers in static helpers, so callers get back
 * a plain bool, a DialogResult, a path array or a path string. Every message box is shown with an
 * empty caption, so the icon and the text alone tell what kind of message it is. The picker
 * methods create their dialog, show it modally, copy out the chosen path or paths, and dispose the
 * dialog in finally. They return an empty value when the user cancels and rethrow any failure as
 * an Exception with a fixed message.
 */
using System;
using System.Windows.Forms;

namespace ixmeren.controls.common
{
    /// <summary>
    /// ダイアログ(MessageBox) 操作用の静的クラス
    /// </summary>
    internal class Dialogs
    {
        /// <summary>
        /// 情報ダイアログ(MessageBox) 表示メソッド
        /// </summary>
        /// <param name="msg">メッセージ</param>
        internal static void Information(string msg)
        {
            MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 警告ダイアログ(MessageBox) 表示メソッド
        /// </summary>
        /// <param name="msg">メッセージ</param>
        internal static void Warning(string msg)
        {
            MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// エラーダイアログ(MessageBox) 表示メソッド
        /// </summary>
        /// <param name="msg">メッセージ</param>
        internal static void Error(string msg)
        {
            MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 質問ダイアログ(MessageBox) 表示メソッド
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <returns>「はい」で真、「いいえ」で偽</returns>
        internal static bool Question(string msg)
        {
            DialogResult ret = MessageBox.Show(msg, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only Yes gives true and every other result gives false, so a caller cannot tell a
            // refusal from a dismissal here; QuestionYesNoCancel returns the raw result for that.
            return (ret == DialogResult.Yes);
        }

        /// <summary>
        /// 質問ダイアログ(MessageBox) 表示メソッド
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <returns>質問の回答</returns>
        internal static DialogResult QuestionYesNoCancel(string msg)
        {
            return MessageBox.Show(msg, "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        internal static string[] FileSelection(string filter)
        {
            // Starts as an empty array rather than null, so a cancelled dialog returns zero paths
            // and callers can loop over the result without a null check.
            string[] result = new string[0];
            OpenFileDialog orgFileDialog = null;

            try
            {
                orgFileDialog = new OpenFileDialog();
                // ダイアログの設定
                orgFileDialog.FileName = "";
                orgFileDialog.InitialDirectory = "";
                orgFileDialog.Filter = filter;
                orgFileDialog.FilterIndex = 1;
                orgFileDialog.Title = "ファイル選択";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so browsing does not change how relative paths resolve elsewhere.
                orgFileDialog.RestoreDirectory = true;
                orgFileDialog.CheckFileExists = true;
                orgFileDialog.CheckPathExists = true;
                orgFileDialog.Multiselect = true;

                // ダイアログの表示
                if (orgFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // With Multiselect on, FileNames holds every chosen path; a single pick gives
                    // a one-element array.
                    result = orgFileDialog.FileNames;
                }
            }
            catch
            {
                throw new Exception("ファイルの取得に失敗しました");
            }
            finally
            {
                if (orgFileDialog != null)
                {
                    orgFileDialog.Dispose();
                }
            }

            return result;
        }

        internal static string FolderSelection(string title)
        {
            // An empty string is the cancel result, so callers must test for it before using the
            // path.
            string result = "";
            FolderBrowserDialog folderDlg = null;

            try
            {
                folderDlg = new FolderBrowserDialog();
                //ダイアログの設定
                folderDlg.Description = title;                      //ディレクトリダイアログボックスの表示文字を設定
                folderDlg.ShowNewFolderButton = false;              //新しいフォルダーの作成ボタンを非表示

                //ダイアログの表示
                if (folderDlg.ShowDialog() == DialogResult.OK)
                {
                    result = folderDlg.SelectedPath;
                }
            }
            catch
            {
                throw new Exception("フォルダの取得に失敗しました");
            }
            finally
            {
                if (folderDlg != null)
                {
                    folderDlg.Dispose();
                }
            }

            return result;
        }
    }
}
