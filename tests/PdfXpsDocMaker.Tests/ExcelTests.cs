/*
 * Drives the main form through its Excel jobs against a small workbook written with NPOI. The jobs
 * are choosing a cell or range for the grid's content column, running the Excel macro that places
 * each row's cell text, printing flagged rows one by one and marking them, and reading and writing
 * cell references directly. Each test builds grid rows with MakeRow and then clicks the form's
 * handlers. Replies to prompts, file pickers and dialogs are registered before the click that
 * raises them. Results are checked on the grid, the preview document, the printed file and the
 * workbook on disk.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1FlexGrid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	// Excel の仕事: セルの指定、Excel マクロ実行、個別印刷
	public class ExcelTests
	{
		// Sheet1: 1 行目は見出し、2・3 行目は B に名前、D に印刷の旗
		private static string MakeBook()
		{
			// Every call rewrites the same temp file, so calling it again restores the original
			// flag values. All cells, the D flags included, are stored as text.
			string file = Path.Combine(Path.GetTempPath(), "excel-test.xls");
			HSSFWorkbook book = new HSSFWorkbook();
			ISheet sheet = book.CreateSheet("Sheet1");
			string[][] rows = { new[] { "番号", "名前", "住所", "旗" }, new[] { "1", "山田", "東京", "1" }, new[] { "2", "佐藤", "大阪", "0" } };
			for (int r = 0; r < rows.Length; r++)
			{
				IRow row = sheet.CreateRow(r);
				for (int c = 0; c < 4; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
			}
			using (FileStream fs = File.Create(file)) book.Write(fs);
			return file;
		}

		private static void MakeRow(Form1 form, int row, string type, string cell)
		{
			C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
			flex.Row = row;
			flex[row, 1] = type;
			// Row r gets the rectangle x 20..120, y 20r..20r+10. Row 1 therefore lands at Y 20 and
			// row 2 at Y 40, the values the macro test checks.
			Ui.SetRect(form, 20, 20 * row, 120, 20 * row + 10);
			// The reply to the coordinate prompt is registered before the click that raises it.
			Ui.WhenMessage("行目に座標", "はい");
			Ui.Click(form, "btnCopyToGrid");
			// The cell reference goes into column 11 only after the copy has filled the row.
			flex[row, 11] = cell;
		}

		[Fact]
		public void ShiftClickOnTheContentColumnChoosesACellOrARange()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				// The workbook and sheet name are set in the session before the shift-click that
				// opens the cell dialog on them.
				SessionState.C1ExcelName = MakeBook();
				SessionState.C1SheetName = "Sheet1";
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				MakeRow(form, 1, "文字列左", "");
				MakeRow(form, 2, "Excelレンジ", "");
				foreach (int row in new[] { 1, 2 })
				{
					flex.Row = row;
					flex.Col = 11;
					Ui.When<selExcelDialog>(d =>
					{
						TextBox[] t = Ui.All(d).OfType<TextBox>().ToArray();
						// Both rows get B3 and C4. The text row keeps only the first cell, and the
						// range row keeps both joined with a hyphen.
						t[1].Text = "B3";
						t[2].Text = "C4";
						d.DialogResult = DialogResult.OK;
					});
					Ui.Hold(Keys.Shift, () => Ui.Click(form, "flex_Click"));
				}
				Assert.Equal("c(Sheet1,B3)", flex[1, 11]);
				Assert.Equal("c(Sheet1,B3-C4)", flex[2, 11]);
			});
		}

		[Fact]
		public void ExcelMacroPlacesEachRowsCellTextAndRange()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				string book = MakeBook();
				MakeRow(form, 1, "文字列左", "c(Sheet1,B2)");
				MakeRow(form, 2, "Excelレンジ", "c(Sheet1,B2-C3)");
				// 無いシート、短い均等字数、大きさの無いチェックの行は置かずに次へ進む
				MakeRow(form, 3, "Excelレンジ", "c(Other,B2-C3)");
				MakeRow(form, 4, "均等文字左", "c(Sheet1,B2)");
				MakeRow(form, 5, "チェックＭｋ", "c(Sheet1,B2)");
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				// Row 4 has a fill character but no count, and row 5 has a size that is not a
				// number.
				flex[4, 2] = "'*'";
				flex[5, 2] = "x";
				Ui.WhenFile(book);
				Ui.Click(form, "btnExecExcel");
				C1PrintDocument doc = Ui.Doc(form);
				// Only rows 1 and 2 are placed, and the wrong-sheet row is reported in a message.
				Assert.Equal(2, doc.Body.Children.Count);
				Assert.Contains(Ui.Messages, m => m.Contains("セルの指定が違います"));
				Assert.Equal("山田", ((RenderText)doc.Body.Children[0]).Text);
				Assert.Equal(20, doc.Body.Children[0].Y.Value, 1);
				RenderRichText range = (RenderRichText)doc.Body.Children[1];
				Assert.Equal(40, range.Y.Value, 1);
				RichTextBox read = new RichTextBox { Rtf = range.Rtf };
				// If the RichTextBox does not yield 東京, each \'XXXX four-hex-digit escape in the
				// raw RTF is turned into its character before searching.
				Assert.Contains("東京", read.Text.Contains("東京") ? read.Text : System.Text.RegularExpressions.Regex.Replace(range.Rtf, @"\\'([0-9A-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString()));
			});
		}

		[Fact]
		public void IndividualPrintPrintsFlaggedRowsAndMarksThem()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				string book = MakeBook();
				MakeRow(form, 1, "文字列左", "c(Sheet1,B2)");
				// 均等文字右は行の埋め字で詰める
				MakeRow(form, 2, "均等文字右", "c(Sheet1,B2)");
				Ui.Get<C1FlexGrid>(form, "flex")[2, 2] = "'＊'5";
				// 初めての起動でシート名も埋め字もなく、前の実行はキャンセルで終わった
				SessionState.C1SheetName = null;
				SessionState.M1fillChar = null;
				SessionState.returnFlag = true;
				string output = Path.Combine(Path.GetTempPath(), "excel-print.ps");
				// Deleting first makes the Exists check show that this run printed.
				File.Delete(output);
				// The private printer settings are swapped for print-to-file, so printing writes a
				// PostScript file instead of reaching a printer.
				typeof(Form1).GetField("PrinterSettingsFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.SetValue(form, new PrinterSettings { PrintToFile = true, PrintFileName = output });
				// B2〜B3 の名前を、旗の列 D を見て印刷する
				Action printBook = () =>
				{
					Ui.WhenMessage("合致していますか", "Yes");
					Ui.WhenFile(book);
					Ui.When<selExcelDialog>(d =>
					{
						TextBox[] t = Ui.All(d).OfType<TextBox>().ToArray();
						t[1].Text = "B2";
						t[2].Text = "D3";
						Ui.All(d).OfType<ComboBox>().Last().SelectedIndex = 0;
						d.DialogResult = DialogResult.OK;
					});
					Ui.Click(form, "button61_Click");
				};
				printBook();
				Assert.True(File.Exists(output));
				// Each PostScript page starts a line with %%Page:. One match means only the B2
				// row, whose flag is 1, was printed.
				Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(output), "^%%Page: ", System.Text.RegularExpressions.RegexOptions.Multiline).Count);
				using (FileStream fs = File.OpenRead(book))
				{
					ISheet sheet = new HSSFWorkbook(fs).GetSheet("Sheet1");
					// The printed row's flag goes from the text 1 to the number 2, while the
					// unprinted row keeps its text 0.
					Assert.Equal(2, sheet.GetRow(1).GetCell(3).NumericCellValue);
					Assert.Equal("0", sheet.GetRow(2).GetCell(3).StringCellValue);
				}
				// 印刷した行の項目はマーク後の分として消える
				Assert.Equal(0, Ui.Doc(form).Body.Children.Count);
				Ui.Click(form, "button50_Click");
				Assert.True(SessionState.canceled);

				// 何も置かれない行で止まっても、ボタンを戻し Excel マクロの状態を終える
				MakeBook();
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				flex[1, 11] = "c(Sheet1,E2)";
				flex[2, 11] = "";
				printBook();
				Assert.True(Ui.Get<Button>(form, "button37").Enabled);
				Assert.False(SessionState.ExcelMacro);
			});
		}

		[Fact]
		public void CellReferencesAreReadAndWritten()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				string book = MakeBook();
				// cellString reads through SessionState.wb, so the book is loaded before the
				// calls.
				SessionState.wb.Load(book, true);
				SessionState.C1SheetName = "Sheet1";
				// A reference needs the c( ) form, an existing sheet and a letter column. Each
				// broken case below returns an empty string.
				Assert.Equal("大阪", Ui.Call(form, "cellString", "c(Sheet1,C3)"));
				Assert.Equal("", Ui.Call(form, "cellString", "Sheet1,C3"));
				Assert.Equal("", Ui.Call(form, "cellString", "c(Other,C3)"));
				Assert.Equal("", Ui.Call(form, "cellString", "c(Sheet1,13)"));
				// cellStringN takes the column from the reference and the row from the argument,
				// so column B with row 3 reads 佐藤.
				Assert.Equal("佐藤", Ui.Call(form, "cellStringN", "c(Sheet1,B2)", 3));
				Assert.Equal("", Ui.Call(form, "cellStringN", "c(Sheet1,#2)", 3));
				// Writes 2 into D3. Saving, disposing and reloading proves the value reached the
				// file, and D1 with row 3 reads it back.
				Ui.Call(form, "cellSet3", "D", 3, 2);
				SessionState.wb.Save(book);
				SessionState.wb.Dispose();
				SessionState.wb.Load(book, true);
				Assert.Equal("2", Ui.Call(form, "cellStringN", "c(Sheet1,D1)", 3));
				SessionState.wb.Dispose();
			});
		}
	}
}
