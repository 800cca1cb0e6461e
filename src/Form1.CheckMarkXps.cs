/*
 * Event handlers on the main form that add objects to the document shown in the preview form and
 * edit rows of the grid. The handlers share state through SessionState. The render box (X, Y,
 * width, height) set when an XPS page is imported is also the box later used for a check mark.
 * Each object added to the body gets a renderType label and its child index passed to
 * RenderNumAdd. Shift+click inserts at SessionState.insertPoint. Otherwise the object is appended
 * when the preview shows the last page, or inserted at the index posPage gives for the shown page.
 * After a change the document is regenerated and the scroll position restored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.C1Preview;
using C1.C1Excel;

namespace PdfXpsDocMaker
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its caption shows the current mark symbol and point size, rewritten by btnSetFontSize.
		/// </summary>
		private System.Windows.Forms.Button button55;
		protected C1FlexGrid  flex;
		
		/// <summary>
		/// A new dialog is made for each confirmation and disposed right after ShowDialog returns.
		/// </summary>
		private dialogForm confirmDialog;

		/// <summary>
		/// BaseH and BaseW hold the page height and width taken when an XPS image is imported.
		/// </summary>
		private C1.C1Preview.Unit BaseH;
		private C1.C1Preview.Unit BaseW;

		private Preview preview;
		// プレビューフォーム

		private void btnCheck(object sender, System.EventArgs e) {
			// レンダリング用チェックマーク

			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) insertFlag = true; else insertFlag = false;

			// The mark's text stays empty when SessionState.C1checkmark is outside 1 to 5.
			RenderText checkmark = new RenderText();
			Font fnt;

			// Styles 1 and 2 pick a Wingdings 2 letter as the mark. Styles 3 to 5 set only size
			// and bold on the style, and the Font built for them is disposed unused. Any other
			// value leaves the text empty.
			switch(SessionState.C1checkmark){
				case 1:
					fnt = new System.Drawing.Font("Wingdings 2", SessionState.C1CheckPt, FontStyle.Bold, GraphicsUnit.Point, 1);
					checkmark.Style.Font = fnt;
					checkmark.Text = "O";
					break;
				case 2:
					fnt = new System.Drawing.Font("Wingdings 2", SessionState.C1CheckPt, FontStyle.Bold, GraphicsUnit.Point, 1);
					checkmark.Style.Font = fnt;
					checkmark.Text = "P";
					break;
				case 3:
					fnt = new System.Drawing.Font("MS ゴシック", SessionState.C1CheckPt, FontStyle.Bold, GraphicsUnit.Point, 1);
					fnt.Dispose();
					checkmark.Style.FontSize = SessionState.C1CheckPt;
					checkmark.Style.FontBold = true;
					checkmark.Text = "o";
					break;
				case 4:
					fnt = new System.Drawing.Font("MS ゴシック", SessionState.C1CheckPt, FontStyle.Bold, GraphicsUnit.Point, 1);
					fnt.Dispose();
					checkmark.Style.FontSize = SessionState.C1CheckPt;
					checkmark.Style.FontBold = true;
					checkmark.Text = "*";
					break;
				case 5:
					fnt = new System.Drawing.Font("MS ゴシック", SessionState.C1CheckPt, FontStyle.Bold, GraphicsUnit.Point, 1);
					fnt.Dispose();
					checkmark.Style.FontSize = SessionState.C1CheckPt;
					checkmark.Style.FontBold = true;
					checkmark.Text = "○";
					break;
			}

			// The box comes from the shared render fields, not from the mark's font size, so it is
			// whatever the last import or up-down edit left there.
			checkmark.X = SessionState.RenderX;
			checkmark.Y = SessionState.RenderY;
			checkmark.Width = SessionState.RenderWidth;
			checkmark.Height = SessionState.RenderHeight;

			// For a style outside 1 to 5, renderType keeps its previous label, and that old label
			// is the one recorded for this mark.
			switch(SessionState.C1checkmark){
				case 1:
					SessionState.renderType = "チェック　　　ｘ ";
					break;
				case 2:
					SessionState.renderType = "チェック　　　レ";
					break;
				case 3:
					SessionState.renderType = "チェック　　　ｏ ";
					break;
				case 4:
					SessionState.renderType = "チェック　　　＊ ";
					break;
				case 5:
					SessionState.renderType = "チェック　　　○";
					break;
			}

			// insertFlag is cleared before the bounds check, so a rejected insert does not carry
			// over to the next click.
			if(insertFlag){
				//挿入フラグが立っている
				insertFlag = false;
				// The index is checked against listRender but used on Body.Children; with 3
				// entries, 0 to 2 pass and 3 fails, so an insert can never append.
				if(SessionState.insertPoint<0 || SessionState.insertPoint >SessionState.listRender.Count-1){
					MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
					// Resetting to -1 makes every later Shift insert fail until the point is set
					// again.
					SessionState.insertPoint = -1;
					return;
				}
				this.preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint,checkmark);
				RenderNumAdd(SessionState.renderType,SessionState.insertPoint);
			}else{
				// posPage turns the shown page index into a body child index so the object lands
				// on that page.
				if(this.preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage){
					this.preview.c1PrintDocument1.Body.Children.Add(checkmark);
					RenderNumAdd(SessionState.renderType);
				}else{
					int pos = posPage(this.preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
					this.preview.c1PrintDocument1.Body.Children.Insert(pos,checkmark);
					RenderNumAdd(SessionState.renderType,pos);
				}
			}

			// Generate re-lays out the document and would move the view, so the scroll position is
			// saved and put back.
			PointF pt;
			pt = this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			this.preview.c1PrintDocument1.Generate();
			this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pt;
			this.preview.BringToFront();
		}

		private void textBox3_Click(object sender, System.EventArgs e) {
			mesBox.ShowBox("この欄は変更出来ません");
		}

		private void flex_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e) {
			// Fixed rows keep their own text; with one fixed row, grid row 1 shows "1".
			if(e.Col == 0 && e.Row>= flex.Rows.Fixed){
				e.Text = e.Row.ToString ();
			}
		}

		private void btnRemoveRow(object sender, System.EventArgs e) {
			//行削除
			DialogResult ret = System.Windows.Forms.DialogResult.None;
			// Every result other than No, closing the dialog included, goes on to delete the
			// current row.
			this.confirmDialog = new dialogForm(MessageBoxButtons.YesNo,"確認", Convert.ToString(this.flex.Row) + " 行目を削除します。");
			ret = this.confirmDialog.ShowDialog();
			if(this.confirmDialog != null) this.confirmDialog.Dispose();
			if(ret == System.Windows.Forms.DialogResult.No) return;
			this.flex.RemoveItem(this.flex.Row);
		}

		private void btnInsertRow(object sender, System.EventArgs e) {
			//行挿入
			this.flex.Rows.Insert(this.flex.Row);
		}

		private void btnAddRow(object sender, System.EventArgs e) {
			//行追加
			this.flex.Rows.Add();
		}

		private void btnFromXPS(object sender, System.EventArgs e) {
			// ＸＰＳから画像
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) insertFlag = true; else insertFlag = false;

			DialogResult ret;

			ImagePageForm xpsDialog = new ImagePageForm();
			xpsDialog.pngFlag = false; // ＸＰＳ画像選択ダイアログ
			if((ret = xpsDialog.ShowDialog(this)) == DialogResult.OK){
				// ＯＫボタンが押された場合
				RenderImage img = new RenderImage();
				DialogResult ret2;

				// The cast throws if the dialog's image is not a Bitmap.
				img.Image = (Bitmap) xpsDialog.xpsImage;
				// The image spans the whole page from the top-left corner.
				img.X = "0mm";
				img.Y = "0mm";
				img.Height = this.preview.c1PrintDocument1.PageLayout.PageSettings.Height;
				img.Width = this.preview.c1PrintDocument1.PageLayout.PageSettings.Width;
				BaseH = img.Height;
				BaseW = img.Width;
				SessionState.RenderX = img.X;
				SessionState.RenderY = img.Y;
				SessionState.RenderHeight = img.Height;
				SessionState.RenderWidth = img.Width;
				// X2 and Y2 are the far edges: X 0mm and width 210mm give "210mm".
				SessionState.RenderX2 = Convert.ToString((SessionState.RenderX.Value + SessionState.RenderWidth.Value)) + "mm";
				SessionState.RenderY2 = Convert.ToString((SessionState.RenderY.Value + SessionState.RenderHeight.Value)) + "mm";

				preview.numOff();
				preview.numericUpDown1.Value = (decimal)SessionState.RenderX.Value;
				preview.numericUpDown2.Value = (decimal)SessionState.RenderY.Value;
				preview.numericUpDown3.Value = (decimal)SessionState.RenderX2.Value;
				preview.numericUpDown4.Value = (decimal)SessionState.RenderY2.Value;
				preview.numOn();

				ret2 = System.Windows.Forms.DialogResult.None;
				// Yes makes the image a watermark, No adds it to the body, and Cancel drops it.
				this.confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel,"下絵？","下絵ですか？");
				ret2 = this.confirmDialog.ShowDialog();
				if(this.confirmDialog != null) this.confirmDialog.Dispose();
				
				if(ret2 == System.Windows.Forms.DialogResult.Cancel){			// キャンセルの場合
					xpsDialog.Dispose();
					insertFlag = false;
				}else{
					if(ret2 == System.Windows.Forms.DialogResult.Yes){			// 下絵の場合
						// A watermark is not a body child, so it gets no renderType entry from
						// RenderNumAdd, but the document is still regenerated below.
						this.preview.c1PrintDocument1.PageLayout.Watermark = img;

					}else{
						// ＸＰＳ
						SessionState.renderType = "ＸＰＳ全面　　　";
						if(insertFlag){
							//挿入フラグが立っている
							insertFlag = false;
							if(SessionState.insertPoint<0 || SessionState.insertPoint >SessionState.listRender.Count-1){
								MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
								SessionState.insertPoint = -1;
								// The dialog is disposed here because this path returns before the
								// shared cleanup below.
								xpsDialog.Dispose();
								return;
							}
							this.preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint,img);
							RenderNumAdd(SessionState.renderType,SessionState.insertPoint);
						}else{
							if(this.preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage){
								this.preview.c1PrintDocument1.Body.Children.Add(img);
								RenderNumAdd(SessionState.renderType);
							}else{
								int pos = posPage(this.preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
								this.preview.c1PrintDocument1.Body.Children.Insert(pos,img);
								RenderNumAdd(SessionState.renderType,pos);
							}
						}
					}
					PointF pt;
					pt = this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
					this.preview.c1PrintDocument1.Generate();
					this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pt;
					this.preview.BringToFront();
					xpsDialog.Dispose();

				}
			}else{
				xpsDialog.Dispose();
			}
		}

		private void btnSetFontSize(object sender, System.EventArgs e) {
			// フォントサイズ設定
			SessionState.C1fontSize = (int)((Math.Abs(((float)preview.numericUpDown4.Value - (float)preview.numericUpDown2.Value)))*2.4f);
			fontDetailShow();
			SetDocFont();

			// The check mark size uses the same formula, so marks and text follow one height.
			SessionState.C1CheckPt = (int)((Math.Abs(((float)preview.numericUpDown4.Value - (float)preview.numericUpDown2.Value)))*2.4f);

			// For a style outside 1 to 5 the caption keeps its old text, even though the size has
			// changed.
			switch(SessionState.C1checkmark){
				case 1:
					this.button55.Text = "x " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 2:
					this.button55.Text = "レ " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 3:
					this.button55.Text = "o " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 4:
					this.button55.Text = "* " + Convert.ToString(SessionState.C1CheckPt);
					break;
				case 5:
					this.button55.Text = "○ " + Convert.ToString(SessionState.C1CheckPt);
					break;
			}

		}
	}
}
