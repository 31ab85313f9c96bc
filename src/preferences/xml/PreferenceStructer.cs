/*
 * Builds the default preference tree. The constructor creates each settings section, takes the
 * application name and version from the running WinForms application, and fills four extension
 * categories with default lists. The two static helpers turn an extension list into one
 * "|"-separated string and back, so a list can be stored as a single value.
 */
using System;
using System.Collections.Generic;
using ixmeren.utils.file;
using System.Windows.Forms;

namespace ixmeren.preferences.xml
{
	class PreferenceStructer
	{
		internal ApplicationInfo AppInfo { get; set; }
		internal TypeOfExtensions TypeOfExtension { get; set; }
		internal ScreenInfo Screen { get; set; }
		internal ToolbarInfo Toolbar { get; set; }
		internal DiffColorInfo DiffColor { get; set; }

		//------------------------------------------------------------
		// コンストラクタ
		//------------------------------------------------------------
		internal PreferenceStructer()
		{
			TypeOfExtension = new TypeOfExtensions();
			AppInfo = new ApplicationInfo();
			Screen = new ScreenInfo();
			Toolbar = new ToolbarInfo();
			DiffColor = new DiffColorInfo();

			// These are read from the running application when the instance is built, not from
			// saved data.
			AppInfo.Name = Application.ProductName;
		    AppInfo.Version = Application.ProductVersion;

			// Entries are stored with a leading dot and in lower case, for example ".docx".
			TypeOfExtension.Binary.AddRange( new string[]
				{
					".doc",".docx",".dot",".xls",".xlsx",".ppt",".pptx"
					,".ps",".jpg",".jpeg",".tif",".tiff",".gif",".png",".pdf"
				}
			);
			TypeOfExtension.Text.AddRange( new string[]
				{  
					".bat", ".c", ".cc", ".cob", ".cpp", ".css", ".cxx", ".eml", ".dtd"
					, ".f", ".for", ".ftn", ".rb", ".htm", ".html", ".xhtm", ".xhtml"
					, ".conf", ".ini", ".java", ".js", ".jsx", ".vb"
					, ".latex", ".log", ".lsp", ".p", ".pas", ".php", ".pl"
					, ".txt", ".xml", ".xsl", ".sgml", ".svg"
				}
			);
			TypeOfExtension.Csv.AddRange( new string[]
				{
					".csv"
				}
			);
			TypeOfExtension.Tab.AddRange( new string[]
				{
					".tab"
				}
			);
		}

		//------------------------------------------------------------
		// 「|」区切りの拡張子文字列をリストに変換
		//------------------------------------------------------------
		internal static List<string> SetTypeOfExtension( string extensions )
		{
			// Empty pieces from leading, trailing or doubled separators are dropped. For example,
			// "|.txt||.log|" gives [".txt", ".log"], and an empty input gives an empty list.
			string[] exts = extensions.Split( '|' );
			List<string> list = new List<string>();
			foreach ( string val in exts )
			{
				if ( val != "" )
				{
					list.Add( val );
				}
			}
			return list;
		}

		//------------------------------------------------------------
		// 拡張子リストを「|」区切りの文字列に変換
		//------------------------------------------------------------
		internal static string GetTypeOfExtension( List<string> list )
		{
			var sb = new System.Text.StringBuilder();
			foreach ( string val in list )
			{
				// A separator is written only after something has been appended. So [".txt",
				// ".log"] becomes ".txt|.log" with no trailing "|", and an empty list yields "".
				if ( sb.Length > 0 )
				{
					sb.Append( "|" );
				}
				sb.Append( val );
			}
			return sb.ToString();
		}
	}
}
