/*
 * Edits ten colour-filter numbers and a grey switch held in public fields. Load copies them into
 * the controls, and they are copied back out only when the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 下絵（画像）の色フィルターの条件
	/// </summary>
	public class filterDialog : Form
	{
		public float r1, g1, b1, r2, g2, b2, th, ga, a1, a2;
		public int filterbtnNum;
		public bool grey;
		private NumericUpDown[] nums = new NumericUpDown[10];
		private CheckBox checkGrey = new CheckBox { Text = "グレー化", AutoSize = true };

		public filterDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "下絵条件");
			// names, the v array and the closing assignments all share one order. Index 7, the
			// gamma, gets its own range.
			string[] names = { "グレー 赤の重み", "グレー 緑の重み", "グレー 青の重み", "赤の加算", "緑の加算", "青の加算", "しきい値", "ガンマ", "透明度 最小", "透明度 最大" };
			for (int i = 0; i < 10; i++)
				nums[i] = DialogParts.Row(p, names[i], DialogParts.Number(i == 7 ? 0.1m : -1, i == 7 ? 5 : 1, 2, 0));
			p.Controls.Add(checkGrey);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				float[] v = { r1, g1, b1, r2, g2, b2, th, ga, a1, a2 };
				// Each value is clamped into its box's range first, since setting an out-of-range
				// Value would throw.
				for (int i = 0; i < 10; i++) nums[i].Value = Math.Max(nums[i].Minimum, Math.Min(nums[i].Maximum, (decimal)v[i]));
				checkGrey.Checked = grey;
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				r1 = (float)nums[0].Value; g1 = (float)nums[1].Value; b1 = (float)nums[2].Value;
				r2 = (float)nums[3].Value; g2 = (float)nums[4].Value; b2 = (float)nums[5].Value;
				th = (float)nums[6].Value; ga = (float)nums[7].Value;
				a1 = (float)nums[8].Value; a2 = (float)nums[9].Value;
				grey = checkGrey.Checked;
			};
		}
	}
}
