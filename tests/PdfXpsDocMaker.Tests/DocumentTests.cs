/*
 * Drives Form1 through the Ui helpers and checks that the document body, SessionState.listRender
 * and the page counters stay in step after each operation. Most tests start from TwoPages, whose
 * body holds text, a rectangle, a page break and an arc. Dialog answers are registered with
 * WhenMessage, WhenFile, WhenList or When before the click that opens the dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	// 文書の仕事: 保存・読込、消去、削除、移動、ページ挿入、挿入予定箇所、マーク、表示リセット、終了
	public class DocumentTests
	{
		// 1 ページ目に文字列と矩形、改ページ、2 ページ目に円、下絵つきの文書
		private static Form1 TwoPages()
		{
			Form1 form = Ui.StartForm1();
			Ui.Get<RichTextBox>(form, "richTextBox1").Text = "一頁目";
			Ui.SetRect(form, 20, 20, 120, 40);
			Ui.Click(form, "btnRenderText");
			Ui.SetRect(form, 20, 50, 120, 80);
			Ui.Click(form, "btnRectangle");
			form.c1PageAdd();
			// Shows the second page (index 1) before the pie is drawn; the tests then expect the
			// arc as the fourth body child, after the page break.
			Ui.Preview(form).c1PrintPreviewControl1.PreviewPane.StartPageIdx = 1;
			Ui.SetRect(form, 30, 30, 60, 60);
			Ui.Click(form, "btnPie");
			return form;
		}

		private static void AssertListMatchesBody(C1PrintDocument doc)
		{
			// The counts must match, and at each index a RenderEmpty child must face a list entry
			// beginning with 新ページ, so a list shifted by one entry fails.
			Assert.Equal(doc.Body.Children.Count, SessionState.listRender.Count);
			for (int i = 0; i < doc.Body.Children.Count; i++)
				Assert.Equal(doc.Body.Children[i] is RenderEmpty, SessionState.listRender[i].StartsWith("新ページ"));
		}

		[Fact]
		public void SaveClearAndLoadGiveTheSameDocument()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				C1PrintDocument doc = Ui.Doc(form);
				// A watermark 10 pixels wide lets the test see that clearing drops it and that
				// loading brings back the same image width.
				RenderImage water = new RenderImage { Image = new Bitmap(10, 10), Width = "210mm", Height = "297mm" };
				doc.PageLayout.Watermark = water;
				string file = Path.Combine(Path.GetTempPath(), "doc-test.C1D");
				// The list is copied before saving so that, after clearing and loading, it can be
				// compared entry by entry.
				string[] list = SessionState.listRender.ToArray();
				Ui.WhenFile(file);
				Ui.Click(form, "btnRenderSave");
				Assert.True(File.Exists(Path.ChangeExtension(file, ".C1L")));

				Ui.WhenMessage("全部消去", "はい");
				Ui.Click(form, "btnClearAll");
				Assert.Equal(0, doc.Body.Children.Count);
				Assert.Null(doc.PageLayout.Watermark);
				Assert.Equal(0, SessionState.lastPage);

				Ui.WhenFile(file);
				Ui.Click(form, "btnRenderLoad");
				Assert.Equal(list, SessionState.listRender.ToArray());
				// lastPage is 0 when the document is empty, 1 with the two pages back, and 2 with
				// three pages in the insert test.
				Assert.Equal(1, SessionState.lastPage);
				Assert.Equal(new[] { "RenderText", "RenderRectangle", "RenderEmpty", "RenderArc" }, Enumerable.Range(0, 4).Select(i => doc.Body.Children[i].GetType().Name));
				Assert.Equal("一頁目", ((RenderText)doc.Body.Children[0]).Text);
				Assert.Equal(30, doc.Body.Children[3].X.Value, 1);
				Assert.Equal(BreakEnum.Page, doc.Body.Children[2].BreakAfter);
				Assert.Equal(SessionState.C1lfColor, doc.Body.Children[1].Style.ShapeLine.Color);
				Assert.Equal(10, ((RenderImage)doc.PageLayout.Watermark).Image.Width);
				Assert.Equal(2, doc.PageCount);
			});
		}

		[Fact]
		public void EraseLastAndDeleteChosenKeepTheListInStep()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				C1PrintDocument doc = Ui.Doc(form);
				Ui.WhenMessage("最終のデータ消去", "はい");
				// Erasing the last item removes the arc, leaving 3 of the 4 children.
				Ui.Click(form, "btnEraseLastRender");
				Assert.Equal(3, doc.Body.Children.Count);
				AssertListMatchesBody(doc);

				// 文字列と改ページを選んで消す: ページも１つに戻り、枠は Old の４つの値に戻る
				SessionState.OldRenderX = "10mm"; SessionState.OldRenderY = "11mm"; SessionState.OldRenderX2 = "100mm"; SessionState.OldRenderY2 = "101mm";
				// Indices 0 and 2 are the text and the page break, so only the rectangle stays and
				// the document falls back to one page.
				Ui.WhenList(0, 2);
				Ui.Click(form, "btnDeleteRend");
				Preview preview = Ui.Preview(form);
				Assert.Equal(new decimal[] { 10, 11, 100, 101 }, new[] { preview.numericUpDown1.Value, preview.numericUpDown2.Value, preview.numericUpDown3.Value, preview.numericUpDown4.Value });
				Assert.Equal(new[] { "RenderRectangle" }, Enumerable.Range(0, doc.Body.Children.Count).Select(i => doc.Body.Children[i].GetType().Name));
				AssertListMatchesBody(doc);
				Assert.Equal(0, SessionState.lastPage);
				Assert.Equal(1, doc.PageCount);
			});
		}

		[Fact]
		public void AdjustLocationMovesTheChosenItem()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				C1PrintDocument doc = Ui.Doc(form);
				Ui.When<FormList>(f =>
				{
					// Item 1 is the rectangle drawn with SetRect(20, 50, 120, 80), so its Y shows
					// 50. The new corners 40,100 and 90,120 give a width of 50 and a height of 20.
					Ui.All(f).OfType<ListBox>().First().SetSelected(1, true);
					NumericUpDown[] n = Ui.All(f).OfType<NumericUpDown>().ToArray();
					Assert.Equal(50, n[1].Value);
					n[0].Value = 40; n[1].Value = 100; n[2].Value = 90; n[3].Value = 120;
					f.DialogResult = DialogResult.Yes;
				});
				Ui.Click(form, "adjustLocation");
				RenderObject moved = doc.Body.Children[1];
				Assert.IsType<RenderRectangle>(moved);
				Assert.Equal(new[] { 40.0, 100, 50, 20 }, new[] { moved.X.Value, moved.Y.Value, moved.Width.Value, moved.Height.Value });
				Assert.Equal("矩形　　　　　　 ｜ 040.0mm ｜ 100.0mm ｜ 090.0mm ｜ 120.0mm ｜ 矩形", SessionState.listRender[1]);
				AssertListMatchesBody(doc);
			});
		}

		[Fact]
		public void PageInsertAndInsertMarkPlaceWhereChosen()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				C1PrintDocument doc = Ui.Doc(form);
				// 何も選ばずに「はい」: 何もしない
				Ui.WhenList();
				Ui.Click(form, "pageInsert");
				Assert.Equal(4, doc.Body.Children.Count);
				// マーク後の挿入は、挿入した改ページの位置を記録する
				Ui.Click(form, "markUp");
				// Inserting a break at index 1 makes three pages, with lastPage at 2.
				Ui.WhenList(1);
				Ui.Click(form, "pageInsert");
				Assert.Equal(1, SessionState.macroStack.Peek());
				Assert.IsType<RenderEmpty>(doc.Body.Children[1]);
				Assert.Equal(2, SessionState.lastPage);
				Assert.Equal(3, doc.PageCount);
				Assert.Equal(2, (int)Ui.Call(form, "countPage"));

				Ui.WhenList(1);
				// With the insert mark at 1, the white rectangle drawn with Shift goes in at index
				// 1 and pushes the page break to index 2.
				Ui.Click(form, "setInsertMark");
				Assert.Equal(1, SessionState.insertPoint);
				Ui.SetRect(form, 100, 100, 150, 120);
				Ui.Hold(Keys.Shift, () => Ui.Click(form, "btnWhiteRectangle"));
				Assert.Equal(Color.White, doc.Body.Children[1].Style.ShapeFillColor);
				Assert.IsType<RenderEmpty>(doc.Body.Children[2]);
				AssertListMatchesBody(doc);
			});
		}

		[Fact]
		public void MarkUpThenEraseRemovesOnlyWhatCameAfter()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				C1PrintDocument doc = Ui.Doc(form);
				Ui.Click(form, "markUp");
				Ui.SetRect(form, 100, 100, 150, 120);
				Ui.Click(form, "btnRenderLine");
				Ui.Click(form, "btnRectangle");
				// The line and rectangle drawn after the mark bring the body to 6; the erase
				// answered Yes removes just those two.
				Assert.Equal(6, doc.Body.Children.Count);
				Ui.WhenMessage("マークアップ後", "Yes");
				Ui.Click(form, "button38_Click");
				Assert.Equal(new[] { "RenderText", "RenderRectangle", "RenderEmpty", "RenderArc" }, Enumerable.Range(0, doc.Body.Children.Count).Select(i => doc.Body.Children[i].GetType().Name));
				AssertListMatchesBody(doc);
			});
		}

		[Fact]
		public void ViewResetRebuildsThePreviewWithTheSameDocument()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				Preview old = Ui.Preview(form);
				// Without Shift, viewReset only shows a message mentioning the Shift key and keeps
				// the same preview.
				Ui.Click(form, "viewReset");
				Assert.Contains(Ui.Messages, m => m.Contains("shiftキー"));
				Assert.Same(old, Ui.Preview(form));

				Ui.WhenMessage("再作成しますか", "はい");
				// With Shift and a yes answer, a new preview replaces and disposes the old one,
				// while the document keeps its 4 children and 2 pages.
				Ui.Hold(Keys.Shift, () => Ui.Click(form, "viewReset"));
				Preview rebuilt = Ui.Preview(form);
				Assert.NotSame(old, rebuilt);
				Assert.True(old.IsDisposed && rebuilt.Visible);
				Assert.Equal(4, rebuilt.c1PrintDocument1.Body.Children.Count);
				Assert.Equal(2, rebuilt.c1PrintDocument1.PageCount);
				AssertListMatchesBody(rebuilt.c1PrintDocument1);

				// 一時ファイルに保存できないときは、知らせて今のプレビューと文書を残す
				File.Delete("tempGish$$264.C1D");
				Directory.CreateDirectory("tempGish$$264.C1D");
				try
				{
					Ui.WhenMessage("再作成しますか", "はい");
					Ui.Hold(Keys.Shift, () => Ui.Click(form, "viewReset"));
				}
				finally { Directory.Delete("tempGish$$264.C1D"); }
				Assert.Contains(Ui.Messages, m => m.Contains("エラーが発生しました"));
				Assert.Same(rebuilt, Ui.Preview(form));
				Assert.Equal(4, rebuilt.c1PrintDocument1.Body.Children.Count);
			});
		}

		[Fact]
		public void CtrlClickOnTheTitleShowsTheDebugButton()
		{
			Ui.Run(() =>
			{
				Form1 form = TwoPages();
				Button debug = Ui.Get<Button>(form, "button58");
				Ui.Click(form, "label3_Click");
				Assert.False(debug.Visible);
				// Only a click made while Control is held shows the hidden debug button.
				Ui.Hold(Keys.Control, () => Ui.Click(form, "label3_Click"));
				Assert.True(debug.Visible);
				Ui.Click(form, "button58_Click");
				Assert.Equal("M=00 P=02", Ui.Get<RichTextBox>(form, "richTextBox1").Text);
			});
		}

		[Fact]
		public void QuitAsksFirstAndCancelKeepsTheProgramOpen()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				// Cancel leaves the form open and visible; OK closes and disposes it.
				Ui.WhenMessage("プログラムを終了します", "Cancel");
				Ui.Click(form, "btnQuit");
				Assert.False(form.IsDisposed);
				Assert.True(form.Visible);
				Ui.WhenMessage("プログラムを終了します", "OK");
				Ui.Click(form, "btnQuit");
				Assert.True(form.IsDisposed);
			});
		}
	}
}
