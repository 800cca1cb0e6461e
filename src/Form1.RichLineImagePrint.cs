/*
 * Builds and edits a print document of positioned render objects (rich text, lines and images) for
 * the preview, and prints it. It also shows the current font and pen settings and applies the
 * line-style, spacing and image-filter dialogs. Render objects go into
 * preview.c1PrintDocument1.Body.Children, and a label for each goes into SessionState.listRender
 * at the same index. The removal and insertion paths keep the two lists aligned that way. Each
 * edit regenerates the document with the scroll position saved and restored. Shift held on a
 * render button means insertion at SessionState.insertPoint.
 */
namespace PdfXpsDocMaker {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using C1.C1Preview;
	
	public partial class Form1 : System.Windows.Forms.Form
	{
		//
		// フォント一覧＋描線の表示
		//
		private void fontDetailShow()
		{
			// Summarises the font part of SessionState in textBox2 and the pen part in textBox1,
			// then draws a sample line in the current pen. The style flags are each padded with
			// spaces, and Trim removes only the outer padding of the joined set.
			textBox2.ForeColor = SessionState.C1fontColor;
			string bold = SessionState.C1fontBold			 ? " Bold "     : "";
			string under = SessionState.C1fontUnderline		 ? " UnderL "   : "";
			string italic = SessionState.C1fontItalic		 ? " Italic "   : "";
			string strikeout = SessionState.C1fontStrikeout   ? " SOut "     : "";

			textBox2.Text = "フォント："+ SessionState.C1fontName +" "+ (bold + under + italic + strikeout).Trim();
			textBox2.Text += "\r\n";
			textBox2.Text += "　　" + SessionState.C1fontSize +" Pt  " + "行間 "+ SessionState.C1lineSpacing +"% " + "字間 " + SessionState.C1charSpacing + "　字幅　"+ SessionState.C1charWidth + "%";

			textBox2.Text += "\r\n";
			textBox1.ForeColor = SessionState.C1lfColor;
			textBox1.Text  = "ライン　：幅 " + SessionState.C1lfWidth + "  線種：" +  mesOfDashStyle (SessionState.C1lfDashStyle);
			textBox1.Text += " 矩形角半径 " + SessionState.C1Radius;

			// Clears the shared graphics of pictureBox3 and frees the previous sample pen before
			// making a new one, so repeated calls do not pile up undisposed pens. The sample is a
			// horizontal 84-pixel line at y=3.
			SessionState.gr3.Clear(pictureBox3.BackColor);
			if (pen3 != null) pen3.Dispose();
			pen3 = new Pen(SessionState.C1lfColor);
			pen3.Width= (float)SessionState.C1lfWidth.Value*1.0f;
			pen3.DashStyle = SessionState.C1lfDashStyle;
			SessionState.gr3.DrawLine(pen3,0,3,84,3);
			pictureBox3.Refresh();
		}

		//
		//	最後の描画を消去
		//
		private void btnEraseLastRender(object sender,EventArgs e){

			// Nothing to remove when the body is empty; the confirm dialog is never shown in that
			// case.
			if(preview.c1PrintDocument1.Body.Children.Count==0){
				mesBox.ShowBox("消去できるデータは有りません。");
				return;
			}

			DialogResult rt = DialogResult.None;
			confirmDialog = new dialogForm(MessageBoxButtons.YesNo ,"データ消去","最終のデータ消去しますか？");
			rt = confirmDialog.ShowDialog();
			if(confirmDialog!=null)confirmDialog.Dispose();
			// Only an explicit Yes continues; No or Cancel leaves the document untouched.
			if(rt== DialogResult.No || rt==DialogResult.Cancel ){
				return;
			}

			// Removes the last body child and the listRender entry at the same index, keeping the
			// two lists aligned.
			int ix = preview.c1PrintDocument1.Body.Children.Count-1;
			preview.c1PrintDocument1.Body.Children.RemoveAt(ix);
			SessionState.listRender.RemoveAt(ix);
			// Generate re-lays out the document, so the scroll position is captured before and put
			// back after, keeping the view in place.
			PointF pos = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pos;
			// Indices recorded on the macro stack may no longer match after a removal, so the
			// stack is emptied.
			SessionState.macroListFlag = false;
			SessionState.macroStack.Clear();
			SessionState.lastPage = countPage();
			
			mesBox.ShowBox("ブックマークを消去しましたので必要であれば\rマークしてください。");
			preview.BringToFront();

			// Drops an insertion point that now lies past the end. Example: with 5 entries and
			// insertPoint 4, one removal leaves last index 3, and 4 > 3 resets it to -1.
			if(SessionState.insertPoint>(SessionState.listRender.Count-1))SessionState.insertPoint = -1; 
		}

