/*
 * Describes one file or folder for a listing. The constructor reads its metadata from the file
 * system, formats a display size and gets a type description from ShFileInfo.GetType. It also
 * stores the comparison result passed in. Static factory methods return IComparer objects that
 * sort such entries by name, size, type, last-modified time, full path or difference kind, each
 * ascending or descending. The descending comparers swap the operands of the matching ascending
 * comparison.
 */
using System;
using System.Collections;
using System.IO;
using ixmeren.utils.diff;
using ixmeren.api;

namespace ixmeren.utils.file
{
	//--------------------------------------------------------------
	// ファイル管理クラス
	//--------------------------------------------------------------
	class FileManager
	{
		// サイズ換算の基数
		private const double KB = 1024d;
		// 単位切り替えの上限値
		private const double LIMIT = 1000d;
		// サイズ単位
		private const string SIZE_UNIT_KB = "KB";
		/// <summary>
		/// Units are tried in the order KB, MB, GB, TB. A value moves to the next unit once its
		/// rounded figure reaches LIMIT (1000), not 1024.
		/// </summary>
		private const string SIZE_UNIT_MB = "MB";
		private const string SIZE_UNIT_GB = "GB";
		private const string SIZE_UNIT_TB = "TB";

		internal string Name { get; private set; }
		/// <summary>
		/// For a file this is the folder that contains it, but for a folder it is the folder's own
		/// full path.
		/// </summary>
		internal string Path { get; private set; }
		internal string FullPath { get; private set; }
		internal string Size { get; private set; }
		/// <summary>
		/// For a file this is its byte count; for a folder it is the total computed by
		/// DirectoryManager.GetDirectorySize.
		/// </summary>
		internal long FullSize { get; private set; }
		internal DateTime CreateDate { get; private set; }
		internal DateTime LastModified { get; private set; }
		internal DateTime AccessDate { get; private set; }
		/// <summary>
		/// This is the only property writable after construction, so callers can update the
		/// comparison result of an existing entry.
		/// </summary>
		internal DifferenceTypes Difference { get; set; }
		internal string Type { get; private set; }
		/// <summary>
		/// This stays at the enum's default value when the path names neither a file nor a folder.
		/// </summary>
		internal FileFormats FileFormat { get; private set; }

		//--------------------------------------------------------------
		// ディレクトリ処理
		//--------------------------------------------------------------
		internal FileManager( string path, DifferenceTypes diff )
		{
		    // ファイル情報を取得
			if ( File.Exists( path ) )
			{
			    // FileInfo reports CreationTime, LastWriteTime and LastAccessTime in local time.
			    var myFileInfo = new System.IO.FileInfo( path );
				this.Path = myFileInfo.DirectoryName;
				this.Name = myFileInfo.Name;
				this.FullSize = myFileInfo.Length;
				this.CreateDate = myFileInfo.CreationTime;
				this.LastModified = myFileInfo.LastWriteTime;
				this.AccessDate = myFileInfo.LastAccessTime;
				this.FileFormat = FileFormats.File;
			 }
		    else if ( Directory.Exists( path ) )
			{
			    var myDirInfo = new DirectoryInfo( path );
				this.Path = myDirInfo.FullName;
				this.Name = myDirInfo.Name;
				this.FullSize = DirectoryManager.GetDirectorySize( myDirInfo );
				this.CreateDate = myDirInfo.CreationTime;
				this.LastModified = myDirInfo.LastWriteTime;
				this.AccessDate = myDirInfo.LastAccessTime;
				this.FileFormat = FileFormats.Directory;
			}

			// ファイルサイズ、タイプを設定
			if ( this.Path != null )
			{
				// Both branches above set Path, so null here means the path did not exist. In that
				// case FullPath, Size and Type stay null, FullSize stays 0 and the dates stay
				// DateTime.MinValue.
				this.FullPath = path;
				this.Size = GetFileSizeAuto( this.FullSize );
				this.Type = ShFileInfo.GetType( path );
			}

			// 差分種別を設定
			this.Difference = diff;
		}

