/*
 * Event handlers on the main form for choosing printers, entering a print offset, erasing rendered
 * data and setting the markup point. Each printer handler loads its own stored PrinterSettings
 * into the shared printDialog1 and copies the dialog's settings back only on OK. The offsets and
 * the markup state live in SessionState, and markUp stores the current body child count in
 * numOfObjectL.
 */
using System;
using System.Windows.Forms;
using C1.C1Preview;

namespace PdfXpsDocMaker
{
	// メイン操作フォーム
	public partial class Form1 : System.Windows.Forms.Form
	{
		private void button56_Click(object sender, System.EventArgs e)
		{
			// Loading the stored settings first makes the dialog open on the earlier choice;
			// Cancel leaves them untouched.
			printDialog1.PrinterSettings = PrinterSettingsFile;
			if(printDialog1.ShowDialog() != DialogResult.OK) return;
			PrinterSettingsFile = printDialog1.PrinterSettings;					//新しく選択されたプリンタ情報を保持
		}

		// ---- プリンタオフセット設定
		private void button62_Click(object sender, System.EventArgs e)
		{
			// This uses printerSettings, not PrinterSettingsFile, so the two printer choices stay
			// independent.
			printDialog1.PrinterSettings = printerSettings;
			if(printDialog1.ShowDialog() != DialogResult.OK) return;
			printerSettings = printDialog1.PrinterSettings;					//新しく選択されたプリンタ情報を保持
			printOffset pOf = new printOffset();				//オフセット値入力ダイアログを開く
			pOf.offsetX = SessionState.offsetX;
			pOf.offsetY = SessionState.offsetY;
			if(pOf.ShowDialog(this) == DialogResult.OK) {
				SessionState.offsetX = pOf.offsetX;
				SessionState.offsetY = pOf.offsetY;
				// Offsets are saved to the ini file's "Initial" section only when the dialog's
				// checkbox is set.
				if(pOf.checkOverIni){							//デフォルト値保存
					SessionState.inif.IniWriteValue("Initial", "offsetX", Convert.ToString(SessionState.offsetX));
					SessionState.inif.IniWriteValue("Initial", "offsetY", Convert.ToString(SessionState.offsetY));
				}
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			pOf.Dispose();
		}

		// ---- データ消去
		private void button38_Click(object sender, System.EventArgs e)
		{
			if (preview.c1PrintDocument1.Body.Children.Count == 0)
			{
				mesBox.ShowBox("消去できるデータは有りません。");
			}
			else
			{
				DialogResult dr = MessageBox.Show("マークアップ後のデータをデータ消去しますか？", "データ消去", MessageBoxButtons.YesNo);
				if (dr == DialogResult.No) return;
				eraseLastRenders();
				// The page count is recomputed after erasing and before Generate rebuilds the
				// preview.
				SessionState.lastPage = countPage();
				preview.c1PrintDocument1.Generate();
				preview.BringToFront();
			}
		}
		private void markUp(object sender, EventArgs e)
		{
			if (preview.c1PrintDocument1.Body.Children.Count == 0)
			{
				MessageBox.Show("一番最初にはマークできません。");
			}
			else
			{
				if (SessionState.macroListFlag)
				{
					DialogResult dr = MessageBox.Show("既にブックマークが設定されているので新たに設定します。", "ブックマーク設定", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (dr != DialogResult.Yes)
					{
						return;
					}
					// Replacing an existing mark discards the stacked macro entries.
					SessionState.macroStack.Clear();
				}
				// For example, a body with 5 children sets numOfObjectL to 5 as the boundary.
				numOfObjectL = preview.c1PrintDocument1.Body.Children.Count;
				SessionState.macroListFlag = true;
				mesBox.ShowBox("マークアップしました");
			}
		}

		// ---- マクロ関連初期化
		void macroInit()
		{
			SessionState.execFlag = false;
			SessionState.previewFlag = false;
			SessionState.macroPage = -1;		//マクロページを初期化
		}
	}
}
