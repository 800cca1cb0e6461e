/*
 * Wraps a 24-bit bitmap as a byte array. The constructor locks the bitmap and copies its pixels
 * out, callers read and write bytes through the indexer, and Dispose copies them back and unlocks.
 * Changes reach the bitmap only on Dispose, and the bitmap stays locked until then.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 24ビット画像の画素をバイト配列で読み書きする。Dispose で画像に書き戻す。
	/// </summary>
	public class BmpProc24 : IDisposable
	{
		private readonly Bitmap bmp;
		private readonly BitmapData data;
		private readonly byte[] bytes;

		public BmpProc24(Bitmap bmp)
		{
			this.bmp = bmp;
			data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			bytes = new byte[data.Stride * bmp.Height];
			Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
		}

		//画素 (x, y) の赤のバイト位置（メモリ上は B G R の順）
		public int IndexR(int x, int y)
		{
			// Each row starts at a multiple of the stride, e.g. stride 12, pixel (2, 1): 12 + 6 +
			// 2 = 20.
			return y * data.Stride + x * 3 + 2;
		}

		public byte this[int index]
		{
			get { return bytes[index]; }
			set { bytes[index] = value; }
		}

		public void Dispose()
		{
			Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
			bmp.UnlockBits(data);
		}
	}
}
