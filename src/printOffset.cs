/*
 * Edits the print offset in mm through public fields. Load clamps the values into the boxes. Only
 * an OK close copies them back, together with the save-as-default tick in checkOverIni. The form
 * itself writes nothing to the ini.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 印刷オフセット（mm）。checkOverIni で ini に既定値として保存する
	/// </summary>
	public class printOffset : Form
	{
		public decimal offsetX;
		public decimal offsetY;
		public bool checkOverIni;
		private NumericUpDown numX = DialogParts.Number(-100, 100, 1, 0);
		private NumericUpDown numY = DialogParts.Number(-100, 100, 1, 0);
		private CheckBox checkIni = new CheckBox { Text = "既定値として保存", AutoSize = true };

		public printOffset()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "印刷オフセット");
			DialogParts.Row(p, "横 mm", numX);
			DialogParts.Row(p, "縦 mm", numY);
			p.Controls.Add(checkIni);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				// Clamping keeps an out-of-range offset from throwing when it is set as Value.
				numX.Value = Math.Max(numX.Minimum, Math.Min(numX.Maximum, offsetX));
				numY.Value = Math.Max(numY.Minimum, Math.Min(numY.Maximum, offsetY));
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				offsetX = numX.Value;
				offsetY = numY.Value;
				checkOverIni = checkIni.Checked;
			};
		}
	}
}
