/*
 * Lets the user load a photo, turn it in 90° steps and save it as PNG or JPEG. Opening copies the
 * file into the photo field. The turn handlers rotate that field in place, and the save handler
 * writes it out. The turn and save buttons do nothing until a photo has been opened.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// デジカメ写真の補正。写真を開き、90°ずつ回して、画像ファイルに保存する
	/// </summary>
	public class FrmHosei : Form
	{
		private PictureBox picture = new PictureBox { Width = 400, Height = 500, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
		private Bitmap photo;

		public FrmHosei()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "デジカメ補正");
			FormBorderStyle = FormBorderStyle.FixedSingle;
			FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true };
			// texts and handlers are parallel arrays: button i gets texts[i] and handlers[i].
			// Adding a button means extending both arrays and the loop bound.
			string[] texts = { "写真を開く", "左へ90°", "右へ90°", "保存" };
			EventHandler[] handlers = { buttonOpen_Click, buttonLeft_Click, buttonRight_Click, buttonSave_Click };
			for (int i = 0; i < 4; i++)
			{
				Button b = new Button { Text = texts[i], AutoSize = true };
				b.Click += handlers[i];
				row.Controls.Add(b);
			}
			p.Controls.Add(row);
			p.Controls.Add(picture);
		}

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "画像 (*.jpg;*.jpeg;*.png;*.bmp;*.tif)|*.jpg;*.jpeg;*.png;*.bmp;*.tif";
				if (ofd.ShowDialog(this) != DialogResult.OK) return;
				// Copying into a new Bitmap and then disposing the loaded Image releases the lock
				// that Image.FromFile holds on the file, so a later save can overwrite the source
				// file.
				using (Image img = Image.FromFile(ofd.FileName)) photo = new Bitmap(img);
				picture.Image = photo;
			}
		}

		private void Rotate(RotateFlipType type)
		{
			if (photo == null) return;
			// RotateFlip changes the bitmap itself, so a 400×300 photo becomes 300×400. The
			// PictureBox is therefore given the bitmap again and refreshed so that it redraws.
			photo.RotateFlip(type);
			picture.Image = photo;
			picture.Refresh();
		}

		/// <summary>
		/// Rotate270 turns 270° clockwise, which is the same as 90° to the left.
		/// </summary>
		private void buttonLeft_Click(object sender, EventArgs e) { Rotate(RotateFlipType.Rotate270FlipNone); }
		private void buttonRight_Click(object sender, EventArgs e) { Rotate(RotateFlipType.Rotate90FlipNone); }

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (photo == null) return;
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg";
				if (sfd.ShowDialog(this) != DialogResult.OK) return;
				// FilterIndex counts from 1, so 2 is the JPEG entry and any other value saves as
				// PNG.
				photo.Save(sfd.FileName, sfd.FilterIndex == 2 ? ImageFormat.Jpeg : ImageFormat.Png);
				mesBox.ShowBox("保存しました。");
			}
		}
	}
}
