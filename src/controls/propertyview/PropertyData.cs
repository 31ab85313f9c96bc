/*
 * Builds the read-only object a property grid shows for the file or folder at the viewer's root
 * path, grouped into basic information, difference counts and hash values. The constructor copies
 * name, path, size and dates from a FileManager, then optionally reads the viewer's DiffInfo and
 * formats each count with its share of the total through SetDiffInfoValue. SetDiffInfoValue relies
 * on RateToRoundUp to round each percentage away from zero at two decimals.
 */
using System;
using System.ComponentModel;
using ixmeren.utils.@file;
using ixmeren.utils.diff;

namespace ixmeren.controls.propertyview
{
	/// <summary>
	/// プロパティ情報生成部.
	/// </summary>
	[TypeConverter(typeof(PropertyDisplayConverter))]
	public class PropertyData
	{
		/// <summary>
		/// ファイル名を表示する。
		/// </summary>
		[PropertyDisplayName("名前"), ReadOnly(true), Category("1. 基本情報"), Description("ファイル、またはフォルダの名前を表示します")]
		public String Name { get; set; }

		/// <summary>
		/// 現在のパスを表示する。
		/// </summary>
		[PropertyDisplayName("パス"), ReadOnly(true), Category("1. 基本情報"), Description("ファイル、またはフォルダが格納されているアドレスを表示します")]
		public String Path { get; set; }

		/// <summary>
		/// ファイルサイズ、およびフォルダの総量を表示する。
		/// </summary>
		[PropertyDisplayName("サイズ"), ReadOnly(true), Category("1. 基本情報"), Description("ファイルサイズ、またはフォルダの総量を表示します")]
		public String Size { get; set; }

		/// <summary>
		/// ファイル、またはフォルダの作成日時を表示する。
		/// </summary>
		[PropertyDisplayName("作成日時"), ReadOnly(true), Category("1. 基本情報"), Description("ファイル、またはフォルダの作成日時を表示します")]
		public DateTime DateCreate { get; set; }

		/// <summary>
		/// ファイル、またはフォルダの更新日時を表示する。
		/// </summary>
		[PropertyDisplayName("更新日時"), ReadOnly(true), Category("1. 基本情報"), Description("ファイル、またはフォルダの最終更新日時を表示します")]
		public DateTime DateModified { get; set; }

		/// <summary>
		/// ファイル、またはフォルダのアクセス日時を表示する。
		/// </summary>
		[PropertyDisplayName("アクセス日時"), ReadOnly(true), Category("1. 基本情報"), Description("ファイル、またはフォルダの最終アクセス日時を表示します")]
		public DateTime DateAccess { get; set; }

		/// <summary>
		/// 一致した数を表示する。
		/// </summary>
		[PropertyDisplayName("一致")][ReadOnly(true), Category("2. 差分情報"), Description("ファイル、またはフォルダの総一致数を表示します（％）")]
		public String CountNone { get; set; }

		/// <summary>
		/// 変更された数を表示する。
		/// </summary>
		[PropertyDisplayName("不一致"), ReadOnly(true), Category("2. 差分情報"), Description("ファイル、またはフォルダの総不一致数を表示します（％）")]
		public String CountChange { get; set; }

		/// <summary>
		/// 追加された数を表示する。
		/// </summary>
		[PropertyDisplayName("追加")]
		[ReadOnly(true), Category("2. 差分情報"), Description("ファイル、またはフォルダの総追加数を表示します（％）")]
		public String CountAdd { get; set; }

		/// <summary>
		/// 削除された数を表示する。
		/// </summary>
		[PropertyDisplayName("削除"), ReadOnly(true), Category("2. 差分情報"), Description("ファイル、またはフォルダの総削除数を表示します（％）")]
		public String CountRemove { get; set;}

		/// <summary>
		/// ファイルMD5を表示する。
		/// </summary>
		[PropertyDisplayName("MD5"), ReadOnly(true), Category("3. ハッシュ値情報"), Description("ファイルのMD5を表示します")]
		public String MD5 { get; set; }

		/// <summary>
		/// ファイルSHA-1を表示する。
		/// </summary>
		[PropertyDisplayName("SHA1"), ReadOnly(true), Category("3. ハッシュ値情報"), Description("ファイルのSHA1を表示します")]
		public String SHA1 { get; set; }

