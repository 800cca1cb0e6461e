// 代替部品: ComponentOne C1.Win.C1Preview のプレビュー。
// 生成済みページを 100%・96dpi（1mm = 3.78 ピクセル）で上から下へ並べて表示する。
// A4 ではページ k が 1137·k ピクセル下から始まる（ページ高 + 間隔 14 ピクセル）。
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
	/// <summary>
	/// Holds only the page pane, with no toolbar, thumbnails or zoom controls, unlike
	/// ComponentOne's C1PrintPreviewControl.
	/// </summary>
	public class C1PrintPreviewControl : Panel
	{
		private readonly C1PreviewPane pane = new C1PreviewPane();

		public C1PrintPreviewControl()
		{
			pane.Dock = DockStyle.Fill;
			Controls.Add(pane);
		}

		public C1PreviewPane PreviewPane { get { return pane; } }

		public C1PrintDocument Document
		{
			get { return pane.Document; }
			set { pane.Document = value; }
		}
	}

	public class C1PreviewPane : ScrollableControl
	{
		internal const float PixelsPerMm = 96f / 25.4f;
		internal const int PageGap = 14;
		private C1PrintDocument document;

		public C1PreviewPane()
		{
			AutoScroll = true;
			BackColor = Color.Gray;
			DoubleBuffered = true;
			ResizeRedraw = true;
			SetStyle(ControlStyles.Selectable, true);
		}

		internal C1PrintDocument Document
		{
			get { return document; }
			set
			{
				if (document != null) document.Generated -= DocumentGenerated;
				document = value;
				if (document != null) document.Generated += DocumentGenerated;
				UpdatePreview();
			}
		}

		private void DocumentGenerated(object sender, EventArgs e) { UpdatePreview(); }

		// ページの表示間隔（ピクセル）
		internal int PagePitch
		{
			get { return (int)Math.Round(document == null ? 1123 : document.PageSizeMm.Height * PixelsPerMm) + PageGap; }
		}

		public PointF PreviewScrollPosition
		{
			get { return new PointF(AutoScrollPosition.X, AutoScrollPosition.Y); }
			set { AutoScrollPosition = new Point((int)Math.Round(-value.X), (int)Math.Round(-value.Y)); }
		}

		public int StartPageIdx
		{
			get
			{
				if (document == null) return 0;
				int idx = (-AutoScrollPosition.Y + PageGap) / PagePitch;
				return Math.Max(0, Math.Min(idx, document.PageCount - 1));
			}
			set
			{
				AutoScrollPosition = new Point(-AutoScrollPosition.X, value * PagePitch);
				Invalidate();
			}
		}

		public void UpdatePreview()
		{
			if (document != null)
			{
				SizeF mm = document.PageSizeMm;
				//最後のページも上端まで送れるよう、表示の高さ分の余白を付ける
				AutoScrollMinSize = new Size((int)Math.Ceiling(mm.Width * PixelsPerMm) + PageGap,
					PagePitch * document.PageCount + ClientSize.Height);
			}
			Invalidate();
		}

		// クリックで入力を受け、マウスホイールで送れるようにする
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Invalidate();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (document == null) return;
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			SizeF mm = document.PageSizeMm;
			for (int k = 0; k < document.PageCount; k++)
			{
				float top = AutoScrollPosition.Y + k * PagePitch;
				if (top > ClientSize.Height || top + mm.Height * PixelsPerMm < 0) continue;
				GraphicsState st = g.Save();
				g.TranslateTransform(AutoScrollPosition.X, top);
				g.ScaleTransform(PixelsPerMm, PixelsPerMm);
				g.FillRectangle(Brushes.White, 0, 0, mm.Width, mm.Height);
				g.SetClip(new RectangleF(0, 0, mm.Width, mm.Height));
				document.DrawPage(g, k, true);
				g.Restore(st);
			}
		}
	}
}
