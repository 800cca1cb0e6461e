/*
 * A single-line text prompt. The caller sets labelstring, def and imm before showing it, Load
 * applies them, and the typed text is read from answerstring after closing.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// １行入力ダイアログ。OK で answerstring に入力を返す
	/// </summary>
	public class inputDialog : Form
	{
		public ImeMode imm = ImeMode.NoControl;
		public string labelstring = "";
		public string def = "";
		public string answerstring = "";
		private TextBox textBox1 = new TextBox();
		private Label label1 = new Label();

		public inputDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "入力");
			label1.AutoSize = true;
			p.Controls.Add(label1);
			textBox1.Width = 300;
			p.Controls.Add(textBox1);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += new EventHandler(inputDialog_Load);
			FormClosing += new FormClosingEventHandler(inputDialog_FormClosing);
		}

		private void inputDialog_Load(object sender, EventArgs e)
		{
			label1.Text = labelstring;
			textBox1.Text = def;
			textBox1.ImeMode = imm;
		}

		private void inputDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This runs on every close, Cancel included, so callers check DialogResult before
			// using answerstring.
			answerstring = textBox1.Text;
		}
	}
}
