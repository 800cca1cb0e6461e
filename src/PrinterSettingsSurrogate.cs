/*
 * Lets BinaryFormatter store a PrinterSettings by writing selected fields and, on load, building a
 * fresh PrinterSettings from them. A formatter uses it through the SurrogateSelector from
 * Selector. GetObjectData and SetObjectData must agree on key names and value types.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.Serialization;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// PrinterSettings を BinaryFormatter で保存・読込するための代理。Mono の PrinterSettings は
	/// 直列化できないので、プリンタ名・部数・印刷範囲・ページ・用紙・向き・余白だけを保存する
	/// </summary>
	internal sealed class PrinterSettingsSurrogate : ISerializationSurrogate
	{
		public static SurrogateSelector Selector
		{
			get
			{
				SurrogateSelector selector = new SurrogateSelector();
				// Registering for all streaming contexts makes the surrogate apply to file, clone
				// and every other context.
				selector.AddSurrogate(typeof(PrinterSettings), new StreamingContext(StreamingContextStates.All), new PrinterSettingsSurrogate());
				return selector;
			}
		}

		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			PrinterSettings ps = (PrinterSettings)obj;
			PageSettings page = ps.DefaultPageSettings;
			info.AddValue("PrinterName", ps.PrinterName);
			// Copies is a short; it is stored as an int and cast back to short on load.
			info.AddValue("Copies", (int)ps.Copies);
			info.AddValue("PrintRange", (int)ps.PrintRange);
			info.AddValue("FromPage", ps.FromPage);
			info.AddValue("ToPage", ps.ToPage);
			info.AddValue("PaperName", page.PaperSize.PaperName);
			info.AddValue("PaperWidth", page.PaperSize.Width);
			info.AddValue("PaperHeight", page.PaperSize.Height);
			info.AddValue("Landscape", page.Landscape);
			// The margin order Left, Right, Top, Bottom matches the Margins constructor used when
			// reading.
			info.AddValue("Margins", new int[] { page.Margins.Left, page.Margins.Right, page.Margins.Top, page.Margins.Bottom });
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			// The passed obj is not used; the new object returned here becomes the deserialized
			// value.
			PrinterSettings ps = new PrinterSettings();
			ps.PrinterName = info.GetString("PrinterName");
			ps.Copies = (short)info.GetInt32("Copies");
			ps.PrintRange = (PrintRange)info.GetInt32("PrintRange");
			ps.FromPage = info.GetInt32("FromPage");
			ps.ToPage = info.GetInt32("ToPage");
			PageSettings page = ps.DefaultPageSettings;
			page.PaperSize = new PaperSize(info.GetString("PaperName"), info.GetInt32("PaperWidth"), info.GetInt32("PaperHeight"));
			page.Landscape = info.GetBoolean("Landscape");
			int[] m = (int[])info.GetValue("Margins", typeof(int[]));
			page.Margins = new Margins(m[0], m[1], m[2], m[3]);
			return ps;
		}
	}
}
