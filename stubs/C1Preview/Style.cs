// 代替部品: ComponentOne C1.C1Preview の Style・LineDef・列挙型。
// 設定されていない値は親（文書の Style）から受け継ぐ。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.C1Preview
{
	/// <summary>
	/// Each style keeps only its own set values in a dictionary. A getter walks the Parent chain
	/// and then a fixed default table, while a setter writes to this instance only. Font builds a
	/// new Font on every read. WorldFont turns points into millimetres for world-unit drawing, so
	/// 10 pt gives about 3.53 mm.
	/// </summary>
	public enum AlignHorzEnum { Left, Center, Right }
	public enum SplitBehaviorEnum { Default, Never }
	public enum BreakEnum { None, Page }
	public enum RefreshModeEnum { Default, ForceRefresh }

	public class LineDef
	{
		public LineDef(Unit width, Color color) : this(width, color, DashStyle.Solid) { }
		public LineDef(Unit width, Color color, DashStyle dashStyle)
		{
			Width = width;
			Color = color;
			DashStyle = dashStyle;
		}
		public Unit Width { get; private set; }
		public Color Color { get; private set; }
		public DashStyle DashStyle { get; private set; }
	}

	public class Style
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
		internal Style Parent;

		private static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
		{
			{ "FontName", SystemFonts.DefaultFont.Name }, { "FontSize", 10f },
			{ "FontBold", false }, { "FontItalic", false }, { "FontStrikeout", false }, { "FontUnderline", false },
			{ "TextColor", Color.Black }, { "TextAlignHorz", AlignHorzEnum.Left }, { "TextAngle", 0f },
			{ "CharSpacing", new Unit(0, "mm") }, { "CharWidth", 100f }, { "LineSpacing", 100f },
			{ "WordWrap", true }, { "JustifyLastLine", false }, { "ShapeLine", new LineDef("0.1mm", Color.Black) },
			{ "ShapeFillColor", Color.Transparent }, { "ShapeFillBrush", null },
		};

		private T Get<T>(string name)
		{
			object v;
			for (Style s = this; s != null; s = s.Parent)
				if (s.Values.TryGetValue(name, out v)) return (T)v;
			return (T)Defaults[name];
		}
		private void Set(string name, object value) { Values[name] = value; }

		public string FontName { get { return Get<string>("FontName"); } set { Set("FontName", value); } }
		public float FontSize { get { return Get<float>("FontSize"); } set { Set("FontSize", value); } }
		public bool FontBold { get { return Get<bool>("FontBold"); } set { Set("FontBold", value); } }
		public bool FontItalic { get { return Get<bool>("FontItalic"); } set { Set("FontItalic", value); } }
		public bool FontStrikeout { get { return Get<bool>("FontStrikeout"); } set { Set("FontStrikeout", value); } }
		public bool FontUnderline { get { return Get<bool>("FontUnderline"); } set { Set("FontUnderline", value); } }
		public Color TextColor { get { return Get<Color>("TextColor"); } set { Set("TextColor", value); } }
		public AlignHorzEnum TextAlignHorz { get { return Get<AlignHorzEnum>("TextAlignHorz"); } set { Set("TextAlignHorz", value); } }
		public float TextAngle { get { return Get<float>("TextAngle"); } set { Set("TextAngle", value); } }
		public Unit CharSpacing { get { return Get<Unit>("CharSpacing"); } set { Set("CharSpacing", value); } }
		public float CharWidth { get { return Get<float>("CharWidth"); } set { Set("CharWidth", value); } }
		public float LineSpacing { get { return Get<float>("LineSpacing"); } set { Set("LineSpacing", value); } }
		public bool WordWrap { get { return Get<bool>("WordWrap"); } set { Set("WordWrap", value); } }
		public bool JustifyLastLine { get { return Get<bool>("JustifyLastLine"); } set { Set("JustifyLastLine", value); } }
		public LineDef ShapeLine { get { return Get<LineDef>("ShapeLine"); } set { Set("ShapeLine", value); } }
		public Color ShapeFillColor { get { return Get<Color>("ShapeFillColor"); } set { Set("ShapeFillColor", value); } }
		public Brush ShapeFillBrush { get { return Get<Brush>("ShapeFillBrush"); } set { Set("ShapeFillBrush", value); } }

		public Font Font
		{
			get { return new Font(FontName, FontSize, FontStyleOf()); }
			set
			{
				FontName = value.Name;
				FontSize = value.SizeInPoints;
				FontBold = value.Bold;
				FontItalic = value.Italic;
				FontStrikeout = value.Strikeout;
				FontUnderline = value.Underline;
			}
		}

		internal FontStyle FontStyleOf()
		{
			FontStyle fs = FontStyle.Regular;
			if (FontBold) fs |= FontStyle.Bold;
			if (FontItalic) fs |= FontStyle.Italic;
			if (FontStrikeout) fs |= FontStyle.Strikeout;
			if (FontUnderline) fs |= FontStyle.Underline;
			return fs;
		}

		// 描画座標はミリメートル（GraphicsUnit.World）なので、ポイントを mm に直したフォント
		internal Font WorldFont()
		{
			return new Font(FontName, FontSize * 25.4f / 72f, FontStyleOf(), GraphicsUnit.World);
		}
	}
}
