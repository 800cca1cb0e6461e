/*
 * Lets the user pick one image, either from a single picture file or, when pngFlag is false, from
 * the image parts of an XPS/OXPS ZIP package. The file dialog opens as the form loads. Each
 * decoded image is listed at the same index in listPages, and selecting a row shows that image.
 * Closing with OK hands the shown image to xpsImage. Callers set pngFlag before showing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// XPS ファイル（ZIP パッケージ）の各ページの画像を表示し、選んだ画像を xpsImage に返す。
	/// pngFlag が true のときは画像ファイルを開く
	/// </summary>
	public class ImagePageForm : Form
	{
		public bool pngFlag;
		public Image xpsImage;
		private ListBox listPages = new ListBox { Width = 200, Height = 400 };
		private PictureBox picture = new PictureBox { Width = 300, Height = 400, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
		private List<Image> images = new List<Image>();

		public ImagePageForm()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "ページ画像の選択");
			FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true };
			row.Controls.Add(listPages);
			row.Controls.Add(picture);
			p.Controls.Add(row);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			listPages.SelectedIndexChanged += delegate
			{
				// AddImage fills listPages and images together, so a list index is also an images
				// index. An index of -1 clears the picture.
				picture.Image = listPages.SelectedIndex < 0 ? null : images[listPages.SelectedIndex];
			};
			Load += new EventHandler(ImagePageForm_Load);
			FormClosing += delegate
			{
				if (DialogResult == DialogResult.OK) xpsImage = picture.Image;
			};
		}

		private void ImagePageForm_Load(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = pngFlag ? "画像 (*.png;*.jpg;*.bmp;*.tif)|*.png;*.jpg;*.bmp;*.tif" : "XPS file (*.xps;*.oxps)|*.xps;*.oxps";
				if (ofd.ShowDialog(this) != DialogResult.OK)
				{
					// Setting DialogResult while loading closes the form at once, so a cancelled
					// file dialog ends the whole dialog as Cancel.
					DialogResult = DialogResult.Cancel;
					return;
				}
				if (pngFlag) AddImage(Path.GetFileName(ofd.FileName), File.ReadAllBytes(ofd.FileName));
				else LoadXps(ofd.FileName);
			}
			if (images.Count == 0)
			{
				MessageBox.Show("画像が有りません。");
				DialogResult = DialogResult.Cancel;
				return;
			}
			listPages.SelectedIndex = 0;
		}

		//パッケージ内の画像のパートをページ順（名前順）に取り出す
		private void LoadXps(string file)
		{
			using (ZipArchive zip = ZipFile.OpenRead(file))
			{
				List<ZipArchiveEntry> entries = new List<ZipArchiveEntry>();
				foreach (ZipArchiveEntry en in zip.Entries)
				{
					string ext = Path.GetExtension(en.FullName).ToLowerInvariant();
					if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tif" || ext == ".tiff" || ext == ".bmp") entries.Add(en);
				}
				// Entries are sorted in ordinal order by full path, so "/x/p10.png" comes before
				// "/x/p2.png" because '1' is below '2'.
				entries.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
				foreach (ZipArchiveEntry en in entries)
					using (Stream s = en.Open())
					using (MemoryStream ms = new MemoryStream())
					{
						s.CopyTo(ms);
						AddImage(en.FullName, ms.ToArray());
					}
			}
		}

		private void AddImage(string name, byte[] data)
		{
			// The MemoryStream is left undisposed because a GDI+ Bitmap read from a stream needs
			// that stream for as long as the bitmap is used.
			images.Add(new Bitmap(new MemoryStream(data)));
			// Labels count from 1, so the first image added is listed as "1  name".
			listPages.Items.Add(Convert.ToString(images.Count) + "  " + name);
		}
	}
}
