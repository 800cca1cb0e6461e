/*
 * Runs the grid macro once per row of an Excel range to print filled-in forms. After page and
 * paper checks it loads a workbook, and selExcelDialog supplies the sheet, cell range and print
 * option. For each Excel row the flex grid's macro rows are replayed from grid row 1, drawing text
 * built from that row's cells into the preview document. Rows whose flag cell reads 1 are printed
 * directly or after a confirm dialog, optionally without the watermark and with every item shifted
 * by the session offsets, and a status is written back through cellSet3. The excelEnd block,
 * reached after the loop or by goto, saves an .xls workbook and restores the buttons.
 */
using System;

namespace PdfXpsDocMaker
{
	partial class Form1
	{
		private void button61_Click(object sender, System.EventArgs e)
		{
			// Refuses to start when the macro's highest page and the page setup disagree; the
			// message shows both with two digits, lastPage shifted to one-based.
			if(!checkMaxPage())
			{
				System.Windows.Forms.MessageBox.Show("マクロの最大ページとページ設定が合致しません。"+
					String.Format("M={0:00} P={1:00}",maxOfFlexPage(),SessionState.lastPage+1));
				return;
			}
			System.Windows.Forms.DialogResult backOBJresult;
			// A No answer abandons the run before any file is opened.
			backOBJresult = System.Windows.Forms.MessageBox.Show("Preview画面の左上のページ設定と\r本体フォームの印刷設定は\r合致していますか？",
				"用紙設定",System.Windows.Forms.MessageBoxButtons.YesNo);
			if (backOBJresult == System.Windows.Forms.DialogResult.No)
				return;

			System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
			ofd.InitialDirectory = AppPaths.GetAppPath();
			ofd.Filter = "xls file (*.xls;*.xlsx) |*.xls;*.xlsx";
			ofd.Title = "エクセルデータロード";
			ofd.FilterIndex = 1;
			ofd.RestoreDirectory = true;
			if(ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// .xlsx is tested before .xls because any name containing .xlsx also contains
				// .xls; excelXFlag records the format, which later decides whether the workbook is
				// saved back.
				if(ofd.FileName.ToLower().Contains(".xlsx"))
				{
					SessionState.wb.Load(ofd.FileName, C1.C1Excel.FileFormat.OpenXml, true);
					SessionState.C1ExcelName = ofd.FileName;
					ofd.Dispose();
					SessionState.excelXFlag = true;
				}
				else if(ofd.FileName.ToLower().Contains(".xls"))
				{
					// The open-file check only shows a message; loading goes ahead either way.
					if(isFileExcelOpen(ofd.FileName) == true)
					{
						mesBox.ShowBox("読み込もうとしているＥｘｃｅｌファイルがすでに開いている場合は\r閉じてください。");
					}
					SessionState.wb.Load(ofd.FileName, true);
					SessionState.C1ExcelName = ofd.FileName;
					ofd.Dispose();
					SessionState.excelXFlag = false;
				}
				else
				{
					mesBox.ShowBox("EXCELのデータか確認してください。");
					ofd.Dispose();
					return;
				}
				// While the run lasts button37 is disabled and button50 shown; the excelEnd block
				// and the confirm-cancel paths restore them.
				button37.Enabled = false;
				button50.Visible = true;
				string mStr="";
				// The dialog starts from the loaded file name, the previous sheet and the format
				// flag; its OK result supplies the sheet, the range ends, the print option and
				// possibly a changed format flag.
				selExcelDialog selB = new selExcelDialog();
				selB.excelName = SessionState.C1ExcelName;
				selB.sheetName = SessionState.C1SheetName;
				selB.endflag = 2;
				selB.excelXFlag = SessionState.excelXFlag;
				// ダイアログを表示して個別印刷のエクセル範囲を取得する
				if(System.Windows.Forms.DialogResult.OK == selB.ShowDialog(this))
				{
					// Options 1 and 2 print with PrinterSettingsFile, options 3 and 4 with
					// printerSettings.
					SessionState.excelXFlag = selB.excelXFlag;
					SessionState.ExcelPrintOpt = selB.printOpt;
					switch(SessionState.ExcelPrintOpt)
					{
						case 1:
							this.printDialog1.PrinterSettings = PrinterSettingsFile;
							break;
						case 2:
							this.printDialog1.PrinterSettings = PrinterSettingsFile;
							break;
						case 3:
							this.printDialog1.PrinterSettings = printerSettings;
							break;
						case 4:
							this.printDialog1.PrinterSettings = printerSettings;
							break;
					}
					SessionState.C1ExcelName = selB.excelName; // Excel名
					SessionState.C1SheetName = selB.sheetName; // Sheet名
					// The range ends are parsed by dropping their first character, which needs a
					// one-letter column: from A12 to C20 gives i = 12, endi = 20, flg = "C" and
					// iii = 9 Excel rows. flg names the column whose cell on each row decides
					// printing.
					int i = Convert.ToInt32(selB.cell.Substring(1,selB.cell.Length-1));
					int endi = Convert.ToInt32(selB.cellend.Substring(1,selB.cellend.Length-1));
					string flg = selB.cellend.Substring(0,1);
					int iii = endi - i + 1;
					int j = 0;
					// Session flags are reset so an earlier cancel or return request does not stop
					// this run at once.
					SessionState.canceled = false;
					SessionState.returnFlag = false;
					SessionState.macroListFlag = true;
					SessionState.macroStack.Clear();
					// ii walks the Excel rows, so i + ii is the sheet row number handed to
					// cellStringN and cellSet3.
					for(int ii=0;ii<iii;ii++)
					{
						// Each Excel row replays the macro grid from row 1 until a row whose
						// column 1 is empty.
						flex.Row = 1;
						SessionState.ExcelMacro = true;
						string pageSwitch;
						while(Convert.ToString(flex[flex.Row,1]).Trim() != "")
						{
							SessionState.execFlag = true;
							try
							{
								// Column 13 holds a one-based page number, stored zero-based; a
								// non-number names the grid row and ends the run at excelEnd.
								SessionState.macroPage = Convert.ToInt32(flex[flex.Row,13]) - 1;
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("Page欄の設定が違います。"+Convert.ToString(flex.Row)+"行");
								goto excelEnd;
							}
							pageSwitch = Convert.ToString(flex[flex.Row,11]).Trim();
							// An empty font, character-setting or X column leaves the while loop,
							// so the remaining macro rows are not run for this Excel row, and
							// execFlag is cleared.
							if(Convert.ToString(flex[flex.Row,8]) == "")
							{
								SessionState.execFlag = false;
								break;
							}
							gridToFont(Convert.ToString(flex[flex.Row,8]));
							if(Convert.ToString(flex[flex.Row,10]) == "")
							{
								SessionState.execFlag = false;
								break;
							}
							gridToChar(Convert.ToString(flex[flex.Row,10]));
							if(Convert.ToString(flex[flex.Row,3]).Trim() == "")
							{
								SessionState.execFlag = false;
								break;
							}
							// Columns 3–6 are corner coordinates in millimetres, and width and
							// height are their differences, e.g. X 10 and X2 60 give RenderWidth
							// "50mm".
							SessionState.RenderX  = Convert.ToString(flex[flex.Row,3]) + "mm";
							SessionState.RenderY  = Convert.ToString(flex[flex.Row,4]) + "mm";
							SessionState.RenderX2 = Convert.ToString(flex[flex.Row,5]) + "mm";
							SessionState.RenderY2 = Convert.ToString(flex[flex.Row,6]) + "mm";
							SessionState.RenderWidth  = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
							SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";
							j++;
							// The scroll position is kept before drawing so the confirm cases can
							// bring the preview back to it.
							SessionState.pos1 = this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
							// Column 1 names the command; an unknown command draws nothing but the
							// row still advances.
							switch (Convert.ToString(flex[flex.Row,1]).Trim())
							{
								// The three plain text commands differ only in the alignment index
								// 0, 1 or 2 passed to RenTextMacro; a cell value that trims to
								// empty is not drawn.
								case "文字列左":
									if (Convert.ToString(flex[flex.Row,11]) != "")
									{
										SessionState.execStr = cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii);
										if (SessionState.execStr.Trim() != "")
										{
											this.RenTextMacro(SessionState.execStr,0,0);
										}
									}
									break;
								case "文字列中":
									if(Convert.ToString(flex[flex.Row,11]) != "")
									{
										SessionState.execStr = cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii);
										if (SessionState.execStr.Trim() != "")
										{
											this.RenTextMacro(SessionState.execStr,1,0);
										}
									}
									break;
								case "文字列右":
									if (Convert.ToString(flex[flex.Row,11]) != "")
									{
										SessionState.execStr = cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii);
										if (SessionState.execStr.Trim() != "")
										{
											this.RenTextMacro(SessionState.execStr,2,0);
										}
									}
									break;
								// Single-line vertical text is split into two strings built from
								// the full-width form of the trimmed value. ofRich1 holds each
								// character followed by a carriage return, with characters found
								// in ZenSourceChars blanked to a full-width space; ofRich2 holds,
								// at the same positions, the matching ZenTargetChars entry or a
								// full-width space. E.g. a two-character value whose second
								// character is in ZenSourceChars gives ofRich1 = first char, CR,
								// space, CR and ofRich2 = space, replacement.
								case "縦一行":
									if(Convert.ToString(flex[flex.Row,11]) != "")
									{
										SessionState.execStr = cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii);
										if (SessionState.execStr.Trim() != "")
										{
											string baseStr;
											int l;
											char [,] cellChar;
											baseStr = SessionState.execStr.Trim();
											l=baseStr.Length;
											cellChar = new char[1,l];
											for (int k=0;k<l;k++)
											{
												cellChar[0,k] = Convert.ToChar("　");
											}
											for (int k=0;k<l;k++)
											{
												// hanToZen must return at least as many characters
												// as the trimmed value, or Substring throws.
												cellChar[0,k] = Convert.ToChar(hanToZen(baseStr).Substring(k,1));
											}
											// ofRich1 has two slots per character, one for the
											// character and one for its line break.
											ofRich1 = new char[baseStr.Length * 2];
											ofRich2 = new char[baseStr.Length];
											for (int k=0;k<baseStr.Length;k++)
											{
												ofRich1[2 * k] = cellChar[0,k];
												ofRich1[2 * k + 1] = '\r';
												for (int kk=0;kk<this.ZenSourceChars.Length;kk++)
												{
													if (cellChar[0,k] == this.ZenSourceChars[kk])
													{
														ofRich1[2 * k] = '　';
													}
												}
											}
											for (int k=0;k<baseStr.Length;k++)
											{
												ofRich2[k] = '　';
												for (int kk=0;kk<this.ZenSourceChars.Length;kk++)
												{
													if (cellChar[0,k] == this.ZenSourceChars[kk])
													{
														ofRich2[k] = this.ZenTargetChars[kk];
													}
												}
											}
											// Both strings use alignment index 5, the index
											// AlignDialog lists for its single-line vertical
											// entry, and are drawn one after the other with third
											// arguments 1 and 3.
											this.RenTextMacro(new string(this.ofRich1),5,1);
											this.RenTextMacro(new string(this.ofRich2),5,3);
										}
									}
									break;

								// Built the same way as the case above, but drawn with alignment
								// index 6.
								case "縦一行下揃":
									if(Convert.ToString(flex[flex.Row,11]) != "")
									{
										SessionState.execStr = cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii);
										if (SessionState.execStr.Trim() != "")
										{
											string baseStr;
											int l;
											char [,] cellChar;
											baseStr = SessionState.execStr.Trim();
											l=baseStr.Length;
											cellChar = new char[1,l];
											for (int k=0;k<l;k++)
											{
												cellChar[0,k] = Convert.ToChar("　");
											}
											for (int k=0;k<l;k++)
											{
												cellChar[0,k] = Convert.ToChar(hanToZen(baseStr).Substring(k,1));
											}
											ofRich1 = new char[baseStr.Length * 2];
											ofRich2 = new char[baseStr.Length];
											for (int k=0;k<baseStr.Length;k++)
											{
												ofRich1[2 * k] = cellChar[0,k];
												ofRich1[2 * k + 1] = '\r';
												for (int kk=0;kk<this.ZenSourceChars.Length;kk++)
												{
													if (cellChar[0,k] == this.ZenSourceChars[kk])
													{
														ofRich1[2 * k] = '　';
													}
												}
											}
											for (int k=0;k<baseStr.Length;k++)
											{
												ofRich2[k] = '　';
												for (int kk=0;kk<this.ZenSourceChars.Length;kk++)
												{
													if (cellChar[0,k] == this.ZenSourceChars[kk])
													{
														ofRich2[k] = this.ZenTargetChars[kk];
													}
												}
											}
											this.RenTextMacro(new string(this.ofRich1),6,1);
											this.RenTextMacro(new string(this.ofRich2),6,3);
										}
									}
									break;

								// Column 2 must hold a setting whose character at index 1 is the
								// fill character and whose text from index 3 is a count of 0–255.
								// An empty, short or non-numeric setting clears execFlag, and the
								// break leaves only the switch, so the next macro row still runs.
								case "均等文字左":
									if(Convert.ToString(flex[flex.Row,11]) != "")
									{
										String evenSetting,fillChar;
										evenSetting = Convert.ToString(flex[flex.Row,2]).Trim();
										if (evenSetting == "")
										{
											SessionState.execFlag = false;
											break;
										}
										try
										{
											fillChar = evenSetting.Substring(1, 1);
											SessionState.M1numEvenText = Convert.ToByte(evenSetting.Trim().Substring(3, evenSetting.Length - 3));
										}
										catch
										{
											SessionState.execFlag = false;
											break;
										}
										// The value is padded to at least the count, then cut to
										// it: with count 5 and fill *, ABC becomes ABC** and
										// ABCDEFG becomes ABCDE.
										SessionState.execStr = Convert.ToString(cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii)).Trim().PadRight(SessionState.M1numEvenText, Convert.ToChar(fillChar));
										if (SessionState.execStr.Trim() != "")
										{
											SessionState.execStr = SessionState.execStr.Substring(0,SessionState.M1numEvenText);
											this.RenEvenTextMacro(SessionState.execStr);
										}
									}
									break;
						
