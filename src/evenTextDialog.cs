/*
 * Edits the padded-text settings through public fields. Load copies the fields into the controls,
 * and closing with OK copies the edits back. Any other close leaves the fields unchanged.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 均等文字列の設定（埋め文字・字数・左寄せか右寄せか）
	/// </summary>
	public class evenTextDialog : Form
	{
		public string fillChar = " ";
		public byte numEvenText = 10;
		public bool boolEven;
		private TextBox textFill = new TextBox { MaxLength = 1, Width = 40 };
		private NumericUpDown numCount = DialogParts.Number(1, 255, 0, 10);
		private RadioButton radioLeft = new RadioButton { Text = "左", AutoSize = true };
		private RadioButton radioRight = new RadioButton { Text = "右", AutoSize = true };

		public evenTextDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "均等文字列");
			DialogParts.Row(p, "埋め文字", textFill);
			DialogParts.Row(p, "字数", numCount);
			FlowLayoutPanel lr = new FlowLayoutPanel { AutoSize = true };
			lr.Controls.Add(radioLeft);
			lr.Controls.Add(radioRight);
			DialogParts.Row(p, "寄せ", lr);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				textFill.Text = fillChar;
				// Raising the value to the control's minimum stops a numEvenText of 0 from being
				// an out-of-range Value, which would throw.
				numCount.Value = Math.Max(numCount.Minimum, numEvenText);
				// boolEven true means left. The two radio buttons share a panel, so checking one
				// clears the other.
				radioLeft.Checked = boolEven;
				radioRight.Checked = !boolEven;
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				fillChar = textFill.Text == "" ? " " : textFill.Text;
				numEvenText = (byte)numCount.Value;
				boolEven = radioLeft.Checked;
			};
		}
	}
}