		//
		//  一連のスタック分の描画を消去
		//　マクロから使用する
		//
		private void eraseLastRenders(){
			// Removes every body child whose index is on SessionState.macroStack, without asking
			// for confirmation.
			if(preview.c1PrintDocument1.Body.Children.Count==0)return;

			// While button58 is visible, richTextBox1 receives the full entry listing followed by
			// a log line for each removed index.
			if(button58.Visible)richTextBox1.Text = allListRender()+"\r\r";
			// Indices come off in last-pushed-first order. Each RemoveAt shifts later entries
			// down, so earlier-pushed indices stay valid only while each pushed index is not below
			// the ones pushed before it.
			while(SessionState.macroStack.Count>0){
				int ix = SessionState.macroStack.Pop();
				preview.c1PrintDocument1.Body.Children.RemoveAt(ix);
				// The label is logged before RemoveAt, while listRender[ix] still names the
				// removed entry.
				if(button58.Visible)richTextBox1.Text += ix +": "+SessionState.listRender[ix]+"\r";
				SessionState.listRender.RemoveAt(ix);
			}
			preview.c1PrintDocument1.Generate();
			preview.BringToFront();
		}
		#region 　● rich系描画（RenderRichText) ●
		//
		// Rtf形式で直接描画
		//
		private void btnRenderRichText(object sender, EventArgs e)
		{
			// Shift held at click time selects insert mode; any other click resets it to append
			// mode.
			if((Control.ModifierKeys & Keys.Shift)==Keys.Shift)insertFlag=true;else insertFlag=false;
			
			// 描画座標の逆転やオーバーを防ぐ

			if( SessionState.RenderX.Value < SessionState.RenderAX.Value || SessionState.RenderY.Value < SessionState.RenderAY.Value || SessionState.RenderX2.Value > SessionState.RenderAX2.Value || SessionState.RenderY2.Value > SessionState.RenderAY2.Value){

				// Warns when the requested rectangle reaches outside the allowed area
				// (RenderAX..RenderAX2, RenderAY..RenderAY2); No aborts and clears insert mode.
				DialogResult rt = MessageBox.Show("指定された矩形がマージン外です。\r 矩形を縮小して続けますか？", "範囲外", MessageBoxButtons.YesNo);
				if(rt == DialogResult.No){
					insertFlag = false;
					return;
				}
			}
			
			// Clamps the rectangle into the allowed area and rebuilds width and height from the
			// clamped edges in mm. Example: X 5, AX 10, X2 200, AX2 190 gives X 10mm, X2 190mm,
			// width 180mm.
			SessionState.RenderX = System.Math.Max(SessionState.RenderX.Value, SessionState.RenderAX.Value) + "mm";
			SessionState.RenderY = System.Math.Max(SessionState.RenderY.Value, SessionState.RenderAY.Value) + "mm";
			SessionState.RenderX2 = System.Math.Min(SessionState.RenderX2.Value, SessionState.RenderAX2.Value) + "mm";
			SessionState.RenderY2 = System.Math.Min(SessionState.RenderY2.Value, SessionState.RenderAY2.Value) + "mm";
			SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
			SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";
			
			// Sets macroPage to -1 before RenRichText renders the RTF of richTextBox1.
			SessionState.macroPage = -1;
			RenRichText(richTextBox1.Rtf);

			PointF pos = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pos;
			preview.BringToFront();
		}
		#endregion
		#region 　● line系描画(RenderLine) ●
		//
		// 直線を描画
		//
		void btnRenderLine(object sender, EventArgs e)
		{
			if((Control.ModifierKeys & Keys.Shift)==Keys.Shift)insertFlag=true;else insertFlag=false;
			
			// Builds the line from the current pen width, colour and dash style. The line spans
			// the shared render rectangle given by X, Y, Width and Height.
			LineDef def = new C1.C1Preview.LineDef (SessionState.C1lfWidth , SessionState.C1lfColor , SessionState.C1lfDashStyle );
			
			C1.C1Preview.RenderLine renderLine = new C1.C1Preview.RenderLine();
			
			renderLine.X = SessionState.RenderX;
			renderLine.Y = SessionState.RenderY;
			renderLine.Width = SessionState.RenderWidth;
			renderLine.Height = SessionState.RenderHeight;
			renderLine.Style.ShapeLine = def;
			
			// Insert mode is single-use and cleared first. The stored insertPoint must be an
			// existing index, 0..listRender.Count-1. Otherwise it is reset to -1 and nothing is
			// added.
			if(insertFlag){
				
				insertFlag = false;
				if(SessionState.insertPoint<0 || SessionState.insertPoint > (SessionState.listRender.Count-1)){
					MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
					SessionState.insertPoint = -1;
					return;
				}else{
					preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint,renderLine);
					SessionState.renderType = "直線　　　　　　";
					RenderNumAdd(SessionState.renderType,SessionState.insertPoint);
				}
			}else{
				// When the preview shows the last page, the line is appended. Otherwise it is
				// inserted at the body index posPage gives for the page shown, so it lands with
				// that page. RenderNumAdd gets the same index as the body insert.
				if(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage){
					preview.c1PrintDocument1.Body.Children.Add(renderLine);
					SessionState.renderType = "直線　　　　　　";
					RenderNumAdd(SessionState.renderType);
				}else{
					int ix = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
					preview.c1PrintDocument1.Body.Children.Insert(ix,renderLine);
					SessionState.renderType = "直線　　　　　　";
					RenderNumAdd(SessionState.renderType,ix);
				}
			}

