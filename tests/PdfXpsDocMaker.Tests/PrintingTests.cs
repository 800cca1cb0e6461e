/*
 * Drives Form1's printing buttons and checks the output written to temporary print-to-file
 * PostScript files. It covers page ranges, printing without the watermark, the printer and offset
 * dialogs, and saving the two PrinterSettings fields. Most tests build a three-page document with
 * ThreePages and point a private PrinterSettings field at a temp file through reflection. Each
 * click is preceded by queued dialog answers, and the output is then checked by counting %%Page:
 * lines or comparing file sizes. The answers must be queued before the click because the handler
 * blocks inside a modal dialog that Ui's timer answers from its script.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	// 印刷: 範囲の印刷、下絵なし印刷、プリンタとオフセットの設定、PrinterSettings の保存と読込
	public class PrintingTests
	{
		/// <summary>
		/// Builds a document with one rendered text item at x 20 and two pages added with
		/// c1PageAdd, so a 2-3 range has two pages to select.
		/// </summary>
		private static Form1 ThreePages()
		{
			Form1 form = Ui.StartForm1();
			Ui.Get<RichTextBox>(form, "richTextBox1").Text = "印刷";
			Ui.SetRect(form, 20, 20, 120, 40);
			Ui.Click(form, "btnRenderText");
			form.c1PageAdd();
			form.c1PageAdd();
			return form;
		}

		private static PrinterSettings ToFile(string name)
		{
			string file = Path.Combine(Path.GetTempPath(), name);
			// Deleting first means a file left by an earlier run cannot pass a later existence
			// check or page count.
			File.Delete(file);
			return new PrinterSettings { PrintToFile = true, PrintFileName = file };
		}

		private static int PagesIn(string file)
		{
			// Counts pages as lines starting with the PostScript marker %%Page: (a two-page job
			// gives 2); Multiline makes ^ match at every line start.
			return Regex.Matches(File.ReadAllText(file), @"^%%Page: ", RegexOptions.Multiline).Count;
		}

		private static void AnswerRange(string range)
		{
			Ui.When<inputDialog>(d =>
			{
				// Types range into the first text box of the next inputDialog and closes it with
				// OK; this must be queued before the click that opens it.
				Ui.All(d).OfType<TextBox>().First().Text = range;
				d.DialogResult = DialogResult.OK;
			});
		}

		private static void SetField(Form1 form, string name, object value)
		{
			// A misspelled name makes GetField return null, so SetValue throws instead of silently
			// doing nothing.
			typeof(Form1).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, value);
		}

		[Fact]
		public void PrintWritesTheChosenPagesAndReportsABadRange()
		{
			Ui.Run(() =>
			{
				Form1 form = ThreePages();
				PrinterSettings ps = ToFile("print-range.ps");
				// btnPrint prints with PrinterSettingsFile, so its output goes to print-range.ps.
				SetField(form, "PrinterSettingsFile", ps);
				AnswerRange("2-3");
				Ui.Click(form, "btnPrint");
				// Range 2-3 of three pages gives two %%Page: lines.
				Assert.Equal(2, PagesIn(ps.PrintFileName));

				// Removed so the check below shows that neither bad range wrote any output.
				File.Delete(ps.PrintFileName);
				// An empty range and a non-numeric one must both print nothing, and the
				// printing-error message must appear.
				AnswerRange("");
				Ui.Click(form, "btnPrint");
				AnswerRange("abc");
				Ui.Click(form, "btnPrint");
				Assert.False(File.Exists(ps.PrintFileName));
				Assert.Contains(Ui.Messages, m => m.Contains("印刷時にエラーが発生しました"));
			});
		}

		[Fact]
		public void PrintWithoutBaseLeavesOutTheWatermarkAndRestoresTheOffset()
		{
			Ui.Run(() =>
			{
				Form1 form = ThreePages();
				C1PrintDocument doc = Ui.Doc(form);
				// Seeded random colours compress poorly, so a page carrying this image as its
				// watermark is far larger than one without it.
				Bitmap noise = new Bitmap(300, 400);
				Random rnd = new Random(1);
				for (int y = 0; y < noise.Height; y++)
					for (int x = 0; x < noise.Width; x++) noise.SetPixel(x, y, Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
				// Stretched over a full 210 x 297 mm page.
				RenderImage water = new RenderImage { Image = noise, Width = "210mm", Height = "297mm" };
				doc.PageLayout.Watermark = water;
				PrinterSettings withBase = ToFile("print-base.ps");
				SetField(form, "PrinterSettingsFile", withBase);
				AnswerRange("1");
				Ui.Click(form, "btnPrint");

				// 下絵なし印刷は button62 で選んだ printerSettings で印刷する
				PrinterSettings without = ToFile("print-wobase.ps");
				SetField(form, "printerSettings", without);
				// A 5 mm X offset applies only while printing; the X check at the end shows the
				// items are put back afterwards.
				SessionState.offsetX = 5;
				SessionState.offsetY = 0;
				AnswerRange("1");
				Ui.Click(form, "btnPrintWObase");
				// Offsets are static, so X is reset at once to keep it from reaching later tests.
				SessionState.offsetX = 0;

				Assert.Equal(1, PagesIn(without.PrintFileName));
				long a = new FileInfo(withBase.PrintFileName).Length, b = new FileInfo(without.PrintFileName).Length;
				// The file with the watermark must be more than three times the size of the one
				// without; the message shows both sizes when this fails.
				Assert.True(a > 3 * b, a + " " + b);
				// After printing, the very same watermark object must be back on the page layout.
				Assert.Same(water, doc.PageLayout.Watermark);
				// The first body item is still at X 20, the value from SetRect, to one decimal
				// place.
				Assert.Equal(20, doc.Body.Children[0].X.Value, 1);
			});
		}

		[Fact]
		public void PrinterDialogAndOffsetDialogSetTheSettings()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				// Closes the printer dialog from button56_Click with OK; the expected printer name
				// is PDF.
				Ui.WhenDialogOk();
				Ui.Click(form, "button56_Click");
				Assert.Equal("PDF", Ui.Get<PrinterSettings>(form, "PrinterSettingsFile").PrinterName);

				// The offset dialog writes offsetY to OverLayMacro.ini, and KeepIni restores that
				// file afterwards.
				Ui.KeepIni(() =>
				{
					Ui.WhenDialogOk();
					Ui.When<printOffset>(d =>
					{
						// The first numeric box holds X and the second Y; the asserts below show X
						// reaching SessionState and Y reaching the ini file.
						NumericUpDown[] n = Ui.All(d).OfType<NumericUpDown>().ToArray();
						n[0].Value = 1.5m;
						n[1].Value = -2;
						Ui.All(d).OfType<CheckBox>().First().Checked = true;
						d.DialogResult = DialogResult.OK;
					});
					Ui.Click(form, "button62_Click");
					Assert.Equal(1.5m, SessionState.offsetX);
					Assert.Equal("PDF", Ui.Get<PrinterSettings>(form, "printerSettings").PrinterName);
					Assert.Equal("-2", SessionState.inif.IniReadValue("Initial", "offsetY"));
				});
				// Both offsets are static and are zeroed for the tests that follow.
				SessionState.offsetX = SessionState.offsetY = 0;
			});
		}

		private static PrinterSettings Sample()
		{
			// Every value that AssertSample checks differs from its default, so any field lost in
			// a round trip shows up.
			PrinterSettings ps = new PrinterSettings { PrinterName = "PDF", Copies = 3, PrintRange = PrintRange.SomePages, FromPage = 2, ToPage = 4 };
			ps.DefaultPageSettings.Landscape = true;
			ps.DefaultPageSettings.PaperSize = new PaperSize("B5", 717, 1012);
			ps.DefaultPageSettings.Margins = new Margins(10, 20, 30, 40);
			return ps;
		}

		/// <summary>
		/// copies is a parameter because saving on quit stores 1 copy, while the document round
		/// trip keeps 3.
		/// </summary>
		private static void AssertSample(PrinterSettings ps, int copies)
		{
			Assert.Equal("PDF", ps.PrinterName);
			Assert.Equal(copies, ps.Copies);
			Assert.Equal(PrintRange.SomePages, ps.PrintRange);
			Assert.Equal(new[] { 2, 4 }, new[] { ps.FromPage, ps.ToPage });
			Assert.True(ps.DefaultPageSettings.Landscape);
			Assert.Equal(new[] { 717, 1012 }, new[] { ps.DefaultPageSettings.PaperSize.Width, ps.DefaultPageSettings.PaperSize.Height });
			Assert.Equal(new Margins(10, 20, 30, 40), ps.DefaultPageSettings.Margins);
		}

		[Fact]
		public void PrinterSettingsRoundTripThroughDocumentAndClosing()
		{
			// Read before Run so the finally block can delete the .dat files written on quit, even
			// if the test fails.
			string dir = AppPaths.GetAppPath();
			try
			{
				Ui.Run(() =>
				{
					Form1 form = ThreePages();
					SetField(form, "printerSettings", Sample());
					SetField(form, "PrinterSettingsFile", Sample());
					string file = Path.Combine(Path.GetTempPath(), "print-settings.C1D");
					Ui.WhenFile(file);
					Ui.Click(form, "btnRenderSave");
					// Both fields are nulled so the values seen after loading can only have come
					// from the .C1D file.
					SetField(form, "printerSettings", null);
					SetField(form, "PrinterSettingsFile", null);
					Ui.WhenFile(file);
					Ui.Click(form, "btnRenderLoad");
					AssertSample(Ui.Get<PrinterSettings>(form, "printerSettings"), 3);
					AssertSample(Ui.Get<PrinterSettings>(form, "PrinterSettingsFile"), 3);

					// 終了で prtSetWO.dat と prtSet.dat に部数 1 で保存し、次の起動で読む
					Ui.WhenMessage("プログラムを終了します", "OK");
					Ui.Click(form, "btnQuit");
					// Answering OK to the quit confirmation disposes the form.
					Assert.True(form.IsDisposed);
					// A new Form1 reads the .dat files at startup, and the copy count is now 1.
					Form1 again = Ui.StartForm1();
					AssertSample(Ui.Get<PrinterSettings>(again, "printerSettings"), 1);
					AssertSample(Ui.Get<PrinterSettings>(again, "PrinterSettingsFile"), 1);
				});
			}
			finally
			{
				File.Delete(Path.Combine(dir, "prtSetWO.dat"));
				File.Delete(Path.Combine(dir, "prtSet.dat"));
			}
		}
	}
}
