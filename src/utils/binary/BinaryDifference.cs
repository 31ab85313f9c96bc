/*
 * Compares one or two files byte by byte and records for each position whether the byte matches,
 * differs, or exists on only one side. Callers register each side with AddRoot and then load it
 * with AddContents, using the same index. After that they run CheckContents and read the aligned
 * results with GetBytes and GetTypes. Renew discards every side so the next comparison starts
 * empty. CheckContents treats any side count other than one or two as nothing to do.
 */
using System;
using System.Collections.Generic;
using red_horn;
using ixmeren.utils.diff;

namespace ixmeren.utils.binary
{
	class BinaryDifference
	{
		//------------------------------------------------------------
		// プロパティ
		//------------------------------------------------------------
		private List<ContentsManager> _items;

		//------------------------------------------------------------
		// コンストラクタ
		//------------------------------------------------------------
		internal BinaryDifference()
		{
			this._items = new List<ContentsManager>();
		}

		//------------------------------------------------------------
		// 比較の比較対象のルートパスを取得
		//------------------------------------------------------------
		internal void AddRoot( string path )
		{
			this._items.Add( new ContentsManager( path ) );
		}
		//------------------------------------------------------------
		// 比較の比較対象のファイル情報を取得
		//------------------------------------------------------------
		internal void AddContents( int index, string path )
		{
			// 安全対策
			if ( index < this._items.Count )
			{
				// BitConverter.ToString writes each byte as two hex digits joined by "-". So bytes
				// 0x0A 0xFF become "0A-FF" and then ["0A", "FF"], and an empty file gives the
				// single entry "". An index at or beyond the registered count is ignored without
				// error.
				try
				{
					//「-」を含む16進数の文字列を生成し、文字ごとの配列を生成して、Listへ格納。
					string strDatum = BitConverter.ToString( System.IO.File.ReadAllBytes(path) );
					this._items[index].Bytes = new List<string>( strDatum.Split( '-' ) );
				}
				catch ( OutOfMemoryException )
				{
					throw new Exception( path + "はファイルサイズが大きいため解析出来ません" );
				}
				catch
				{
					// Any other failure, such as an unreadable file, is replaced by a new
					// exception whose message names the path.
					throw new Exception( path + "の解析に失敗しました" );
				}
			}
		}

		//------------------------------------------------------------
		// ファイル内容のチェック
		//------------------------------------------------------------
		internal  bool CheckContents()
		{
			// This becomes true when Form1.ProgressChange_Send returns true, which stops the loop
			// early; the same value is what the method returns.
			bool cancel = false;

			//--------------------------------------------------------
			// ファイル内容を比較
			//--------------------------------------------------------
			try
			{
				//プログレスバー設定
				Form1.ProgressChange_Send( null, 100, 0 );

				if ( this._items.Count == 2 )
				{
					// ファイル1と2を比較する
					ContentsManager item1 = this._items[0];
					ContentsManager item2 = this._items[1];
					// 内容比較
					int max1 = item1.Bytes.Count;
					int max2 = item2.Bytes.Count;
					// ファイル1と2の内容をすべて比較
					int max = max1 > max2 ? max1 : max2;
					// Both sides end with one type per position, up to the longer length. Example,
					// 3 bytes against 5: positions 0 to 2 are compared. At positions 3 and 4, side
					// one gets a padding "" marked Remove and side two is marked Add, so each side
					// ends with five bytes and five types.
					for ( int i = 0; i < max; i++ )
					{
						// プログレスバー設定
						cancel = Form1.ProgressChange_Send( null, max, i );

						// キャンセルフラグの有無を確認
						if ( cancel ) { break; }

						// ファイル1が短い場合
						if ( i >= max1 && i <= max2 - 1 )
						{
							// The padding keeps both Bytes lists the same length, so index i in
							// GetBytes(0) and GetBytes(1) refers to the same offset.
							item1.Bytes.Add( "" );
							item1.Types.Add( DifferenceTypes.Remove );
							item2.Types.Add( DifferenceTypes.Add );
						}
						else if ( i >= max2 && i <= max1 - 1 )
						{
							item1.Types.Add( DifferenceTypes.Add );
							item2.Bytes.Add( "" );
							item2.Types.Add( DifferenceTypes.Remove );
						}
						else if ( item1.Bytes[i] != item2.Bytes[i] )
						{
							// 差分あり
							item1.Types.Add( DifferenceTypes.Change );
							item2.Types.Add( DifferenceTypes.Change );
						}
						else
						{
							// 差分なし
							item1.Types.Add( DifferenceTypes.None );
							item2.Types.Add( DifferenceTypes.None );
						}
					}
				}
				else if ( this._items.Count == 1 )
				{
					// ファイル1のみ
					ContentsManager item1 = this._items[0];
					// 内容比較
					int max1 = item1.Bytes.Count;
					// ファイルの内容をすべて比較
					for ( int i = 0; i < max1; i++ )
					{
						// プログレスバー設定
						cancel = Form1.ProgressChange_Send( null, max1, i );

						// キャンセルフラグの有無を確認
						if ( cancel ) { break; }

						// 差分なし
						item1.Types.Add( DifferenceTypes.None );
					}
				}
			}
			catch ( OutOfMemoryException )
			{
				throw new Exception( "解析に必要なメモリーをオーバーしました" );
			}
			catch ( Exception err )
			{
				throw err;
			}

			// After a cancel, Types is shorter than Bytes, because the break comes before the
			// current position is marked. Types are appended to, so running this again without
			// Renew adds a second set.
			return cancel;
		}

		//------------------------------------------------------------
		// リニューアル
		//------------------------------------------------------------
		internal void Renew()
		{
			this._items = new List<ContentsManager>();
		}

		//------------------------------------------------------------
		// 比較結果の取得
		//------------------------------------------------------------
		internal string[] GetBytes( int index )
		{
			// ToArray returns a new array, so callers cannot change the stored list. An index with
			// no registered side throws ArgumentOutOfRangeException.
			return this._items[index].Bytes.ToArray();
		}

		//------------------------------------------------------------
		// 差分の取得
		//------------------------------------------------------------
		internal DifferenceTypes[] GetTypes( int index )
		{
			return this._items[index].Types.ToArray();
		}

		//------------------------------------------------------------
		// Binaryコンテンツクラス
		//------------------------------------------------------------
		private class ContentsManager
		{
			//--------------------------------------------------------
			// プロパティ
			//--------------------------------------------------------
			internal string RootFolder { get; private set; }
			internal List<string> Bytes { get; set; }
			internal List<DifferenceTypes> Types { get; set; }

			//--------------------------------------------------------
			// コンストラクタ
			//--------------------------------------------------------
			internal ContentsManager( string name )
			{
				this.RootFolder = name;
				this.Bytes = new List<string>();
				this.Types = new List<DifferenceTypes>();
			}
		}
	}
}
