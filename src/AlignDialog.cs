/*
 * A modal dialog that edits an alignment index 0–6 and an angle in degrees, copying C1align and
 * C1angle into the controls on Load and back only when the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 文字列の配置（0〜6）と角度
	/// </summary>
	public class AlignDialog : Form
	{
		public int C1align;
		public int C1angle;
		private ComboBox comboAlign = DialogParts.List("左揃", "中揃", "右揃", "縦書　左揃", "縦書　右揃", "一行縦変換", "一行縦変換下揃");
		private NumericUpDown numAngle = DialogParts.Number(0, 359, 0, 0);

		public AlignDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "配置");
			DialogParts.Row(p, "配置", comboAlign);
			DialogParts.Row(p, "角度 °", numAngle);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				comboAlign.SelectedIndex = Math.Max(0, Math.Min(6, C1align));
				// Wraps any angle into 0–359 so the input accepts it, e.g. -30 gives ((-30 % 360)
				// + 360) % 360 = 330.
				numAngle.Value = ((C1angle % 360) + 360) % 360;
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				C1align = comboAlign.SelectedIndex;
				C1angle = (int)numAngle.Value;
			};
		}
	}
}
