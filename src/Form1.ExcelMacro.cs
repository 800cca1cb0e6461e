/*
 * Runs a layout macro held in the flex grid against an Excel workbook the user picks, turning each
 * grid row into text, marks, lines, rectangles, ellipses, or Excel ranges and images on the C1
 * print document shown in the preview. The handler first checks the grid's highest page against
 * the document's page count and loads the workbook into SessionState.wb. It then walks grid rows
 * from row 1 until column 1 is blank, choosing a section by the row type in that column. Each
 * row's coordinates, page, text and style settings are staged in SessionState fields just before
 * the helper calls or element construction that use them, so the order of steps inside a section
 * matters. Elements built here are appended to or inserted into the document body at the position
 * for their page, with RenderNumAdd given the same position, and after the loop the document is
 * regenerated and the preview scroll position restored.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Printing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.C1Excel;
using C1.C1Preview;

namespace PdfXpsDocMaker
{
    public partial class Form1
    {
        /// <summary>
        /// Click handler that drives the whole run. It can stop early at four kinds of point: the
        /// page-count check, a file name that is neither .xls nor .xlsx, a page column that does
        /// not convert to an integer, and a row whose page lies past the last page. Each such
        /// return also skips the Generate call and the workbook disposal at the end. Cancelling the
        /// dialog skips only the row loop and still disposes SessionState.wb.
        /// </summary>
        private void btnExecExcel(System.Object sender, EventArgs e)
        {
            // Column 2 text and the one-character pad string taken from it. Only the 均等文字左 and
            // 均等文字右 sections assign and read these.
            string evenSetting;
            string fillChar;
            // Child index returned by posPage. Each insertion passes the same value to
            // Body.Children.Insert and to RenderNumAdd, keeping the two in step.
            int myInt;

            // checkMaxPage must pass before anything is loaded. On failure the message shows
            // maxOfFlexPage() as M and the last page index plus one as P, and nothing else
            // happens.
            if (!checkMaxPage())
            {
                // {0:00} pads to at least two digits, so a grid maximum of 3 and a lastPage of 4
                // show as "M=03 P=05". lastPage is zero-based, which is why one is added here,
                // matching the minus one applied to column 13 in the loop.
                MessageBox.Show("マクロの最大ページとページ設定が合致しません。" + string.Format("M={0:00} P={1:00}", maxOfFlexPage(), (SessionState.lastPage + 1)));
                return;
            }
            // ダイアログの表示
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // ダイアログの初期ディレクトリのセット
            openFileDialog1.InitialDirectory = AppPaths.GetAppPath();
            // ファイルフィルタのタイトルとフィルタの指定　 
            openFileDialog1.Filter = "xls file (*.xls;*.xlsx) |*.xls;*.xlsx";
            // ダイアログのタイトルの表示
            openFileDialog1.Title = "エクセルデータロード";
            // ファイルフィルタのインデックス指定
            openFileDialog1.FilterIndex = 1;
            // ファイルのフルパスが返されるように指定
            openFileDialog1.RestoreDirectory = true;
            //  ファイルが選択された状態でOpenボタンが押されたか
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // ".xlsx" is tested before ".xls" because every ".xlsx" name also contains ".xls";
                // reversing the two tests would load OpenXml workbooks with the legacy loader.
                // The name is compared in lower case, and Contains matches the text anywhere in
                // the full path, not just at its end.
                if (openFileDialog1.FileName.ToLower().Contains(".xlsx"))
                {
                    // SessionState.wb holds the loaded workbook and C1ExcelName its path.
                    // excelXFlag records which loader ran: true in this OpenXml branch, false in
                    // the legacy one. The dialog is disposed in each branch because nothing after
                    // this point reads it.
                    SessionState.wb.Load(openFileDialog1.FileName, FileFormat.OpenXml, true);
                    SessionState.C1ExcelName = openFileDialog1.FileName;
                    openFileDialog1.Dispose();
                    SessionState.excelXFlag = true;
                }
                else if (openFileDialog1.FileName.ToLower().Contains(".xls"))
                {
                    // When isFileExcelOpen reports the file as open, the user is asked to close
                    // it. The Load below follows in both cases.
                    if (isFileExcelOpen(openFileDialog1.FileName))
                    {
                        mesBox.ShowBox("読み込もうとしているＥｘｃｅｌファイルが\rすでに開いている場合は\r閉じてください。");
                    }

                    // Legacy loader: no FileFormat argument is passed, unlike the OpenXml branch
                    // above.
                    SessionState.wb.Load(openFileDialog1.FileName, true);
                    SessionState.C1ExcelName = openFileDialog1.FileName;
                    openFileDialog1.Dispose();
                    SessionState.excelXFlag = false;

                }
                else
                {
                    // A name containing neither extension ends the handler here, before the row
                    // loop and before the SessionState.wb disposal at the end.
                    mesBox.ShowBox("EXCELのデータか確認してください。");
                    openFileDialog1.Dispose();
                    return;
                }
                // flex.Row, the grid's current row, is the loop cursor. Processing starts at row
                // 1, and the selection moves down one row per pass, so after the run the grid
                // shows the row that stopped the loop.
                flex.Row = 1;
                // The preview's scroll position is saved so it can be put back after Generate at
                // the end of the run.
                PointF sp = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
                // ExcelMacro is true only while the row loop runs and is cleared before Generate.
                // Any return from inside the loop leaves it true.
                SessionState.ExcelMacro = true;
                // Convert.ToString turns a null cell into an empty string. The first row whose
                // column 1 is null, empty or only spaces therefore ends the macro, even if rows
                // below it hold more entries.
                while (Convert.ToString(flex[flex.Row, 1]).Trim() != "")
                {
                    // execFlag starts true for every row, and each skip path in the sections sets
                    // it false. This method only writes it and never reads it back.
                    SessionState.execFlag = true;
                    try
                    {
                        // Column 13 holds a one-based page number, and macroPage is zero-based:
                        // "3" gives 2. A null cell converts to 0 and gives -1, which the placement
                        // code treats as the page now at the top of the preview. Text that is not
                        // an integer, such as "abc", throws and lands in the catch.
                        SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                    }
                    catch
                    {
                        // A bad page value stops the whole run and reports the grid row number.
                        // Rows after it are not processed and the document is not regenerated.
                        MessageBox.Show("Page欄の設定が違います。" + Convert.ToString(flex.Row) + "行");
                        return;
                    }
                    // サイズ、位置の取得
                    switch (Convert.ToString(flex[flex.Row, 1]).Trim())
                    {
                        // The sections 文字列左, 文字列中 and 文字列右 share one sequence: column 11 must
                        // yield text through cellString, column 8 goes to gridToFont, column 10
                        // goes to gridToChar, and column 3 must be non-blank. A failed check
                        // clears execFlag and skips RenTextMacro for the row, but whatever
                        // gridToFont or gridToChar changed before that check is not undone here.
                        // Only the second argument of RenTextMacro differs between the three
                        // sections.
                        case "文字列左":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "")
                            {
                                SessionState.execFlag = false;
                                break;
                            }
                            // Column 8 is compared without Trim, so a cell holding only spaces
                            // passes this check and is handed to gridToFont as is.
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            // Only column 3 is tested for blanks. Columns 4 to 6 are used below
                            // without a check.
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            // Grid values are in millimetres. Each value gets an "mm" suffix and
                            // is assigned to the SessionState unit fields, whose Value is then
                            // read back for the size calculation.
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            // Width and height are the differences of the corner coordinates, in
                            // the same millimetre units: X 20 and X2 75 give "55mm". When X2 is
                            // smaller than X, the negative difference is passed on unchanged.
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            // execStr keeps the untrimmed cellString result. The text passed to
                            // RenTextMacro comes from a second cellString call on the same cell.
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            // 文字列左 passes 0 as the second argument. The third argument is 0 in all
                            // three horizontal sections.
                            RenTextMacro(cellString(Convert.ToString(flex[flex.Row, 11])), 0, 0);
                            break;
                        case "文字列中":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            // Same steps as 文字列左, with 1 as the second argument.
                            RenTextMacro(cellString(Convert.ToString(flex[flex.Row, 11])), 1, 0);
                            break;
                        // The trimmed text is split into one character per line in ofRich1 and a
                        // parallel string in ofRich2. RenTextMacro is then called twice with
                        // second argument 5: first for ofRich1 with third argument 1, then for
                        // ofRich2 with 3. Unlike the horizontal sections, leading and trailing
                        // spaces are dropped before the split.
                        case "縦一行":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));

                            // ofRich1 and ofRich2 are form-level arrays, rebuilt only inside this
                            // block. The two RenTextMacro calls after it read whatever they hold
                            // at that point.
                            if (SessionState.execStr.Trim() != "")
                            {
                                // ssS is the trimmed text. Its length fixes the sizes of all three
                                // arrays built below.
                                string ssS = SessionState.execStr.Trim();
                                int n = ssS.Length;
                                // MoziArry2 is a single-row grid of n characters, where n is the
                                // length of ssS before hanToZen runs.
                                char[,] MoziArry2 = new char[1, n];
                                int n2;
                                for (n2 = 0; n2 < n; n2++)
                                    MoziArry2[0, n2] = Convert.ToChar("　");
                                // hanToZen(ssS) is called once per character and read at index n2.
                                // Its result must be at least as long as ssS, or Substring throws
                                // out of the handler.
                                for (n2 = 0; n2 < n; n2++)
                                    MoziArry2[0, n2] = Convert.ToChar(hanToZen(ssS).Substring(n2, 1));

                                // ofRich1 has two slots per character, the character and then a
                                // carriage return, so "ＡＢ" becomes "Ａ\rＢ\r" with each character on
                                // its own line. ofRich2 has one slot per character and no line
                                // breaks.
                                ofRich1 = new char[ssS.Length * 2];
                                ofRich2 = new char[ssS.Length];
                                for (int r = 0; r < ssS.Length; r++)
                                {
                                    ofRich1[2 * r] = MoziArry2[0, r];
                                    ofRich1[2 * r + 1] = '\r';
                                    // Characters found in ZenSourceChars are blanked to a
                                    // full-width space in ofRich1. The matching ZenTargetChars
                                    // entry goes to the same position in ofRich2. The two arrays
                                    // are read with the same index, so they must line up entry for
                                    // entry.
                                    for (n2 = 0; n2 < ZenSourceChars.Length; n2++)
                                    {
                                        if (MoziArry2[0, r] == ZenSourceChars[n2])
                                        {
                                            // The loop has no break, so a character listed in
                                            // ZenSourceChars more than once is blanked the same
                                            // way at each match.
                                            ofRich1[2 * r] = '　';
                                        }
                                    }
                                }
                                for (int r = 0; r < ssS.Length; r++)
                                {
                                    // Every position starts as a full-width space, so ofRich2
                                    // shows characters only where a ZenSourceChars match occurred.
                                    // When one character has several matches, the last index wins.
                                    ofRich2[r] = '　';
                                    for (n2 = 0; n2 < ZenSourceChars.Length; n2++)
                                    {
                                        if (MoziArry2[0, r] == ZenSourceChars[n2])
                                        {
                                            ofRich2[r] = ZenTargetChars[n2];
                                        }
                                    }
                                }

                            }
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            // Both strings are sent even when ofRich2 is all full-width spaces.
                            // The second argument is 5 here and 6 in the 縦一行下揃 section, and the
                            // third argument distinguishes the two passes.
                            RenTextMacro(new string(ofRich1), 5, 1);
                            RenTextMacro(new string(ofRich2), 5, 3);
                            break;
                        // The build of ofRich1 and ofRich2 below matches the 縦一行 section step for
                        // step. Only the second RenTextMacro argument changes, from 5 to 6.
                        case "縦一行下揃":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));

                            if (SessionState.execStr.Trim() != "")
                            {
                                string ssS = SessionState.execStr.Trim();
                                int n = ssS.Length;
                                char[,] MoziArry2 = new char[1, n];
                                int n2;
                                for (n2 = 0; n2 < n; n2++)
                                    MoziArry2[0, n2] = Convert.ToChar("　");
                                for (n2 = 0; n2 < n; n2++)
                                    MoziArry2[0, n2] = Convert.ToChar(hanToZen(ssS).Substring(n2, 1));

                                ofRich1 = new char[ssS.Length * 2];
                                ofRich2 = new char[ssS.Length];
                                for (int r = 0; r < ssS.Length; r++)
                                {
                                    ofRich1[2 * r] = MoziArry2[0, r];
                                    ofRich1[2 * r + 1] = '\r';
                                    for (n2 = 0; n2 < ZenSourceChars.Length; n2++)
                                    {
                                        if (MoziArry2[0, r] == ZenSourceChars[n2])
                                        {
                                            ofRich1[2 * r] = '　';
                                        }
                                    }
                                }
                                for (int r = 0; r < ssS.Length; r++)
                                {
                                    ofRich2[r] = '　';
                                    for (n2 = 0; n2 < ZenSourceChars.Length; n2++)
                                    {
                                        if (MoziArry2[0, r] == ZenSourceChars[n2])
                                        {
                                            ofRich2[r] = ZenTargetChars[n2];
                                        }
                                    }
                                }

                            }
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            RenTextMacro(new string(ofRich1), 6, 1);
                            RenTextMacro(new string(ofRich2), 6, 3);
                            break;
                        case "文字列右":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            // Same steps as 文字列左, with 2 as the second argument.
                            RenTextMacro(cellString(Convert.ToString(flex[flex.Row, 11])), 2, 0);
                            break;
                        // Column 2 supplies a pad character and a fixed length. The cell text is
                        // trimmed, padded and cut to exactly that length, and RenEvenTextMacro
                        // draws it. The 均等文字右 section differs only in which side receives the
                        // padding.
                        case "均等文字左":
                            evenSetting = Convert.ToString(flex[flex.Row, 2]).Trim();
                            // An empty column 2 skips the row before any parsing is tried.
                            if (evenSetting == "") { SessionState.execFlag = false; break; }
                            // Column 2 is read by position. The character at index 1 is the pad
                            // character, and everything from index 3 on is the target length.
                            // Example: "(*)10" gives pad '*' and length 10. A value too short, or
                            // a length above 255 or not digits, skips the row.
                            try
                            {
                                fillChar = evenSetting.Substring(1, 1);
                                SessionState.M1numEvenText = Convert.ToByte(evenSetting.Trim().Substring(3, evenSetting.Length - 3));
                            }
                            catch { SessionState.execFlag = false; break; }
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 2]).Trim() == "") { SessionState.execFlag = false; break; }
                            // PadRight appends the pad character until the length is reached, and
                            // Substring then cuts longer text. With pad '*' and length 5, "ABC"
                            // becomes "ABC**" and "ABCDEFG" becomes "ABCDE". A length of 0 gives
                            // an empty string.
                            string leftText = cellString(Convert.ToString(flex[flex.Row, 11])).Trim().PadRight(SessionState.M1numEvenText, Convert.ToChar(fillChar));
                            leftText = leftText.Substring(0, SessionState.M1numEvenText);
                            // execStr stores the raw cell text, not the padded string that is
                            // drawn.
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            // The coordinates and page are staged just before this call, after the
                            // text has been built.
                            RenEvenTextMacro(leftText);
                            break;
                        // Column 2 is parsed the same way as in 均等文字左, so a setting such as "(#)8"
                        // gives pad '#' and length 8.
                        case "均等文字右":
                            evenSetting = Convert.ToString(flex[flex.Row, 2]).Trim();
                            if (evenSetting == "") { SessionState.execFlag = false; break; }
                            try
                            {
                                fillChar = evenSetting.Substring(1, 1);
                                SessionState.M1numEvenText = Convert.ToByte(evenSetting.Trim().Substring(3, evenSetting.Length - 3));
                            }
                            catch { SessionState.execFlag = false; break; }
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 8]) == "") { SessionState.execFlag = false; break; }
                            gridToFont(Convert.ToString(flex[flex.Row, 8]));
                            if (Convert.ToString(flex[flex.Row, 10]) == "") { SessionState.execFlag = false; break; }
                            gridToChar(Convert.ToString(flex[flex.Row, 10]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 2]).Trim() == "") { SessionState.execFlag = false; break; }
                            // PadLeft puts the pad characters in front, and Substring then keeps
                            // the first characters. With pad '*' and length 5, "ABC" becomes
                            // "**ABC", while "ABCDEFG" keeps its start, "ABCDE", just as in 均等文字左.
                            string rightText = cellString(Convert.ToString(flex[flex.Row, 11])).Trim().PadLeft(SessionState.M1numEvenText, Convert.ToChar(fillChar));
                            rightText = rightText.Substring(0, SessionState.M1numEvenText);
                            SessionState.execStr = cellString(Convert.ToString(flex[flex.Row, 11]));
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            // Drawn by the same RenEvenTextMacro call as in 均等文字左; only the padded
                            // string differs.
                            RenEvenTextMacro(rightText);
                            break;
                        case "リッチテキスト":
                            break;
                        case "クリップ画像":
                            break;
                        // The mark is built directly as a RenderText in a fixed 10 mm box at the
                        // column 3 and 4 position. Column 2 chooses the mark and its font size,
                        // column 11 must be non-blank, and the page is the one read from column 13
                        // at the top of the loop.
                        case "チェックＭｋ":
                            // チェック
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            // The box is always 10 mm square from the given corner: X 20 gives X2
                            // "30mm". Columns 5 and 6 are not read in this section.
                            SessionState.RenderX2 = Convert.ToString(SessionState.RenderX.Value + 10) + "mm";
                            SessionState.RenderY2 = Convert.ToString(SessionState.RenderY.Value + 10) + "mm";
                            SessionState.RenderWidth = "10mm";
                            SessionState.RenderHeight = "10mm";
                            // c11 is created before column 2 is parsed. When the row is skipped,
                            // it is never added to the document.
                            RenderText c11 = new RenderText();
                            try
                            {
                                // The first character of column 2 is looked up in "xレo*○", and its
                                // position plus 1 gives 1 to 5; a character not in the list gives
                                // 0 and skips the row. The catch only fires when column 2 is empty,
                                // because Substring(0, 1) then throws. That row is skipped, and
                                // execFlag is left true.
                                SessionState.M1checkmark = ("xレo*○".IndexOf(Convert.ToString(flex[flex.Row, 2]).Substring(0, 1)) + 1);
                            }
#pragma warning disable 0168
                            catch (System.Exception ex)
#pragma warning restore 0168
                            {
                                break;
                            }
                            // A first character outside the list makes IndexOf return -1, so
                            // M1checkmark is 0 and the row is skipped.
                            if (SessionState.M1checkmark == 0) { SessionState.execFlag = false; break; }
                            // xレo*○
                            string s = Convert.ToString(flex[flex.Row, 2]);
                            // Column 2 is read again and split at commas, so "レ,12" yields the
                            // parts "レ" and "12". Only the part at index 1 is used.
                            string[] s2 = s.Split(',');
                            // Column 2 must also hold a comma followed by the font size. Example:
                            // "レ,12" gives 12 pt. Without a comma or a size the row is skipped.
                            float fFont;
                            // Convert.ToSingle turns "12" into 12 points. An empty part, text that
                            // is not a number, or a missing index 1 throws and skips the row.
                            try { fFont = Convert.ToSingle(s2[1]); }
                            catch { SessionState.execFlag = false; break; }

                            // Marks 1 and 2 get a full Font object in Wingdings 2, bold, and show
                            // the letters "O" and "P" in that font. Marks 3 to 5 set only size and
                            // bold on the style and show "o", "*" and "○"; no family is assigned
                            // to the style for them.
                            switch (SessionState.M1checkmark)
                            {
                                case 1:
                                    // GraphicsUnit.Point makes fFont a point size. The last
                                    // constructor argument is the GDI character set, passed as 1.
                                    Font drawFont1 = new Font("Wingdings 2", fFont, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    c11.Style.Font = drawFont1;
                                    c11.Text = "O";
                                    break;
                                case 2:
                                    Font drawFont2 = new Font("Wingdings 2", fFont, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    c11.Style.Font = drawFont2;
                                    c11.Text = "P";
                                    break;
                                case 3:
                                    Font drawFont3 = new Font("MS ゴシック", fFont, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    drawFont3.Dispose();
                                    c11.Style.FontSize = fFont;
                                    c11.Style.FontBold = true;
                                    c11.Text = "o";
                                    break;
                                case 4:
                                    Font drawFont4 = new Font("MS ゴシック", fFont, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    drawFont4.Dispose();
                                    c11.Style.FontSize = fFont;
                                    c11.Style.FontBold = true;
                                    c11.Text = "*";
                                    break;
                                case 5:
                                    Font drawFont5 = new Font("MS ゴシック", fFont, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    drawFont5.Dispose();
                                    c11.Style.FontSize = fFont;
                                    c11.Style.FontBold = true;
                                    c11.Text = "○";
                                    break;
                            }

                            // Position and size come from the SessionState fields set at the start
                            // of this section.
                            c11.X = SessionState.RenderX;
                            c11.Y = SessionState.RenderY;
                            c11.Width = SessionState.RenderWidth;
                            c11.Height = SessionState.RenderHeight;
                            // renderType is the label handed to RenderNumAdd. Each label is チェック,
                            // then full-width spaces, then the mark character.
                            switch (SessionState.M1checkmark)
                            {
                                case 1:
                                    SessionState.renderType = "チェック" + "　　　" + "ｘ ";
                                    break;
                                case 2:
                                    SessionState.renderType = "チェック" + "　　　" + "レ";
                                    break;
                                case 3:
                                    SessionState.renderType = "チェック" + "　　　" + "ｏ ";
                                    break;
                                case 4:
                                    SessionState.renderType = "チェック" + "　　　" + "＊ ";
                                    break;
                                case 5:
                                    SessionState.renderType = "チェック" + "　　　" + "○";
                                    break;
                            }
                            // These placement rules repeat in every drawing section. Page -1 means
                            // the page now at the top of the preview (StartPageIdx). When the
                            // target page is the last page, the element is appended to
                            // Body.Children. Otherwise posPage converts the page index into a
                            // child index, the element is inserted there, and RenderNumAdd is
                            // given the same index. Example: column 13 "2" with lastPage 3 inserts
                            // at posPage(1); column 13 "6" with lastPage 3 shows the page error
                            // and ends the run.
                            if (SessionState.macroPage == -1)
                            {
                                // StartPageIdx is compared with lastPage, so a row with page -1
                                // goes to the end of the body only when the last page is the one
                                // in view.
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c11);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    // In this branch posPage receives the displayed page index,
                                    // not macroPage.
                                    myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c11);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c11);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    // A page beyond lastPage stops the whole run. Rows already
                                    // placed stay in the body, but Generate at the end is skipped.
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    // For an earlier page, the element is inserted at the child
                                    // index that posPage returns for macroPage.
                                    myInt = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c11);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            break;
                        // Column 11 must be non-blank, column 9 goes to gridToLine, and column 3
                        // must be set. The RenderLine spans the box from X,Y with the computed
                        // width and height and is placed by the same page rules as the mark.
                        case "直線":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 9]) == "") { SessionState.execFlag = false; break; }
                            // Column 9 is not trimmed before gridToLine. The LineDef below is
                            // built after this call from SessionState.M1lfWidth, M1lfColor and
                            // M1lfDashStyle.
                            gridToLine(Convert.ToString(flex[flex.Row, 9]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            // Width and height are signed differences: from (10,50) to (60,20)
                            // gives width "50mm" and height "-30mm".
                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";

                            LineDef MyLineDef = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);
                            RenderLine c1 = new RenderLine();
                            c1.X = SessionState.RenderX;
                            c1.Y = SessionState.RenderY;
                            c1.Width = SessionState.RenderWidth;
                            c1.Height = SessionState.RenderHeight;
                            c1.Style.ShapeLine = MyLineDef;
                            // renderType pairs the shape name with full-width spaces for
                            // RenderNumAdd.
                            SessionState.renderType = "直線" + "　　　　　　";
                            // Same page rules as described for the mark.
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c1);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c1);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c1);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    myInt = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c1);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            break;
                        // Same checks and line settings as 直線, then either a plain or a rounded
                        // rectangle, depending on SessionState.M1Radius. Both get a transparent
                        // fill, so only the outline shows.
                        case "矩形":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 9]) == "") { SessionState.execFlag = false; break; }
                            gridToLine(Convert.ToString(flex[flex.Row, 9]));
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            // MyLineDef is the variable declared in the 直線 section. All sections
                            // of a switch share one scope, so it is assigned here rather than
                            // declared again. Each assignment builds a fresh LineDef from the
                            // current line settings.
                            MyLineDef = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);
                            // A radius equal to "0mm" selects the square-cornered RenderRectangle.
                            // Any other value goes to the RenderRoundRectangle branch.
                            if (SessionState.M1Radius == "0mm")
                            {
                                RenderRectangle c2 = new RenderRectangle();
                                c2.X = SessionState.RenderX;
                                c2.Y = SessionState.RenderY;
                                c2.Width = SessionState.RenderWidth;
                                c2.Height = SessionState.RenderHeight;
                                c2.Style.ShapeLine = MyLineDef;
                                c2.Style.ShapeFillColor = Color.Transparent;
                                SessionState.renderType = "矩形" + "　　　　　　";
                                SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                                if (SessionState.macroPage == -1)
                                {
                                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(c2);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }
                                        myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                        preview.c1PrintDocument1.Body.Children.Insert(myInt, c2);
                                        RenderNumAdd(SessionState.renderType, myInt);
                                    }
                                }
                                else
                                {
                                    if (SessionState.macroPage == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(c2);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }
                                        myInt = posPage(SessionState.macroPage);
                                        preview.c1PrintDocument1.Body.Children.Insert(myInt, c2);
                                        RenderNumAdd(SessionState.renderType, myInt);
                                    }
                                }
                            }
                            else
                            {
                                // 角丸矩形
                                RenderRoundRectangle c2 = new RenderRoundRectangle();
                                c2.X = SessionState.RenderX;
                                c2.Y = SessionState.RenderY;
                                c2.Width = SessionState.RenderWidth;
                                c2.Height = SessionState.RenderHeight;
                                c2.Style.ShapeLine = MyLineDef;
                                c2.Style.ShapeFillColor = Color.Transparent;
                                // The corner ellipse uses M1Radius for both its height and its
                                // width, so each corner is rounded equally in both directions.
                                c2.RoundRectangle.EllipseHeight = SessionState.M1Radius;
                                c2.RoundRectangle.EllipseWidth = SessionState.M1Radius;
                                // This label differs from the 矩形 label, so RenderNumAdd records
                                // the two shapes separately.
                                SessionState.renderType = "角丸矩形" + "　　　　";
                                SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                                if (SessionState.macroPage == -1)
                                {
                                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(c2);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }
                                        myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                        preview.c1PrintDocument1.Body.Children.Insert(myInt, c2);
                                        RenderNumAdd(SessionState.renderType, myInt);
                                    }
                                }
                                else
                                {
                                    if (SessionState.macroPage == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(c2);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }

                                        myInt = posPage(SessionState.macroPage);
                                        preview.c1PrintDocument1.Body.Children.Insert(myInt, c2);
                                        RenderNumAdd(SessionState.renderType, myInt);
                                    }
                                }


                            }
                            break;
                        // getRangeObj is called on column 11, and the content of richTextBox1
                        // afterwards becomes a RenderRichText at the row's box. Column 9 and
                        // column 3 must be non-blank. The same page rules as for the mark apply.
                        case "Excelレンジ":
                            // richTextBox1 also receives the per-row log text when button58 is
                            // visible. It is cleared here, before getRangeObj, and again after
                            // placement, because the RTF copied below is read from this same box.
                            richTextBox1.Clear();
                            // excelImageflag is false for a range and true for ExcelImage, and it
                            // is set before getRangeObj runs.
                            SessionState.excelImageflag = false;
                            if (getRangeObj(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 9]) == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            RenderRichText c21 = new RenderRichText();
                            // SplitVertBehavior.Never keeps the rich text in one piece instead of
                            // splitting it across a page break.
                            c21.SplitVertBehavior = SplitBehaviorEnum.Never;
                            // The RTF is read after getRangeObj(column 11) has run, so the element
                            // takes whatever the box holds at that point. The Clear after
                            // placement empties the box for the next row.
                            c21.Rtf = richTextBox1.Rtf;
                            c21.X = SessionState.RenderX;
                            c21.Y = SessionState.RenderY;
                            c21.Width = SessionState.RenderWidth;
                            c21.Height = SessionState.RenderHeight;
                            SessionState.renderType = "Excelレンジ";
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c21);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c21);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c21);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    myInt = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c21);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            richTextBox1.Clear();
                            break;
                        // Same checks and box as Excelレンジ, but the picture comes from
                        // SessionState.excelImage, read after getRangeObj(column 11) has run with
                        // excelImageflag set to true.
                        case "ExcelImage":
                            richTextBox1.Clear();
                            SessionState.excelImageflag = true;
                            if (getRangeObj(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 9]) == "") { SessionState.execFlag = false; break; }
                            if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") { SessionState.execFlag = false; break; }
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                            SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                            SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                            SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                            RenderImage c31 = new RenderImage();
                            c31.SplitVertBehavior = SplitBehaviorEnum.Never;
                            c31.Image = SessionState.excelImage;
                            c31.X = SessionState.RenderX;
                            c31.Y = SessionState.RenderY;
                            c31.Width = SessionState.RenderWidth;
                            c31.Height = SessionState.RenderHeight;
                            SessionState.renderType = "ExcelImage";
                            SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c31);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c31);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(c31);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }
                                    myInt = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(myInt, c31);
                                    RenderNumAdd(SessionState.renderType, myInt);
                                }
                            }
                            richTextBox1.Clear();
                            // excelImage is cleared after placement, so a later image row shows
                            // only what its own getRangeObj call supplies.
                            SessionState.excelImage = null;
                            break;
                        // Same checks as 直線, written as nested if/else instead of early breaks.
                        // The shape is drawn as a RenderArc over the row's box, on the page read
                        // at the top of the loop.
                        case "円楕円":
                            if (cellString(Convert.ToString(flex[flex.Row, 11])).Trim() == "") { SessionState.execFlag = false; break; }

                            // A blank column 9 clears execFlag and falls through to the break
                            // below without calling gridToLine.
                            if (Convert.ToString(flex[flex.Row, 9]) == "") 
                            { SessionState.execFlag = false; }
                            else
                            {
                                gridToLine(Convert.ToString(flex[flex.Row, 9]));
                                if (Convert.ToString(flex[flex.Row, 3]).Trim() == "") 
                                { SessionState.execFlag = false; }
                                else
                                {
                                    SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                                    SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                                    SessionState.RenderX2 = Convert.ToString(flex[flex.Row, 5]) + "mm";
                                    SessionState.RenderY2 = Convert.ToString(flex[flex.Row, 6]) + "mm";
                                    SessionState.RenderWidth = Convert.ToString((SessionState.RenderX2.Value - SessionState.RenderX.Value)) + "mm";
                                    SessionState.RenderHeight = Convert.ToString((SessionState.RenderY2.Value - SessionState.RenderY.Value)) + "mm";
                                    LineDef MyLineDefe = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);
                                    RenderArc c1e = new RenderArc();
                                    c1e.X = SessionState.RenderX;
                                    c1e.Y = SessionState.RenderY;
                                    c1e.Width = SessionState.RenderWidth;
                                    c1e.Height = SessionState.RenderHeight;
                                    c1e.Style.ShapeLine = MyLineDefe;
                                    SessionState.renderType = "円楕円" + "　　　　　";
                                    if (SessionState.macroPage == -1)
                                    {
                                        if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                        {
                                            preview.c1PrintDocument1.Body.Children.Add(c1e);
                                            RenderNumAdd(SessionState.renderType);
                                        }
                                        else
                                        {
                                            if (SessionState.lastPage < SessionState.macroPage)
                                            {
                                                MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                                return;
                                            }
                                            myInt = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                            preview.c1PrintDocument1.Body.Children.Insert(myInt, c1e);
                                            RenderNumAdd(SessionState.renderType, myInt);
                                        }
                                    }
                                    else
                                    {
                                        if (SessionState.macroPage == SessionState.lastPage)
                                        {
                                            preview.c1PrintDocument1.Body.Children.Add(c1e);
                                            RenderNumAdd(SessionState.renderType);
                                        }
                                        else
                                        {
                                            if (SessionState.lastPage < SessionState.macroPage)
                                            {
                                                MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                                return;
                                            }
                                            myInt = posPage(SessionState.macroPage);
                                            preview.c1PrintDocument1.Body.Children.Insert(myInt, c1e);
                                            RenderNumAdd(SessionState.renderType, myInt);
                                        }
                                    }
                                }
                            }
                            break;

                    }

                    // When button58 is visible, each row that reaches this point, whether drawn or
                    // skipped, appends a log line to richTextBox1 as row:type:column 11. For
                    // example, row 5 of type 直線 with column 11 "abc" adds "5:直線:abc" and a CRLF.
                    if (button58.Visible)
                    {
                        richTextBox1.Text = richTextBox1.Text + Convert.ToString(flex.Row) + ":" + Convert.ToString(flex[flex.Row, 1]) + ":" + Convert.ToString(flex[flex.Row, 11]) + "\r\n";
                    }
                    // Moving the grid's current row is the only step that advances the loop. Every
                    // path through the switch that does not return reaches this line.
                    flex.Row += 1;

                }
                // Cleared before Generate, so the flag is false while the document is rebuilt.
                SessionState.ExcelMacro = false;

                try
                {
                    // Generate builds the pages from Body.Children, so elements added in the loop
                    // appear in the preview only after this call. An exception is caught and
                    // reported with a general message, and the scroll restore below still runs.
                    preview.c1PrintDocument1.Generate();
                }
#pragma warning disable 0168
                catch (System.Exception ex)
#pragma warning restore 0168
                {
                    mesBox.ShowBox("エラーが発生しました");
                }
                // Puts the preview back at the scroll position saved before the loop, then redraws
                // it.
                preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = sp;
                preview.c1PrintPreviewControl1.PreviewPane.UpdatePreview();
            }
            // Runs after a completed loop and after a cancelled dialog. The early returns above
            // skip it.
            if (SessionState.wb != null)
                SessionState.wb.Dispose();

        }


    }
}