		//--------------------------------------------------------------
		// 最適なファイルサイズの単位表示に変換
		//--------------------------------------------------------------
		private string GetFileSizeAuto( long size )
		{
			// KB values are rounded up to a whole number. MB, GB and TB values are rounded to one
			// decimal place, with halves rounded away from zero.
			double fileSize = 0;

			try
			{
				// KBに対する値
				double kb = size / KB;
				// MBに対する値
				double mb = kb / KB;
				// GBに対する値
				double gb = mb / KB;
				// TBに対する値
				double tb = gb / KB;

				// KBに対するサイズ
				fileSize = Math.Floor( kb ) + ( ( size % KB ) > 0 ? 1 : 0 );

				// KB表示かどうか判定
				if ( fileSize < LIMIT )
				{
					// Example: 1,500 bytes is 1.46 KB, floored to 1 and then raised by 1 for the
					// 476-byte remainder, giving "2 KB". Exactly 2,048 bytes also gives "2 KB",
					// and 0 bytes gives "0 KB".
					return fileSize + " " + SIZE_UNIT_KB;
				}

				// MBに対するサイズ
				fileSize = Math.Round( mb, 1, MidpointRounding.AwayFromZero);
				// MB表示かどうか判定
				if ( fileSize < LIMIT )
				{
					// Example: 1,023,000 bytes rounds up to 1000 KB, which reaches LIMIT. It is
					// therefore shown as 0.9756 MB rounded to 1.0, which prints as "1 MB".
					// 5,000,000 bytes gives "4.8 MB", with the decimal mark of the current
					// culture.
					return fileSize + " " + SIZE_UNIT_MB;
				}

				// GBに対するサイズ
				fileSize = Math.Round( gb, 1, MidpointRounding.AwayFromZero);

				// GB表示かどうか判定
				if ( fileSize < LIMIT )
				{
					// An MB value of 999.95 or more rounds to 1000 and falls through to GB, so the
					// display never reads 1000 MB.
					return fileSize + " " + SIZE_UNIT_GB;
				}

				// TBに対するサイズ
				fileSize = Math.Round( tb, 1, MidpointRounding.AwayFromZero);
				// TB is the last unit, so sizes beyond it are shown as TB figures of 1000 or more.
				return fileSize + " " + SIZE_UNIT_TB;

			}
			catch ( Exception err )
			{
				throw err;
			}
		}

		//------------------------------------------------------------------
		// ファイル名の昇順比較クラス
		//------------------------------------------------------------------
		private class SortFileNameAscendingHelper : IComparer
		{
			/// <summary>
			/// Sorts by Name using string.CompareTo, which is culture-sensitive. An entry built
			/// from a missing path has a null Name and throws NullReferenceException as the first
			/// argument.
			/// </summary>
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				return a.Name.CompareTo( b.Name );
			}
		}

