/*
 * Asks for the answer to a macro line's question in a rich text box. richStyle 12 or 2 returns RTF
 * in rtfMacroText, and any other value returns plain text. Only an OK close sets it.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// マクロ行の質問に答える文字入力。richStyle 11・1 は文字列、12・2 はリッチテキスト（RTF）を返す
	/// </summary>
	public class richDialog : Form
	{
		public string question = "";
		public string rtfMacroText = "";
		public ImeMode imm = ImeMode.NoControl;
		public int richStyle;
		private Label label1 = new Label { AutoSize = true };
		private RichTextBox richTextBox1 = new RichTextBox { Width = 500, Height = 200 };

		public richDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "文字入力");
			p.Controls.Add(label1);
			p.Controls.Add(richTextBox1);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			// With no accept button, Enter adds a line break to the text instead of confirming the
			// dialog.
			AcceptButton = null;
			Load += delegate
			{
				label1.Text = question;
				richTextBox1.ImeMode = imm;
				Text = richStyle == 12 || richStyle == 2 ? "リッチテキスト入力" : "文字入力";
			};
			FormClosing += delegate
			{
				if (DialogResult != DialogResult.OK) return;
				rtfMacroText = richStyle == 12 || richStyle == 2 ? richTextBox1.Rtf : richTextBox1.Text;
			};
		}
	}
}
