// 代替部品: ComponentOne C1.C1Preview の C1PrintDocument。
// 子を順にページへ割り付け（BreakAfter = Page の後で改ページ）、ページ単位で描画・印刷・保存する。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace C1.C1Preview
{
	public class RenderObjectCollection
	{
		private readonly List<RenderObject> items = new List<RenderObject>();

		public int Count { get { return items.Count; } }
		public RenderObject this[int index] { get { return items[index]; } }
		public void Add(RenderObject ro) { items.Add(ro); }
		public void Insert(int index, RenderObject ro) { items.Insert(index, ro); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public void Clear() { items.Clear(); }
	}

	public class DocumentBody
	{
		private readonly RenderObjectCollection children = new RenderObjectCollection();
		public RenderObjectCollection Children { get { return children; } }
	}

	public class C1PageSettings
	{
		public Unit Width { get; set; }
		public Unit Height { get; set; }
	}

	public class PageLayout
	{
		private readonly C1PageSettings pageSettings = new C1PageSettings { Width = "210mm", Height = "297mm" };
		public RenderObject Watermark { get; set; }
		public C1PageSettings PageSettings { get { return pageSettings; } }
	}

	public class OutputRange
	{
		// 0 始まりのページ番号の範囲（両端を含む）
		internal readonly int From, To;

		public OutputRange(int pageIndex)
		{
			From = To = pageIndex;
		}

		// 利用者の入力どおり 1 始まり: "1-3"、"2"
		public OutputRange(string range)
		{
			string[] parts = (range ?? "").Split('-');
			int a, b;
			if (parts.Length > 2 || !int.TryParse(parts[0].Trim(), out a) || a < 1)
				throw new FormatException("ページ範囲が不正です: " + range);
			b = a;
			if (parts.Length == 2 && (!int.TryParse(parts[1].Trim(), out b) || b < a))
				throw new FormatException("ページ範囲が不正です: " + range);
			From = a - 1;
			To = b - 1;
		}
	}

	public partial class C1PrintDocument : System.ComponentModel.Component
	{
		private DocumentBody body = new DocumentBody();
		private PageLayout pageLayout = new PageLayout();
		private Style style = new Style();
		private List<List<RenderObject>> pages = new List<List<RenderObject>> { new List<RenderObject>() };

		// Generate の後に起きる（プレビューの再描画用）
		internal event EventHandler Generated;

		public DocumentBody Body { get { return body; } }
		public PageLayout PageLayout { get { return pageLayout; } }
		public Style Style { get { return style; } }

		internal int PageCount { get { return pages.Count; } }

		internal SizeF PageSizeMm
		{
			get { return new SizeF((float)pageLayout.PageSettings.Width.Millimeters, (float)pageLayout.PageSettings.Height.Millimeters); }
		}

		/// <summary>
		/// Pages break only after children whose BreakAfter is Page, and a child that runs past the
		/// page bottom stays on its page, unlike ComponentOne, which carries body content on to
		/// further pages by itself.
		/// </summary>
		public void Generate()
		{
			List<List<RenderObject>> laid = new List<List<RenderObject>> { new List<RenderObject>() };
			RenderObjectCollection children = body.Children;
			for (int i = 0; i < children.Count; i++)
			{
				RenderObject ro = children[i];
				ro.Style.Parent = style;
				laid[laid.Count - 1].Add(ro);
				if (ro.BreakAfter == BreakEnum.Page) laid.Add(new List<RenderObject>());
			}
			if (pageLayout.Watermark != null) pageLayout.Watermark.Style.Parent = style;
			pages = laid;
			if (Generated != null) Generated(this, EventArgs.Empty);
		}

		public void Generate(RefreshModeEnum mode) { Generate(); }

		public void Reflow() { Generate(); }

		public void Clear()
		{
			body = new DocumentBody();
			pageLayout = new PageLayout();
			style = new Style();
			Generate();
		}

		// ページ k を mm 単位の Graphics に描く
		internal void DrawPage(Graphics g, int page, bool watermark)
		{
			if (watermark && pageLayout.Watermark != null) pageLayout.Watermark.Draw(g);
			if (page < 0 || page >= pages.Count) return;
			foreach (RenderObject ro in pages[page]) ro.Draw(g);
		}

		// ページ k を dpi の解像度の画像に描く
		internal Bitmap RenderBitmap(int page, float dpi)
		{
			SizeF mm = PageSizeMm;
			Bitmap bmp = new Bitmap((int)Math.Round(mm.Width / 25.4 * dpi), (int)Math.Round(mm.Height / 25.4 * dpi));
			bmp.SetResolution(dpi, dpi);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				g.ScaleTransform(dpi / 25.4f, dpi / 25.4f);
				DrawPage(g, page, true);
			}
			return bmp;
		}

		/// <summary>
		/// showProgress is ignored and StandardPrintController shows no progress window, unlike
		/// ComponentOne's Print, which shows one when showProgress is true.
		/// </summary>
		public void Print(PrinterSettings printerSettings, OutputRange range, bool showProgress)
		{
			int from = Math.Max(range.From, 0);
			int to = Math.Min(range.To, pages.Count - 1);
			if (from > to) return;
			using (PrintDocument pd = new PrintDocument())
			{
				pd.PrinterSettings = printerSettings;
				SizeF size = PageSizeMm;
				PaperSize paper = new PaperSize("Document", (int)Math.Round(size.Width / 25.4 * 100), (int)Math.Round(size.Height / 25.4 * 100));
				pd.DefaultPageSettings.PaperSize = paper;
				pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
				pd.OriginAtMargins = false;
				pd.PrintController = new StandardPrintController();
				int current = from;
				pd.PrintPage += (s, e) =>
				{
					//プレビューと同じ描き方で 300dpi の画像にし、用紙いっぱいに置く
					//（Mono の印刷用 Graphics は World 単位の文字の大きさを正しく扱わない）
					using (Bitmap bmp = RenderBitmap(current, 300))
						e.Graphics.DrawImage(bmp, e.PageBounds);
					current++;
					e.HasMorePages = current <= to;
				};
				pd.Print();
			}
		}
	}
}
