/*
 * Exercises the form's image intake through four paths: placing an image file with the colour
 * filter, taking the page image out of an XPS package, scanning a page and saving it, and turning
 * a photo in the camera window before placing it. Test images are solid-colour PNGs written to the
 * temp folder, so a single pixel shows what the filter or the placement did. Replies to file
 * pickers, prompts and dialogs are registered before the click that raises them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	// 画像の取り込み: 色フィルター、XPS のページ画像、スキャナ、デジカメ補正
	public class ImageTests
	{
		private static string Png(string name, int w, int h, Color color)
		{
			string file = Path.Combine(Path.GetTempPath(), name);
			using (Bitmap bmp = new Bitmap(w, h))
			{
				using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
				bmp.Save(file, ImageFormat.Png);
			}
			return file;
		}

		// フィルター条件を決め、画像ファイルをフィルター付きで置いて、その画像の色を返す
		private static Color Filtered(Form1 form, Color source, Action<filterDialog> settings)
		{
			// The filter settings are applied through btnBaseCond before the image is loaded with
			// them.
			Ui.When<filterDialog>(d => { settings(d); d.DialogResult = DialogResult.OK; });
			Ui.Click(form, "btnBaseCond");
			Ui.Get<CheckBox>(form, "checkBox2").Checked = true;
			Ui.SetRect(form, 10, 10, 50, 50);
			Ui.WhenFile(Png("filter-src.png", 8, 8, source));
			Ui.WhenMessage("下絵ですか", "いいえ");
			Ui.Click(form, "btnLoadImagePart");
			C1PrintDocument doc = Ui.Doc(form);
			// Each call appends a new image, so the last body child is the one just placed. Pixel
			// (4, 4) is the middle of the 8×8 source.
			RenderImage img = (RenderImage)doc.Body.Children[doc.Body.Children.Count - 1];
			return ((Bitmap)img.Image).GetPixel(4, 4);
		}

		[Fact]
		public void FilterMakesGreyAppliesGammaAndKeepsTheImageWithAThreshold()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Color grey = Filtered(form, Color.FromArgb(90, 150, 30), d =>
				{
					// With weights of 0.33 each, 90, 150 and 30 give 0.33 × 270 ≈ 89 on all three
					// channels.
					Ui.All(d).OfType<NumericUpDown>().Take(3).ToList().ForEach(n => n.Value = 0.33m);
					Ui.All(d).OfType<CheckBox>().First().Checked = true;
				});
				Assert.True(Math.Abs(grey.R - 89) <= 2 && grey.R == grey.G && grey.G == grey.B, grey.ToString());

				Color gamma = Filtered(form, Color.FromArgb(128, 128, 128), d =>
				{
					NumericUpDown[] n = Ui.All(d).OfType<NumericUpDown>().ToArray();
					for (int i = 0; i < 3; i++) n[i].Value = 1;
					// With n[7] at 2, the test expects 128 to fall to about 64, which is
					// (128/255)² × 255 ≈ 64.3.
					n[7].Value = 2;
					Ui.All(d).OfType<CheckBox>().First().Checked = false;
				});
				Assert.True(Math.Abs(gamma.R - 64) <= 3, gamma.ToString());

				Color threshold = Filtered(form, Color.FromArgb(128, 128, 128), d =>
				{
					NumericUpDown[] n = Ui.All(d).OfType<NumericUpDown>().ToArray();
					// Only n[6] and n[7] are set, and the test expects mid-grey to come through
					// unchanged within 1.
					n[6].Value = 0.5m;
					n[7].Value = 1;
				});
				Assert.True(Math.Abs(threshold.R - 128) <= 1 && threshold.R == threshold.B, threshold.ToString());
			});
		}

		[Fact]
		public void XpsPageImageIsPlacedOnTheWholePage()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				string xps = Path.Combine(Path.GetTempPath(), "pages.xps");
				File.Delete(xps);
				// Builds a minimal XPS package: one fixed page whose only content is an image
				// brush pointing at a 21×30 PNG.
				using (ZipArchive zip = ZipFile.Open(xps, ZipArchiveMode.Create))
				{
					using (StreamWriter w = new StreamWriter(zip.CreateEntry("Documents/1/Pages/1.fpage").Open()))
						w.Write("<FixedPage Width=\"793\" Height=\"1122\"><Path><Path.Fill><ImageBrush ImageSource=\"/Documents/1/Resources/Images/1.png\"/></Path.Fill></Path></FixedPage>");
					zip.CreateEntryFromFile(Png("xps-page.png", 21, 30, Color.Navy), "Documents/1/Resources/Images/1.png");
				}
				Ui.WhenFile(xps);
				Ui.When<ImagePageForm>(d => d.DialogResult = DialogResult.OK);
				Ui.WhenMessage("下絵ですか", "いいえ");
				Ui.Click(form, "btnFromXPS");
				RenderImage img = (RenderImage)Ui.Doc(form).Body.Children[0];
				// The image keeps its own pixel size but is stretched over the whole 210×297 mm
				// page, so a pixel far from the corner is navy.
				Assert.Equal(new[] { 21, 30 }, new[] { img.Image.Width, img.Image.Height });
				Assert.Equal(new[] { 0.0, 0, 210, 297 }, new[] { img.X.Value, img.Y.Value, img.Width.Value, img.Height.Value });
				Assert.Equal(Color.Navy.ToArgb(), Ui.RenderPage(Ui.Doc(form), 0).GetPixel(400, 500).ToArgb());
			});
		}

		[Fact]
		public void ScannerAndCameraWindowsSaveImagesThatArePlaced()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Ui.Click(form, "buttonScanner_Click");
				scanner scan = Application.OpenForms.OfType<scanner>().Single();
				Ui.All(scan).OfType<ComboBox>().Last().SelectedItem = "100";
				Ui.All(scan).OfType<Button>().First(b => b.Text == "読取").PerformClick();
				string scanned = Path.Combine(Path.GetTempPath(), "scanned.png");
				// Deleting first makes the size check read the file just saved.
				File.Delete(scanned);
				Ui.WhenFile(scanned);
				Ui.All(scan).OfType<Button>().First(b => b.Text == "保存").PerformClick();
				// Taken as 100 dots per inch, an A4 page of 210×297 mm comes to 826.8×1169.3,
				// which gives 827×1169.
				using (Bitmap page = new Bitmap(scanned)) Assert.Equal(new[] { 827, 1169 }, new[] { page.Width, page.Height });

				Ui.Click(form, "btnDigicame");
				FrmHosei camera = Application.OpenForms.OfType<FrmHosei>().Single();
				Ui.WhenFile(Png("photo.png", 40, 30, Color.Olive));
				Ui.All(camera).OfType<Button>().First(b => b.Text == "写真を開く").PerformClick();
				Ui.All(camera).OfType<Button>().First(b => b.Text == "右へ90°").PerformClick();
				string turned = Path.Combine(Path.GetTempPath(), "photo-turned.png");
				File.Delete(turned);
				// The turned photo is saved to a fresh file, which is then picked again for
				// placing.
				Ui.WhenFile(turned);
				Ui.All(camera).OfType<Button>().First(b => b.Text == "保存").PerformClick();

				Ui.SetRect(form, 10, 10, 40, 50);
				Ui.WhenFile(turned);
				Ui.WhenMessage("下絵ですか", "いいえ");
				Ui.Click(form, "btnLoadImagePart");
				Image placed = ((RenderImage)Ui.Doc(form).Body.Children[0]).Image;
				// The 40×30 photo turned by 90° is placed as 30×40.
				Assert.Equal(new[] { 30, 40 }, new[] { placed.Width, placed.Height });
			});
		}
	}
}