		//------------------------------------------------------------------
		// ファイル名の降順比較クラス
		//------------------------------------------------------------------
		private class SortFileNameDescendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				return b.Name.CompareTo( a.Name );
			}
		}

        //------------------------------------------------------------------
        // ファイルサイズの昇順比較クラス
        //------------------------------------------------------------------
		private class SortFileSizeAscendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;

				// This returns only -1, 0 or 1 from explicit tests, so no long difference has to
				// fit into an int.
				if ( a.FullSize > b.FullSize )
				{
					return 1;
				}
				else if ( a.FullSize < b.FullSize )
				{
					return -1;
				}
				return 0;
			}
		}

        //------------------------------------------------------------------
        // ファイルサイズの降順比較クラス
        //------------------------------------------------------------------
		private class SortFileSizeDescendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;

				// The same tests with the results swapped, so larger sizes sort first.
				if ( a.FullSize < b.FullSize )
				{
					return 1;
				}
				else if ( a.FullSize > b.FullSize )
				{
					return -1;
				}
				return 0;
			}
		}
        //------------------------------------------------------------------
        // ファイルタイプの昇順比較クラス
        //------------------------------------------------------------------
		private class SortFileTypeAscendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				// Type holds the description from ShFileInfo.GetType, so this sorts by that text,
				// not by extension.
				return a.Type.CompareTo( b.Type );
			}
		}

		//------------------------------------------------------------------
		// ファイルタイプの降順比較クラス
		//------------------------------------------------------------------
		private class SortFileTypeDescendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				return b.Type.CompareTo( a.Type );
			}
		}

		//------------------------------------------------------------------
		// ファイル最終更新日の昇順比較クラス
		//------------------------------------------------------------------
		private class SortFileDateAscendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				// DateTime.CompareTo orders by ticks, so earlier modification times sort first.
				return a.LastModified.CompareTo( b.LastModified );
			}
		}

		//------------------------------------------------------------------
		// ファイル最終更新日の降順比較クラス
		//------------------------------------------------------------------
		private class SortFileDateDescendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				return b.LastModified.CompareTo( a.LastModified );
			}
		}

		//------------------------------------------------------------------
		// パスの昇順比較クラス
		//------------------------------------------------------------------
		private class SortFilePathAscendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				// Sorts by the path string exactly as it was given to the constructor, compared
				// culture-sensitively.
				return a.FullPath.CompareTo( b.FullPath );
			}
		}

		//------------------------------------------------------------------
		// パスの降順比較クラス
		//------------------------------------------------------------------
		private class SortFilePathDescendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				return b.FullPath.CompareTo( a.FullPath );
			}
		}

		//------------------------------------------------------------------
		// 差分の昇順比較クラス
		//------------------------------------------------------------------
		private class SortFileDiffAscendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				// Enum CompareTo orders DifferenceTypes by their underlying numeric values, not by
				// their names.
				return a.Difference.CompareTo( b.Difference );
			}
		}

		//------------------------------------------------------------------
		// 差分の降順比較クラス
		//------------------------------------------------------------------
		private class SortFileDiffDescendingHelper : IComparer
		{
			int IComparer.Compare( Object x, Object y )
			{
				FileManager a = (FileManager)x;
				FileManager b = (FileManager)y;
				return b.Difference.CompareTo( a.Difference );
			}
		}

		//------------------------------------------------------------------
		// ファイル名の昇順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileNameAscending()
		{
			// Each call returns a new comparer instance. The nested comparer types are private, so
			// these factory methods are the only way to get them outside the class.
			return new FileManager.SortFileNameAscendingHelper();
		}

		//------------------------------------------------------------------
		// ファイル名の降順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileNameDescending()
		{
			return new FileManager.SortFileNameDescendingHelper();
		}

		//------------------------------------------------------------------
		// ファイルサイズの昇順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileSizeAscending()
		{
			return new FileManager.SortFileSizeAscendingHelper();
		}

		//------------------------------------------------------------------
		// ファイルサイズの降順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileSizeDescending()
		{
			return new FileManager.SortFileSizeDescendingHelper();
		}

		//------------------------------------------------------------------
		// ファイルタイプの昇順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileTypeAscending()
		{
			return new FileManager.SortFileTypeAscendingHelper();
		}

		//------------------------------------------------------------------
		// ファイルタイプの降順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileTypeDescending()
		{
			return new FileManager.SortFileTypeDescendingHelper();
		}

		//------------------------------------------------------------------
		// ファイル更新日の昇順用IComparer
		//------------------------------------------------------------------
		public static IComparer SortFileDateAscending()
		{
			return new FileManager.SortFileDateAscendingHelper();
		}

		//------------------------------------------------------------------
		// ファイル更新日の降順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileDateDescending()
		{
			return new FileManager.SortFileDateDescendingHelper();
		}

		//------------------------------------------------------------------
		// パスの昇順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFilePathAscending()
		{
			return new FileManager.SortFilePathAscendingHelper();
		}

		//------------------------------------------------------------------
		// パスの降順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFilePathDescending()
		{
			return new FileManager.SortFilePathDescendingHelper();
		}

		//------------------------------------------------------------------
		// 差分の昇順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileDiffAscending()
		{
			return new FileManager.SortFileDiffAscendingHelper();
		}

		//------------------------------------------------------------------
		// 差分の降順用IComparer取得
		//------------------------------------------------------------------
		public static IComparer SortFileDiffDescending()
		{
			// This pairs with SortFileDiffAscending and reverses its operands, so equal entries
			// still compare as 0.
			return new FileManager.SortFileDiffDescendingHelper();
		}
	}
}
