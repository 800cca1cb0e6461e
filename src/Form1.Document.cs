/*
 * Event handlers and helpers that build, edit, save, load and print a C1 print document shown by
 * the preview form. Rendered items live in two parallel sequences:
 * preview.c1PrintDocument1.Body.Children holds the objects, and SessionState.listRender holds one
 * text entry per object at the same index. Every add, insert, delete, load and clear updates both
 * so the indices stay in step. Holding Shift when clicking sets insertFlag (or selectListFlag),
 * which moves placement to SessionState.insertPoint. After a change, most handlers regenerate the
 * document and restore the preview scroll position.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Management;
using System.Windows.Forms;
using C1.C1Preview;
using System.IO;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : Form
	{
		/// <summary>
		/// Restricts what BinaryFormatter may rebuild when loading the .C1O and .C1W
		/// printer-settings files. It allows types from PrinterSettings' assembly in
		/// System.Drawing.Printing, and primitives or strings (or arrays of them) from the core
		/// library. Any other type, or a name that does not resolve, ends in a
		/// SerializationException.
		/// </summary>
		private sealed class PrinterSettingsBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// With throwOnError false, a name that cannot be resolved gives null and falls
				// through to the throw below.
				Type t = Type.GetType(typeName + ", " + assemblyName, false);
				if (t != null)
				{
					if (t.Assembly == typeof(PrinterSettings).Assembly && t.Namespace == "System.Drawing.Printing") return t;
					// For arrays the element type is checked, so int[] or string[] pass while
					// object[] does not, because object is neither primitive nor string.
					Type et = t.IsArray ? t.GetElementType() : t;
					if (et.Assembly == typeof(object).Assembly && (et.IsPrimitive || et == typeof(string))) return t;
				}
				throw new System.Runtime.Serialization.SerializationException("許可されていない型です: " + typeName);
			}
		}

		/// <summary>
		/// Renders the rich text box content into the rectangle held in SessionState. The rectangle
		/// is first clamped to the margin rectangle (RenderAX..RenderAY2). For alignments 3 to 6
		/// the text is rearranged character by character before RenText is called. Afterwards the
		/// document is regenerated.
		/// </summary>
		private void btnRenderText(object sender, System.EventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				insertFlag = true;
			}
			else
			{
				insertFlag = false;
			}
			string rt = "";
			// Returns on empty text after insertFlag has already been set from the Shift key.
			if (richTextBox1.Text == "")
			{
				return;
			}
			//指定された矩形がマージン内かどうか
			if (SessionState.RenderX.Value < SessionState.RenderAX.Value || SessionState.RenderY.Value < SessionState.RenderAY.Value || SessionState.RenderX2.Value > SessionState.RenderAX2.Value || SessionState.RenderY2.Value > SessionState.RenderAY2.Value)
			{
				DialogResult dr = MessageBox.Show("指定された矩形がマージン外です。\r 矩形を縮小して続けますか？", "範囲外", MessageBoxButtons.YesNo);
				if (dr == DialogResult.No) return;
			}
			// Each edge is pulled inside the margin, and width and height are recomputed from the
			// clamped corners. Example: X 5, AX 10, X2 150, AX2 140 gives X "10mm", X2 "140mm",
			// width "130mm". When the user answered Yes above, this is the shrink that was
			// offered; for a rectangle already inside, the values stay the same.
			SessionState.RenderX = Math.Max(SessionState.RenderX.Value, SessionState.RenderAX.Value) + "mm";
			SessionState.RenderY = Math.Max(SessionState.RenderY.Value, SessionState.RenderAY.Value) + "mm";
			SessionState.RenderX2 = Math.Min(SessionState.RenderX2.Value, SessionState.RenderAX2.Value) + "mm";
			SessionState.RenderY2 = Math.Min(SessionState.RenderY2.Value, SessionState.RenderAY2.Value) + "mm";
			SessionState.RenderWidth = System.Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
			SessionState.RenderHeight = System.Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";
			if (SessionState.C1alignment == 3 || SessionState.C1alignment == 4 || SessionState.C1alignment == 5 || SessionState.C1alignment == 6)
			{
				// j ends as the length of the longest line and lg as the line count, so cp1 is a
				// grid of lines by columns.
				int j = 0;
				int lg, ln, i;

				if (SessionState.C1alignment != 5 || SessionState.C1alignment != 6)
				{
					for (i = 0; i < richTextBox1.Lines.Length; i++)
					{
						ln = richTextBox1.Lines[i].Length;
						j = Math.Max(ln, j);
					}
					lg = richTextBox1.Lines.Length;
				}
				else
				{
					lg = 1;
					j = richTextBox1.Lines[0].Length;
				}
				char[,] cp1 = new char[lg, j];
				if (SessionState.C1alignment != 5 || SessionState.C1alignment != 6)
				{
					// Every cell is first filled with a full-width space, so shorter lines leave
					// blank cells instead of null characters in the rearranged output.
					for (i = 0; i < richTextBox1.Lines.Length; i++)
					{
						for (int k = 0; k < j; k++)
						{
							cp1[i, k] = System.Convert.ToChar("　");
						}
					}
				}
				else
				{
					for (int k = 0; k < j; k++)
					{
						cp1[0, k] = System.Convert.ToChar("　");
					}
				}
				if (SessionState.C1alignment != 5 || SessionState.C1alignment != 6)
				{
					for (i = 0; i < richTextBox1.Lines.Length; i++)
					{
						for (int k = 0; k < richTextBox1.Lines[i].Length; k++)
						{
							// The hanToZen form of line i is indexed by positions of the original
							// line, so the two strings must have matching lengths.
							cp1[i, k] = System.Convert.ToChar(hanToZen(richTextBox1.Lines[i]).Substring(k, 1));
						}
					}
				}
				else
				{
					for (int k = 0; k < richTextBox1.Lines[0].Length; k++)
						cp1[0, k] = System.Convert.ToChar(hanToZen(richTextBox1.Lines[0]).Substring(k, 1));
				}

				//右から左
				if (SessionState.C1alignment == 4)
				{
					for (int k = 0; k < j; k++)
					{
						for (i = richTextBox1.Lines.Length - 1; i > -1; i--)
						{
							if (i != 0)
							{
								rt = rt + cp1[i, k];
							}
							else
							{
								rt = rt + cp1[i, k] + "\r";
							}
						}
					}
					// Single-pass layouts call RenText with C1alignmentflag 0.
					SessionState.C1alignmentflag = 0;
					RenText(rt);
				}
				else
				{
					if (SessionState.C1alignment == 3)
					{
						//左から右

						for (int k = 0; k < j; k++)
						{
							// Same as the right-to-left case but walks lines from first to last.
							// Lines "AB","CD" give "AC\r" then "BD\r", so the first line becomes
							// the left-hand column.
							for (i = 0; i < richTextBox1.Lines.Length; i++)
							{
								if (!(i == richTextBox1.Lines.Length - 1))
								{
									rt = rt + cp1[i, k];
								}
								else
								{
									rt = rt + cp1[i, k] + "\r";
								}
							}
						}
						SessionState.C1alignmentflag = 0;
						RenText(rt);
					}
					else
					{
						//上から
						ofRich1 = new char[richTextBox1.Lines[0].Length * 2];
						// This branch uses only the first line. ofRich1 (twice its length) stacks
						// one character per row, with char 13 after each; ofRich2 keeps one slot
						// per character and no row breaks.
						ofRich2 = new char[richTextBox1.Lines[0].Length];
						// A character found in ZenSourceChars is blanked to a full-width space in
						// ofRich1.
						for (int k = 0; k < richTextBox1.Lines[0].Length; k++)
						{
							ofRich1[2 * k] = cp1[0, k];
							ofRich1[(2 * k) + 1] = (char)13;
							for (i = 0; i < ZenSourceChars.Length; i++)
							{
								if (cp1[0, k] == ZenSourceChars[i])
								{
									ofRich1[2 * k] = '　';
								}
							}
						}
						// Every ofRich2 slot is a full-width space except where ZenSourceChars
						// matched; there it holds the ZenTargetChars entry at the same index. The
						// two strings therefore split the line between two RenText passes.
						for (int k = 0; k < richTextBox1.Lines[0].Length; k++)
						{
							ofRich2[k] = '　';
							for (i = 0; i < ZenSourceChars.Length; i++)
							{
								if (cp1[0, k] == ZenSourceChars[i])
								{
									ofRich2[k] = ZenTargetChars[i];
								}
							}
						}
						// The two passes are flagged 1 and 2, and the flag is reset to 0
						// afterwards so later single-pass renders are unaffected.
						SessionState.C1alignmentflag = 1;
						RenText(new String(ofRich1));
						SessionState.C1alignmentflag = 2;
						RenText(new String(ofRich2));
						SessionState.C1alignmentflag = 0;
					}
				}
			}
			else
			{
				SessionState.C1alignmentflag = 0;
				RenText(richTextBox1.Text);
			}
			// The scroll position is captured before Generate and reapplied after it, so the pane
			// returns to the same spot once the document is regenerated.
			PointF pp = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			preview.c1PrintDocument1.Generate();
			preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pp;
			preview.BringToFront();
		}
		/// <summary>
		/// Loads an image file as a full-page image, optionally passed through OutImage when
		/// checkBox1 is checked. It then asks whether the image is an underlay (watermark) or a
		/// body item placed by insert point or current page.
		/// </summary>
		private void btnLoadImageFilter(object sender, System.EventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				insertFlag = true;
			}
			else
			{
				insertFlag = false;
			}
			bool ff = true;
			if (checkBox1.Checked)
			{
				ff = true;
			}
			else
			{
				ff = false;
			}
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.InitialDirectory = AppPaths.GetAppPath();
			openFileDialog1.Filter = "Bitmap file (*.bmp)|*.bmp|TIFF file (*.tif)|*.tif|JPEG file (*.jpg)|*.jpg|PNG file (*.png)|*.png|GIF file (*.gif)|*.gif|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 1;
			openFileDialog1.RestoreDirectory = true;
			// A cancelled file dialog also clears insertFlag, so a later action does not insert by
			// accident.
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
			{
				openFileDialog1.Dispose();
				insertFlag = false;
			}
			else
			{
				RenderImage renimg = new RenderImage();
				string mmFileName = openFileDialog1.FileName;
				openFileDialog1.Dispose();
				Bitmap bp;
				//new Bitmap(mmFileName)ではファイルが排他されるため、読取専用のFileStreamから複製を作り、ファイルは閉じる。
				try
				{
					using (FileStream fs = new FileStream(mmFileName, FileMode.Open, FileAccess.Read))
					using (Bitmap loaded = new System.Drawing.Bitmap(fs)) bp = new Bitmap(loaded);
				}
				catch (ArgumentException)
				{
					// ArgumentException is what the Bitmap constructor raises for data it cannot
					// read as an image.
					mesBox.ShowBox("画像ファイルか確認して下さい。");
					insertFlag = false;
					return;
				}
				if (!ff)
				{
					renimg.Image = bp;
					// The renderType labels are each padded with full-width spaces to eight
					// characters, the same width as the new-page label searched for below.
					SessionState.renderType = "画像全面　　　　";
				}
				else
				{
					SessionState.renderType = "画像フィルタ全面";
					renimg.Image = OutImage(bp);
				}
				// Position 0,0 and the page's own width and height make the image cover the whole
				// page. BaseH and BaseW keep that size.
				renimg.X = "0mm";
				renimg.Y = "0mm";
				renimg.Height = preview.tomm(preview.c1PrintDocument1.PageLayout.PageSettings.Height);
				renimg.Width = preview.tomm(preview.c1PrintDocument1.PageLayout.PageSettings.Width);
				BaseH = renimg.Height;
				BaseW = renimg.Width;
				SessionState.RenderX = renimg.X;
				SessionState.RenderY = renimg.Y;
				SessionState.RenderHeight = renimg.Height;
				SessionState.RenderWidth = renimg.Width;
				// The far corner is origin plus size, e.g. "0mm" plus a width of 210 gives
				// RenderX2 "210mm".
				SessionState.RenderX2 = SessionState.RenderX.Value + preview.tomm(SessionState.RenderWidth.Value).Value + "mm";
				SessionState.RenderY2 = SessionState.RenderY.Value + preview.tomm(SessionState.RenderHeight.Value).Value + "mm";
				// The four numeric boxes are written between numOff and numOn, the same pairing
				// used in btnDeleteRend.
				preview.numOff();
				preview.numericUpDown1.Value = (decimal)SessionState.RenderX.Value;
				preview.numericUpDown2.Value = (decimal)SessionState.RenderY.Value;
				preview.numericUpDown3.Value = (decimal)SessionState.RenderX2.Value;
				preview.numericUpDown4.Value = (decimal)SessionState.RenderY2.Value;
				preview.numOn();
				DialogResult dr = DialogResult.None;
				confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel, "下絵？", "下絵ですか？");
				dr = confirmDialog.ShowDialog();
				if (confirmDialog != null) confirmDialog.Dispose();
				if (dr == DialogResult.Cancel)
				{
					insertFlag = false;
				}
				else
				{
					if (dr == DialogResult.Yes)
					{
						// Yes makes the image the page watermark. Nothing is added to Body or
						// listRender, so it never appears in the item list.
						preview.c1PrintDocument1.PageLayout.Watermark = renimg;
					}
					else
					{
						if (insertFlag)
						{
							insertFlag = false;
							// insertPoint must index an existing entry, 0 to Count-1, so with an
							// empty list every insert is refused. A refused insert resets the
							// point to -1 and returns before Generate.
							if (SessionState.insertPoint < 0 || SessionState.insertPoint > (SessionState.listRender.Count) - 1)
							{
								MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
								SessionState.insertPoint = -1;
								return;
							}
							preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, renimg);
							RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
						}
						else
						{
							// On the first page the image goes to index 0, ahead of everything
							// else in the body. An empty body simply gets it appended.
							if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == 0)
							{
								if (preview.c1PrintDocument1.Body.Children.Count == 0)
								{
									preview.c1PrintDocument1.Body.Children.Add(renimg);
									RenderNumAdd(SessionState.renderType);
								}
								else
								{
									preview.c1PrintDocument1.Body.Children.Insert(0, renimg);
									RenderNumAdd(SessionState.renderType, 0);
								}
							}
							else
							{
								// Otherwise the image goes right after the last new-page entry in
								// listRender. Example: with 5 entries and the marker at 2 it is
								// inserted at 3; with the marker at 4, the last entry, it is
								// appended.
								int i = SessionState.listRender.LastIndexOf("新ページ　　　　 ｜ 000.0mm ｜ 000.0mm ｜ 000.0mm ｜ 000.0mm ｜ New Page   ", SessionState.listRender.Count - 1);
								if (i == SessionState.listRender.Count - 1)
								{
									preview.c1PrintDocument1.Body.Children.Add(renimg);
									RenderNumAdd(SessionState.renderType);
								}
								else
								{
									preview.c1PrintDocument1.Body.Children.Insert(i + 1, renimg);
									RenderNumAdd(SessionState.renderType, i + 1);
								}
							}
						}
					}
					PointF pp = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
					preview.c1PrintDocument1.Generate();
					preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = pp;
					preview.BringToFront();
				}
			}
		}
		/// <summary>
		/// Deletes items chosen in FormList (mode 2; Shift sets selectListFlag). Matching entries
		/// are removed from both the body and listRender. The numeric boxes are then reset from the
		/// Old* rectangle, the macro stack (bookmarks) is cleared, and lastPage is recounted.
		/// </summary>
		private void btnDeleteRend(object sender, System.EventArgs e)
		{
			if (preview.c1PrintDocument1.Body.Children.Count == 0)
			{
				mesBox.ShowBox("消去出来るデータが有りません。");
				return;
			}
			//形状リスト
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				SessionState.selectListFlag = true;
			}
			else
			{
				SessionState.selectListFlag = false;
			}
			SessionState.formListFlag = 2;
			FormList formlistget = new FormList();
			formlistget.listRender = SessionState.listRender;
			if (formlistget.ShowDialog(this) == DialogResult.Yes)
			{
				// A returnValue of 0 means nothing is to be deleted even though the dialog
				// returned Yes.
				if (formlistget.returnValue == 0)
				{
					formlistget.Dispose();
					return;
				}
				// Removing from the end of returnList deletes higher indices first when the list
				// is ascending, so indices still to be removed do not shift. Body and listRender
				// get the same index each time.
				for (int i = formlistget.returnList.Count - 1; i > -1; i--)
				{
					preview.c1PrintDocument1.Body.Children.RemoveAt(formlistget.returnList[i]);
					SessionState.listRender.RemoveAt(formlistget.returnList[i]);
				}
				//#プレビューがおかしくなるのを回避(全部消すと改ページも消える)
				preview.c1PrintDocument1.Reflow();
				formlistget.Dispose();
				preview.numOff();
				preview.numericUpDown1.Value = (decimal)preview.tomm(SessionState.OldRenderX).Value;
				preview.numericUpDown2.Value = (decimal)preview.tomm(SessionState.OldRenderY).Value;
				preview.numericUpDown3.Value = (decimal)preview.tomm(SessionState.OldRenderX2).Value;
				preview.numericUpDown4.Value = (decimal)preview.tomm(SessionState.OldRenderY2).Value;
				preview.numOn();
				// macroListFlag stays false while the macro stack is cleared and the message is
				// shown, and is set back to true at the end.
				SessionState.macroListFlag = false;
				SessionState.macroStack.Clear();
				SessionState.lastPage = countPage();
				mesBox.ShowBox("ブックマークを消去しましたので必要であれば\rマークしてください。");
				preview.BringToFront();
				SessionState.macroListFlag = true;
				SessionState.insertPoint = -1;
			}
			else
			{
				formlistget.Dispose();
			}
		}
		/// <summary>
		/// Saves the document as .C1D and the item list as a .C1L file of the same base name, one
		/// entry per line. When set, printerSettings is serialized to .C1O and PrinterSettingsFile
		/// to .C1W. numOfObjectL records the body count at save time.
		/// </summary>
		private void btnRenderSave(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = AppPaths.GetAppPath();
			saveFileDialog1.Filter = "C1D file (*.C1D) |*.C1D|All Files(*.*)|*.*";
			saveFileDialog1.Title = "手順セーブ";
			saveFileDialog1.FilterIndex = 1;
			saveFileDialog1.RestoreDirectory = true;
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				preview.c1PrintDocument1.Save(saveFileDialog1.FileName);
				string s = saveFileDialog1.FileName;
				string s1 = Path.ChangeExtension(s, ".C1L");
				// Code page 932 is Shift_JIS; btnRenderLoad reads the list back with the same
				// encoding, so the two must stay matched.
				StreamWriter sw = new StreamWriter(s1, false, System.Text.Encoding.GetEncoding(932));
				for (int i = 0; i <= SessionState.listRender.Count - 1; i++)
				{
					sw.WriteLine(SessionState.listRender[i]);
				}
				sw.Close();
				mesBox.ShowBox("セーブしました。");
				numOfObjectL = preview.c1PrintDocument1.Body.Children.Count;
				if (printerSettings != null)
				{
					// A serialization failure is reported and rethrown. The finally block still
					// closes the stream, leaving a partly written file behind.
					FileStream fs = new FileStream(Path.ChangeExtension(s, ".C1O"), FileMode.Create);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					f.SurrogateSelector = PrinterSettingsSurrogate.Selector;
					try
					{
						f.Serialize(fs, printerSettings);
					}
					catch (System.Runtime.Serialization.SerializationException se)
					{
						mesBox.ShowBox("エラーが発生しました(prtSetWO)　　" + se.Message);
						throw;
					}
					finally
					{
						fs.Close();
					}
				}
				if (PrinterSettingsFile != null)
				{
					FileStream fs = new FileStream(Path.ChangeExtension(s, ".C1W"), FileMode.Create);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					f.SurrogateSelector = PrinterSettingsSurrogate.Selector;
					try
					{
						f.Serialize(fs, PrinterSettingsFile);
					}
					catch (System.Runtime.Serialization.SerializationException se)
					{
						mesBox.ShowBox("エラーが発生しました(prtSet)　　" + se.Message);
						throw;
					}
					finally
					{
						fs.Close();
					}
				}
			}
		}

		/// <summary>
		/// Clears all items, the item list and the bookmarks after confirmation. The document's
		/// Clear also resets the page layout, after which setPrinterMax is applied again.
		/// </summary>
		private void btnClearAll(object sender, System.EventArgs e)
		{
			if (preview.c1PrintDocument1.Body.Children.Count == 0)
			{
				mesBox.ShowBox("消去できるデータは有りません。");
				return;
			}
			DialogResult dr = DialogResult.None;
			confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "データ消去", "データ全部消去しますか？");
			dr = confirmDialog.ShowDialog();
			if (confirmDialog != null) confirmDialog.Dispose();
			// Both No and Cancel abort before anything is cleared.
			if (dr == DialogResult.No || dr == DialogResult.Cancel) return;
			SessionState.listRender.Clear();
			preview.c1PrintDocument1.Clear();
			preview.c1PrintDocument1.Reflow();
			SessionState.macroListFlag = false;
			SessionState.macroStack.Clear();
			SessionState.lastPage = 0;
			mesBox.ShowBox("全描画データ＆ブックマークを消去しました。\r紙サイズなども初期化されました。");
			preview.BringToFront();
			SessionState.insertPoint = -1;
			preview.setPrinterMax();
		}
		/// <summary>
		/// Returns the first num characters; Substring throws when num exceeds the string length.
		/// </summary>
		private string toLeftString(string a, int num)
		{
			return a.Substring(0, num);
		}
		/// <summary>
		/// Loads a .C1D document together with its .C1L list. The list is required; the load is
		/// refused without it, before anything is cleared. The .C1O and .C1W printer settings are
		/// optional and read through PrinterSettingsBinder.
		/// </summary>
		private void btnRenderLoad(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.InitialDirectory = AppPaths.GetAppPath();
			openFileDialog1.Filter = "C1D file (*.C1D) |*.C1D|All Files(*.*)|*.*";
			openFileDialog1.Title = "手順ロード";
			openFileDialog1.FilterIndex = 1;
			openFileDialog1.RestoreDirectory = true;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if (!System.IO.File.Exists(Path.ChangeExtension(openFileDialog1.FileName, ".C1L")))
				{
					mesBox.ShowBox("一覧ファイル(.C1L)が有りません。");
					return;
				}
				preview.c1PrintDocument1.Body.Children.Clear();
				SessionState.listRender.Clear();
				preview.c1PrintDocument1.Load(openFileDialog1.FileName);
				String s;
				s = openFileDialog1.FileName;
				String s1 = Path.ChangeExtension(s, ".C1L");
				StreamReader sr = new StreamReader(s1, System.Text.Encoding.GetEncoding(932));
				// Peek returns -1 at end of stream, so every remaining line becomes one listRender
				// entry.
				while (sr.Peek() > -1)
				{
					SessionState.listRender.Add(sr.ReadLine());
				}
				sr.Close();
				SessionState.lastPage = countPage();
				if (System.IO.File.Exists(Path.ChangeExtension(s, ".C1O")))
				{
					FileStream fs = new FileStream(Path.ChangeExtension(s, ".C1O"), FileMode.Open);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					f.SurrogateSelector = PrinterSettingsSurrogate.Selector;
					f.Binder = new PrinterSettingsBinder();
					// The field is nulled before Deserialize, so a failed read leaves it null when
					// the exception propagates.
					printerSettings = null;
					try
					{
						printerSettings = (PrinterSettings)(f.Deserialize(fs));
					}
					catch (System.Runtime.Serialization.SerializationException se)
					{
						mesBox.ShowBox("エラーが発生しました(prtSetWO)　　" + se.Message);
						throw;
					}
					finally
					{
						fs.Close();
					}
				}
				if (System.IO.File.Exists(Path.ChangeExtension(s, ".C1W")))
				{
					FileStream fs = new FileStream(Path.ChangeExtension(s, ".C1W"), FileMode.Open);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					f.SurrogateSelector = PrinterSettingsSurrogate.Selector;
					f.Binder = new PrinterSettingsBinder();
					PrinterSettingsFile = null;
					try
					{
						PrinterSettingsFile = (PrinterSettings)(f.Deserialize(fs));
					}
					catch (System.Runtime.Serialization.SerializationException se)
					{
						mesBox.ShowBox("エラーが発生しました(prtSet)　　" + se.Message);
						throw;
					}
					finally
					{
						fs.Close();
					}
				}
				preview.setPrinterMax();
				mesBox.ShowBox("ロードしました。");
				//#プレビューがおかしくなるのを回避
				preview.c1PrintDocument1.Reflow();
				numOfObjectL = preview.c1PrintDocument1.Body.Children.Count;
			}
			// Runs also when the dialog was cancelled.
			preview.BringToFront();
		}

		/// <summary>
		/// Turns the bitmap into a thresholded grayscale image in place. ikichi is a fraction
		/// scaled to 0..255. 32bpp ARGB is first converted to 24bpp, replacing the caller's bitmap
		/// through ref. Any other non-24bpp format returns false unchanged.
		/// </summary>
		private bool SetWB(ref System.Drawing.Bitmap bmp, double ikichi)
		{
			// Example: ikichi 0.5 gives th 127.
			int th = (int)(ikichi * 255);
			if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
			{
				bmp = AppPaths.F32to24(bmp);
			}
			if (bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
			{
				return false;
			}
			int w = bmp.Width;
			int h = bmp.Height;

			BmpProc24 bp = new BmpProc24(bmp);
			int k;        //画素値において準備
			byte a;
			for (int i = 0; i < h; i++)
			{
				for (int j = 0; j < w; j++)
				{
					k = bp.IndexR(j, i);
					// bp[k] is weighted as red and the two bytes before it as green and blue,
					// matching 24bpp BGR byte order. Pixel 200,200,200 gives luma 200, which is
					// above 127 and so turns white; luma 100 stays as gray 100.
					a = (byte)(bp[k] * 0.299 + bp[k - 1] * 0.587 + bp[k - 2] * 0.114);
					if (a > th)
					{
						bp[k] = bp[k - 1] = bp[k - 2] = 255;
					}
					else
					{
						bp[k] = bp[k - 1] = bp[k - 2] = a;
					}
				}
			}
			bp.Dispose();
			return true;
		}
		/// <summary>
		/// Keeps a below the cutoff 255*Threshold and returns white (255) otherwise. With Threshold
		/// 0.6 the cutoff is 153, so 153 becomes 255 and 152 stays 152.
		/// </summary>
		private byte setIkichi(byte a)
		{
			byte b = 255;
			if (a >= 255 * Threshold)
			{
				b = 255;
			}
			else
			{
				b = a;
			}
			return b;
		}
		private void buttonScanner_Click(object sender, System.EventArgs e)
		{
			scanner s = new scanner();
			s.Show();
		}
		private void btnPrint(object sender, System.EventArgs e)
		{
			// Nothing is printed when the body is empty and no watermark is set.
			if (preview.c1PrintDocument1.Body.Children.Count == 0 && preview.c1PrintDocument1.PageLayout.Watermark == null)
			{
				return;
			}
			// PrinterSettingsFile is passed through printDialog1.PrinterSettings and read back
			// before printing.
			printDialog1.PrinterSettings = PrinterSettingsFile;
			PrinterSettingsFile = printDialog1.PrinterSettings;
			// The default range covers all pages, e.g. lastPage 2 gives "1-3". An empty answer,
			// which inputAnswer also returns on cancel, ends without printing.
			string s = inputAnswer("印刷すべきページ番号(例：1-3)", "印刷ページ", "1-" + Convert.ToString(SessionState.lastPage + 1), ImeMode.Off);
			if (s == "") return;
			try
			{
				// A range string OutputRange cannot parse lands in the same catch as a print
				// failure.
				C1.C1Preview.OutputRange or = new OutputRange(s);
				preview.c1PrintDocument1.Print(PrinterSettingsFile, or, true);
			}
			catch
			{
				MessageBox.Show("印刷時にエラーが発生しました。");
			}
		}
		private void btnDigicame(object sender, System.EventArgs e)
		{
			FrmHosei f = new FrmHosei();
			f.Show();
		}
		private void text2_Click(object sender, System.EventArgs e)
		{
			mesBox.ShowBox("注意", "この欄は変更出来ません");
		}

		private void text1_Click(object sender, System.EventArgs e)
		{
			mesBox.ShowBox("注意", "この欄は変更出来ません");
		}
		/// <summary>
		/// Returns the answer on OK and "" otherwise, so callers cannot tell cancel from an empty
		/// answer. The overload below does the same with the IME forced off.
		/// </summary>
		private string inputAnswer(string qest, string mes, string def, ImeMode ime)
		{
			string rt;
			inputDialog idl = new inputDialog();
			idl.imm = ime;
			idl.Text = mes;
			idl.labelstring = qest;
			idl.def = def;
			if (idl.ShowDialog(this) == DialogResult.OK)
			{
				rt = idl.answerstring;
			}
			else
			{
				rt = "";
			}
			idl.Dispose();
			return rt;
		}
		private string inputAnswer(string qest, string mes, string def)
		{
			string rt;
			inputDialog idl = new inputDialog();
			idl.imm = ImeMode.Off;
			idl.Text = mes;
			idl.labelstring = qest;
			idl.def = def;
			if (idl.ShowDialog(this) == DialogResult.OK)
			{
				rt = idl.answerstring;
			}
			else
			{
				rt = "";
			}
			idl.Dispose();
			return rt;
		}
		private void btnRichBoxClear(object sender, System.EventArgs e)
		{
			richTextBox1.Clear();
			richTextBox1.Focus();
		}
		/// <summary>
		/// Minimizes both windows while formClip is shown, then places the clipboard image
		/// (optionally through OutImage when checkBox3 is checked) in the current SessionState
		/// rectangle. Every exit path restores the windows to Normal.
		/// </summary>
		private void btnFromClipPart(object sender, System.EventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				insertFlag = true;
			}
			else
			{
				insertFlag = false;
			}
			preview.WindowState = FormWindowState.Minimized;
			this.WindowState = FormWindowState.Minimized;
			formClip clipF = new formClip();
			clipF.ShowDialog();
			clipF.Dispose();
			if (!Clipboard.ContainsImage())
			{
				mesBox.ShowBox("ClipBoard にイメージデータが存在しません。");
				Show();
				this.WindowState = FormWindowState.Normal;
				preview.WindowState = FormWindowState.Normal;
				insertFlag = false;
			}
			else
			{
				bool ff = true;
				if (checkBox3.Checked)
				{
					ff = true;
				}
				else
				{
					ff = false;
				}
				RenderImage renimg = new RenderImage();
				Bitmap bp = (Bitmap)Clipboard.GetImage();
				if (ff)
				{
					renimg.Image = OutImage(bp);
				}
				else
				{
					renimg.Image = bp;
				}
				renimg.X = SessionState.RenderX;
				renimg.Y = SessionState.RenderY;
				renimg.Height = SessionState.RenderHeight;
				renimg.Width = SessionState.RenderWidth;
				// A zero height or width in the stored rectangle aborts without placing anything.
				if (renimg.Height == 0 || renimg.Width == 0)
				{
					this.WindowState = FormWindowState.Normal;
					preview.WindowState = FormWindowState.Normal;
					insertFlag = false;
					return;
				}
				DialogResult dr = DialogResult.None;
				confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel, "下絵？", "下絵ですか？");
				dr = confirmDialog.ShowDialog();
				if (confirmDialog != null) confirmDialog.Dispose();
				if (dr == DialogResult.Cancel)
				{
					this.WindowState = FormWindowState.Normal;
					preview.WindowState = FormWindowState.Normal;
					// The bitmap is disposed when the operation is cancelled, or after Generate
					// has run when the filter made a copy of it; never on the watermark path.
					bp.Dispose();
					insertFlag = false;
					return;
				}
				// The watermark path regenerates and returns early, so no list entry is made and
				// the clipboard question is skipped.
				if (dr == DialogResult.Yes)
				{
					preview.c1PrintDocument1.PageLayout.Watermark = renimg;
					this.WindowState = FormWindowState.Normal;
					preview.WindowState = FormWindowState.Normal;
					preview.c1PrintDocument1.Generate();
					return;
				}
				SessionState.renderType = "クリップ画像　　";
				if (insertFlag)
				{
					insertFlag = false;
					if (SessionState.insertPoint < 0 || SessionState.insertPoint > (SessionState.listRender.Count) - 1)
					{
						MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
						SessionState.insertPoint = -1;
						this.WindowState = FormWindowState.Normal;
						preview.WindowState = FormWindowState.Normal;
						return;
					}
					preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, renimg);
					RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
				}
				else
				{
					// On the last page the image is appended; on any earlier page it is inserted
					// at the index posPage gives for the page shown.
					if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
					{
						preview.c1PrintDocument1.Body.Children.Add(renimg);
						RenderNumAdd(SessionState.renderType);
					}
					else
					{
						int i = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
						preview.c1PrintDocument1.Body.Children.Insert(i, renimg);
						RenderNumAdd(SessionState.renderType, i);
					}
				}
				this.WindowState = FormWindowState.Normal;
				preview.WindowState = FormWindowState.Normal;
				preview.c1PrintDocument1.Generate();
				if (ff) bp.Dispose();
				DialogResult dr1 = DialogResult.None;
				confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "クリップボード", "クリップボードの内容を消去しますか？");
				dr1 = confirmDialog.ShowDialog();
				if (confirmDialog != null) confirmDialog.Dispose();
				// The clipboard is cleared only when the user confirms.
				if (dr1 == DialogResult.Yes) Clipboard.Clear();
			}
		}
		/// <summary>
		/// Returns the index of the first listRender entry containing "Page" plus the two-digit
		/// page number, e.g. 3 searches "Page03". Page 0 and a page with no match both give 0.
		/// </summary>
		private int pagePos(int pageNumber)
		{
			int rt = 0;
			if (pageNumber == 0)
			{
				rt = 0;
				return rt;
			}
			for (int i = 0; i < SessionState.listRender.Count; i++)
			{
				if (SessionState.listRender[i].Contains("Page" + String.Format("{0:00}", pageNumber)))
				{
					rt = i;
					break;
				}
			}
			return rt;
		}
		private float previewPos(int p)
		{
			// Linear in p: p 1 gives -8, and p 3 gives -8 - 2272 = -2280.
			return -8 - (1136 * (p - 1));
		}
		/// <summary>
		/// Packs line spacing, character spacing and character width as "a_b_c"; gridToChar
		/// reverses it into the M1 fields in the same order.
		/// </summary>
		private string charToGrid()
		{
			return SessionState.C1lineSpacing + "_" + SessionState.C1charSpacing + "_" + SessionState.C1charWidth;
		}
		/// <summary>
		/// Packs width, the colour as R,G,B, the dash style name and the radius, separated by
		/// underscores. gridToLine splits on '_' and ',', so no field may contain either character.
		/// </summary>
		private string lineToGrid()
		{
			return SessionState.C1lfWidth + "_" + System.Convert.ToString(SessionState.C1lfColor.R) + "," + System.Convert.ToString(SessionState.C1lfColor.G) + "," + System.Convert.ToString(SessionState.C1lfColor.B) +
								"_" + System.Convert.ToString(SessionState.C1lfDashStyle) + "_" + SessionState.C1Radius;
		}
		private void gridToLine(string jj)
		{
			string[] ss1, ss2;
			ss1 = jj.Split('_');
			SessionState.M1lfWidth = ss1[0];
			ss2 = ss1[1].Split(',');
			// Only red, green and blue are stored, so the rebuilt colour is always fully opaque.
			SessionState.M1lfColor = Color.FromArgb(System.Convert.ToInt32(ss2[0]), System.Convert.ToInt32(ss2[1]), System.Convert.ToInt32(ss2[2]));
			SessionState.M1lfDashStyle = dashStylefromDash(ss1[2]);
			SessionState.M1Radius = ss1[3];
		}
		private void gridToChar(string jj)
		{
			string[] ss1;
			ss1 = jj.Split('_');
			// The first and third fields must parse as integers or Convert.ToInt32 throws; the
			// middle one is kept as text.
			SessionState.M1lineSpacing = System.Convert.ToInt32(ss1[0]);
			SessionState.M1charSpacing = ss1[1];
			SessionState.M1charWidth = System.Convert.ToInt32(ss1[2]);
		}
	}
}
