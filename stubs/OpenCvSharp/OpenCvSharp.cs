// 代替部品: OpenCvSharp 2.x の C API のうち OutImage が呼ぶ部分（IplImage と画素の写し）。
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp
{
	/// <summary>
	/// Keeps pixels in a managed byte array whose rows are exactly width × channels bytes. OpenCV's
	/// cvCreateImage, unlike this stub, pads rows to four bytes.
	/// </summary>
	public enum BitDepth { U8 = 8 }

	public struct CvSize
	{
		public int Width, Height;
		public CvSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class IplImage : IDisposable
	{
		internal IplImage(CvSize size, BitDepth depth, int channels)
		{
			Size = size;
			Depth = depth;
			NChannels = channels;
			WidthStep = size.Width * channels;
			Data = new byte[WidthStep * size.Height];
		}
		public CvSize Size { get; private set; }
		public BitDepth Depth { get; private set; }
		public int NChannels { get; private set; }
		public int WidthStep { get; private set; }
		// 画素（BGR の順、行ごとに WidthStep バイト）
		public byte[] Data { get; private set; }
		public void Dispose() { Data = null; }
	}

	public static class Cv
	{
		public static CvSize Size(int width, int height) { return new CvSize(width, height); }
		public static IplImage CreateImage(CvSize size, BitDepth depth, int channels) { return new IplImage(size, depth, channels); }
	}
}

namespace OpenCvSharp.Extensions
{
	public static class BitmapConverter
	{
		// ビットマップの画素を 24bit BGR で IplImage に写す
		public static void ToIplImage(Bitmap src, IplImage dst)
		{
			if (src.Width != dst.Size.Width || src.Height != dst.Size.Height || dst.NChannels != 3)
				throw new ArgumentException("画像の大きさかチャネル数が合いません。");
			BitmapData bd = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				for (int y = 0; y < src.Height; y++)
					Marshal.Copy(bd.Scan0 + y * bd.Stride, dst.Data, y * dst.WidthStep, dst.WidthStep);
			}
			finally
			{
				src.UnlockBits(bd);
			}
		}
	}
}
