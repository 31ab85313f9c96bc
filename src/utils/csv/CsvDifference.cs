/*
 * Holds two delimited files as rows of CsvManager cells and marks how each cell differs from the
 * cell in the same row and column of the other file. SetSource and SetTarget each replace one side
 * with a fresh read through ReadCsv and return its widest row. DiffParse then pads both sides to
 * the same shape and sets every cell's Type. The progress callback on red_horn.Form1 is told about
 * each row and can stop the comparison by returning true.
 */
using System;
using System.Collections.Generic;
using System.Text;

//差分取得に使用する

//csv
using Microsoft.VisualBasic.FileIO;


using ixmeren.utils.diff;
using ixmeren.utils.encode;

namespace ixmeren.utils.csv
{
    class CsvDifference
    {

        #region コンテンツ

        /// <summary>
		/// CsvSourseを返します
		/// </summary>
		internal List<List<CsvManager>> CsvSource;

		/// <summary>
		/// CsvTargetを返します
		/// </summary>
		internal List<List<CsvManager>> CsvTarget;


        #endregion



        #region 定義

        internal CsvDifference()
        { 
            // Both sides start empty, so DiffParse with nothing loaded has no rows to visit.
            this.CsvSource = new List<List<CsvManager>>();
            this.CsvTarget = new List<List<CsvManager>>();
        }

        #endregion



        #region 処理




        /// <summary>
        /// Csvの差分を解析する
        /// </summary>
        internal bool DiffParse()
        {
            // The first progress call only announces the start with a total of 100; its return
            // value is ignored.
            bool iserr = false;

            //進捗を更新する
            red_horn.Form1.ProgressChange_Send
                            (null, 100, 0);
                            

            //行数の最大数を求める
            int rowLen = this.CsvSource.Count;
            int rowTargetLen = this.CsvTarget.Count;

            // The longer file decides the row count; for example, 10 source rows and 12 target
            // rows give 12 passes.
            int maxRow = rowLen > rowTargetLen ? rowLen : rowTargetLen;
            for (int row = 0; row < maxRow; row++)
            { 
                //進捗を更新する
                iserr = red_horn.Form1.ProgressChange_Send
                    (null, maxRow, row);

                // A true result from the progress callback stops the comparison. Rows from here on
                // keep their unpadded, unmarked cells, and DiffParse returns true.
                if (iserr)
                {
                    //erorr!!
                    break;
                }

                //csvの数が少ない方に、csvの要素を補充する
                List<CsvManager> sourceManager;

                // A side with fewer rows gets an empty row appended, so every cell on the other
                // side is then marked Add against padding.
                if (CsvSource.Count <= row)
                {
                    sourceManager = new List<CsvManager>();
                    CsvSource.Add(sourceManager);
                }
                else
                {
                    sourceManager = CsvSource[row];
                }


                List<CsvManager> targetManager;

                if (CsvTarget.Count <= row)
                {
                    targetManager = new List<CsvManager>();
                    CsvTarget.Add(targetManager);
                }
                else
                {
                    targetManager = CsvTarget[row];
                }



                int columnLen = sourceManager.Count;
                int columnTargetLen = targetManager.Count;
                // The wider of the two rows sets the column count for this row only, so different
                // rows can end up with different widths.
                int maxColumn = columnLen > columnTargetLen ? columnLen : columnTargetLen;
                


                for (int column = 0; column < maxColumn; column++)
                {
                    if (sourceManager.Count <= column)
                    {
                        // Padding cells are empty and marked Remove, and the real cell opposite is
                        // marked Add. Example: source [a] and target [a, b] leave a marked None on
                        // both sides, an empty Remove cell padded into the source, and b marked
                        // Add.
                        sourceManager.Add(new CsvManager("", DifferenceTypes.Remove));
                        targetManager[column].Type = DifferenceTypes.Add;

                    }
                    else if (targetManager.Count <= column)
                    {
                        targetManager.Add(new CsvManager("", DifferenceTypes.Remove));
                        sourceManager[column].Type = DifferenceTypes.Add;

                    }
                    else if (sourceManager[column].Text == targetManager[column].Text)
                    {
                        // Cells compare by their exact Text, so a difference in case or
                        // surrounding spaces counts as a change.
                        sourceManager[column].Type = DifferenceTypes.None;
                        targetManager[column].Type = DifferenceTypes.None;

                    }
                    else
                    {
                        sourceManager[column].Type = DifferenceTypes.Change;
                        targetManager[column].Type = DifferenceTypes.Change;

                    }
                }
            }

            return iserr;
        }