		/// <summary>
		/// ファイルSHA-256を表示する。
		/// </summary>
		[PropertyDisplayName("SHA256"), ReadOnly(true), Category("3. ハッシュ値情報"), Description("ファイルのSHA256を表示します")]
		public String SHA256 { get; set; }

		/// <summary>
		/// ファイルSHA-512を表示する。
		/// </summary>
		[PropertyDisplayName("SHA512"), ReadOnly(true), Category("3. ハッシュ値情報"), Description("ファイルのSHA512を表示します")]
		public String SHA512 { get; set; }

		/// <summary>
		/// プロパティ情報を初期化する。
		/// </summary>
		public PropertyData(IViewer view, bool enable)
		{
			// The FileManager is used only for its name, path, size and date values; no difference
			// result is read from it.
			FileManager fileInfo = new FileManager(view.RootPath, DifferenceTypes.Null);
			
			this.Name = fileInfo.Name;
			this.Path = fileInfo.Path;
			this.Size = fileInfo.Size;
			this.DateCreate = fileInfo.CreateDate;
			this.DateModified = fileInfo.LastModified;
			this.DateAccess = fileInfo.AccessDate;

			// When enable is false the four difference properties are left null, so the grid shows
			// them empty.
			if (enable)
			{
				DifferenceInfo diff = view.DiffInfo;

				// The total is the sum of all four categories, so each percentage is that
				// category's share; for example, counts of 3, 1, 0 and 0 give a total of 4.
				var total = diff.CountNone + diff.CountContent + diff.CountExists + diff.CountNotExists;

				// With the example total of 4, a CountNone of 3 becomes "3 (75 %)" and a
				// CountContent of 1 becomes "1 (25 %)".
				this.CountNone = SetDiffInfoValue(total, diff.CountNone);
				this.CountChange = SetDiffInfoValue(total, diff.CountContent);
				this.CountAdd = SetDiffInfoValue(total, diff.CountExists);
				this.CountRemove = SetDiffInfoValue(total, diff.CountNotExists);
			}
			
			// ファイルのハッシュを作る
			if (System.IO.File.Exists(view.RootPath))
			{
				// Hashes are computed only when the root path is an existing file, so for a folder
				// the four hash properties stay null; each result is lowercased before display.
				this.MD5 = HashCode.CheckMD5(view.RootPath).ToLower();
				this.SHA1 = HashCode.CheckSHA1(view.RootPath).ToLower();
				this.SHA256 = HashCode.CheckSHA256(view.RootPath).ToLower();
				this.SHA512 = HashCode.CheckSHA512(view.RootPath).ToLower();
			}
		}

		/// <summary>
		/// 差分情報を整形する。
		/// </summary>
		/// <param name="total">総合計数</param>
		/// <param name="diff">差分数</param>
		private String SetDiffInfoValue(Double total, Double diff)
		{
			// A zero total yields a rate of 0 instead of dividing 0 by 0, which would produce NaN;
			// for example, 1 out of 3 gives 33.333… before rounding.
			var rate = (total == 0D) ? 0D : (diff / total) * 100D;
			return String.Format("{0} ({1} %)", diff, RateToRoundUp(rate, 2));
		}

		/// <summary>
		/// 指定した小数点以下を切り上げる。
		/// </summary>
		/// <param name="val">対象数</param>
		/// <param name="digit">指定小数点以下</param>
		private Double RateToRoundUp(Double val, Int32 digit)
		{
			// digit_val is 10 raised to digit, so two decimals scale the value by 100.
			double base_val, res_val, digit_val = Math.Pow(10, digit);
			
			// The product is rounded to 10 decimals first, so binary noise such as
			// 14.000000000000002 is not rounded up.
			base_val = Math.Round(val * digit_val, 10);
			
			// Positive values are raised with Ceiling and zero or negative values lowered with
			// Floor, so rounding moves away from zero; 33.333… becomes 3333.33… after scaling,
			// then 3334.
			if (0 < val)
				res_val = Math.Ceiling(base_val);
			else
				res_val = Math.Floor(base_val);
			
			// Scaling back down turns 3334 into 33.34, the value shown in the percentage text.
			return (res_val / digit_val);
		}
	}
}
