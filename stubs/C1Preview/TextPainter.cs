// 代替部品の一部: RenderText・RenderRichText の文字描画。
// 行送り = 文字サイズ × 行間(%)、字送り = 字幅 × 字幅(%) + 字間。TextAngle は反時計回りの度。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.C1Preview
{
	/// <summary>
	/// Turns plain text into one glyph per character, each with its own font and colour. RTF is
	/// handled the same way, with each group pushing and popping a copied character state. The
	/// glyphs are then laid out using the style. Lines break at newlines and, with WordWrap, before
	/// a glyph that would end past the line width. Each line is as tall as its largest glyph font
	/// or the style size, times the LineSpacing percent. Angles of 90 and 270 use the box height as
	/// the line width. JustifyLastLine spreads the slack over the gaps of every line that has more
	/// than one glyph.
	/// </summary>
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

		// RTF の文字書式（グループごとに積む）
		private class RtfState
		{
			public string Destination = "";	// "" 本文、fonttbl、colortbl、skip
			public int Font, Color;	// Mono は初めの \f0・\cf0 を書かないことがある
			public float Size;
			public bool Bold, Italic, Underline, Strike;
			public RtfState Copy() { return (RtfState)MemberwiseClone(); }
		}

		// プログラムの RichTextBox が書く RTF（フォント表・色表、\f \fs \b \i \ul \strike \cf とその取り消し、
		// \par、\'XX、Mono が書く４桁の \'XXXX、\uN）を読んで、一文字ずつ書式をつけて描く
		internal static void DrawRich(Graphics g, RectangleF box, string rtf, Style style)
		{
			List<Glyph> glyphs = new List<Glyph>();
			Dictionary<int, string> fonts = new Dictionary<int, string>();
			List<Color> colors = new List<Color>();
			Dictionary<string, Font> made = new Dictionary<string, Font>();
			Stack<RtfState> groups = new Stack<RtfState>();
			RtfState st = new RtfState { Size = style.Font.SizeInPoints };
			string name = "";
			int fontIndex = 0, red = -1, green = 0, blue = 0, uc = 1, skip = 0;
			Action<char> put = c =>
			{
				if (skip > 0) { skip--; return; }
				if (st.Destination == "fonttbl")
				{
					if (c == ';') { fonts[fontIndex] = name.Trim(); name = ""; }
					else name += c;
				}
				else if (st.Destination == "colortbl")
				{
					if (c == ';') { colors.Add(red < 0 ? Color.Empty : Color.FromArgb(red, green, blue)); red = -1; green = blue = 0; }
				}
				else if (st.Destination == "")
				{
					string family = st.Font >= 0 && fonts.ContainsKey(st.Font) ? fonts[st.Font] : style.Font.Name;
					FontStyle fs = (st.Bold ? FontStyle.Bold : 0) | (st.Italic ? FontStyle.Italic : 0)
						| (st.Underline ? FontStyle.Underline : 0) | (st.Strike ? FontStyle.Strikeout : 0);
					string key = family + "|" + st.Size + "|" + fs;
					Font f;
					if (!made.TryGetValue(key, out f)) made[key] = f = new Font(family, st.Size * 25.4f / 72f, fs, GraphicsUnit.World);
					Color col = st.Color >= 0 && st.Color < colors.Count && !colors[st.Color].IsEmpty ? colors[st.Color] : style.TextColor;
					glyphs.Add(new Glyph { Text = c.ToString(), Font = f, Color = col });
				}
			};
			for (int i = 0; i < rtf.Length; i++)
			{
				char c = rtf[i];
				if (c == '{') { groups.Push(st); st = st.Copy(); continue; }
				if (c == '}') { if (groups.Count > 0) st = groups.Pop(); continue; }
				if (c == '\r' || c == '\n') continue;
				if (c != '\\' || i + 1 >= rtf.Length) { put(c); continue; }
				c = rtf[++i];
				if (c == '\'')
				{
					// Mono は 0xFF を超える文字を４桁で書く
					int n = i + 5 <= rtf.Length && IsHex(rtf.Substring(i + 1, 4)) ? 4 : 2;
					if (i + n >= rtf.Length) break;
					put((char)Convert.ToInt32(rtf.Substring(i + 1, n), 16));
					i += n;
					continue;
				}
				if (!char.IsLetter(c))
				{
					if (c == '*') st.Destination = "skip";
					else put(c == '~' ? '\u00A0' : c);
					continue;
				}
				int j = i;
				while (j < rtf.Length && char.IsLetter(rtf[j])) j++;
				string word = rtf.Substring(i, j - i);
				int k = j;
				if (k < rtf.Length && rtf[k] == '-') k++;
				while (k < rtf.Length && char.IsDigit(rtf[k])) k++;
				bool hasValue = k > j && rtf[k - 1] != '-';
				int value = hasValue ? int.Parse(rtf.Substring(j, k - j)) : 1;
				i = k < rtf.Length && rtf[k] == ' ' ? k : k - 1;
				switch (word)
				{
					case "fonttbl": st.Destination = "fonttbl"; break;
					case "colortbl": st.Destination = "colortbl"; break;
					case "red": red = value; break;
					case "green": green = value; break;
					case "blue": blue = value; break;
					case "f":
						if (st.Destination == "fonttbl") { fontIndex = value; name = ""; }
						else st.Font = value;
						break;
					case "fs": st.Size = value / 2f; break;
					case "b": st.Bold = value != 0; break;
					case "i": st.Italic = value != 0; break;
					case "ul": st.Underline = value != 0; break;
					case "ulnone": st.Underline = false; break;
					case "strike": st.Strike = value != 0; break;
					case "cf": st.Color = value; break;
					case "par": case "line": put('\n'); break;
					case "tab": put('\t'); break;
					case "uc": uc = value; break;
					case "u":
						put((char)(value < 0 ? value + 65536 : value));
						skip = uc;
						break;
				}
			}
			// 最後の段落の終わりは改行にしない
			if (glyphs.Count > 0 && glyphs[glyphs.Count - 1].Text == "\n") glyphs.RemoveAt(glyphs.Count - 1);
			Layout(g, box, glyphs, style);
		}

		private static bool IsHex(string s)
		{
			foreach (char c in s) if (!Uri.IsHexDigit(c)) return false;
			return true;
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
