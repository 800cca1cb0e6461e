/*
 * Shows a fixed-size window in which the user picks a paper size and a resolution, reads one page
 * through ScannerDevice.Acquire, views it zoomed in a picture box and saves it as PNG. The last
 * page read is kept in page for the save handler, so saving before any read does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// スキャナ画面。用紙と解像度を選んでページ画像を読み取り、画像ファイルに保存する
	/// </summary>
	public class scanner : Form
	{
		private ComboBox comboPaper = DialogParts.List("A4", "A5", "B5", "Letter");
		private ComboBox comboDpi = DialogParts.List("100", "150", "200", "300");
		private PictureBox picture = new PictureBox { Width = 300, Height = 400, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
		private Bitmap page;
		/// <summary>
		/// Paper sizes in millimetres, in the same order as the items of comboPaper, because the
		/// scan handler indexes this array by its SelectedIndex; Letter is 8.5 by 11 inches.
		/// </summary>
		private static readonly SizeF[] papers = { new SizeF(210, 297), new SizeF(148, 210), new SizeF(182, 257), new SizeF(215.9f, 279.4f) };

		public scanner()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "スキャナ");
			FormBorderStyle = FormBorderStyle.FixedSingle;
			DialogParts.Row(p, "用紙", comboPaper);
			DialogParts.Row(p, "解像度 dpi", comboDpi);
			FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true };
			Button scan = new Button { Text = "読取", AutoSize = true };
			Button save = new Button { Text = "保存", AutoSize = true };
			scan.Click += new EventHandler(buttonScan_Click);
			save.Click += new EventHandler(buttonSave_Click);
			row.Controls.Add(scan);
			row.Controls.Add(save);
			p.Controls.Add(row);
			p.Controls.Add(picture);
			comboPaper.SelectedIndex = 0;
			// Index 1 starts the resolution at 150 dpi.
			comboDpi.SelectedIndex = 1;
		}

		private void buttonScan_Click(object sender, EventArgs e)
		{
			SizeF mm = papers[comboPaper.SelectedIndex];
			page = ScannerDevice.Acquire(mm.Width, mm.Height, Convert.ToInt32(comboDpi.SelectedItem));
			picture.Image = page;
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (page == null) return;
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Filter = "PNG (*.png)|*.png";
				if (sfd.ShowDialog(this) != DialogResult.OK) return;
				page.Save(sfd.FileName, ImageFormat.Png);
				mesBox.ShowBox("保存しました。");
			}
		}
	}
}
