/*
 * A message dialog that shows the text with Japanese-labelled buttons chosen by MessageBoxButtons,
 * each button tied to the matching DialogResult.
 */
using System;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 確認ダイアログ。押されたボタンを DialogResult で返す
	/// </summary>
	public class dialogForm : Form
	{
		public dialogForm(MessageBoxButtons buttons, string title, string message)
		{
			FlowLayoutPanel p = DialogParts.Setup(this, title);
			// A height of 0 in MaximumSize leaves the height open, so long messages wrap at 400 px
			// and grow downward.
			p.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new System.Drawing.Size(400, 0) });
			switch (buttons)
			{
				case MessageBoxButtons.OK:
					DialogParts.Buttons(this, p, "OK", DialogResult.OK);
					break;
				case MessageBoxButtons.OKCancel:
					DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
					break;
				case MessageBoxButtons.YesNo:
					DialogParts.Buttons(this, p, "はい", DialogResult.Yes, "いいえ", DialogResult.No);
					break;
				case MessageBoxButtons.RetryCancel:
					DialogParts.Buttons(this, p, "再試行", DialogResult.Retry, "キャンセル", DialogResult.Cancel);
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					DialogParts.Buttons(this, p, "中止", DialogResult.Abort, "再試行", DialogResult.Retry, "無視", DialogResult.Ignore);
					break;
				// YesNoCancel, and any other value, gets はい, いいえ and キャンセル.
				default:
					DialogParts.Buttons(this, p, "はい", DialogResult.Yes, "いいえ", DialogResult.No, "キャンセル", DialogResult.Cancel);
					break;
			}
		}
	}
}
