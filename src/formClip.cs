/*
 * Captures the primary screen once, then shows it frozen in a borderless window covering that
 * screen. Dragging draws a red frame. Releasing copies that part of the capture to the clipboard
 * and closes with OK, while Escape closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 画面全体を写し、ドラッグした矩形の部分を画像としてクリップボードに置く
	/// </summary>
	public class formClip : Form
	{
		private Bitmap screen;
		private Point start;
		private Rectangle selection;
		private bool dragging;

		public formClip()
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			// Capturing before the form is shown keeps this window out of the picture.
			screen = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics g = Graphics.FromImage(screen))
				g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			// With no border and the form placed on the screen bounds, client coordinates match
			// bitmap pixels.
			Bounds = bounds;
			DoubleBuffered = true;
			Cursor = Cursors.Cross;
			Text = "画面から切り取り";
			KeyPreview = true;
			KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) DialogResult = DialogResult.Cancel; };
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(screen, 0, 0);
			if (dragging)
				using (Pen pen = new Pen(Color.Red, 2))
					e.Graphics.DrawRectangle(pen, selection);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			start = e.Location;
			selection = new Rectangle(start, Size.Empty);
			dragging = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!dragging) return;
			// Min and max normalise the drag direction; for example, dragging from (300,200) back
			// to (100,50) gives a 200 × 150 rectangle at (100,50).
			selection = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			dragging = false;
			// A click, or a drag under 2 px in either direction, leaves the window open for
			// another try.
			if (selection.Width < 2 || selection.Height < 2) return;
			Clipboard.SetImage(screen.Clone(selection, screen.PixelFormat));
			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) screen.Dispose();
			base.Dispose(disposing);
		}
	}
}
