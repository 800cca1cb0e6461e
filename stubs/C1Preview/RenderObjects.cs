// 代替部品: ComponentOne C1.C1Preview の描画オブジェクト。
// 座標はページ左上からの mm。Draw は mm を単位とする Graphics に描く。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.C1Preview
{
	/// <summary>
	/// X and Y place each object from the page corner and objects are never stacked, unlike
	/// ComponentOne, where objects left at an automatic position flow one below another in the
	/// body.
	/// </summary>
	public abstract class RenderObject
	{
		private readonly Style style = new Style();

		public Unit X { get; set; }
		public Unit Y { get; set; }
		public Unit Width { get; set; }
		public Unit Height { get; set; }
		public Style Style { get { return style; } }
		public SplitBehaviorEnum SplitVertBehavior { get; set; }
		public BreakEnum BreakAfter { get; set; }

		internal RectangleF Box
		{
			get { return new RectangleF((float)X.Millimeters, (float)Y.Millimeters, (float)Width.Millimeters, (float)Height.Millimeters); }
		}

		internal virtual void Draw(Graphics g) { }

		internal Pen LinePen()
		{
			LineDef ld = Style.ShapeLine;
			Pen pen = new Pen(ld.Color, (float)ld.Width.Millimeters);
			pen.DashStyle = ld.DashStyle;
			return pen;
		}

		internal Brush FillBrush()
		{
			if (Style.ShapeFillBrush != null) return (Brush)Style.ShapeFillBrush.Clone();
			if (Style.ShapeFillColor.A == 0) return null;
			return new SolidBrush(Style.ShapeFillColor);
		}
	}

	public class RenderEmpty : RenderObject { }

	public class RenderText : RenderObject
	{
		public string Text { get; set; }

		internal override void Draw(Graphics g)
		{
			TextPainter.Draw(g, Box, Text ?? "", Style);
		}
	}

	public class RenderRichText : RenderObject
	{
		public string Rtf { get; set; }

		internal override void Draw(Graphics g)
		{
			TextPainter.DrawRich(g, Box, Rtf ?? "", Style);
		}
	}

	public class RenderImage : RenderObject
	{
		private Image image;

		// 文書は渡された画像の複製を持つ（渡した側が元の画像を Dispose しても描ける）
		public Image Image
		{
			get { return image; }
			set { image = value == null ? null : (Image)value.Clone(); }
		}

		internal override void Draw(Graphics g)
		{
			if (Image == null) return;
			RectangleF b = Box;
			if (b.Width == 0) b.Width = Image.Width * 25.4f / Image.HorizontalResolution;
			if (b.Height == 0) b.Height = Image.Height * 25.4f / Image.VerticalResolution;
			g.DrawImage(Image, b);
		}
	}

	public class RenderLine : RenderObject
	{
		internal override void Draw(Graphics g)
		{
			RectangleF b = Box;
			using (Pen pen = LinePen())
				g.DrawLine(pen, b.X, b.Y, b.X + b.Width, b.Y + b.Height);
		}
	}

	public class RenderRectangle : RenderObject
	{
		internal override void Draw(Graphics g)
		{
			RectangleF b = Box;
			using (Brush br = FillBrush())
				if (br != null) g.FillRectangle(br, b);
			using (Pen pen = LinePen())
				g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height);
		}
	}

	public class RoundRectangleProps
	{
		public Unit EllipseWidth { get; set; }
		public Unit EllipseHeight { get; set; }
	}

	public class RenderRoundRectangle : RenderObject
	{
		private readonly RoundRectangleProps round = new RoundRectangleProps();
		public RoundRectangleProps RoundRectangle { get { return round; } }

		internal override void Draw(Graphics g)
		{
			RectangleF b = Box;
			float ew = Math.Min((float)round.EllipseWidth.Millimeters, b.Width);
			float eh = Math.Min((float)round.EllipseHeight.Millimeters, b.Height);
			using (GraphicsPath path = new GraphicsPath())
			{
				if (ew <= 0 || eh <= 0) path.AddRectangle(b);
				else
				{
					path.AddArc(b.X, b.Y, ew, eh, 180, 90);
					path.AddArc(b.Right - ew, b.Y, ew, eh, 270, 90);
					path.AddArc(b.Right - ew, b.Bottom - eh, ew, eh, 0, 90);
					path.AddArc(b.X, b.Bottom - eh, ew, eh, 90, 90);
					path.CloseFigure();
				}
				using (Brush br = FillBrush())
					if (br != null) g.FillPath(br, path);
				using (Pen pen = LinePen())
					g.DrawPath(pen, path);
			}
		}
	}

	public class RenderArc : RenderObject
	{
		internal override void Draw(Graphics g)
		{
			RectangleF b = Box;
			using (Brush br = FillBrush())
				if (br != null) g.FillEllipse(br, b);
			using (Pen pen = LinePen())
				g.DrawEllipse(pen, b);
		}
	}
}
