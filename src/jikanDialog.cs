/*
 * Edits line spacing, character spacing and character width held in public fields. Load clamps
 * each value into its box's range, and only an OK close writes the boxes back to the fields.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 行間(%)・字間(mm)・字幅(%)の設定
	/// </summary>
	public class jikanDialog : Form
	{
		public float charSpacing;
		public int charWidth;
		public int lineSpacing;
		private NumericUpDown numLine = DialogParts.Number(10, 1000, 0, 100);
		private NumericUpDown numSpace = DialogParts.Number(-50, 100, 1, 0);
		private NumericUpDown numWidth = DialogParts.Number(10, 1000, 0, 100);

		public jikanDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "行間・字間・字幅");
			DialogParts.Row(p, "行間 %", numLine);
			DialogParts.Row(p, "字間 mm", numSpace);
			DialogParts.Row(p, "字幅 %", numWidth);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				// Clamping avoids the exception that an out-of-range Value throws; for example, a
				// lineSpacing of 5 shows as the box's minimum.
				numLine.Value = Math.Max(numLine.Minimum, Math.Min(numLine.Maximum, lineSpacing));
				numSpace.Value = Math.Max(numSpace.Minimum, Math.Min(numSpace.Maximum, (decimal)charSpacing));
				numWidth.Value = Math.Max(numWidth.Minimum, Math.Min(numWidth.Maximum, charWidth));
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				lineSpacing = (int)numLine.Value;
				charSpacing = (float)numSpace.Value;
				charWidth = (int)numWidth.Value;
			};
		}
	}
}
