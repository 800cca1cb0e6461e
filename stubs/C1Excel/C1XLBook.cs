// 代替部品: ComponentOne C1.C1Excel の C1XLBook。読み書きは NPOI に任せる。
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace C1.C1Excel
{
	public enum FileFormat { Default, Biff8, OpenXml }

	/// <summary>
	/// A new book here has no workbook and a null Sheets until Load is called, unlike
	/// ComponentOne's C1XLBook, which starts with one empty sheet.
	/// </summary>
	public class C1XLBook : System.ComponentModel.Component
	{
		internal IWorkbook Workbook;
		private XLSheetCollection sheets;

		public XLSheetCollection Sheets { get { return sheets; } }

		/// <summary>
		/// fillSheets is ignored here and every cell is read, whereas in ComponentOne's C1XLBook
		/// false loads only the sheet names.
		/// </summary>
		public void Load(string fileName, bool fillSheets)
		{
			Load(fileName, fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? FileFormat.OpenXml : FileFormat.Biff8, fillSheets);
		}

		public void Load(string fileName, FileFormat format, bool fillSheets)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				Workbook = format == FileFormat.OpenXml ? (IWorkbook)new XSSFWorkbook(fs) : new HSSFWorkbook(fs);
			sheets = new XLSheetCollection(this);
		}

		public void Save(string fileName)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				Workbook.Write(fs, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Workbook != null) Workbook.Close();
			Workbook = null;
			sheets = null;
			base.Dispose(disposing);
		}
	}

	public class XLSheetCollection
	{
		private readonly C1XLBook book;
		internal XLSheetCollection(C1XLBook book) { this.book = book; }

		public int Count { get { return book.Workbook.NumberOfSheets; } }
		public int IndexOf(string name) { return book.Workbook.GetSheetIndex(name); }
		public XLSheet this[int index] { get { return new XLSheet(book.Workbook.GetSheetAt(index)); } }
	}

	public class XLSheet
	{
		internal readonly ISheet Sheet;
		internal XLSheet(ISheet sheet) { Sheet = sheet; }

		public string Name { get { return Sheet.SheetName; } }
		public XLCell this[int row, int col] { get { return new XLCell(Sheet, row, col); } }
	}

	public class XLCell
	{
		private readonly ISheet sheet;
		private readonly int row, col;
		internal XLCell(ISheet sheet, int row, int col)
		{
			this.sheet = sheet;
			this.row = row;
			this.col = col;
		}

		private ICell Cell(bool create)
		{
			IRow r = sheet.GetRow(row) ?? (create ? sheet.CreateRow(row) : null);
			if (r == null) return null;
			return r.GetCell(col) ?? (create ? r.CreateCell(col) : null);
		}

		public object Value
		{
			get
			{
				ICell c = Cell(false);
				if (c == null) return null;
				CellType t = c.CellType == CellType.Formula ? c.CachedFormulaResultType : c.CellType;
				switch (t)
				{
					case CellType.String: return c.StringCellValue;
					case CellType.Boolean: return c.BooleanCellValue;
					case CellType.Numeric:
						if (DateUtil.IsCellDateFormatted(c)) return c.DateCellValue;
						return c.NumericCellValue;
					default: return null;
				}
			}
			set
			{
				ICell c = Cell(true);
				if (value == null) c.SetBlank();
				else if (value is DateTime) c.SetCellValue((DateTime)value);
				else if (value is bool) c.SetCellValue((bool)value);
				else if (value is string) c.SetCellValue((string)value);
				else if (value is IConvertible) c.SetCellValue(Convert.ToDouble(value));
				else c.SetCellValue(value.ToString());
			}
		}
	}
}
