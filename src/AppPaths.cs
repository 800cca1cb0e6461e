/*
 * Static helpers that return the folder of the running assembly and redraw a bitmap as 24-bit RGB
 * at the same size and resolution.
 */
using System;
using System.Drawing;
using System.IO;

namespace PdfXpsDocMaker
{
	public static class AppPaths
	{
		//実行ファイルのあるフォルダ
		public static string GetAppPath()
		{
			return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
		}

		//32ビット画像を24ビットに変換
		public static Bitmap F32to24(Bitmap bmp)
		{
			Bitmap result = new Bitmap(bmp.Width, bmp.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			result.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
			using (Graphics g = Graphics.FromImage(result))
			{
				// A 24-bit bitmap has no alpha, so transparent source pixels come out white.
				g.Clear(Color.White);
				g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
			}
			return result;
		}
	}
}
