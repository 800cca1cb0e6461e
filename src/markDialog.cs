/*
 * Picks the check mark kind and size. On Load, mark 1–5 maps to combo index 0–4, and an OK close
 * maps it back.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// チェックマークの種類（1〜5: x レ o * ○）と大きさ(pt)
	/// </summary>
	public class markDialog : Form
	{
		public int mark;
		public float pt;
		private ComboBox comboMark = DialogParts.List("x", "レ", "o", "*", "○");
		private NumericUpDown numPt = DialogParts.Number(1, 500, 1, 12);

		public markDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "チェックマーク");
			DialogParts.Row(p, "マーク", comboMark);
			DialogParts.Row(p, "大きさ pt", numPt);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				// Out-of-range marks are clamped first, so 0 shows the first entry and 9 shows the
				// last.
				comboMark.SelectedIndex = Math.Max(1, Math.Min(5, mark)) - 1;
				// A size of 0 or less keeps the box's starting value.
				if (pt > 0) numPt.Value = Math.Min(numPt.Maximum, (decimal)pt);
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				mark = comboMark.SelectedIndex + 1;
				pt = (float)numPt.Value;
			};
		}
	}
}