        #endregion




        /// <summary>
        /// csvファイルを読み込んで、source-csvリスト
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        internal int SetSource(string path, string splitchar, bool isheader, EncodingTypes type)
        {
            int columnlen = 0;

            try
            {
                // Replaces the whole source list, so a second call discards the earlier rows and
                // any marks set on them.
                CsvSource = ReadCsv(path, splitchar, isheader, out columnlen, type);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return columnlen;
        }

        /// <summary>
        /// csvファイルを読み込んで、target-csvリスト
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        internal int SetTarget(string path, string splitchar, bool isheader, EncodingTypes type)
        {
            int columnlen = 0;

            try
            {
                // Replaces the target list the same way. The returned column count is the widest
                // row read.
                CsvTarget = ReadCsv(path, splitchar, isheader, out columnlen, type);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return columnlen;
        }



        #region local service


        /// <summary>
        /// csvファイルを読み込む
        /// </summary>
        /// <param name="path">読み込み対象</param>
        /// <param name="isheader">ヘッダー情報があるかないか</param>
        /// <returns>
        /// <para>0 : csv-header</para>
        /// <para>1 ~ : csv-content</para>
        /// </returns>
        private List<List<CsvManager>> ReadCsv(string path, string spliter, bool isheader, out int columnlength, ixmeren.utils.encode.EncodingTypes type)
        {

            // An empty file gives an empty list and a column length of 0.
            columnlength = 0;
            List<List<CsvManager>> csvSource = new List<List<CsvManager>>();

            TextFieldParser textField = null;
            
            try
            {
                // The encoding is resolved from the file and the requested type before parsing
                // starts.
                Encoding encoding = EncodeManaged.TypeEncoder(path, type);


                //csv読込む
                textField = new TextFieldParser(path, encoding);


                //Csvで読み込む
                textField.TextFieldType = FieldType.Delimited;
                //区切り文字を設定する
                textField.SetDelimiters(spliter);

                // The first row is read on its own and stored as row 0 of the result.
                if (textField.EndOfData == false)
                {
                    //ファイル一行目を読込む
                    string[] fields = textField.ReadFields();
                    int strLength = fields.Length;


                    //読み込み最大数を
                    if (columnlength < strLength)
                    {
                        // columnlength tracks the widest row across the whole file; for example,
                        // rows of 3, 5 and 4 fields give 5.
                        columnlength = strLength;
                    }


                    //１行分開く
                    List<CsvManager> csvManagers = new List<CsvManager>();

                    //csvプロパティ分回す
                    if (isheader)
                    {
                        for (int count = 0; count < strLength; count++)
                        {
                            csvManagers.Add(new CsvManager(fields[count]));
                        }
                        //ヘッダーを別で確保する
                        csvSource.Add(csvManagers);
                    }
                    else
                    {
                        for (int count = 0; count < strLength; count++)
                        {
                            csvManagers.Add(new CsvManager(fields[count]));
                        }
                        //ヘッダーを別で確保する
                        csvSource.Add(csvManagers);
                    }


                }


                //最終行まで読み込む
                while (textField.EndOfData == false)
                {
                    //読み込み要素の配列を取得する
                    string[] fields = textField.ReadFields();
                    int strLength = fields.Length;
                    

                    //読み込み最大数を
                    if (columnlength < strLength)
                    {
                        columnlength = strLength;
                    }
                    

                    //１行分開く
                    List<CsvManager> csvManagers = new List<CsvManager>();

                    //csvプロパティ分回す
                    for (int column = 0; column < strLength; column++)
                    {
                        csvManagers.Add(new CsvManager(fields[column]));
                    }

                    //行を追加する
                    csvSource.Add(csvManagers);

                }

                textField.Close();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Any read or parse failure is replaced by a new exception naming the path. The
                // original message is only written to the console.
                throw new Exception(
                    String.Format("{0}の読み込みに失敗しました", path));
            }
            finally
            {
                if (textField != null)
                {
                    // Dispose in finally also closes the parser when reading fails partway.
                    textField.Dispose();
                }
            }




            return csvSource;
        }




        #endregion






    }
}
