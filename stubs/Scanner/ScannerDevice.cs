// 代替部品: スキャナ装置（ここには無い）。読み取りには指定の大きさ・解像度の白紙のページを返す。
using System;
using System.Drawing;

/// <summary>
/// Pixel sides are round(mm / 25.4 × dpi), so 210 mm at 200 dpi gives 1654.
/// </summary>
public static class ScannerDevice
{
	public static Bitmap Acquire(float widthMm, float heightMm, int dpi)
	{
		Bitmap bmp = new Bitmap((int)Math.Round(widthMm / 25.4 * dpi), (int)Math.Round(heightMm / 25.4 * dpi));
		bmp.SetResolution(dpi, dpi);
		using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
		return bmp;
	}
}