			PointF pos = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pos;
			preview.BringToFront();
		}
		#endregion
		//
		//	既定の描線色、太さ種類
		//
		private void btnLineStyle(object sender,EventArgs e){
			// Seeds the pen dialog with the current settings and copies them back only on OK, then
			// refreshes the summary and sample line. The dialog is disposed in both cases.
			penDialog pendlg = new penDialog();
			pendlg.C1lfWidth = SessionState.C1lfWidth;
			pendlg.C1lfColor = SessionState.C1lfColor;
			pendlg.C1lfDashStyle = SessionState.C1lfDashStyle;
			pendlg.C1radius = SessionState.C1Radius;
			
			if( pendlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK ){
				SessionState.C1lfWidth = pendlg.C1lfWidth;
				SessionState.C1lfColor = pendlg.C1lfColor;
				SessionState.C1lfDashStyle = pendlg.C1lfDashStyle;
				SessionState.C1Radius = pendlg.C1radius;
				
				fontDetailShow();
			}
			
			pendlg.Dispose();
		}
		#region 　 ● フォント基本　アイコン● 
		//
		//	字間、行間、字幅表示計算用
		//
		private void btnCharSpace(object sender,EventArgs e){
			// The dialog works with a plain float for character spacing, while SessionState keeps
			// it as a unit string. On OK the number is stored back with an "mm" suffix.
			jikanDialog jkn = new jikanDialog();
			jkn.charSpacing = (float) SessionState.C1charSpacing.Value;
			jkn.charWidth  = SessionState.C1charWidth;
			jkn.lineSpacing = SessionState.C1lineSpacing;

			if(jkn.ShowDialog(this)== System.Windows.Forms.DialogResult.OK){
				SessionState.C1charSpacing	= Convert.ToString(jkn.charSpacing) + "mm";		
				SessionState.C1charWidth	= jkn.charWidth;			
				SessionState.C1lineSpacing	= jkn.lineSpacing;			

				fontDetailShow();
			}
			
			jkn.Dispose();
		}

		
		//
		//	フォント,ペン初期状態　戻し
		//
		private void btnInitial(object sender,EventArgs e){

			// Reads maxFonts preset sections, named fonts0 to fonts(maxFonts-1), from the ini file
			// and builds one multi-line description per preset. Convert.ToBoolean turns a missing
			// (null) flag into false but throws on text other than True or False.
			List<string> dtr = new List<string>();
			for(int i=0;i<maxFonts;i++){
				
				string bold, under, italic, strikeout;
				bold = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontBold"))		 ? " Bold "     : "";
				italic = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontItalic"))		 ? " Italic "     : "";
				strikeout = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontStrikeout"))   ? " SOut "     : "";
				under = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontUnderline"))		 ? " UnderL "   : "";

				dtr.Add("設定番号 "+ Convert.ToString(i) +"  "+
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"Name")+
				        "\r\n　　フォント："+ 		SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontName") +bold+italic+strikeout+under +"\r\n　　"+
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontSize") +" Pt  "+ "色 R,G,B("+
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"fontColor") +")  "+"行間 "+ 		
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"lineSpacing") +" %  "+ "字間 "+ 
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"charSpacing") +"  "+ "字幅 "+ 	
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"charWidth")+" %"+
				        "\r\n　　ライン　：幅 "+ SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"lfWidth") +"  "+"色 R,G,B("+
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"lfColor") +")  "+ "線種  "+
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"lfDashStyle") +"  "+"矩形角半径 "+
				        SessionState.inif.IniReadValue("fonts" + Convert.ToString(i),"lfRadius")
				       );
					
			}
				
			// Shows the descriptions in a list form. Only a Yes result applies a preset: the
			// returned index goes to loadFontsSet after the form is disposed.
			SessionState.formListFlag = 0;
			FormList fm = new FormList();
			fm.listRender = dtr;
			if( fm.ShowDialog(this) != System.Windows.Forms.DialogResult.Yes){
				fm.Dispose();
				return;
			}else{
				int fx = fm. returnValue;
				fm.Dispose();
				loadFontsSet(fx);
			}
		}
		#endregion		
		#region 　 ● 画像WIC系　描画（RenderImage） ●
		//
		//	画像を範囲に描画
		//
		private void btnLoadImagePart(object sender,EventArgs e){
			
			// Loads an image file and places it in the render rectangle, either as a body entry or
			// as the page watermark.
			if((Control.ModifierKeys & Keys.Shift)==Keys.Shift)insertFlag=true;else insertFlag=false;
			// checkBox2 decides whether the bitmap passes through OutImage. In that case the
			// loaded bitmap is disposed once the filtered image exists, and the entry label
			// differs.
			bool filterFlag = true;
			if(checkBox2.Checked){
				filterFlag = true;
			}else{
				filterFlag = false;
			}
			
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
	
			openFileDialog1.InitialDirectory = AppPaths.GetAppPath();
			openFileDialog1.Filter =
			"Bitmap file (*.bmp)|*.bmp|TIFF file (*.tif)|*.tif|"+
			"JPEG file (*.jpg)|*.jpg|PNG file (*.png)|*.png|"+
			"GIF file (*.gif)|*.gif|"+
			"All files (*.*)|*.*";
			
			// FilterIndex is 1-based, so the dialog opens on the Bitmap filter.
			openFileDialog1.FilterIndex = 1;
			openFileDialog1.RestoreDirectory = true;
			
			if(openFileDialog1.ShowDialog() != DialogResult.OK){
				
				insertFlag=false;
				return;
				
			}else{

				C1.C1Preview.RenderImage irend = new C1.C1Preview.RenderImage();
				string path = openFileDialog1.FileName;
				System.Drawing.Bitmap bmp = (System.Drawing.Bitmap) System.Drawing.Bitmap.FromFile(path);
		
				if(!filterFlag){
					irend.Image = bmp;
					SessionState.renderType = "画像範囲　　　　";
				}else{
					SessionState.renderType = "画像フィルタ範囲";
					irend.Image = OutImage(bmp);
					bmp.Dispose();
					}
				
				irend.X = SessionState.RenderX;
				irend.Y = SessionState.RenderY;
				irend.Height = SessionState.RenderHeight;
				irend.Width = SessionState.RenderWidth;
					
				DialogResult rt = DialogResult.None;
				// Yes makes the image the page watermark, replacing any earlier one and adding no
				// listRender entry. Cancel drops the image. No adds it to the body like any other
				// render.
				confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel ,"下絵？","下絵ですか？");
				rt = confirmDialog.ShowDialog();
				if(confirmDialog!=null)confirmDialog.Dispose();
				if(rt== DialogResult.Cancel ){
					bmp.Dispose();
					insertFlag = false;
					return;
				}else if(rt == DialogResult.Yes){
					preview.c1PrintDocument1.PageLayout.Watermark = irend;
				}else if(insertFlag){
					insertFlag = false;
					// Same insert rules as for lines: a single-use flag, an index that must lie
					// within listRender, and -1 with no change when it does not.
					if(SessionState.insertPoint<0 || SessionState.insertPoint > (SessionState.listRender.Count-1)){
						MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
						SessionState.insertPoint = -1;
						return;
					}else{
						preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint,irend);
						RenderNumAdd(SessionState.renderType,SessionState.insertPoint);
					}
				}else{
					if(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage){
						preview.c1PrintDocument1.Body.Children.Add(irend);
						RenderNumAdd(SessionState.renderType);
					}else{
						int ix = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
						preview.c1PrintDocument1.Body.Children.Insert(ix,irend);
						RenderNumAdd(SessionState.renderType,ix);
					}
				}
				PointF pos = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				preview.c1PrintDocument1.Generate();
				preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pos;
				preview.BringToFront();
			}
			return;
		}
		#endregion
		#region 　 ● 印刷系　描画（RenderImage） ● 
		//
		//	下絵なしで印刷
		//
		private void btnPrintWObase(object sender, EventArgs e)
		{
			// Prints with the watermark temporarily removed and every body object shifted by
			// SessionState.offsetX/offsetY in mm, then restores both.
			if(preview.c1PrintDocument1.Body.Children.Count==0){
				return;
			}
			// Without a watermark there is nothing to leave out, so the user is sent to the normal
			// print action.
			if(preview.c1PrintDocument1.PageLayout.Watermark == null){
				mesBox.ShowBox("現在のデータでは下絵データが有りません。\r上の通常印刷のアイコンをクリックして印刷してください。");
				return;
			}
			
			printDialog1.PrinterSettings = printerSettings;
			printerSettings = printDialog1.PrinterSettings;
			
			// Keeps the current watermark so it can be put back after printing.
			C1.C1Preview.RenderObject ro = preview.c1PrintDocument1.PageLayout.Watermark;
			if(SessionState.offsetX != 0 || SessionState.offsetY != 0){
				C1.C1Preview.RenderObject ren;
			
				for(int bdChildrenCount=0;bdChildrenCount<preview.c1PrintDocument1.Body.Children.Count;bdChildrenCount++){
					switch(preview.c1PrintDocument1.Body.Children[bdChildrenCount].ToString()){
						case "C1.C1Preview.RenderEmpty":
							ren = new C1.C1Preview.RenderEmpty();
							break;
						case "C1.C1Preview.RenderText":
							ren = new C1.C1Preview.RenderText();
							break;
						case "C1.C1Preview.RenderImage":
							ren = new C1.C1Preview.RenderImage();
							break;
						case "C1.C1Preview.RenderRichText":
							ren = new C1.C1Preview.RenderRichText();
							break;
						case "C1.C1Preview.RenderLine":
							ren = new C1.C1Preview.RenderLine();
							break;
						case "C1.C1Preview.RenderRectangle":
							ren = new C1.C1Preview.RenderRectangle();
							break;
						case "C1.C1Preview.RenderRoundRectangle":
							ren = new C1.C1Preview.RenderRoundRectangle();
							break;
						case "C1.C1Preview.RenderArc":
							ren = new C1.C1Preview.RenderArc();
							break;
					}
				// Moves the child at this index by the offset and puts it back at the same index,
				// so body order and listRender alignment are unchanged.
				ren = preview.c1PrintDocument1.Body.Children[bdChildrenCount];
				ren.X = ren.X.Value + (double)SessionState.offsetX+ "mm";
				ren.Y = ren.Y.Value + (double)SessionState.offsetY+ "mm";
							
				preview.c1PrintDocument1.Body.Children.RemoveAt(bdChildrenCount);
				preview.c1PrintDocument1.Body.Children.Insert(bdChildrenCount,ren);
			}
				
			}
			
		
			// Clears the watermark, then Generate and Reflow lay out the shifted document before
			// the page range is asked for.
			preview.c1PrintDocument1.PageLayout.Watermark=null;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintDocument1.Reflow();
			
			// lastPage is a zero-based page index, so the default range is 1-based. Example:
			// lastPage 2 gives "1-3". An empty answer skips printing, and an unparsable range or a
			// print failure ends in the error message.
			string sq = inputAnswer("印刷すべきページ番号(例：1-3)","印刷ページ","1-"+Convert.ToString(SessionState.lastPage + 1),ImeMode.Off);
			if(sq!=""){
				OutputRange outRng;
				try{
					outRng = new OutputRange(sq);
					preview.c1PrintDocument1.Print(printerSettings,outRng,true);
					
				}catch{
					MessageBox.Show("印刷時にエラーが発生しました。");
				}
			}
			
			// Restores the watermark, then shifts every object back by the same offset, whether or
			// not printing happened.
			preview.c1PrintDocument1.PageLayout.Watermark=ro;

			if(SessionState.offsetX != 0 || SessionState.offsetY != 0){
				C1.C1Preview.RenderObject ren;
				
				for(int bdChildrenCount=0;bdChildrenCount<=preview.c1PrintDocument1.Body.Children.Count-1;bdChildrenCount++){
					
					switch(preview.c1PrintDocument1.Body.Children[bdChildrenCount].ToString()){
						case "C1.C1Preview.RenderEmpty":
							ren = new C1.C1Preview.RenderEmpty();
							break;
						case "C1.C1Preview.RenderText":
							ren = new C1.C1Preview.RenderText();
							break;
						case "C1.C1Preview.RenderImage":
							ren = new C1.C1Preview.RenderImage();
							break;
						case "C1.C1Preview.RenderRichText":
							ren = new C1.C1Preview.RenderRichText();
							break;
						case "C1.C1Preview.RenderLine":
							ren = new C1.C1Preview.RenderLine();
							break;
						case "C1.C1Preview.RenderRectangle":
							ren = new C1.C1Preview.RenderRectangle();
							break;
						case "C1.C1Preview.RenderRoundRectangle":
							ren = new C1.C1Preview.RenderRoundRectangle();
							break;
						case "C1.C1Preview.RenderArc":
							ren = new C1.C1Preview.RenderArc();
							break;
					}
					ren = preview.c1PrintDocument1.Body.Children[bdChildrenCount];
					ren.X = ren.X.Value - (double)SessionState.offsetX+ "mm";
					ren.Y = ren.Y.Value - (double)SessionState.offsetY+ "mm";
						
					preview.c1PrintDocument1.Body.Children.RemoveAt(bdChildrenCount);
					preview.c1PrintDocument1.Body.Children.Insert(bdChildrenCount,ren);
				}
			}
				
			// Lays out the restored document again so the preview matches the stored positions.
			preview.c1PrintDocument1.Generate();
			preview.c1PrintDocument1.Reflow();
		}
		#endregion
		//
		//	下絵条件入力
		//
		private void btnBaseCond(object sender,EventArgs e){
			// Copies the form's image-filter settings into the dialog and takes them all back only
			// on OK. The dialog is disposed either way.
			filterDialog fltDlg = new filterDialog();
			fltDlg.r1 = GreyRedWeight;
			fltDlg.g1 = GreyGreenWeight;
			fltDlg.b1 = GreyBlueWeight;
			
			fltDlg.r2 = EndRed;
			fltDlg.g2 = EndGreen;
			fltDlg.b2 = BlueOffset;
			
			fltDlg.th = Threshold;
			fltDlg.ga = Gamma;
			fltDlg.a1 = AlphaMin;
			fltDlg.a2 = AlphaMax;
			
			fltDlg.filterbtnNum = filterbtnNum;
			fltDlg.grey = grey;
			
			if(fltDlg.ShowDialog(this)== DialogResult.OK){
				GreyRedWeight = fltDlg.r1;
				GreyGreenWeight = fltDlg.g1;
				GreyBlueWeight = fltDlg.b1;
				
				EndRed = fltDlg.r2;
				EndGreen = fltDlg.g2;
				BlueOffset = fltDlg.b2;
				
				Threshold = fltDlg.th;
				Gamma = fltDlg.ga;
				AlphaMin = fltDlg.a1;
				AlphaMax = fltDlg.a2;
				
				filterbtnNum = fltDlg.filterbtnNum;
				grey = fltDlg.grey;
			}
			
			fltDlg.Dispose();
		}
		#region　 ● フォント基本　アイコン● 
		//
		//	ペーストしたクリップボード内容を確認してペースト
		//
		private void btnClipToRich(object sender, EventArgs e)
		{
			// Pastes the clipboard into richTextBox1 in the first format it can accept, tried in a
			// fixed order: RTF, HTML, enhanced metafile, DIB, DIF, bitmap, text, Unicode text. If
			// none fits, a message is shown and nothing is pasted.
			DataFormats.Format format = DataFormats.GetFormat(
				            DataFormats.Rtf);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			format = DataFormats.GetFormat(DataFormats.Html);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			format = DataFormats.GetFormat(DataFormats.EnhancedMetafile);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			format = DataFormats.GetFormat(DataFormats.Dib);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			format = DataFormats.GetFormat(DataFormats.Dif);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			format = DataFormats.GetFormat(DataFormats.Bitmap);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}

			format = DataFormats.GetFormat(DataFormats.Text);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			format = DataFormats.GetFormat(DataFormats.UnicodeText);
			if (richTextBox1.CanPaste(format))
			{
				richTextBox1.Paste (format);
				return;
			}
			
			mesBox.ShowBox("この形式はクリップボードからペースト出来ません。");
		}
		#endregion
	}
}
