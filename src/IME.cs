/*
 * Asks which Japanese input mode to use and leaves the matching mode name in IMEModeNo when the
 * dialog closes.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 質問に答えるときの日本語入力モードの選択
	/// </summary>
	public class IME : Form
	{
		public string IMEModeNo = "No";
		/// <summary>
		/// modes lines up index by index with the combo entries; for example, 全角カタカナ at index 3
		/// gives "Katakana".
		/// </summary>
		private static readonly string[] modes = { "On", "Off", "Hiragana", "Katakana", "KatakanaHalft", "AlphaFull", "Alpha", "No" };
		private ComboBox comboMode = DialogParts.List("日本語入力オン", "日本語入力オフ", "ひらがな", "全角カタカナ", "半角カタカナ", "全角英数", "半角英数", "指定なし");

		public IME()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "日本語入力");
			DialogParts.Row(p, "入力モード", comboMode);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			comboMode.SelectedIndex = 0;
			// This runs on every close, Cancel included, so IMEModeNo takes the shown selection
			// whichever button was pressed.
			FormClosing += delegate { IMEModeNo = modes[comboMode.SelectedIndex]; };
		}
	}
}
