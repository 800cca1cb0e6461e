// 代替部品: Microsoft.Office.Interop.Excel（Excel 本体はここに無い）。
// Form1.ExcelCellsAndStyle.cs が呼ぶ部分だけ。ブックは C1.C1Excel の代替部品で読み、Range.Copy は
// Excel と同じくセル範囲を RTF の表・テキスト・ビットマップとしてクリップボードに置く。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.C1Excel;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Loads workbooks with the C1XLBook stub and turns A1 addresses into 0-based corners. On Copy
	/// it puts the cell values on the clipboard as an RTF table, tab-separated text and a grid
	/// bitmap.
	/// </summary>
	public class ApplicationClass
	{
		private readonly Workbooks workbooks = new Workbooks();
		public Workbooks Workbooks { get { return workbooks; } }
		public void Quit() { workbooks.CloseAll(); }
	}

	public class Workbooks
	{
		private readonly List<Workbook> open = new List<Workbook>();

		/// <summary>
		/// Every argument except fileName is ignored, so password and read-only options have no
		/// effect here, unlike in Excel.
		/// </summary>
		public Workbook Open(string fileName, object updateLinks, object readOnly, object format, object password,
			object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
			object notify, object converter, object addToMru, object local, object corruptLoad)
		{
			C1XLBook book = new C1XLBook();
			book.Load(fileName, true);
			Workbook wb = new Workbook(book);
			open.Add(wb);
			return wb;
		}

		internal void CloseAll()
		{
			foreach (Workbook wb in open) wb.Close(null, null, null);
			open.Clear();
		}
	}

	public class Workbook
	{
		private C1XLBook book;
		internal Workbook(C1XLBook book) { this.book = book; }

		public Sheets Sheets { get { return new Sheets(book); } }

		public void Close(object saveChanges, object fileName, object routeWorkbook)
		{
			if (book != null) book.Dispose();
			book = null;
		}
	}

	// Excel と同じく 1 から数える
	public class Sheets : IEnumerable
	{
		private readonly C1XLBook book;
		internal Sheets(C1XLBook book) { this.book = book; }

		/// <summary>
		/// Only a number works here. Excel also accepts a sheet name, which would fail in
		/// Convert.ToInt32.
		/// </summary>
		public object this[object index] { get { return new Worksheet(book.Sheets[Convert.ToInt32(index) - 1]); } }

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < book.Sheets.Count; i++) yield return new Worksheet(book.Sheets[i]);
		}
	}

	public class Worksheet
	{
		private readonly XLSheet sheet;
		internal Worksheet(XLSheet sheet) { this.sheet = sheet; }

		public string Name { get { return sheet.Name; } }

		public Range get_Range(object cell1, object cell2)
		{
			int r1, c1, r2, c2;
			ParseCell(Convert.ToString(cell1), out r1, out c1);
			ParseCell(cell2 == null || cell2 == Type.Missing ? Convert.ToString(cell1) : Convert.ToString(cell2), out r2, out c2);
			return new Range(sheet, Math.Min(r1, r2), Math.Min(c1, c2), Math.Max(r1, r2), Math.Max(c1, c2));
		}

		// "B3" → 行 2, 列 1（0 始まり）
		internal static void ParseCell(string address, out int row, out int col)
		{
			address = address.Trim().Replace("$", "").ToUpperInvariant();
			int i = 0;
			col = 0;
			while (i < address.Length && char.IsLetter(address[i])) col = col * 26 + (address[i++] - 'A' + 1);
			if (i == 0 || i == address.Length) throw new ArgumentException("セル番地が不正です: " + address);
			row = int.Parse(address.Substring(i)) - 1;
			col -= 1;
		}
	}

	public class Range
	{
		private readonly XLSheet sheet;
		private readonly int top, left, bottom, right;

		internal Range(XLSheet sheet, int top, int left, int bottom, int right)
		{
			this.sheet = sheet;
			this.top = top;
			this.left = left;
			this.bottom = bottom;
			this.right = right;
		}

		/// <summary>
		/// destination is ignored and the clipboard is always written, whereas Excel pastes
		/// straight into a destination range when one is given.
		/// </summary>
		public object Copy(object destination)
		{
			List<string[]> rows = new List<string[]>();
			for (int r = top; r <= bottom; r++)
			{
				string[] cells = new string[right - left + 1];
				for (int c = left; c <= right; c++) cells[c - left] = Convert.ToString(sheet[r, c].Value);
				rows.Add(cells);
			}
			DataObject data = new DataObject();
			data.SetData(DataFormats.Rtf, ToRtf(rows));
			StringBuilder text = new StringBuilder();
			foreach (string[] cells in rows) text.Append(string.Join("\t", cells)).Append("\r\n");
			data.SetData(DataFormats.UnicodeText, text.ToString());
			data.SetData(DataFormats.Bitmap, ToBitmap(rows));
			Clipboard.SetDataObject(data, true);
			return true;
		}

		private static string ToRtf(List<string[]> rows)
		{
			StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 IPAGothic;}}\f0\fs20 ");
			foreach (string[] cells in rows)
			{
				sb.Append(@"\trowd");
				for (int c = 1; c <= cells.Length; c++) sb.Append(@"\cellx").Append(c * 1500);
				foreach (string cell in cells) sb.Append(@"\intbl ").Append(Escape(cell)).Append(@"\cell");
				sb.Append(@"\row ");
			}
			return sb.Append("}").ToString();
		}

		private static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in s)
			{
				if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch);
				else if (ch > 127) sb.Append(@"\u").Append((int)(short)ch).Append('?');
				else sb.Append(ch);
			}
			return sb.ToString();
		}

		private static Bitmap ToBitmap(List<string[]> rows)
		{
			const int cw = 100, ch = 20;
			int cols = rows.Count == 0 ? 1 : rows[0].Length;
			Bitmap bmp = new Bitmap(cols * cw + 1, rows.Count * ch + 1);
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, 10))
			{
				g.Clear(Color.White);
				for (int r = 0; r < rows.Count; r++)
					for (int c = 0; c < rows[r].Length; c++)
					{
						g.DrawRectangle(Pens.Gray, c * cw, r * ch, cw, ch);
						g.DrawString(rows[r][c], font, Brushes.Black, new RectangleF(c * cw + 2, r * ch + 2, cw - 4, ch - 4));
					}
			}
			return bmp;
		}
	}
}
