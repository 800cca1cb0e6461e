/*
 * Reads Excel data into a rich-text editor and handles the form's buttons for text style, layout
 * dialogs, print-preview shapes and stored font sets. getRangeObj parses a spec such as
 * "c(Sheet1,A1-C3)" and opens SessionState.C1ExcelName through Excel automation. It copies that
 * range to the clipboard, then pastes it into richTextBox1 as RTF or keeps it as a bitmap.
 * cellString, cellStringN and cellSet3 read or write single cells of the C1Excel workbook already
 * held in SessionState.wb, turning one column letter into a zero-based index. The style handlers
 * rebuild the selection font, adding a style normally and removing it while Shift is held, and
 * many handlers share their values through SessionState static fields.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using System.Drawing;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// リソース  D&D Excel セル読取
		/// </summary>
		private string getRangeObj(string cellvalue)
		{
			//Excel点検  Image対象外
			if (cellvalue.Contains("-") == false) return "";
			//セル名指定
			if (cellvalue.StartsWith("c(") == false)
			{
				return "";
			}
			if (cellvalue.EndsWith(")") == false)
			{
				return "";
			}
			int pop0 = cellvalue.IndexOf("c(");
			if (pop0 == -1) return "";
			
			string pop;
			try
			{
				//s,r-r2)ののフォーム
				pop = cellvalue.Substring(2, cellvalue.IndexOf(")") - cellvalue.IndexOf("(") - 1);
			}
			catch
			{
				mesBox.ShowBox("エクセルのセルの指定が違います。");
				return "";
			}
			string cellName = pop;
			//cellNameをコンマで区切る
			//s,r-r2
			string[] qStr1 = cellName.Split(',');
			// Each call starts its own Excel instance, and every exit path below quits it and
			// releases the COM object.
			SessionState.objExcel = new Microsoft.Office.Interop.Excel.ApplicationClass();
			try
			{
				// The third argument opens the workbook read-only; Type.Missing leaves every other
				// Open parameter at Excel's default.
				SessionState.objBook = SessionState.objExcel.Workbooks.Open(@SessionState.C1ExcelName, System.Type.Missing, true, System.Type.Missing,
					System.Type.Missing, System.Type.Missing, System.Type.Missing,
					System.Type.Missing, System.Type.Missing, System.Type.Missing,
					System.Type.Missing, System.Type.Missing, System.Type.Missing,
					System.Type.Missing, System.Type.Missing);
			}
			catch
			{
				// The workbook never opened here, so only the application is quit and released
				// before returning empty.
				mesBox.ShowBox("EXCELのデータか確認して下さい。");
				SessionState.objExcel.Quit();
				if (System.Runtime.InteropServices.Marshal.IsComObject(SessionState.objExcel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(SessionState.objExcel); //所要な時 クローズ
				openFileDialog1.Dispose();
				return "";
			}
			
			try
			{
				// Interop Sheets is indexed from 1, and getSheetIndex returns a 1-based position,
				// or 0 when no sheet has that name, which the indexer refuses.
				SessionState.objSheet = (Microsoft.Office.Interop.Excel.Worksheet)SessionState.objBook.Sheets[getSheetIndex(qStr1[0], SessionState.objBook.Sheets)];
				
				//s,r-r2
				string cellRange = qStr1[1];
				//r-r2 を取得
				qStr1 = cellRange.Split('-');
				// get_Range takes the two corner cells, so "A1-C3" becomes the block from A1 to
				// C3.
				SessionState.objRange = SessionState.objSheet.get_Range(qStr1[0], qStr1[1]);
			}
			catch
			{
				// Here the workbook is open, so it is closed before Excel is quit, unlike the
				// earlier failure path.
				mesBox.ShowBox("エクセルのセルの指定が違います。");
				SessionState.objBook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing); //file clousur
				SessionState.objExcel.Quit();
				if (System.Runtime.InteropServices.Marshal.IsComObject(SessionState.objExcel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(SessionState.objExcel); //所要な時 クローズ
				return "";
			}
			// Copy with no destination puts the range on the clipboard; each branch below reads
			// the clipboard before closing the workbook.
			SessionState.objRange.Copy(System.Type.Missing);
			
			//クリップボードから貼り付け
			richTextBox1.Clear();
			// The shared excelImageflag picks the result: RTF text in richTextBox1 with "Excel
			// Range", or a bitmap in SessionState.excelImage with "ExcelImage"; every failure
			// returns "".
			if (SessionState.excelImageflag == false)
			{
				System.Windows.Forms.DataFormats.Format format = DataFormats.GetFormat(DataFormats.Rtf);
				if (richTextBox1.CanPaste(format))
				{
					richTextBox1.Paste(format);
					SessionState.objBook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing); //file clousur
					SessionState.objExcel.Quit();
					if (System.Runtime.InteropServices.Marshal.IsComObject(SessionState.objExcel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(SessionState.objExcel); //所要な時 クローズ
					return "Excel Range";
				}
				else
				{
					mesBox.ShowBox("この形式はクリップボードからペースト出来ません。Rtf");
					SessionState.objBook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing); //file clousur
					SessionState.objExcel.Quit();
					if (System.Runtime.InteropServices.Marshal.IsComObject(SessionState.objExcel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(SessionState.objExcel); //所要な時 クローズ
					return "";
				}
			}
			else
			{
				// Clipboard.GetImage returns null when the clipboard holds no image, so excelImage
				// can be null after this line.
				SessionState.excelImage = (System.Drawing.Bitmap)System.Windows.Forms.Clipboard.GetImage();
				SessionState.objBook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing); //file clousur
				SessionState.objExcel.Quit();
				if (System.Runtime.InteropServices.Marshal.IsComObject(SessionState.objExcel)) System.Runtime.InteropServices.Marshal.ReleaseComObject(SessionState.objExcel); //所要な時 クローズ
				return "ExcelImage";
			}
		}
		/// <summary>
		/// 汎用 セル読取 "c(,)"
		/// </summary>
		private string cellString(string cellvalue)
		{
			//セル名指定
			if (cellvalue.StartsWith("c(") == false)
			{
				return "";
			}
			if (cellvalue.EndsWith(")") == false)
			{
				return "";
			}
			int pop0 = cellvalue.IndexOf("c(");

			if (pop0 == -1) return "";
			string pop;
			try
			{
				//s,r)のフォーム
				pop = cellvalue.Substring(2, cellvalue.IndexOf(")") - cellvalue.IndexOf("(") - 1);

			}
			catch
			{
				mesBox.ShowBox("エクセルのセルの指定が違います。");
				return "";
			}

			string cellName = pop;

			//cellNameをコンマで区切る
			//s,r)
			string[] qStr1 = cellName.Split(',');
			// IndexOf on the C1 sheet collection gives a zero-based position, or a negative value
			// when no sheet has that name.
			int sheetNo = SessionState.wb.Sheets.IndexOf(qStr1[0]);
			if (sheetNo < 0) return "";

			string atozz = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			// Only the first character is the column, so just A to Z (index 0 to 25) are reachable
			// and lowercase letters give -1 and an empty result.
			int col0 = atozz.IndexOf(qStr1[1].Substring(0, 1));
			if (col0 < 0) return "";
			// The rest is the 1-based row: for "B12", col0 is 1 and row0 is 12, so the cell read
			// below is sheet[11, 1].
			int row0 = System.Convert.ToInt32(qStr1[1].Substring(1, qStr1[1].Length - 1));
			if (row0 < 1) return "";
			C1.C1Excel.XLSheet sheet = SessionState.wb.Sheets[sheetNo];
			C1.C1Excel.XLCell cell = sheet[row0 - 1, col0];
			// Convert.ToString turns a null cell value into an empty string, so an empty cell and
			// a failed lookup look the same to the caller.
			return System.Convert.ToString(cell.Value);
		}

		/// <summary>
		/// コントロール Undo
		/// </summary>
		private void cmdUndo(object sender, System.EventArgs e)
		{
			// These five handlers pass straight through to richTextBox1's own undo, redo and
			// clipboard commands.
			richTextBox1.Undo();
		}
        /// <summary>
        /// コントロール redo
        /// </summary>
        private void cmdRedo(object sender, System.EventArgs e)
		{
			richTextBox1.Redo();
		}
        /// <summary>
        /// コントロール cut
        /// </summary>
        private void cmdCut(object sender, System.EventArgs e)
		{
			richTextBox1.Cut();
		}
		/// <summary>
		/// コントロール copy
		/// </summary>
		private void cmdCopy(object sender, System.EventArgs e)
		{
			richTextBox1.Copy();
		}
        /// <summary>
        /// コントロール paste
        /// </summary>
        private void cmdPaste(object sender, System.EventArgs e)
		{
			richTextBox1.Paste();
		}
		/// <summary>
		/// コントロール Shift+boldボタン off
		/// </summary>
		private void checkBold(System.Object sender, System.EventArgs e)
		{
			// SelectionFont is null when the selection mixes fonts, so the style change is skipped
			// rather than applied.
			if (richTextBox1.SelectionFont == null) return;
			FontStyle style;
			// With Shift, AND NOT clears only the Bold bit; otherwise OR sets it, and other bits
			// survive: Bold|Italic with Shift becomes Italic.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				style = richTextBox1.SelectionFont.Style & ~FontStyle.Bold;
			}
			else
			{
				style = richTextBox1.SelectionFont.Style | FontStyle.Bold;
			}
			// The Font(prototype, style) constructor keeps the family and size of the current
			// selection font and changes only the style.
			richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont, style);
		}
        /// <summary>
        /// コントロール Shift+underlineボタン off
        /// </summary>
        private void checkUnderLine(object sender, System.EventArgs e)
		{
			if (richTextBox1.SelectionFont == null) return;
			FontStyle style;
			// Same Shift-clears, plain-click-sets rule as checkBold, applied to the Underline bit.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				style = richTextBox1.SelectionFont.Style & ~FontStyle.Underline;
			}
			else
			{
				style = richTextBox1.SelectionFont.Style | FontStyle.Underline;
			}
			richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont, style);
		}
        /// <summary>
        /// コントロール Shift+Italicボタン off
        /// </summary>
        private void checkItalic(object sender, System.EventArgs e)
		{
			if (richTextBox1.SelectionFont == null) return;
			FontStyle style;
			// Same Shift-clears, plain-click-sets rule, applied to the Italic bit.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				style = richTextBox1.SelectionFont.Style & ~FontStyle.Italic;
			}
			else
			{
				style = richTextBox1.SelectionFont.Style | FontStyle.Italic;
			}
			richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont, style);

		}
        /// <summary>
        /// コントロール Shift+Strikeoutボタン off
        /// </summary>
        private void checkStrikeout(object sender, System.EventArgs e)
		{
			if (richTextBox1.SelectionFont == null) return;
			FontStyle style;
			// Same Shift-clears, plain-click-sets rule, applied to the Strikeout bit.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				style = richTextBox1.SelectionFont.Style & ~FontStyle.Strikeout;
			}
			else
			{
				style = richTextBox1.SelectionFont.Style | FontStyle.Strikeout;
			}
			richTextBox1.SelectionFont = new Font(richTextBox1.SelectionFont, style);
		}

		/// <summary>
		/// コントロール 文字サイズ
		/// </summary>
		private void checkFontSize(System.Object sender, System.EventArgs e)
		{
			if (richTextBox1.SelectionFont == null) return;
			Font curFnt = richTextBox1.SelectionFont;
			// The name-and-size constructor gives a Regular font, so bold, italic, underline and
			// strikeout on the selection are dropped when the size changes.
			richTextBox1.SelectionFont = new Font(curFnt.Name, (float)numericUpDown6.Value);
		}
        /// <summary>
        /// コントロール フォント名
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (richTextBox1.SelectionFont == null) return;
			float sizze = richTextBox1.SelectionFont.Size;
			FontStyle style = richTextBox1.SelectionFont.Style;
			// Size and style are kept from the current selection; only the family changes to the
			// combo box entry.
			richTextBox1.SelectionFont = new Font((string)comboBox1.SelectedItem, sizze, style);
		}
		/// <summary>
		/// コントロール Shift+フォント色ボタン off
		/// </summary>
		private void checkFontColor(object sender, System.EventArgs e)
		{
			// Shift resets the selection and button48's text to black without a dialog; cancelling
			// the dialog leaves both colours unchanged.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				richTextBox1.SelectionColor = Color.Black;
				button48.ForeColor = Color.Black;
			}
			else
			{
				if (colorDialog1.ShowDialog() == DialogResult.OK)
				{
					richTextBox1.SelectionColor = colorDialog1.Color;
					button48.ForeColor = colorDialog1.Color;
				}
				else return;
			}
		}
        /// <summary>
        /// Excel workbookのコレクションから該当sheetNameのindexを返す indexは1からスタート 見つからなければ0
        /// </summary>
        private int getSheetIndex(string sheetName, Microsoft.Office.Interop.Excel.Sheets shs)
		{
			int index = 0;

			// Position counts in enumeration order and is returned plus one to match Interop's
			// 1-based Sheets indexer: for sheets A, B, C, "B" returns 2.
			foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in shs)
			{
				if (sheetName == sheet.Name)
				{
					return index + 1;
				}
				index++;
			}
			return 0;
		}
        /// <summary>
        /// C1ExcelのEexcel workbookのコレクションから該当cellString(string jj, int rownum)返す 
        /// </summary>
        private string cellStringN(string jj, int rownum)
		{
			// The sheet comes from SessionState.C1SheetName, not from jj; jj only supplies the
			// column letter.
			int sheetNo = SessionState.wb.Sheets.IndexOf(SessionState.C1SheetName);
			if (sheetNo < 0) return "";

			string atozz = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			// The column is the single character after the first comma: "x,C" gives column 2; with
			// no comma IndexOf is -1, so the first character of jj is used.
			int col0 = atozz.IndexOf(jj.Substring(jj.IndexOf(",") + 1, 1));
			if (col0 < 0) return "";
			C1.C1Excel.XLSheet sheet = SessionState.wb.Sheets[sheetNo];
			// rownum is 1-based, so row 1 reads the C1 row 0; the result is trimmed of surrounding
			// spaces.
			C1.C1Excel.XLCell cell = sheet[rownum - 1, col0];
			return System.Convert.ToString(cell.Value).Trim();
		}

        /// <summary>
        /// C1ExcelのEexcel workbookのコレクションにデータ書き込み dataの型はint
        /// </summary>
        private void cellSet3(string jj, int rownum, int data)
		{
			// Same sheet and column lookup as cellStringN, but it writes an int and returns
			// silently when the sheet or column is not found; nothing here saves the workbook.
			int sheetNo = SessionState.wb.Sheets.IndexOf(SessionState.C1SheetName);
			if (sheetNo < 0) return;

			string atozz = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			int col0 = atozz.IndexOf(jj.Substring(jj.IndexOf(",") + 1, 1));
			if (col0 < 0) return;
			C1.C1Excel.XLSheet sheet = SessionState.wb.Sheets[sheetNo];
			C1.C1Excel.XLCell cell = sheet[rownum - 1, col0];
			cell.Value = data;
		}

		private void button50_Click(object sender, System.EventArgs e)
		{
			// This only sets the shared cancel flag; any stopping happens wherever
			// SessionState.canceled is read.
			SessionState.canceled = true;
		}

		/// <summary>
		/// 目的excel以外に 関連excelが開かれているか調査 エクセルは開かれたタイトルから類推
		/// </summary>
		private bool isFileExcelOpen(string ff)
		{
			//ファイル名
			ff = System.IO.Path.GetFileName(ff);
			bool isOpen = false;
			// The match is a substring test on each Excel main window title, so "a.xls" also
			// matches a title showing "data.xls".
			System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName("excel");
			foreach (System.Diagnostics.Process p in ps)
			{
				if (p.MainWindowTitle.Contains(ff))
				{
					isOpen = true;
					break;
				}
			}
			return isOpen;
		}
		
		/// <summary>
		/// 設定を座標のみ修正
		/// </summary>
		private void button51_Click(object sender, System.EventArgs e)
		{
			DialogResult rslt0 = DialogResult.None;
			confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "確認", Convert.ToString(flex.Row) + " 行目に座標データのみ移します。");
			// Only an explicit No stops the copy; any other result from the dialog goes on to
			// overwrite the row.
			rslt0 = confirmDialog.ShowDialog();
			if (confirmDialog != null) confirmDialog.Dispose();
			if (rslt0 == DialogResult.No) return;

			// Columns 3 to 6 of the current grid row receive X, Y, X2 and Y2 in that order; other
			// columns are left as they were.
			flex[flex.Row, 3] = (decimal)SessionState.RenderX.Value;
			flex[flex.Row, 4] = (decimal)SessionState.RenderY.Value;
			flex[flex.Row, 5] = (decimal)SessionState.RenderX2.Value;
			flex[flex.Row, 6] = (decimal)SessionState.RenderY2.Value;

		}
		/// <summary>
		/// 塗潰矩形を挿入または追加 shiftで挿入
		/// </summary>
		private void button52_Click(object sender, System.EventArgs e)
		{
			// Shift inserts at SessionState.insertPoint; otherwise the rectangle is appended on
			// the last page or placed at the start of the page on screen.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) insertFlag = true;
			else
				insertFlag = false;
			// The 0.1mm border uses the same colour as the fill, so the rectangle shows as one
			// solid block.
			C1.C1Preview.LineDef lined = new C1.C1Preview.LineDef("0.1mm", SessionState.C1lfColor);
			C1.C1Preview.RenderRectangle r1 = new C1.C1Preview.RenderRectangle(); //print doc
			r1.X = SessionState.RenderX;
			r1.Y = SessionState.RenderY;
			r1.Width = SessionState.RenderWidth;
			r1.Height = SessionState.RenderHeight;
			r1.Style.ShapeLine = lined;
			SolidBrush brs = new SolidBrush(SessionState.C1lfColor);
			r1.Style.ShapeFillBrush = brs;
			r1.Style.ShapeFillColor = SessionState.C1lfColor;

			if (insertFlag)  //線　挿入する
			{
				insertFlag = false;
				// insertPoint must be an existing index, 0 to Count-1 of listRender: with 5
				// records, 0 to 4 pass; a bad value is reset to -1 and nothing is added.
				if (SessionState.insertPoint < 0 || SessionState.insertPoint > SessionState.listRender.Count - 1)
				{
					System.Windows.Forms.MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
					SessionState.insertPoint = -1;
					return;
				}
				preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, r1);
                //renderレコードを繰り上げる
                SessionState.renderType = "塗潰指定色矩形　";
				// renderType is set first so that RenderNumAdd records this insertion under the
				// filled-rectangle type at the same position.
				RenderNumAdd(SessionState.renderType, SessionState.insertPoint);

            }
			else
			{
				// StartPageIdx is the first page shown in the preview pane; only when it equals
				// lastPage does the rectangle go at the end of the body.
				if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)  //線　最終ページなら末尾に追加する
				{
					preview.c1PrintDocument1.Body.Children.Add(r1);
                    SessionState.renderType = "塗潰指定色矩形　";
					RenderNumAdd(SessionState.renderType);
				}
				else //線　最終ページ以外なら表示ページのpageエラー（２ページ目のエラー）の最初なら先頭に追加する
				{
					// posPage turns the page shown into the index of that page's first child, so
					// the new shape lands at the start of the page the user is viewing.
					int insertpoint = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx); //表示ページの最初の挿入番号
					preview.c1PrintDocument1.Body.Children.Insert(insertpoint, r1); //表示ページの最初に追加する
                    SessionState.renderType = "塗潰指定色矩形　";
					RenderNumAdd(SessionState.renderType, insertpoint);
				}
			}
			// The scroll position is saved before Generate and restored after it, so the preview
			// returns to where the user was looking.
			PointF viewposition = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = viewposition;
			preview.BringToFront();

		}
		/// <summary>
		/// button53 配置変更ダイアログ
		/// </summary>
		private void button53_Click(object sender, System.EventArgs e)
		{
			AlignDialog drb = new AlignDialog();
			// The dialog starts from the current alignment and angle, and only OK writes its
			// values back.
			drb.C1align = SessionState.C1alignment;
			drb.C1angle = SessionState.C1angle;
			if (drb.ShowDialog(this) == DialogResult.OK)
			{
				SessionState.C1alignment = drb.C1align;
				SessionState.C1angle = drb.C1angle;
			}
			drb.Dispose();
			// The label is refreshed even after Cancel; codes 0 to 4 show the angle, 5 and 6 do
			// not, and any other code leaves the text unchanged.
			switch (SessionState.C1alignment)
			{
				case 0:
					button53.Text = "左揃　" + Convert.ToString(SessionState.C1angle) + "°";
					break;
				case 1:
					button53.Text = "中揃　" + Convert.ToString(SessionState.C1angle) + "°";
					break;
				case 2:
					button53.Text = "右揃　" + Convert.ToString(SessionState.C1angle) + "°";
					break;
				case 3:
					button53.Text = "縦書　左揃　" + Convert.ToString(SessionState.C1angle) + "°";
					break;
				case 4:
					button53.Text = "縦書　右揃　" + Convert.ToString(SessionState.C1angle) + "°";
					break;
				case 5:
					button53.Text = "一行縦変換";
					break;
				case 6:
					button53.Text = "一行縦変換下揃";
					break;
			}
		}
		/// <summary>
		/// button54 片寄せダイアログ
		/// </summary>
		private void button54_Click(object sender, System.EventArgs e)
		{
			evenTextDialog drt = new evenTextDialog();
			drt.fillChar = SessionState.C1fillChar;
			drt.numEvenText = SessionState.C1numEvenText;
			drt.boolEven = SessionState.C1boolEven;
			if (drt.ShowDialog(this) == DialogResult.OK)
			{
				SessionState.C1fillChar = drt.fillChar;
				SessionState.C1numEvenText = drt.numEvenText;
				SessionState.C1boolEven = drt.boolEven;
				string lrtext = "";
				if (SessionState.C1boolEven) lrtext = "左";
				else
					lrtext = "右";
				string charrtext;
				// Space, "*", "-" and "_" are labelled half-width and any other fill character
				// full-width: "*", 10 and left give "半*10字 左".
				if (SessionState.C1fillChar == " " || SessionState.C1fillChar == "*" || SessionState.C1fillChar == "-" || SessionState.C1fillChar == "_") charrtext = "半"; else charrtext = "全";

				button54.Text = charrtext + SessionState.C1fillChar + Convert.ToString(SessionState.C1numEvenText) + "字 " + lrtext;
			}
			drt.Dispose();
		}
		/// <summary>
		/// button55 チェックマークダイアログ
		/// </summary>
		private void button55_Click(object sender, System.EventArgs e)
		{
			markDialog drm = new markDialog();
			drm.mark = SessionState.C1checkmark;
			drm.pt = SessionState.C1CheckPt;
			if (drm.ShowDialog(this) == DialogResult.OK)
			{
				SessionState.C1checkmark = drm.mark;
				SessionState.C1CheckPt = drm.pt;
			}
			drm.Dispose();
			// Marks 1 to 5 each get a label with the point size; any other value leaves button55's
			// text as it was.
			switch (SessionState.C1checkmark)
			{
				case 1:
					button55.Text = "x " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 2:
					button55.Text = "レ " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 3:
					button55.Text = "o " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 4:
					button55.Text = "* " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 5:
					button55.Text = "○ " + Convert.ToString(SessionState.C1CheckPt);
					break;
			}
		}
        /// <summary>
        /// button56 コントロール片寄せ
        /// shift未定語のフォーマットに変換する
        /// </summary>
        private void btnEvenText_Click(object sender, System.EventArgs e)
		{
			if (richTextBox1.Text == "") return;
			// The Shift state goes into insertFlag, the same shared flag button52 uses to choose
			// between inserting and appending.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) insertFlag = true;
			else
				insertFlag = false;
			string evenTxt;
			if (SessionState.C1boolEven)
			{
				// Only the first line is used; C1fillChar must be exactly one character for
				// Convert.ToChar, and text longer than C1numEvenText is not cut.
				evenTxt = richTextBox1.Lines[0].Trim().PadRight(SessionState.C1numEvenText, Convert.ToChar(SessionState.C1fillChar));
			}
			else
			{
				// With "abc", 6 and "*", C1boolEven true gives "abc***" above and false gives
				// "***abc" here.
				evenTxt = richTextBox1.Lines[0].Trim().PadLeft(SessionState.C1numEvenText, Convert.ToChar(SessionState.C1fillChar));
			}
			// Width and height are the corner differences in millimetres: X 10 and X2 60 give
			// "50mm".
			SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
			SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";

			RenEvenText(evenTxt);

			//refresh position
			PointF viewposition = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = viewposition;
			preview.BringToFront();
		}

		/// <summary>
		/// 最大枠は行間に比例  dialogでset
		/// </summary>
		private void btnSetAreaHeight(object sender, System.EventArgs e)
		{
			//数値のセットのみ  float
			preview.numericUpDown2.Value = (decimal)((float)preview.numericUpDown4.Value - (SessionState.C1fontSize / 2.4f));
		}

		/// <summary>
		/// Iniから取り出す 個数
		/// </summary>
		private const int maxFonts = 6;
		/// <summary>
		/// IniFontから設定値を取り出す
		/// </summary>
		private void button59_Click(object sender, System.EventArgs e)
		{
			// One entry is built for each INI section "fonts0" up to "fonts5", as set by maxFonts.
			System.Collections.Generic.List<string> listRender = new System.Collections.Generic.List<string>();
			string fBold, fUnder, fStrike, fItalic;
			for (int outLineNo = 0; outLineNo < maxFonts; outLineNo++)
			{
				// Each flag is parsed with Convert.ToBoolean, so the stored values must be "True"
				// or "False" text; true flags add a style tag to the font line.
				if (Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontBold")))
					fBold = " Bold ";  //to be RTF=True
				else
					fBold = "";
				if (Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontItalic")))
					fItalic = " Italic ";  //to be RTF=True
				else
					fItalic = "";
				if (Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontStrikeout")))
					fStrike = " SOut ";  //to be RTF=True
				else
					fStrike = "";
				if (Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontUnderline")))
					fUnder = " UnderL ";  //to be RTF=True
				else
					fUnder = "";

				// Each entry spans four lines: the set number and name, then the font, then the
				// size, colour and spacing, then the line settings.
				listRender.Add("設定番号 " + Convert.ToString(outLineNo) + "  " + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "Name") +
					"\r\n　　フォント：" + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontName") + fBold + fItalic + fStrike + fUnder +
					"\r\n　　" + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontSize") + " Pt  色 R,G,B(" + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "fontColor") + ")  行間 " +
					SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "lineSpacing") + " %  字間 " + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "charSpacing") + "  字幅 " +
					SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "charWidth") + " %" +
					"\r\n　　ライン　：幅 " + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "lfWidth") + "  色 R,G,B(" + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "lfColor") +
					")  線種  " + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "lfDashStyle") + "  矩形角半径 " + SessionState.inif.IniReadValue("fonts" + Convert.ToString(outLineNo), "lfRadius"));
			}
			SessionState.formListFlag = 1; //IniFontリストは 1
			FormList pop = new FormList();
			pop.listRender = listRender;
			// Only a Yes result goes on, and a returnValue of -1 means no entry was chosen; the
			// dialog is disposed on every path.
			if (pop.ShowDialog(this) != DialogResult.Yes)
			{
				pop.Dispose();
				return;
			}
			int num = pop.returnValue;
			if (num == -1) { pop.Dispose(); return; }
			// The caption typed by the user and the chosen set number are passed to saveFontsSet
			// to store the current settings under that number.
			string caption = inputAnswer("設定ワードは？", "フォント/ライン設定登録", "日本語環境");
			saveFontsSet(num, caption);
			pop.Dispose();
			return;
		}
	}

}
