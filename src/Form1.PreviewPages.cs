/*
 * Keeps a C1PrintDocument body and the parallel text list SessionState.listRender in step, so that
 * the render object at index n and row n describe the same item. Shape and page handlers pick an
 * index and insert into both collections at that index, then regenerate the document. The index
 * comes from the page currently shown in the preview, a stored insert point, or a FormList dialog.
 * Page counting matches the exact "new page" row text, so the rows written by c1PageAdd and
 * pageInsert must equal the string countPage compares against. Closing the form saves the printer
 * settings to disk, and viewReset rebuilds the preview window from temporary files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;//ファイル入出力のため
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;//PrivateFontCollectionを使用する
using C1.C1Excel;
using C1.C1Preview;
using C1.Win.C1FlexGrid;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;
using System.Collections.Generic;
using System.Resources;
using System.Linq.Expressions;
using System.Threading;
using System.Management;
using System.Runtime.InteropServices.ComTypes;

namespace PdfXpsDocMaker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns false when any of columns 8, 10 or 3 of the current grid row converts to an
        /// empty string; a null cell converts to "" as well, so it fails the check too.
        /// </summary>
        private bool checkFlexValue()
        {
            if (Convert.ToString(flex[flex.Row, 8]) == "" ||
                Convert.ToString(flex[flex.Row, 10]) == "" ||
                Convert.ToString(flex[flex.Row, 3]) == "")
            {
                return false;//エラー
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Passes the current row's columns 8, 10 and 9 to gridToFont, gridToChar and gridToLine,
        /// in that order.
        /// </summary>
        private void setFontChar()
        {
            gridToFont(Convert.ToString(flex[flex.Row, 8]));
            gridToChar(Convert.ToString(flex[flex.Row, 10]));
            gridToLine(Convert.ToString(flex[flex.Row, 9]));
        }
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            SessionState.check4 = checkBox4.Checked;
        }
        //現在po画面をリセット
        private void viewReset(object sender, EventArgs e)
        {
            // The rebuild runs only while Shift is held; a plain click only shows the hint in the
            // else branch.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                DialogResult click = DialogResult.None;
                confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "Preview再作成", "Ｐｒｅｖｉｅｗ画面を再作成しますか？\r復旧するにはしばらく時間がかかります。");
                click = confirmDialog.ShowDialog();
                if (confirmDialog != null)
                { confirmDialog.Dispose(); }
                if (click == DialogResult.No) { return; }
                // The grid row is saved here and restored after the preview window has been
                // replaced.
                int r = flex.Row;//再実行のFlexを文字座標確定に戻す
                // Rows are written with code page 932 and read back with the same encoding below,
                // so the Japanese row text round-trips unchanged.
                StreamWriter swr3 = new StreamWriter("tempGish$$264.C1L",
                                           false, System.Text.Encoding.GetEncoding(932));
                for (int i = 0; i <= SessionState.listRender.Count - 1; i++)
                {
                    swr3.WriteLine(SessionState.listRender[i]);
                }
                swr3.Close();
                try
                {
                    // A failed save is reported and the rebuild stops, so the old preview and its
                    // document are kept.
                    preview.c1PrintDocument1.Save("tempGish$$264.C1D");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("エラーが発生しました。\r" + ex.Message);
                    return;
                }
                // The old preview is disposed only after both temporary files have been written;
                // the new one starts empty and is then loaded from the saved document.
                preview.Dispose();
                preview = new Preview();
                SessionState.previewFlag = false;
                preview.setPrinterMax();
                preview.Show();
                preview.c1PrintDocument1.Body.Children.Clear();
                // The list is cleared before it is reloaded; otherwise every row would appear
                // twice.
                SessionState.listRender.Clear();
                preview.c1PrintDocument1.Load("tempGish$$264.C1D");
                StreamReader sw3 = new StreamReader("tempGish$$264.C1L",
                 System.Text.Encoding.GetEncoding(932));
                // Peek returns -1 at the end of the stream, so every saved line is read back in
                // its original order.
                while (sw3.Peek() > -1)
                {
                    SessionState.listRender.Add(sw3.ReadLine());
                }
                sw3.Close();
                preview.c1PrintDocument1.Reflow();
                // numOfObjectL is reset to the child count of the reloaded document.
                numOfObjectL = preview.c1PrintDocument1.Body.Children.Count;
                flex.Row = r;
                mesBox.ShowBox("下絵がある場合再度ロードした後、\r再度「一行連続実行」を実行してください。");
            }
            else
            {
                MessageBox.Show("この操作は shiftキーを押しながらクリックして下さい。");
            }
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult dgr = MessageBox.Show("プログラムを終了します。", "終了",
            MessageBoxButtons.OKCancel);

            // Cancel keeps the form open and skips all saving; OK saves the settings and lets the
            // close proceed.
            if (dgr != DialogResult.OK) { e.Cancel = true; }
            else
            {
                if (printerSettings != null)
                {
                    // Copies is forced to 1 before saving, so the stored settings always reopen
                    // with a single copy.
                    printerSettings.Copies = 1;
                    // FileMode.Create truncates any existing file, so the file holds only the
                    // latest settings.
                    FileStream fm = new FileStream(AppPaths.GetAppPath() + "\\prtSetWO.dat", FileMode.Create);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f =
                         new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The surrogate selector lets the formatter serialize PrinterSettings through
                    // PrinterSettingsSurrogate. A SerializationException is shown and then
                    // rethrown, and finally closes the stream in either case.
                    f.SurrogateSelector = PrinterSettingsSurrogate.Selector;
                    try
                    {
                        f.Serialize(fm, printerSettings);
                    }
                    catch (System.Runtime.Serialization.SerializationException ec)
                    {
                        mesBox.ShowBox("エラーが発生しました(prtSetWO)　　" + ec.Message);
                        throw;
                    }
                    finally
                    {
                        fm.Close();
                    }
                }
                if (PrinterSettingsFile != null)
                {
                    PrinterSettingsFile.Copies = 1;
                    FileStream fm = new FileStream(AppPaths.GetAppPath() + "\\prtSet.dat", FileMode.Create);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f =
                         new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    f.SurrogateSelector = PrinterSettingsSurrogate.Selector;
                    try
                    {
                        f.Serialize(fm, PrinterSettingsFile);
                    }
                    catch (System.Runtime.Serialization.SerializationException ec)
                    {
                        mesBox.ShowBox("エラーが発生しました(prtSet)　　" + ec.Message);
                        throw;
                    }
                    finally
                    {
                        fm.Close();
                    }

                }

                // The watermark is removed from the page layout before the form closes.
                preview.c1PrintDocument1.PageLayout.Watermark = null;
                if (SessionState.wb != null) SessionState.wb.Dispose();
                if (SessionState.wb != null) SessionState.wb.Dispose();
                e.Cancel = false;
            }
        }
        public void showPrev()
        {
            // Waits half a second, then forces a full regeneration; generation errors are shown in
            // a message box rather than thrown.
            System.Threading.Thread.Sleep(500);
            try
            {
                preview.c1PrintDocument1.Generate(RefreshModeEnum.ForceRefresh);
            }
            catch (Exception ex)
            {
                mesBox.ShowBox("エラーが発生しました。(one line macro)\r" + ex.Message);
            }
        }
        public void c1PageAdd()
        {
            RenderEmpty newPag = new RenderEmpty();
            // With BreakAfter set to Page, an empty render object acts purely as a page separator.
            newPag.BreakAfter = BreakEnum.Page;
            preview.c1PrintDocument1.Body.Children.Add(newPag);
            // This row text must match countPage's comparison string character for character, or
            // the separator is not counted.
            SessionState.listRender.Add("新ページ" + "　　　　 ｜ 000.0mm ｜ 000.0mm" +
                               " ｜ 000.0mm ｜ 000.0mm ｜ " + "New Page" + "   ");
            // When macroListFlag is set, the index of the new child (Count - 1) is pushed onto
            // macroStack.
            if (SessionState.macroListFlag)
                SessionState.macroStack.Push(preview.c1PrintDocument1.Body.Children.Count - 1);
            preview.c1PrintDocument1.Generate();
            // lastPage is the number of separator rows. For example, three separators give
            // lastPage 3, which is the zero-based index of the fourth page.
            SessionState.lastPage = countPage();//レンダリング行の先頭から、新ページの数を数える。
        }
        //個別位置調整
        private void adjustLocation(object sender, EventArgs e)
        {
            if (preview.c1PrintDocument1.Body.Children.Count == 0)
            {
                mesBox.ShowBox("データが有りません。");
                return;
            }
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                SessionState.selectListFlag = true;  //リストから削除し、指定箇所に挿入
            else
                SessionState.selectListFlag = false; //元の位置に排出
            SessionState.formListFlag = 3;   //上下移動移動
            FormList listForm = new FormList();
            // The dialog receives the same list object, not a copy.
            listForm.listRender = SessionState.listRender;
            if (listForm.ShowDialog(this) == DialogResult.Yes)
            {
                RenderObject w;
                // The first entry of returnList is the index of the object to move. The same index
                // is valid in both collections because they are kept parallel.
                int numPr = listForm.returnList[0];
                // Images are refused before anything is removed, so nothing changes for them.
                switch (preview.c1PrintDocument1.Body.Children[numPr].ToString())
                {
                    case "C1.C1Preview.RenderEmpty": w = new RenderEmpty(); break;
                    case "C1.C1Preview.RenderText": w = new RenderText(); break;
                    case "C1.C1Preview.RenderImage":
                        mesBox.ShowBox("画像は位置変更できません。");
                        return;
                    case "C1.C1Preview.RenderRichText": w = new RenderRichText(); break;
                    case "C1.C1Preview.RenderLine": w = new RenderLine(); break;
                    case "C1.C1Preview.RenderRectangle": w = new RenderRectangle(); break;
                    case "C1.C1Preview.RenderRoundRectangle": w = new RenderRoundRectangle(); break;
                    case "C1.C1Preview.RenderArc": w = new RenderArc(); break;
                }
                // The existing object is taken out, resized and reinserted at the same index, so
                // its order in the body is unchanged.
                w = preview.c1PrintDocument1.Body.Children[numPr];
                preview.c1PrintDocument1.Body.Children.RemoveAt(numPr);
                SessionState.listRender.RemoveAt(numPr);
                // Width and height are derived from the two corners. For example, newX1 20 and
                // newX2 50 give X "20mm" and Width "30mm".
                w.X = Convert.ToString(SessionState.newX1) + "mm";
                w.Y = Convert.ToString(SessionState.newY1) + "mm";
                w.Width = Convert.ToString(SessionState.newX2 - SessionState.newX1) + "mm";
                w.Height = Convert.ToString(SessionState.newY2 - SessionState.newY1) + "mm";
                preview.c1PrintDocument1.Body.Children.Insert(numPr, w);
                // The row is rebuilt as name, x1, y1, x2, y2, label, with n0 and n5 around the
                // four coordinates formatted by UnitToRenderNum, matching the layout of the other
                // rows.
                SessionState.listRender.Insert(numPr, SessionState.n0 + "｜ "
                    + UnitToRenderNum(Convert.ToString(SessionState.newX1) + "mm") + " ｜ "
                    + UnitToRenderNum(Convert.ToString(SessionState.newY1) + "mm") + " ｜ "
                    + UnitToRenderNum(Convert.ToString(SessionState.newX2) + "mm") + " ｜ "
                    + UnitToRenderNum(Convert.ToString(SessionState.newY2) + "mm") + " ｜ " + SessionState.n5);
                preview.c1PrintDocument1.Generate();
                preview.c1PrintDocument1.Reflow();
            }
            listForm.Dispose();
        }
        //ページ挿入
        private void pageInsert(object sender, EventArgs e)
        {
            if (preview.c1PrintDocument1.Body.Children.Count == 0)
            {
                mesBox.ShowBox("データが有りません。");
                return;
            }
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                SessionState.selectListFlag = true;  //リストから削除し、指定箇所に挿入
            else
                SessionState.selectListFlag = false; //元の位置に排出
            SessionState.formListFlag = 4;   //ページ挿入
            FormList listForm = new FormList();
            listForm.listRender = SessionState.listRender;
            if (listForm.ShowDialog(this) == DialogResult.Yes)
            {
                // returnValue is the insertion index; the separator and its row go in at that same
                // position in both collections.
                int numPg = listForm.returnValue;
                RenderEmpty newPag = new RenderEmpty();
                newPag.BreakAfter = BreakEnum.Page;
                preview.c1PrintDocument1.Body.Children.Insert(numPg, newPag);
                SessionState.listRender.Insert(numPg, "新ページ" + "　　　　 ｜ 000.0mm ｜ 000.0mm" +
                                   " ｜ 000.0mm ｜ 000.0mm ｜ " + "New Page" + "   ");
                if (SessionState.macroListFlag)
                    SessionState.macroStack.Push(numPg);
                preview.c1PrintDocument1.Generate();
                // lastPage is incremented rather than recounted, which gives the same result
                // because exactly one separator row is added.
                SessionState.lastPage++;
            }
            listForm.Dispose();
        }
        /// <summary>
        /// Builds debug text: each row index with its sixth '｜' field, then each macroStack entry
        /// with the row it points to. An empty stack returns "", and a row with fewer than six
        /// fields throws IndexOutOfRangeException.
        /// </summary>
        private string allListRender()
        {
            if (SessionState.macroStack.Count == 0) return "";
            int[] stackItems = new int[SessionState.macroStack.Count];
            int count = SessionState.listRender.Count;
            // A Stack copies out top-first, so stackItems[0] is the most recent push. The loop
            // below walks from the oldest entry to the newest.
            SessionState.macroStack.CopyTo(stackItems, 0);
            string listText = "";
            for (int i = 0; i < count; i++)
            {
                // Field 5 is the label after the fourth separator; for a page separator row it is
                // " New Page   " with its spaces.
                listText += i + ":" + SessionState.listRender[i].Split('｜')[5] + " ";
            }
            listText += "\n\r";
            string stackText = "";
            count = SessionState.macroStack.Count;
            for (int i = count - 1; i > -1; i--)
            {
                stackText += i + ":" + stackItems[i] + "-" + SessionState.listRender[stackItems[i]].Split('｜')[5] + "  ";
            }
            return listText + "\n\r" + stackText;
        }

        private void button58_Click(object sender, EventArgs e)
        {
            // Shows the largest page number in the grid and lastPage + 1, both padded to two
            // digits, for example "M=03 P=02".
            richTextBox1.Text = (string.Format("M={0:00} P={1:00}", maxOfFlexPage(), SessionState.lastPage + 1));
        }
        private int flex13toPageNum()
        {
            int pageNum;
            // TryParse leaves pageNum at 0 when column 13 is empty or not numeric.
            int.TryParse(Convert.ToString(flex[flex.Row, 13]), out pageNum);
            return pageNum;
        }
        private void label3_Click(object sender, EventArgs e)
        {
            // Ctrl+click on the label toggles button58 between shown and hidden.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (button58.Visible)
                {
                    button58.Visible = false;
                }
                else
                {
                    button58.Visible = true;
                }
            }
        }
        private int countPage()
        {
            int pageCount = 0;
            // Counts only rows that exactly equal the separator text written by c1PageAdd and
            // pageInsert.
            for (int i = 0; i < SessionState.listRender.Count; i++)
                if (SessionState.listRender[i] ==
                "新ページ" + "　　　　 ｜ 000.0mm" + " ｜ 000.0mm" +
                                " ｜ 000.0mm ｜ 000.0mm ｜ " + "New Page" + "   ") pageCount++;
            return pageCount;
        }

        //挿入予定箇所に初期設定
        private void setInsertMark(object sender, EventArgs e)
        {
            if (preview.c1PrintDocument1.Body.Children.Count == 0)
            {
                mesBox.ShowBox("データが有りません。");
                return;
            }
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                SessionState.selectListFlag = true;  //リストから削除し、指定箇所に挿入
            else
                SessionState.selectListFlag = false; //元の位置に排出
            SessionState.formListFlag = 5;   //挿入予定箇所に設定用
            FormList listForm = new FormList();
            listForm.listRender = SessionState.listRender;
            if (listForm.ShowDialog(this) == DialogResult.Yes)
            {
                // Only the index is stored here; btnPie checks it against the list bounds when it
                // is used.
                SessionState.insertPoint = listForm.returnValue;
                MessageBox.Show("挿入ポイントを設定しました。");
            }
            listForm.Dispose();
        }
        //円楕円
        private void btnPie(object sender, System.EventArgs e)
        {
            // Holding Shift makes the arc go in at SessionState.insertPoint instead of on the page
            // currently shown.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                insertFlag = true;
            else
                insertFlag = false;
            LineDef d = new LineDef(SessionState.C1lfWidth, SessionState.C1lfColor, SessionState.C1lfDashStyle);
            RenderArc r = new RenderArc();
            r.X = SessionState.RenderX;
            r.Y = SessionState.RenderY;
            r.Width = SessionState.RenderWidth;
            r.Height = SessionState.RenderHeight;
            r.Style.ShapeLine = d;
            // A transparent fill means only the outline, drawn with the session's line width,
            // color and dash style, is visible.
            r.Style.ShapeFillColor = Color.Transparent;
            if (insertFlag)
            {
                insertFlag = false; //終了したらfalse
                // The valid range is 0 to Count - 1. Outside it, insertPoint is reset to -1 and
                // nothing is added; insertFlag has already been cleared by then.
                if (SessionState.insertPoint < 0 ||
                    SessionState.insertPoint > SessionState.listRender.Count - 1)
                {
                    MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                    SessionState.insertPoint = -1;
                    return;
                }
                preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, r);
                SessionState.renderType = "円楕円　　　　　";
                RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
            }
            else
            {
                // When the preview shows the last page, the arc is appended; otherwise it is
                // inserted at the index posPage returns for the shown page.
                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                {
                    preview.c1PrintDocument1.Body.Children.Add(r);
                    SessionState.renderType = "円楕円　　　　　";
                    RenderNumAdd(SessionState.renderType);   //終行に行を追加
                }
                else
                {
                    int numPr = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                    preview.c1PrintDocument1.Body.Children.Insert(numPr, r);
                    SessionState.renderType = "円楕円　　　　　";
                    RenderNumAdd(SessionState.renderType, numPr);
                }
            }
            // The scroll position is saved and restored around Generate so the view stays where
            // the user was.
            PointF p1 = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
            preview.c1PrintDocument1.Generate();
            preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = p1;
            preview.BringToFront();
        }
        //FlexのN14の最大値を出す。
        private int maxOfFlexPage()
        {
            // Scans the grid from row 1 until column 1 is blank and keeps the largest value in
            // column 13. A null cell counts as 0, and non-numeric text throws FormatException.
            int maxPage = 0;
            int i = 1;
            while (Convert.ToString(flex[i, 1]).Trim() != "")
            {
                maxPage = Math.Max(maxPage, Convert.ToInt32(flex[i, 13]));
                i++;
            }
            return maxPage;
        }
        //maxOfFlexPageを基にチェック
        private bool checkMaxPage()
        {
            bool chk = false;
            // Returns true when the largest grid page is at most lastPage + 1. For example, a
            // maximum of 3 with lastPage 2 gives 3 > 3, which is false, so chk is true.
            if (!(maxOfFlexPage() > SessionState.lastPage + 1))
                chk = true;
            return chk;
        }

    }
}
