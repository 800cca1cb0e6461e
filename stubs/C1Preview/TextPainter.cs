// 代替部品の一部: RenderText・RenderRichText の文字描画。
// 行送り = 文字サイズ × 行間(%)、字送り = 字幅 × 字幅(%) + 字間。TextAngle は反時計回りの度。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.C1Preview
{
	internal static class TextPainter
	{
		private static readonly StringFormat Typographic = MakeFormat();
		// 計測用。libgdiplus は計測結果を整数に丸めるので、100 倍の大きさのピクセル単位のフォントで測る
		private static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));
		private static readonly Dictionary<string, Font> MeasureFonts = new Dictionary<string, Font>();

		internal static float Measure(string text, Font worldFont)
		{
			string key = worldFont.Name + "|" + worldFont.Size + "|" + worldFont.Style;
			Font big;
			if (!MeasureFonts.TryGetValue(key, out big))
				MeasureFonts[key] = big = new Font(worldFont.FontFamily, worldFont.Size * 100, worldFont.Style, GraphicsUnit.Pixel);
			return Measurer.MeasureString(text, big, PointF.Empty, Typographic).Width / 100;
		}

		private static StringFormat MakeFormat()
		{
			StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
			sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			return sf;
		}

		// 一文字分の描画単位
		private class Glyph
		{
			public string Text;
			public Font Font;
			public Color Color;
			public float Advance;
		}

		internal static void Draw(Graphics g, RectangleF box, string text, Style style)
		{
			Font font = style.WorldFont();
			List<Glyph> glyphs = new List<Glyph>();
			foreach (char c in text.Replace("\r\n", "\n").Replace('\r', '\n'))
				glyphs.Add(new Glyph { Text = c.ToString(), Font = font, Color = style.TextColor });
			Layout(g, box, glyphs, style);
		}

		internal static void DrawRich(Graphics g, RectangleF box, string rtf, Style style)
		{
			List<Glyph> glyphs = new List<Glyph>();
			using (RichTextBox rtb = new RichTextBox())
			{
				// Mono の RichTextBox は 0xFF を超える文字を \'30EA のように４桁で書き出し、自分では読めないので \u に直す
				rtf = System.Text.RegularExpressions.Regex.Replace(rtf, @"\\'([0-9A-F]{4})",
					m => "\\u" + (short)Convert.ToInt32(m.Groups[1].Value, 16) + "?");
				try { rtb.Rtf = rtf; }
				catch (ArgumentException) { rtb.Text = rtf; }
				string text = rtb.Text;
				for (int i = 0; i < text.Length; i++)
				{
					rtb.Select(i, 1);
					Font f = rtb.SelectionFont ?? style.Font;
					Color col = rtb.SelectionColor.IsEmpty ? style.TextColor : rtb.SelectionColor;
					glyphs.Add(new Glyph
					{
						Text = text[i] == '\r' ? "\n" : text[i].ToString(),
						Font = new Font(f.FontFamily, f.SizeInPoints * 25.4f / 72f, f.Style, GraphicsUnit.World),
						Color = col
					});
				}
			}
			Layout(g, box, glyphs, style);
		}

		private static void Layout(Graphics g, RectangleF box, List<Glyph> glyphs, Style style)
		{
			float charWidth = style.CharWidth / 100f;
			float spacing = (float)style.CharSpacing.Millimeters;
			float lineFactor = style.LineSpacing / 100f;
			float angle = ((style.TextAngle % 360) + 360) % 360;
			bool sideways = Math.Abs(angle - 90) < 0.01 || Math.Abs(angle - 270) < 0.01;
			float width = sideways ? box.Height : box.Width;

			// 行に分ける（改行と、WordWrap のときは枠の幅で）
			List<List<Glyph>> lines = new List<List<Glyph>>();
			List<Glyph> line = new List<Glyph>();
			float x = 0;
			foreach (Glyph gl in glyphs)
			{
				if (gl.Text == "\n")
				{
					lines.Add(line);
					line = new List<Glyph>();
					x = 0;
					continue;
				}
				gl.Advance = Measure(gl.Text, gl.Font) * charWidth + spacing;
				if (style.WordWrap && line.Count > 0 && width > 0 && x + gl.Advance - spacing > width)
				{
					lines.Add(line);
					line = new List<Glyph>();
					x = 0;
				}
				line.Add(gl);
				x += gl.Advance;
			}
			lines.Add(line);

			float blockHeight = 0;
			List<float> heights = new List<float>();
			foreach (List<Glyph> l in lines)
			{
				float h = style.FontSize * 25.4f / 72f;
				foreach (Glyph gl in l) h = Math.Max(h, gl.Font.Size);
				heights.Add(h * lineFactor);
				blockHeight += h * lineFactor;
			}

			GraphicsState state = g.Save();
			if (Math.Abs(angle - 270) < 0.01)
			{
				// 上から下へ読む。１行目は枠の左端に沿う
				g.TranslateTransform(box.Left + blockHeight, box.Top);
				g.RotateTransform(90);
			}
			else if (Math.Abs(angle - 90) < 0.01)
			{
				g.TranslateTransform(box.Left, box.Bottom);
				g.RotateTransform(-90);
			}
			else if (Math.Abs(angle - 180) < 0.01)
			{
				g.TranslateTransform(box.Right, box.Bottom);
				g.RotateTransform(180);
			}
			else
			{
				g.TranslateTransform(box.Left, box.Top);
				g.RotateTransform(-angle);
			}

			float y = 0;
			for (int i = 0; i < lines.Count; i++)
			{
				List<Glyph> l = lines[i];
				float total = 0;
				foreach (Glyph gl in l) total += gl.Advance;
				if (l.Count > 0) total -= spacing;
				float extra = 0;
				float start = 0;
				if (style.JustifyLastLine && l.Count > 1 && width > total)
					extra = (width - total) / (l.Count - 1);
				else if (style.TextAlignHorz == AlignHorzEnum.Center)
					start = (width - total) / 2;
				else if (style.TextAlignHorz == AlignHorzEnum.Right)
					start = width - total;

				float cx = start;
				foreach (Glyph gl in l)
				{
					GraphicsState s2 = g.Save();
					g.TranslateTransform(cx, y);
					if (charWidth != 1f && charWidth > 0) g.ScaleTransform(charWidth, 1f);
					using (SolidBrush br = new SolidBrush(gl.Color))
						g.DrawString(gl.Text, gl.Font, br, 0, 0, Typographic);
					g.Restore(s2);
					cx += gl.Advance + extra;
				}
				y += heights[i];
			}
			g.Restore(state);
		}
	}
}
