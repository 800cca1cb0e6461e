/*
 * Checks what the placing buttons put into the preview document. PlacingTests covers aligned,
 * vertical and even text, rich text, check marks, lines and shapes. PageTests covers images,
 * watermarks, new pages, font size, area height and the preview window. Each test sets the
 * rectangle in millimetres, clicks a handler and inspects the body children. Where position
 * matters, it renders a page and measures where the ink falls, and InkOf renders one object alone
 * so other items cannot widen the box.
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
	// 配置の仕事（文書エンジンとプレビュー）
	public class PlacingTests
	{
		private static RectangleF InkOf(RenderObject ro, C1PrintDocument doc)
		{
			C1PrintDocument one = new C1PrintDocument();
			one.Body.Children.Add(ro);
			one.Generate();
			return Ui.Ink(Ui.RenderPage(one, 0));
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		[InlineData(5)]
		[InlineData(6)]
		public void RenderTextPlacesEveryAlignmentInTheRectangle(int alignment)
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				// Alignments 0 to 2 are left, centre and right. 3 and 4 lay the lines out as
				// vertical columns, and 5 and 6 as one vertical column in two layers.
				SessionState.C1alignment = alignment;
				Ui.SetRect(form, 20, 30, 120, 90);
				Ui.Get<RichTextBox>(form, "richTextBox1").Text = "あいう\r\nかき";
				Ui.Click(form, "btnRenderText");

				C1PrintDocument doc = Ui.Doc(form);
				RenderText first = (RenderText)doc.Body.Children[0];
				// Ink is measured in millimetres on the rendered page, so it compares directly
				// with the rectangle 20..120 × 30..90.
				RectangleF ink = Ui.Ink(Ui.RenderPage(doc, 0));
				Assert.Equal(20, first.X.Value, 1);
				Assert.Equal(100, first.Width.Value, 1);
				Assert.True(ink.Left >= 19.5 && ink.Right <= 120.5 && ink.Top >= 29.5, ink.ToString());
				switch (alignment)
				{
					case 0: Assert.True(ink.Left < 21); break;
					// Centred ink has its middle at (20 + 120) / 2 = 70.
					case 1: Assert.Equal(70, ink.Left + ink.Width / 2, 0); break;
					case 2: Assert.True(ink.Right > 118.5, ink.ToString()); break;
					// Each line becomes a column, so row k holds the k-th character of every line
					// and the short line is padded with a full-width space. Alignment 4 puts the
					// columns in reverse order.
					case 3: Assert.Equal("あか\rいき\rう　\r", first.Text); break;
					case 4: Assert.Equal("かあ\rきい\r　う\r", first.Text); break;
					case 5:
					case 6:
						// 正立の層と 270° の層の２つ
						Assert.Equal(2, doc.Body.Children.Count);
						Assert.Equal(270, doc.Body.Children[1].Style.TextAngle);
						Assert.Equal("あ\rい\rう\r", first.Text);
						// Alignment 6 puts the bottom of the ink on the rectangle's bottom edge at
						// 90.
						if (alignment == 6) Assert.Equal(90, ink.Bottom, 0);
						break;
				}
				Assert.Equal(doc.Body.Children.Count, SessionState.listRender.Count);
			});
		}

		[Fact]
		public void VerticalTextLayersLineUp()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				SessionState.C1alignment = 5;
				Ui.SetRect(form, 20, 30, 40, 90);
				Ui.Get<RichTextBox>(form, "richTextBox1").Text = "アーイ";
				Ui.Click(form, "btnRenderText");

				C1PrintDocument doc = Ui.Doc(form);
				// In the upright layer the long-vowel mark is replaced by a full-width space. The
				// turned layer holds only that mark, in the same row.
				Assert.Equal("ア\r　\rイ\r", ((RenderText)doc.Body.Children[0]).Text);
				Assert.Equal("　ー　", ((RenderText)doc.Body.Children[1]).Text);
				// One em at 12 pt is 12 × 25.4 / 72 ≈ 4.23 mm.
				float em = 12 * 25.4f / 72;
				RectangleF bar = InkOf(doc.Body.Children[1], doc);
				// 「ー」は２行目の升（縦 30+em〜30+2em、横 20〜20+em）に縦線として入る
				Assert.True(bar.Height > bar.Width * 2, bar.ToString());
				Assert.True(bar.Top >= 30 + em - 0.3 && bar.Bottom <= 30 + 2 * em + 0.3, bar.ToString());
				Assert.True(bar.Left >= 20 - 0.3 && bar.Right <= 20 + em + 0.3, bar.ToString());
			});
		}

		[Fact]
		public void RenderTextAsksBeforeShrinkingARectangleOutsideThePage()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Ui.Get<RichTextBox>(form, "richTextBox1").Text = "範囲外";
				Ui.SetRect(form, 100, 30, 200, 60);
				// The right edge is pushed to 250 mm, past the 210 mm page.
				SessionState.RenderX2 = "250mm";
				Ui.WhenMessage("マージン外", "No");
				Ui.Click(form, "btnRenderText");
				// Answering no places nothing.
				Assert.Equal(0, Ui.Doc(form).Body.Children.Count);

				Ui.WhenMessage("マージン外", "Yes");
				Ui.Click(form, "btnRenderText");
				RenderObject ro = Ui.Doc(form).Body.Children[0];
				// Answering yes clips the right edge to 210, leaving a width of 210 − 100 = 110.
				Assert.Equal(110, ro.Width.Value, 1);
				Assert.Equal(210, SessionState.RenderX2.Value, 1);
			});
		}

		[Fact]
		public void RichTextEvenTextAndCheckMarksArePlaced()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				RichTextBox rtb = Ui.Get<RichTextBox>(form, "richTextBox1");
				rtb.Text = "リッチ";
				rtb.SelectAll();
				rtb.SelectionColor = Color.Red;
				Ui.SetRect(form, 20, 20, 120, 40);
				Ui.Click(form, "btnRenderRichText");
				rtb.Text = "均等";
				Ui.Click(form, "btnEvenText_Click");
				SessionState.C1CheckPt = 14;
				for (int mark = 1; mark <= 5; mark++)
				{
					SessionState.C1checkmark = mark;
					Ui.Click(form, "btnCheck");
				}

				C1PrintDocument doc = Ui.Doc(form);
				// The red selection shows up as a colour table entry in the stored RTF.
				Assert.Contains("\\red255\\green0\\blue0", ((RenderRichText)doc.Body.Children[0]).Rtf);
				// 均等文字列は１字ずつ、枠を字数で割った位置に置く
				Assert.Equal("        均等", string.Concat(Enumerable.Range(1, 10).Select(i => ((RenderText)doc.Body.Children[i]).Text)));
				// The rectangle is 100 mm wide, so ten slots are 10 mm each and the last one
				// starts at 20 + 9 × 10 = 110. The two characters take the last slots after eight
				// spaces.
				Assert.Equal(20 + 9 * 10, doc.Body.Children[10].X.Value, 1);
				// Marks 1 to 5 are drawn as O, P, o, * and ○, at the 14 pt check size.
				Assert.Equal(new[] { "O", "P", "o", "*", "○" }, Enumerable.Range(11, 5).Select(i => ((RenderText)doc.Body.Children[i]).Text));
				Assert.Equal(14, doc.Body.Children[13].Style.FontSize);

				// The rich text is rendered on a page of its own so only its ink is measured.
				Bitmap rich = Ui.RenderPage(new Func<C1PrintDocument>(() =>
				{
					C1PrintDocument one = new C1PrintDocument();
					one.Body.Children.Add(doc.Body.Children[0]);
					one.Generate();
					return one;
				})(), 0);
				RectangleF ink = Ui.Ink(rich);
				Assert.True(ink.Left >= 19.5 && ink.Top >= 19.5 && ink.Right <= 120.5, ink.ToString());
				// 「リッチ」の３字（全角３字分の幅）として読めている
				Assert.True(ink.Width < 3 * 12 * 25.4 / 72 + 0.5, ink.ToString());
				// Converts the ink's middle height from mm to a pixel row at 96 per 25.4 and scans
				// that row for a red pixel.
				Assert.True(Enumerable.Range(0, rich.Width).Any(x => rich.GetPixel(x, (int)((ink.Top + ink.Height / 2) * 96 / 25.4)).R > 200
					&& rich.GetPixel(x, (int)((ink.Top + ink.Height / 2) * 96 / 25.4)).G < 80), "赤い文字");
			});
		}

		[Fact]
		public void RichTextRunsKeepTheirOwnFormat()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				RichTextBox rtb = Ui.Get<RichTextBox>(form, "richTextBox1");
				// The runs below cover 0–7 "Blue 青い", 7–12 "小さい文字" and 12–16 "赤red".
				rtb.Text = "Blue 青い小さい文字赤red";
				Action<int, int, Font, Color> run = (start, length, font, color) =>
				{
					rtb.Select(start, length);
					rtb.SelectionFont = font;
					rtb.SelectionColor = color;
				};
				run(0, 7, new Font("IPAGothic", 20, FontStyle.Bold), Color.Blue);
				run(7, 5, new Font("IPAGothic", 9), Color.Black);
				run(12, 4, new Font("IPAPGothic", 14, FontStyle.Italic), Color.Red);
				Ui.SetRect(form, 20, 20, 190, 60);
				Ui.Click(form, "btnRenderRichText");

				Bitmap page = Ui.RenderPage(Ui.Doc(form), 0);
				// Each run is found by its colour, so the three boxes can be compared with each
				// other.
				RectangleF blue = Ui.Ink(page, c => c.B > 150 && c.R < 100 && c.G < 100);
				RectangleF black = Ui.Ink(page, c => c.R < 80 && c.G < 80 && c.B < 80);
				RectangleF red = Ui.Ink(page, c => c.R > 150 && c.G < 80 && c.B < 80);
				// 左から青・黒・赤の順に並び、それぞれの大きさで描かれる
				Assert.True(blue.Right < black.Left && black.Right < red.Left, blue + " " + black + " " + red);
				// Five 9 pt characters must be wider than four em at 9 pt, which is 4 × 9 × 25.4 /
				// 72 ≈ 12.7 mm.
				Assert.True(black.Width > 4 * 9 * 25.4 / 72, black.ToString());
				// Heights follow the point sizes 20, 14 and 9.
				Assert.True(blue.Height > red.Height && red.Height > black.Height, blue + " " + black + " " + red);
			});
		}

		[Fact]
		public void LinesAndShapesAreDrawnInTheRectangle()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				C1PrintDocument doc = Ui.Doc(form);
				Ui.SetRect(form, 20, 20, 120, 60);
				// The buttons give a line, a rectangle, a white rectangle, button52_Click's
				// rectangle and an arc. A 5 mm radius then makes the rectangle button produce a
				// rounded rectangle.
				string[] handlers = { "btnRenderLine", "btnRectangle", "btnWhiteRectangle", "button52_Click", "btnPie" };
				foreach (string h in handlers) Ui.Click(form, h);
				SessionState.C1Radius = "5mm";
				Ui.Click(form, "btnRectangle");

				Assert.Equal(new[] { "RenderLine", "RenderRectangle", "RenderRectangle", "RenderRectangle", "RenderArc", "RenderRoundRectangle" },
					Enumerable.Range(0, 6).Select(i => doc.Body.Children[i].GetType().Name));
				Assert.Equal(Color.White, doc.Body.Children[2].Style.ShapeFillColor);
				Assert.Equal(5, ((RenderRoundRectangle)doc.Body.Children[5]).RoundRectangle.EllipseWidth.Value);
				for (int i = 0; i < 6; i++)
				{
					// The white rectangle is checked only by its fill colour above.
					if (i == 2) continue;
					RectangleF ink = InkOf(doc.Body.Children[i], doc);
					// Every other shape's ink must reach each edge of 20..120 × 20..60 within 0.8
					// mm.
					Assert.True(Math.Abs(ink.Left - 20) < 0.8 && Math.Abs(ink.Right - 120) < 0.8 && Math.Abs(ink.Top - 20) < 0.8 && Math.Abs(ink.Bottom - 60) < 0.8, i + " " + ink);
				}
			});
		}
	}
}

namespace PdfXpsDocMaker.Tests
{
	// 画像・ページ・大きさの仕事と、ページ割付の決まり
	public class PageTests
	{
		private static string MakeImage(Color color)
		{
			string path = Path.Combine(Path.GetTempPath(), "place-" + color.Name + ".png");
			using (Bitmap bmp = new Bitmap(40, 20))
			{
				using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
				bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
			}
			return path;
		}

		[Fact]
		public void ImageFilesArePlacedInTheRectangleOrAsTheWatermark()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				C1PrintDocument doc = Ui.Doc(form);
				Ui.SetRect(form, 30, 40, 70, 60);
				Ui.WhenFile(MakeImage(Color.Blue));
				Ui.WhenMessage("下絵ですか", "いいえ");
				Ui.Click(form, "btnLoadImagePart");
				RenderImage img = (RenderImage)doc.Body.Children[0];
				// The image is stretched into the 40 mm wide rectangle. Its centre at 50 mm is
				// about pixel 189 at 96 per 25.4.
				Assert.Equal(40, img.Width.Value, 1);
				Bitmap page = Ui.RenderPage(doc, 0);
				Assert.Equal(Color.Blue.ToArgb(), page.GetPixel((int)(50 * 96 / 25.4), (int)(50 * 96 / 25.4)).ToArgb());

				// 下絵: ページ全面の透かしになり、本文には入らない
				Ui.WhenFile(MakeImage(Color.Green));
				Ui.WhenMessage("下絵ですか", "はい");
				Ui.Click(form, "btnLoadImageFilter");
				// A watermark adds nothing to the body and resets the preview's coordinates to the
				// full 210×297 page.
				Assert.Equal(1, doc.Body.Children.Count);
				Preview preview = Ui.Preview(form);
				Assert.Equal(new decimal[] { 0, 0, 210, 297 }, new[] { preview.numericUpDown1.Value, preview.numericUpDown2.Value, preview.numericUpDown3.Value, preview.numericUpDown4.Value });
				Assert.Equal(210, doc.PageLayout.Watermark.Width.Value, 1);
				page = Ui.RenderPage(doc, 0);
				// Pixel (400, 600) lies outside the blue image and shows the green watermark,
				// while the blue image still covers its own centre.
				Assert.Equal(Color.Green.ToArgb(), page.GetPixel(400, 600).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), page.GetPixel((int)(50 * 96 / 25.4), (int)(50 * 96 / 25.4)).ToArgb());

				// 画像でないファイル: 知らせて何も置かない
				string text = Path.Combine(Path.GetTempPath(), "not-image.txt");
				File.WriteAllText(text, "abc");
				Ui.WhenFile(text);
				Ui.Click(form, "btnLoadImageFilter");
				Assert.Contains(Ui.Messages, m => m.Contains("画像ファイルか確認"));
				// The non-image file adds nothing, so the body still holds only the first image.
				Assert.Equal(1, doc.Body.Children.Count);
			});
		}

		[Fact]
		public void NewPageSplitsTheDocumentAndItemsGoToTheShownPage()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Preview preview = Ui.Preview(form);
				C1PrintDocument doc = Ui.Doc(form);
				Ui.SetRect(form, 20, 20, 60, 40);
				Ui.Click(form, "btnRectangle");
				Ui.All(preview).OfType<Button>().First(b => b.Text == "新ページ").PerformClick();
				// With two pages after the new page, lastPage is 1.
				Assert.Equal(1, SessionState.lastPage);
				Assert.Equal(2, doc.PageCount);

				var pane = preview.c1PrintPreviewControl1.PreviewPane;
				pane.StartPageIdx = 1;
				Assert.Equal(-1137, pane.PreviewScrollPosition.Y, 0);
				Ui.SetRect(form, 100, 100, 150, 150);
				// With page 2 shown, the arc is appended after the break.
				Ui.Click(form, "btnPie");
				// 表示を１ページ目に戻すと、そのページの改ページの前に入る
				pane.StartPageIdx = 0;
				Ui.SetRect(form, 100, 200, 150, 250);
				// With page 1 shown, the white rectangle is inserted before the break, at index 1.
				Ui.Click(form, "btnWhiteRectangle");

				Assert.Equal(new[] { "RenderRectangle", "RenderRectangle", "RenderEmpty", "RenderArc" },
					Enumerable.Range(0, 4).Select(i => doc.Body.Children[i].GetType().Name));
				Assert.Equal(1, Ui.Call(form, "countPage"));
				// countPage counts one break, and posPage(0) gives that break's index, 2.
				Assert.Equal(2, Ui.Call(form, "posPage", 0));
				Assert.Equal(0, Ui.Call(form, "posPage", 1));
				RectangleF second = Ui.Ink(Ui.RenderPage(doc, 1));
				// Page 2 holds only the arc, which spans 100..150 mm.
				Assert.Equal(100, second.Left, 0);
				Assert.Equal(150, second.Bottom, 0);
			});
		}

		[Fact]
		public void FontSizeAreaHeightAndPreviewToggle()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Preview preview = Ui.Preview(form);
				Ui.SetRect(form, 20, 20, 60, 30);
				// A 10 mm high rectangle sets the font size to 24 pt and shows it in textBox2.
				Ui.Click(form, "btnSetFontSize");
				Assert.Equal(24, SessionState.C1fontSize);
				Assert.Contains("24 Pt", Ui.Get<TextBox>(form, "textBox2").Text);
				Ui.SetRect(form, 20, 20, 60, 50);
				// Setting the area height keeps the bottom at 50 and moves the top to 40, a height
				// of 10.
				Ui.Click(form, "btnSetAreaHeight");
				Assert.Equal(40, preview.numericUpDown2.Value);
				Assert.Equal(10, SessionState.RenderHeight.Value, 1);

				// ウィンドウマネージャの無い Xvfb では最小化は効かないので、戻す側だけを見る
				preview.WindowState = FormWindowState.Minimized;
				// button21_Click brings the preview back to normal and makes it visible.
				Ui.Click(form, "button21_Click");
				Assert.Equal(FormWindowState.Normal, preview.WindowState);
				Assert.True(preview.Visible);
			});
		}
	}
}
