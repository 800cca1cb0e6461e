/*
 * Covers the macro grid, where each row describes one item to place. Column 1 holds the type, 2
 * the fill or mark, 3 to 6 the rectangle, 7 the question, 8 to 10 the font, pen and size strings,
 * 11 a cell reference, 12 the input mode and 13 the page. MakeRow fills a row from the current
 * rectangle and format through btnCopyToGrid. Running a row asks its question, places the item as
 * the matching placing button would and moves to the next row. Grid editing, the shift-click
 * editors, the macro file and the page checks are covered too.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1FlexGrid;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	// マクロのグリッドの仕事
	public class MacroTests
	{
		/// <summary>
		/// One of each of the twelve row types, in the order the repeat test expects their rendered
		/// objects.
		/// </summary>
		private static readonly string[] Types = { "文字列左", "文字列中", "文字列右", "縦一行", "縦一行下揃", "均等文字左", "均等文字右", "リッチテキスト", "直線", "矩形", "円楕円", "チェックＭｋ" };

		// 行 row に種類 type の行を作る（btnCopyToGrid で今の矩形と書式を移す）
		private static void MakeRow(Form1 form, int row, string type, decimal y)
		{
			C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
			flex.Row = row;
			flex[row, 1] = type;
			// The question is 質問 plus the row number, so AnswerQuestions replies 質問1答 and so on.
			flex[row, 7] = "質問" + row;
			Ui.SetRect(form, 20, y, 120, y + 10);
			Ui.WhenMessage("行目に座標", "はい");
			Ui.Click(form, "btnCopyToGrid");
		}

		private static void AnswerQuestions(int count)
		{
			// Registers count replies, one for each question the run will ask.
			for (int i = 0; i < count; i++)
				Ui.When<richDialog>(d =>
				{
					RichTextBox box = Ui.All(d).OfType<RichTextBox>().First();
					box.Text = d.question + "答";
					d.DialogResult = DialogResult.OK;
				});
		}

		[Fact]
		public void RepeatRunsEveryTypeLikeThePlacingJobs()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				SessionState.C1checkmark = 2;
				SessionState.C1CheckPt = 12;
				// Row r is placed at y 20r, so row 10, the rectangle, sits at Y 200.
				for (int i = 0; i < Types.Length; i++) MakeRow(form, i + 1, Types[i], 20 + i * 20);
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				// Each copy moves the selection down, leaving it on row 13 after twelve rows.
				Assert.Equal(13, flex.Row);
				// An even-text row is stored with the default fill ' ' and count 10. The check row
				// stores mark 2 as レ with size 12.
				Assert.Equal("' '10", flex[6, 2]);
				Assert.Equal("レ,12", flex[12, 2]);
				Assert.Equal(40m, flex[2, 4]);

				flex.Row = 1;
				// Eight rows ask a question: the three strings, the two vertical rows, the two
				// even-text rows and the rich text. The shapes and the check mark ask nothing.
				AnswerQuestions(8);
				Ui.Click(form, "oneLineRepeat");
				C1PrintDocument doc = Ui.Doc(form);
				string[] names = Enumerable.Range(0, doc.Body.Children.Count).Select(i => doc.Body.Children[i].GetType().Name).ToArray();
				// 文字列３つ、縦一行は２層ずつ、均等文字は 10 字ずつ、リッチテキスト、直線、矩形、円、チェック
				Assert.Equal(3 + 4 + 20 + 5, names.Length);
				Assert.Equal("質問1答", ((RenderText)doc.Body.Children[0]).Text);
				Assert.Equal(AlignHorzEnum.Right, doc.Body.Children[2].Style.TextAlignHorz);
				// Children 3 and 4 are the two layers of the first vertical row, and the second is
				// turned 270°.
				Assert.Equal(270, doc.Body.Children[4].Style.TextAngle);
				// After 27 text objects (3 + 4 + 20) come the rich text, line, rectangle, arc and
				// check mark. Mark 2 is drawn as P.
				Assert.Equal(new[] { "RenderRichText", "RenderLine", "RenderRectangle", "RenderArc", "RenderText" }, names.Skip(27));
				Assert.Equal(200, doc.Body.Children[29].Y.Value, 1);
				Assert.Equal("P", ((RenderText)doc.Body.Children[31]).Text);
				// Every placed object is also tracked in listRender.
				Assert.Equal(doc.Body.Children.Count, SessionState.listRender.Count);
			});
		}

		[Fact]
		public void OneLineAsksTheQuestionAndMovesToTheNextRow()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				MakeRow(form, 1, "文字列左", 30);
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				flex.Row = 1;
				string asked = null;
				Ui.When<richDialog>(d =>
				{
					asked = d.question;
					// Cancelling the question places nothing and leaves the row in place.
					d.DialogResult = DialogResult.Cancel;
				});
				Ui.Click(form, "oneLine");
				Assert.Equal("質問1", asked);
				Assert.Equal(0, Ui.Doc(form).Body.Children.Count);

				AnswerQuestions(1);
				Ui.Click(form, "oneLine");
				RenderObject ro = Ui.Doc(form).Body.Children[0];
				// The rectangle 20..120 × 30..40 becomes X 20, Y 30, width 100 and height 10.
				Assert.Equal(new[] { 20.0, 30, 100, 10 }, new[] { ro.X.Value, ro.Y.Value, ro.Width.Value, ro.Height.Value });
				Assert.Equal(2, flex.Row);

				// 均等字数に ' が２つ無い行は、１行実行でも連続実行でも置かずに止まる
				MakeRow(form, 2, "均等文字左", 50);
				// A count of 10 without a quoted fill character is rejected.
				flex[2, 2] = "10";
				flex.Row = 2;
				Ui.Click(form, "oneLine");
				Assert.False(SessionState.execFlag);
				// The repeat asks whether to start at the current row. It stops on row 2 again, so
				// the count stays 1 and the row does not move.
				Ui.WhenMessage("行目から開始しますか", "はい");
				Ui.Click(form, "oneLineRepeat");
				Assert.Equal(1, Ui.Doc(form).Body.Children.Count);
				Assert.Equal(2, flex.Row);
			});
		}

		[Fact]
		public void GridRowsAreAddedInsertedRemovedAndCleared()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				int rows = flex.Rows.Count;
				MakeRow(form, 1, "直線", 30);
				MakeRow(form, 2, "矩形", 50);
				// Adding appends one empty row.
				Ui.Click(form, "btnAddRow");
				Assert.Equal(rows + 1, flex.Rows.Count);
				flex.Row = 2;
				// Inserting at row 2 pushes 矩形 down to row 3.
				Ui.Click(form, "btnInsertRow");
				Assert.Null(flex[2, 1]);
				Assert.Equal("矩形", flex[3, 1]);
				flex.Row = 1;
				Ui.WhenMessage("1 行目を削除", "はい");
				// Removing row 1 drops 直線 and moves the empty inserted row and 矩形 up.
				Ui.Click(form, "btnRemoveRow");
				Assert.Null(flex[1, 1]);
				Assert.Equal("矩形", flex[2, 1]);

				// 座標だけを移す
				flex.Row = 2;
				Ui.SetRect(form, 11, 12, 13, 14);
				// button51_Click copies the rectangle 11, 12, 13, 14 into columns 3 to 6 and
				// leaves the type alone.
				Ui.Click(form, "button51_Click");
				Assert.Equal(new object[] { 11m, 12m, 13m, 14m, "矩形" }, new[] { flex[2, 3], flex[2, 4], flex[2, 5], flex[2, 6], flex[2, 1] });

				Ui.WhenMessage("マクロ消去しますか", "Yes");
				// Clearing empties the data rows but keeps the header row.
				Ui.Click(form, "btnGridClear");
				Assert.Null(flex[2, 1]);
				Assert.Equal("タイプ", flex[0, 1]);
			});
		}

		[Fact]
		public void RowChangeShowsTheCellAndClickShowsTheRectangle()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				// The dash style is set before the copy so that column 9 records Dash.
				SessionState.C1lfDashStyle = DashStyle.Dash;
				MakeRow(form, 1, "矩形", 60);
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				flex.Row = 1;
				flex.Col = 9;
				Assert.Equal("線幅:0.3mm 線色:0,0,0 線種:Dash 角半径:0mm", Ui.Get<TextBox>(form, "textBox3").Text);
				Assert.Equal("1 行", Ui.Get<TextBox>(form, "textBox4").Text);
				flex.Col = 3;
				Ui.Click(form, "flex_Click");
				PointF scroll = Ui.Preview(form).c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				// Clicking a coordinate column scrolls the preview so the rectangle's top at 60 mm
				// shows 10 mm below the top edge. At about 3.78 pixels per mm, 50 mm gives −189.
				Assert.Equal(-(60 - 10) * 3.78, scroll.Y, 0);
			});
		}

		[Fact]
		public void ShiftClickEditsTheRowCells()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				//始めから種類と大きさがある
				MakeRow(form, 1, "チェックＭｋ", 60);
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				flex.Row = 1;
				// Shift-clicking a column opens that column's editor and writes its result back to
				// the row.
				Action<int> shiftClick = col => { flex.Col = col; Ui.Hold(Keys.Shift, () => Ui.Click(form, "flex_Click")); };

				Ui.When<markDialog>(d => { Ui.All(d).OfType<ComboBox>().First().SelectedIndex = 4; d.DialogResult = DialogResult.OK; });
				shiftClick(2);
				Assert.StartsWith("○,", (string)flex[1, 2]);

				Ui.When<inputDialog>(d => { Ui.All(d).OfType<TextBox>().First().Text = "日付は？"; d.DialogResult = DialogResult.OK; });
				shiftClick(7);
				Assert.Equal("日付は？", flex[1, 7]);

				Ui.When<penDialog>(d => { d.C1lfWidth = "0.5mm"; d.C1lfDashStyle = DashStyle.DashDot; d.DialogResult = DialogResult.OK; });
				shiftClick(9);
				// The pen cell is width_colour_dash_radius, separated by underscores.
				Assert.Equal("0.5mm_0,0,0_DashDot_0mm", flex[1, 9]);
				// 読み戻しても同じ線種
				Ui.When<penDialog>(d => { Assert.Equal(DashStyle.DashDot, d.C1lfDashStyle); d.DialogResult = DialogResult.Cancel; });
				shiftClick(9);

				Ui.When<jikanDialog>(d => { Ui.All(d).OfType<NumericUpDown>().First().Value = 140; d.DialogResult = DialogResult.OK; });
				shiftClick(10);
				Assert.Equal("140_0mm_100", flex[1, 10]);

				Ui.When<IME>(d => { Ui.All(d).OfType<ComboBox>().First().SelectedIndex = 2; d.DialogResult = DialogResult.OK; });
				shiftClick(12);
				Assert.Equal("あ", flex[1, 12]);

				Ui.WhenMessage("均等幅フォントだけ", "いいえ");
				Ui.WhenDialogOk();
				shiftClick(8);
				// The fixed-width-font prompt is answered no and the font dialog is accepted. The
				// cell starts with font_size_colour_.
				Assert.StartsWith("IPAGothic_12_0,0,0_", (string)flex[1, 8]);
			});
		}

		[Fact]
		public void MacroFileRoundTripAndOldTwelveFieldFiles()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				MakeRow(form, 1, "文字列左", 30);
				MakeRow(form, 2, "矩形", 50);
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				object[] row2 = Enumerable.Range(1, 13).Select(c => flex[2, c]).ToArray();
				// グリッドの最後の行まで埋まっている
				flex.Rows.Count = 3;
				string file = Path.Combine(Path.GetTempPath(), "macro-test.C1M");
				File.Delete(file);
				Ui.WhenFile(file);
				Ui.Click(form, "btnMacroSave");
				// The file is read with code page 932, the encoding the test also writes it with.
				Assert.Equal(2, File.ReadAllLines(file, Encoding.GetEncoding(932)).Length);

				Ui.WhenMessage("マクロ消去しますか", "Yes");
				Ui.Click(form, "btnGridClear");
				Ui.WhenFile(file);
				Ui.Click(form, "btnMacroLoad");
				Assert.Equal(row2, Enumerable.Range(1, 13).Select(c => flex[2, c]).ToArray());
				Assert.Equal(50m, flex[2, 4]);

				// 12 項目の古いファイル（Pg の欄が無い）も読め、漢の欄を保ち、Pg の欄は "0" になる
				File.WriteAllLines(file, new[] { "直線|| 10| 20| 30| 40|q|IPAGothic_12_0,0,0_  _  _  _  |0.3mm_0,0,0_Solid_0mm|100_0mm_100||あ" }, Encoding.GetEncoding(932));
				Ui.WhenFile(file);
				Ui.Click(form, "btnMacroLoad");
				Assert.Equal("直線", flex[1, 1]);
				Assert.Equal(20m, flex[1, 4]);
				Assert.Equal("あ", flex[1, 12]);
				Assert.Equal("0", flex[1, 13]);
			});
		}

		[Fact]
		public void MacroPagesAreCheckedAgainstTheDocument()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				MakeRow(form, 1, "直線", 30);
				MakeRow(form, 2, "矩形", 50);
				C1FlexGrid flex = Ui.Get<C1FlexGrid>(form, "flex");
				flex[2, 13] = "2";
				// maxOfFlexPage is the highest page in column 13. checkMaxPage is false while the
				// document has fewer pages than that and true once a page is added.
				Assert.Equal(2, Ui.Call(form, "maxOfFlexPage"));
				Assert.Equal(false, Ui.Call(form, "checkMaxPage"));
				form.c1PageAdd();
				Assert.Equal(true, Ui.Call(form, "checkMaxPage"));

				// ２ページ目の行は２ページ目に置かれる
				flex.Row = 2;
				Ui.Click(form, "oneLine");
				C1PrintDocument doc = Ui.Doc(form);
				// The added page begins with a RenderEmpty break, and the page 2 rectangle is
				// placed after it.
				Assert.IsType<RenderEmpty>(doc.Body.Children[0]);
				Assert.IsType<RenderRectangle>(doc.Body.Children[1]);

				// 最後のページより後のページの行: 知らせて、実行中の印を残さない
				flex[1, 13] = "3";
				flex.Row = 1;
				Ui.Click(form, "oneLine");
				Assert.Contains(Ui.Messages, m => m.Contains("1行のページの設定が違います"));
				Assert.False(SessionState.execFlag);
				// The document still holds only the break and the rectangle.
				Assert.Equal(2, doc.Body.Children.Count);
			});
		}
	}
}