								case "均等文字右":
									if(Convert.ToString(flex[flex.Row,11]) != "")
									{
										String evenSetting,fillChar;
										evenSetting = Convert.ToString(flex[flex.Row,2]).Trim();
										if (evenSetting == "")
										{
											SessionState.execFlag = false;
											break;
										}
										try
										{
											fillChar = evenSetting.Substring(1, 1);
											SessionState.M1numEvenText = Convert.ToByte(evenSetting.Trim().Substring(3, evenSetting.Length - 3));
										}
										catch
										{
											SessionState.execFlag = false;
											break;
										}
										// Left padding right-aligns short values (ABC becomes
										// **ABC with count 5), but a longer value still keeps its
										// first characters because Substring starts at 0.
										SessionState.execStr = Convert.ToString(cellStringN(Convert.ToString(flex[flex.Row,11]),i + ii)).Trim().PadLeft(SessionState.M1numEvenText, Convert.ToChar(fillChar));
										if (SessionState.execStr.Trim() != "")
										{
											SessionState.execStr = SessionState.execStr.Substring(0,SessionState.M1numEvenText);
											this.RenEvenTextMacro(SessionState.execStr);
										}
									}
									break;
							}
							// mStr gathers each row's execStr for the confirm dialog; a row whose
							// command set nothing repeats the previous value.
							flex.Row = flex.Row + 1;
							mStr = mStr + "\n\r" + SessionState.execStr;
						}
						try
						{
							// A generation failure is reported and the run goes on with this Excel
							// row.
							this.preview.c1PrintDocument1.Generate();
						}
						catch
						{
							mesBox.ShowBox("エラーが発生しました。");
						}
						// Only Excel rows whose flag-column cell reads 1 are printed or offered
						// for printing; other rows are generated and then erased.
						if(cellStringN(flg,i + ii) == "1")
						{
							switch (SessionState.ExcelPrintOpt)
							{
								case 1: // 数枚　状態：プリンター
									// An empty document body ends the whole run at excelEnd.
									if(preview.c1PrintDocument1.Body.Children.Count == 0)
									{
										goto excelEnd;
									}
									PrinterSettingsFile.Copies = 1;
									// Each print covers only page SessionState.lastPage, one copy.
									C1.C1Preview.OutputRange ran1 = new C1.C1Preview.OutputRange(SessionState.lastPage);
									preview.c1PrintDocument1.Print(this.PrinterSettingsFile,ran1,false);
									// Status 2 goes into the flag cell after printing; the confirm
									// cases write 3 when the answer is No.
									cellSet3(flg,i + ii,2);
									break;

								case 2: // 数枚　状態：先行印刷
									if(preview.c1PrintDocument1.Body.Children.Count == 0)
									{
										goto excelEnd;
									}
									PrinterSettingsFile.Copies = 1;
									this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = SessionState.pos1;
									// Cancel saves an .xls workbook, restores the buttons and sets
									// returnFlag, which makes the handler return after this switch
									// without reaching excelEnd. Yes prints and clears returnFlag.
									// No writes status 3, saves, restores the buttons and erases
									// the drawing, and the loop goes on.
									System.Windows.Forms.DialogResult result1 = System.Windows.Forms.DialogResult.None;
									confirmDialog = new dialogForm(System.Windows.Forms.MessageBoxButtons.YesNoCancel,mStr,"通常個別印刷しますか？");
									result1 = confirmDialog.ShowDialog();
									if (confirmDialog != null) confirmDialog.Dispose();
									mStr ="";
									if (result1 == System.Windows.Forms.DialogResult.Cancel)
									{
										if(SessionState.excelXFlag == false)
										{
											SessionState.wb.Save(SessionState.C1ExcelName);
										}
										button50.Visible = false;
										button37.Enabled = true;
										SessionState.canceled = false;
										SessionState.returnFlag = true;
										this.eraseLastRenders();
										j = 0;
										mStr = "";
									}
									else if (result1 == System.Windows.Forms.DialogResult.Yes)
									{
										C1.C1Preview.OutputRange ok2 = new C1.C1Preview.OutputRange(SessionState.lastPage);
										// Unlike the other print calls, this one passes true as
										// the third argument.
										preview.c1PrintDocument1.Print(this.PrinterSettingsFile,ok2,true);
										cellSet3(flg,i + ii,2);
										SessionState.returnFlag = false;
									}
									else
									{
										cellSet3(flg,i + ii,3);
										if(SessionState.excelXFlag == false)
										{
											SessionState.wb.Save(SessionState.C1ExcelName);
										}
										button50.Visible = false;
										button37.Enabled = true;
										SessionState.canceled = false;
										this.eraseLastRenders();
									}
									break;

								case 3: // 下絵抜き印刷
									if(preview.c1PrintDocument1.Body.Children.Count == 0)
									{
										goto excelEnd;
									}
									// Cases 3 and 4 need a watermark to remove; without one the
									// run ends at excelEnd.
									if(preview.c1PrintDocument1.PageLayout.Watermark == null)
									{
										mesBox.ShowBox("現在のデータでは下絵データが有りません。");
										goto excelEnd;
									}
									// The watermark is kept aside and every body object is moved
									// by offsetX and offsetY millimetres before printing.
									// Afterwards the objects are moved back by the same amounts
									// and the watermark is restored, so the preview ends as it
									// started; the offsets must not change in between.
									C1.C1Preview.RenderObject backWatermark = preview.c1PrintDocument1.PageLayout.Watermark;
									if(SessionState.offsetX != 0 || SessionState.offsetY != 0)
									{
										for (int y = 0;y<preview.c1PrintDocument1.Body.Children.Count;y++)
										{
											C1.C1Preview.RenderObject savefile;
											switch (preview.c1PrintDocument1.Body.Children[y].ToString())
											{
												case "C1.C1Preview.RenderEmpty":
													savefile = new C1.C1Preview.RenderEmpty();
													break;
												case "C1.C1Preview.RenderText":
													savefile = new C1.C1Preview.RenderText();
													break;
												case "C1.C1Preview.RenderImage":
													savefile = new C1.C1Preview.RenderImage();
													break;
												case "C1.C1Preview.RenderRichText":
													savefile = new C1.C1Preview.RenderRichText();
													break;
												case "C1.C1Preview.RenderLine":
													savefile = new C1.C1Preview.RenderLine();
													break;
												case "C1.C1Preview.RenderRectangle":
													savefile = new C1.C1Preview.RenderRectangle();
													break;
												case "C1.C1Preview.RenderRoundRectangle":
													savefile = new C1.C1Preview.RenderRoundRectangle();
													break;
												case "C1.C1Preview.RenderArc":
													savefile = new C1.C1Preview.RenderArc();
													break;
											}
											// The object is taken from the collection itself,
											// shifted, and put back at the same index, which keeps
											// the drawing order.
											savefile = preview.c1PrintDocument1.Body.Children[y];
											savefile.X = Convert.ToString(savefile.X.Value + (double)SessionState.offsetX) + "mm";
											savefile.Y = Convert.ToString(savefile.Y.Value + (double)SessionState.offsetY) + "mm";
											preview.c1PrintDocument1.Body.Children.RemoveAt(y);
											preview.c1PrintDocument1.Body.Children.Insert(y,savefile);
										}
									}
									preview.c1PrintDocument1.PageLayout.Watermark = null;
									// Generate and Reflow apply the removed watermark and the
									// shifted positions before printing.
									preview.c1PrintDocument1.Generate();
									preview.c1PrintDocument1.Reflow();
									printerSettings.Copies = 1;
									C1.C1Preview.OutputRange ran2 = new C1.C1Preview.OutputRange(SessionState.lastPage);
									preview.c1PrintDocument1.Print(this.printerSettings,ran2,false);
									cellSet3(flg,i + ii,2);

									preview.c1PrintDocument1.PageLayout.Watermark = backWatermark;
									if(SessionState.offsetX != 0 || SessionState.offsetY != 0)
									{
										for (int y = 0;y<=preview.c1PrintDocument1.Body.Children.Count - 1;y++)
										{
											C1.C1Preview.RenderObject savefile;
											switch (preview.c1PrintDocument1.Body.Children[y].ToString())
											{
												case "C1.C1Preview.RenderEmpty":
													savefile = new C1.C1Preview.RenderEmpty();
													break;
												case "C1.C1Preview.RenderText":
													savefile = new C1.C1Preview.RenderText();
													break;
												case "C1.C1Preview.RenderImage":
													savefile = new C1.C1Preview.RenderImage();
													break;
												case "C1.C1Preview.RenderRichText":
													savefile = new C1.C1Preview.RenderRichText();
													break;
												case "C1.C1Preview.RenderLine":
													savefile = new C1.C1Preview.RenderLine();
													break;
												case "C1.C1Preview.RenderRectangle":
													savefile = new C1.C1Preview.RenderRectangle();
													break;
												case "C1.C1Preview.RenderRoundRectangle":
													savefile = new C1.C1Preview.RenderRoundRectangle();
													break;
												case "C1.C1Preview.RenderArc":
													savefile = new C1.C1Preview.RenderArc();
													break;
											}
											savefile = preview.c1PrintDocument1.Body.Children[y];
											savefile.X = Convert.ToString(savefile.X.Value - (double)SessionState.offsetX) + "mm";
											savefile.Y = Convert.ToString(savefile.Y.Value - (double)SessionState.offsetY) + "mm";
											preview.c1PrintDocument1.Body.Children.RemoveAt(y);
											preview.c1PrintDocument1.Body.Children.Insert(y,savefile);
										}
									}
									// Regenerating after the restore shows the watermarked layout
									// in the preview again.
									preview.c1PrintDocument1.Generate();
									preview.c1PrintDocument1.Reflow();
									break;
								// Same removal and shift as case 3, but the user confirms first,
								// with the preview scrolled back to where it was before this row
								// was drawn.
								case 4: // 下絵　状態：先行印刷
									if(preview.c1PrintDocument1.Body.Children.Count == 0)
									{
										goto excelEnd;
									}
									if(preview.c1PrintDocument1.PageLayout.Watermark == null)
									{
										mesBox.ShowBox("現在のデータでは下絵データが有りません。\r上の通常印刷のアイコンをクリックして印刷してください。");
										goto excelEnd;
									}
									C1.C1Preview.RenderObject backWatermark2 = preview.c1PrintDocument1.PageLayout.Watermark;
									if(SessionState.offsetX != 0 || SessionState.offsetY != 0)
									{
										for (int y = 0;y<preview.c1PrintDocument1.Body.Children.Count;y++)
										{
											C1.C1Preview.RenderObject savefile;
											switch (preview.c1PrintDocument1.Body.Children[y].ToString())
											{
												case "C1.C1Preview.RenderEmpty":
													savefile = new C1.C1Preview.RenderEmpty();
													break;
												case "C1.C1Preview.RenderText":
													savefile = new C1.C1Preview.RenderText();
													break;
												case "C1.C1Preview.RenderImage":
													savefile = new C1.C1Preview.RenderImage();
													break;
												case "C1.C1Preview.RenderRichText":
													savefile = new C1.C1Preview.RenderRichText();
													break;
												case "C1.C1Preview.RenderLine":
													savefile = new C1.C1Preview.RenderLine();
													break;
												case "C1.C1Preview.RenderRectangle":
													savefile = new C1.C1Preview.RenderRectangle();
													break;
												case "C1.C1Preview.RenderRoundRectangle":
													savefile = new C1.C1Preview.RenderRoundRectangle();
													break;
												case "C1.C1Preview.RenderArc":
													savefile = new C1.C1Preview.RenderArc();
													break;
											}
											savefile = preview.c1PrintDocument1.Body.Children[y];
											savefile.X = Convert.ToString(savefile.X.Value + (double)SessionState.offsetX) + "mm";
											savefile.Y = Convert.ToString(savefile.Y.Value + (double)SessionState.offsetY) + "mm";
											preview.c1PrintDocument1.Body.Children.RemoveAt(y);
											preview.c1PrintDocument1.Body.Children.Insert(y,savefile);
										}
										
									}
									preview.c1PrintDocument1.PageLayout.Watermark = null;
									preview.c1PrintDocument1.Generate();
									preview.c1PrintDocument1.Reflow();
									this.preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = SessionState.pos1;
									printerSettings.Copies = 1;
									System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
									confirmDialog = new dialogForm(System.Windows.Forms.MessageBoxButtons.YesNoCancel,mStr,"下絵抜き個別印刷しますか？");
									result = confirmDialog.ShowDialog();
									if (confirmDialog != null) confirmDialog.Dispose();
									mStr ="";
									// Cancel saves, erases the drawing and sets returnFlag, so the
									// handler returns once the watermark and positions below are
									// restored; Yes prints with status 2; No writes status 3.
									if (result == System.Windows.Forms.DialogResult.Cancel)
									{
										if(SessionState.excelXFlag == false)
										{
											SessionState.wb.Save(SessionState.C1ExcelName);
										}
										this.eraseLastRenders();
										button50.Visible = false;
										button37.Enabled = true;
										SessionState.canceled = false;
										SessionState.returnFlag = true;
									}
									else if (result == System.Windows.Forms.DialogResult.Yes)
									{
										C1.C1Preview.OutputRange ok2 = new C1.C1Preview.OutputRange(SessionState.lastPage);
										preview.c1PrintDocument1.Print(this.printerSettings,ok2,false);
										cellSet3(flg,i + ii,2);
										SessionState.returnFlag = false;
									}
									else
									{
										cellSet3(flg,i + ii,3);
									}
									preview.c1PrintDocument1.PageLayout.Watermark = backWatermark2;
									if(SessionState.offsetX != 0 || SessionState.offsetY != 0)
									{
										for (int y = 0;y<=preview.c1PrintDocument1.Body.Children.Count - 1;y++)
										{
											C1.C1Preview.RenderObject savefile;
											switch (preview.c1PrintDocument1.Body.Children[y].ToString())
											{
												case "C1.C1Preview.RenderEmpty":
													savefile = new C1.C1Preview.RenderEmpty();
													break;
												case "C1.C1Preview.RenderText":
													savefile = new C1.C1Preview.RenderText();
													break;
												case "C1.C1Preview.RenderImage":
													savefile = new C1.C1Preview.RenderImage();
													break;
												case "C1.C1Preview.RenderRichText":
													savefile = new C1.C1Preview.RenderRichText();
													break;
												case "C1.C1Preview.RenderLine":
													savefile = new C1.C1Preview.RenderLine();
													break;
												case "C1.C1Preview.RenderRectangle":
													savefile = new C1.C1Preview.RenderRectangle();
													break;
												case "C1.C1Preview.RenderRoundRectangle":
													savefile = new C1.C1Preview.RenderRoundRectangle();
													break;
												case "C1.C1Preview.RenderArc":
													savefile = new C1.C1Preview.RenderArc();
													break;
											}
											savefile = preview.c1PrintDocument1.Body.Children[y];
											savefile.X = Convert.ToString(savefile.X.Value - (double)SessionState.offsetX) + "mm";
											savefile.Y = Convert.ToString(savefile.Y.Value - (double)SessionState.offsetY) + "mm";
											preview.c1PrintDocument1.Body.Children.RemoveAt(y);
											preview.c1PrintDocument1.Body.Children.Insert(y,savefile);
										}
									}
									preview.c1PrintDocument1.Generate();
									preview.c1PrintDocument1.Reflow();
									break;
							}
							// A returnFlag set by Cancel in case 2 or 4 ends the handler here,
							// skipping the remaining Excel rows and the excelEnd block.
							if(SessionState.returnFlag == true)
							{
								SessionState.ExcelMacro = false;
								return;
							}
						}
						// This Excel row's drawing is erased so the next row starts from an empty
						// drawing.
						this.eraseLastRenders();
						j = 0;
						mStr ="";
						SessionState.ExcelMacro = false;
						// canceled is cleared at the start and by the cancel paths; if it is set
						// while a row runs, the remaining Excel rows are skipped after a message.
						if (SessionState.canceled)
						{
							System.Windows.Forms.MessageBox.Show(this,"ユーザーにより中止されました。");
							break;
						}
					}
				}
				// 途中で止めたときも、チェック列の保存とボタンの復帰を行う
				excelEnd:
				SessionState.ExcelMacro = false;
				// Only an .xls workbook is saved back with its status cells; a failed save only
				// shows a message.
				if(SessionState.excelXFlag == false)
				{
					try
					{
						SessionState.wb.Save(SessionState.C1ExcelName);
					}
					catch
					{
						mesBox.ShowBox("Excelファイルが別途開いています。\r閉じてファイル内容（チェック列）を確認してください。");
					}
				}
				button50.Visible = false;
				button37.Enabled = true;
				if (SessionState.wb != null) SessionState.wb.Dispose();
			}
		}
	}
}
