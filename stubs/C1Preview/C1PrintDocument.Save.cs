// 代替部品の一部: C1PrintDocument の保存と読込（この代替部品独自のバイナリ形式）。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace C1.C1Preview
{
	public partial class C1PrintDocument
	{
		private const string Magic = "C1D-STUB-1";

		/// <summary>
		/// Files written here cannot be opened by ComponentOne's C1PrintDocument, and its own files
		/// are refused by Load here because their first string does not match Magic.
		/// </summary>
		public void Save(string fileName)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
			{
				w.Write(Magic);
				w.Write(pageLayout.PageSettings.Width.ToString());
				w.Write(pageLayout.PageSettings.Height.ToString());
				WriteStyle(w, style);
				w.Write(pageLayout.Watermark != null);
				if (pageLayout.Watermark != null) WriteObject(w, pageLayout.Watermark);
				w.Write(body.Children.Count);
				for (int i = 0; i < body.Children.Count; i++) WriteObject(w, body.Children[i]);
			}
		}

		public void Load(string fileName)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
			{
				if (r.ReadString() != Magic) throw new InvalidDataException("C1D ファイルではありません: " + fileName);
				body = new DocumentBody();
				pageLayout = new PageLayout();
				pageLayout.PageSettings.Width = r.ReadString();
				pageLayout.PageSettings.Height = r.ReadString();
				style = new Style();
				ReadStyle(r, style);
				if (r.ReadBoolean()) pageLayout.Watermark = ReadObject(r);
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++) body.Children.Add(ReadObject(r));
			}
			Generate();
		}

		private static void WriteObject(BinaryWriter w, RenderObject ro)
		{
			w.Write(ro.GetType().Name);
			w.Write(ro.X.ToString());
			w.Write(ro.Y.ToString());
			w.Write(ro.Width.ToString());
			w.Write(ro.Height.ToString());
			w.Write((int)ro.BreakAfter);
			w.Write((int)ro.SplitVertBehavior);
			WriteStyle(w, ro.Style);
			if (ro is RenderText) w.Write(((RenderText)ro).Text ?? "");
			else if (ro is RenderRichText) w.Write(((RenderRichText)ro).Rtf ?? "");
			else if (ro is RenderRoundRectangle)
			{
				w.Write(((RenderRoundRectangle)ro).RoundRectangle.EllipseWidth.ToString());
				w.Write(((RenderRoundRectangle)ro).RoundRectangle.EllipseHeight.ToString());
			}
			else if (ro is RenderImage)
			{
				Image img = ((RenderImage)ro).Image;
				byte[] png = new byte[0];
				if (img != null)
					using (MemoryStream ms = new MemoryStream())
					{
						img.Save(ms, ImageFormat.Png);
						png = ms.ToArray();
					}
				w.Write(png.Length);
				w.Write(png);
			}
		}

		private static RenderObject ReadObject(BinaryReader r)
		{
			RenderObject ro = (RenderObject)Activator.CreateInstance(Type.GetType("C1.C1Preview." + r.ReadString(), true));
			ro.X = r.ReadString();
			ro.Y = r.ReadString();
			ro.Width = r.ReadString();
			ro.Height = r.ReadString();
			ro.BreakAfter = (BreakEnum)r.ReadInt32();
			ro.SplitVertBehavior = (SplitBehaviorEnum)r.ReadInt32();
			ReadStyle(r, ro.Style);
			if (ro is RenderText) ((RenderText)ro).Text = r.ReadString();
			else if (ro is RenderRichText) ((RenderRichText)ro).Rtf = r.ReadString();
			else if (ro is RenderRoundRectangle)
			{
				((RenderRoundRectangle)ro).RoundRectangle.EllipseWidth = r.ReadString();
				((RenderRoundRectangle)ro).RoundRectangle.EllipseHeight = r.ReadString();
			}
			else if (ro is RenderImage)
			{
				int len = r.ReadInt32();
				if (len > 0) ((RenderImage)ro).Image = new Bitmap(new MemoryStream(r.ReadBytes(len)));
			}
			return ro;
		}

		private static void WriteStyle(BinaryWriter w, Style s)
		{
			List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
			foreach (KeyValuePair<string, object> kv in s.Values)
				if (kv.Value != null && (!(kv.Value is Brush) || kv.Value is SolidBrush)) values.Add(kv);
			w.Write(values.Count);
			foreach (KeyValuePair<string, object> kv in values)
			{
				w.Write(kv.Key);
				object v = kv.Value;
				if (v is string) { w.Write('s'); w.Write((string)v); }
				else if (v is float) { w.Write('f'); w.Write((float)v); }
				else if (v is bool) { w.Write('b'); w.Write((bool)v); }
				else if (v is Color) { w.Write('c'); w.Write(((Color)v).ToArgb()); }
				else if (v is AlignHorzEnum) { w.Write('a'); w.Write((int)v); }
				else if (v is Unit) { w.Write('u'); w.Write(v.ToString()); }
				else if (v is SolidBrush) { w.Write('r'); w.Write(((SolidBrush)v).Color.ToArgb()); }
				else
				{
					LineDef ld = (LineDef)v;
					w.Write('l');
					w.Write(ld.Width.ToString());
					w.Write(ld.Color.ToArgb());
					w.Write((int)ld.DashStyle);
				}
			}
		}

		private static void ReadStyle(BinaryReader r, Style s)
		{
			int n = r.ReadInt32();
			for (int i = 0; i < n; i++)
			{
				string key = r.ReadString();
				object v;
				switch (r.ReadChar())
				{
					case 's': v = r.ReadString(); break;
					case 'f': v = r.ReadSingle(); break;
					case 'b': v = r.ReadBoolean(); break;
					case 'c': v = Color.FromArgb(r.ReadInt32()); break;
					case 'a': v = (AlignHorzEnum)r.ReadInt32(); break;
					case 'u': v = (Unit)r.ReadString(); break;
					case 'r': v = new SolidBrush(Color.FromArgb(r.ReadInt32())); break;
					default: v = new LineDef(r.ReadString(), Color.FromArgb(r.ReadInt32()), (DashStyle)r.ReadInt32()); break;
				}
				s.Values[key] = v;
			}
		}
	}
}
