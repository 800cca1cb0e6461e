/*
 * Handles clicks on the grid `flex` in one of two modes. A Shift-click opens an editor for the
 * clicked column of the current row and writes the result back into that cell as a delimited
 * string. A plain click shows the clicked cell, decoded, in textBox3, then brings the preview
 * forward and scrolls it. Empty cells start their editor from SessionState defaults. Only the
 * Excel picker writes its choice back to SessionState. The position columns 3 to 6 also push the
 * row's coordinates into the preview's four numeric controls and scroll its pane. Small helpers
 * map a check-mark index to its character and a string to "Yes"/"No", and a button handler empties
 * the clipboard.
 */
using System;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Drawing;
using C1.Win.C1FlexGrid;
using C1.Win.C1Preview;
using C1.C1Excel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace PdfXpsDocMaker
{
	///<summary>
	/// Form1 の概要の説明です。
	///</summary>
	public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every branch works on the row under flex.Row, and each encoded string it writes is
        /// parsed again by the same case on the next Shift-click, so a format written in one place
        /// must match the split in the other.
        /// </summary>
        private void flex_Click(object sender, System.EventArgs e)
        {
            // Holding Shift selects edit mode. Without Shift the click only updates textBox3 and
            // scrolls the preview, and no cell is changed.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // setPrinterMax and the page step below run on every Shift-click, before the
                // column is checked, so they happen even for columns with no case of their own.
                preview.setPrinterMax();
                // Column 13 holds a 1-based page number, and subtracting 1 gives the zero-based
                // StartPageIdx. For example, a cell of "3" sets the index to 2. The cell is read
                // before any edit to column 13 on this click.
                preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx =
                    Convert.ToInt32(flex[flex.Row, 13])-1;
                // Columns with no case here, such as 0 and 1, change nothing beyond the page setup
                // above.
                switch (flex.Col)
                {
                    case 3:
                        // A row with no type in column 1, or with no X value in column 3, returns
                        // at once, which also leaves textBox4 unchanged.
                        if (Convert.ToString(flex[flex.Row, 1]).Trim() == "")
                        {
                            return;
                        }
                        if (Convert.ToString(flex[flex.Row, 3]).Trim() == "")
                        {
                            return;
                        }

                        // Columns 3 to 6 go into numericUpDown1 to numericUpDown4 in that order.
                        // The (decimal) casts unbox, so the cells must hold decimal values, and
                        // NumericUpDown.Value throws if a value lies outside the control's Minimum
                        // to Maximum range.
                        preview.numericUpDown1.Value = (decimal)flex[flex.Row, 3];
                        preview.numericUpDown2.Value = (decimal)flex[flex.Row, 4];
                        preview.numericUpDown3.Value = (decimal)flex[flex.Row, 5];
                        preview.numericUpDown4.Value = (decimal)flex[flex.Row, 6];

                        // The scroll point uses only the first two controls. X is (col3 − 10) ×
                        // −3.78, and Y is the same on col4 minus StartPageIdx × 1137. For example,
                        // col3 = 30, col4 = 50 on page 2 (index 1) gives X = −75.6 and Y = −151.2
                        // − 1137 = −1288.2.
                        PointF pt = new PointF();
                        pt.X = ((float)preview.numericUpDown1.Value - 10) * -3.78f;
                        pt.Y = ((float)preview.numericUpDown2.Value - 10)
                            * -3.78f - preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137;
                        preview.c1PrintPreviewControl1.PreviewPane
                            .PreviewScrollPosition = pt;
                       

                        // textBox4 shows the row number followed by 行. Row 0 clears it instead.
                        if (flex.Row > 0)
                            textBox4.Text = Convert.ToString(flex.Row) + " 行";
                        else
                            textBox4.Text = "";

                       
                        break;
                    // These are the same steps as for column 3, repeated for columns 4, 5 and 6,
                    // so a Shift-click on any coordinate cell of a row scrolls to the same spot.
                    case 4:
                        if (Convert.ToString(flex[flex.Row, 1]).Trim() == "")
                        {
                            return;
                        }
                        if (Convert.ToString(flex[flex.Row, 3]).Trim() == "")
                        {
                            return;
                        }

                        preview.numericUpDown1.Value = (decimal)flex[flex.Row, 3];
                        preview.numericUpDown2.Value = (decimal)flex[flex.Row, 4];
                        preview.numericUpDown3.Value = (decimal)flex[flex.Row, 5];
                        preview.numericUpDown4.Value = (decimal)flex[flex.Row, 6];

                        pt = new PointF();
                        pt.X = ((float)preview.numericUpDown1.Value - 10) * -3.78f;
                        pt.Y = ((float)preview.numericUpDown2.Value - 10)
                            * -3.78f - preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137;
                        preview.c1PrintPreviewControl1.PreviewPane
                            .PreviewScrollPosition = pt;

                        if (flex.Row > 0)
                            textBox4.Text = Convert.ToString(flex.Row) + " 行";
                        else
                            textBox4.Text = "";
                        break;
                    case 5:
                        if (Convert.ToString(flex[flex.Row, 1]).Trim() == "")
                        {
                            return;
                        }
                        if (Convert.ToString(flex[flex.Row, 3]).Trim() == "")
                        {
                            return;
                        }

                        preview.numericUpDown1.Value = (decimal)flex[flex.Row, 3];
                        preview.numericUpDown2.Value = (decimal)flex[flex.Row, 4];
                        preview.numericUpDown3.Value = (decimal)flex[flex.Row, 5];
                        preview.numericUpDown4.Value = (decimal)flex[flex.Row, 6];

                        pt = new PointF();
                        pt.X = ((float)preview.numericUpDown1.Value - 10) * -3.78f;
                        pt.Y = ((float)preview.numericUpDown2.Value - 10)
                            * -3.78f - preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137;
                        preview.c1PrintPreviewControl1.PreviewPane
                            .PreviewScrollPosition = pt;

                        if (flex.Row > 0)
                            textBox4.Text = Convert.ToString(flex.Row) + " 行";
                        else
                            textBox4.Text = "";
                        break;
                    case 6:
                        if (Convert.ToString(flex[flex.Row, 1]).Trim() == "")
                        {
                            return;
                        }
                        if (Convert.ToString(flex[flex.Row, 3]).Trim() == "")
                        {
                            return;
                        }

                        preview.numericUpDown1.Value = (decimal)flex[flex.Row, 3];
                        preview.numericUpDown2.Value = (decimal)flex[flex.Row, 4];
                        preview.numericUpDown3.Value = (decimal)flex[flex.Row, 5];
                        preview.numericUpDown4.Value = (decimal)flex[flex.Row, 6];

                        pt = new PointF();
                        pt.X = ((float)preview.numericUpDown1.Value - 10) * -3.78f;
                        pt.Y = ((float)preview.numericUpDown2.Value - 10)
                            * -3.78f - preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137;
                        preview.c1PrintPreviewControl1.PreviewPane
                            .PreviewScrollPosition = pt;

                        if (flex.Row > 0)
                            textBox4.Text = Convert.ToString(flex.Row) + " 行";
                        else
                            textBox4.Text = "";
                        break;
                    // Column 11 holds an Excel cell reference picked through selExcelDialog, which
                    // opens on the workbook and sheet last chosen in this session.
                    case 11:
                        selExcelDialog sed = new selExcelDialog();
                        sed.excelName = SessionState.C1ExcelName;
                        sed.sheetName = SessionState.C1SheetName;
                        // Rows typed "Excelレンジ" or "ExcelImage" get endflag 0 and store a
                        // start-end range. Every other type gets endflag 1 and stores a single
                        // cell.
                        if (Convert.ToString(flex[flex.Row, 1]) == "Excelレンジ"
                            || Convert.ToString(flex[flex.Row, 1]) == "ExcelImage")
                            sed.endflag = 0;
                        else
                            sed.endflag = 1;
                        // The result is stored only on OK. The chosen workbook and sheet then
                        // become the session values, so the next pick opens there. The cell is
                        // written as "c(sheet,cell-cellend)" for the range types or as
                        // "c(sheet,cell)" otherwise.
                        if (sed.ShowDialog(this) == DialogResult.OK)
                        {
                            SessionState.C1ExcelName = sed.excelName;
                            SessionState.C1SheetName = sed.sheetName;
                            if (Convert.ToString(flex[flex.Row, 1]) == "Excelレンジ"
                                || Convert.ToString(flex[flex.Row, 1]) == "ExcelImage")
                                flex[flex.Row, 11] = "c(" + SessionState.C1SheetName + "," + sed.cell + "-" + sed.cellend + ")";
                            else
                                flex[flex.Row, 11] = "c(" + SessionState.C1SheetName + "," + sed.cell + ")";
                        }
                        // The dialog is disposed after both OK and cancel.
                        sed.Dispose();
                        break;
                    // What column 2 holds depends on the row type in column 1. Only the check-mark
                    // and even-text types have an editor.
                    case 2:                        
                        switch (Convert.ToString(flex[flex.Row, 1]))
                        {
                            // A check-mark cell is stored as "<mark>,<pt>", where mark is one
                            // character of "xレo*○". IndexOf + 1 turns it into the 1-based number
                            // that toCheckChar also uses. For example, "レ,12" gives mark 2 and pt
                            // 12.
                            case "チェックＭｋ":
                                markDialog mdg = new markDialog();
                                if (Convert.ToString(flex[flex.Row, 2]).Trim() == "")
                                {
                                    mdg.mark = SessionState.C1checkmark;
                                    mdg.pt = SessionState.C1CheckPt;
                                }
                                else
                                {
                                    // Only the first character is used as the mark, and the part
                                    // after the comma becomes the point size.
                                    mdg.mark = ("xレo*○".IndexOf(Convert.ToString(flex[flex.Row, 2]).Substring(0, 1)))+1;
                                    string[] a4 = Convert.ToString(flex[flex.Row,2]).Trim().Split(",".ToCharArray());
                                    mdg.pt = Convert.ToSingle(a4[1]);
                                }
                                if (mdg.ShowDialog(this)==DialogResult.OK)
                                {
                                    // mark − 1 indexes back into the same character string. For
                                    // example, mark 5 writes "○," followed by the point size.
                                    flex[flex.Row, 2] = "xレo*○".Substring(mdg.mark-1,1) + 
                                        "," + Convert.ToString(mdg.pt);
                                }
                            mdg.Dispose();
                            break;
                            // An even-text cell is stored as "'<fill>'<count>". Splitting on the
                            // apostrophe gives an empty first part, the fill text and the count.
                            // For example, "'*'5" gives fill "*" and count 5, and the count must
                            // fit in a byte.
                            case "均等文字左":
                            case "均等文字右":
                            evenTextDialog eted = new evenTextDialog();
                            if (Convert.ToString(flex[flex.Row, 2]).Trim() == "")
                            {
                                eted.fillChar = SessionState.C1fillChar;
                                eted.numEvenText = SessionState.C1numEvenText;
                                eted.boolEven = SessionState.C1boolEven;
                            }
                            else
                            {
                                string[] a = Convert.ToString(flex[flex.Row, 2]).Trim().Split(Convert.ToChar("'"));
                                eted.fillChar = a[1];
                                eted.numEvenText = Convert.ToByte(a[2]);
                                // The left/right flag is not stored in column 2. It comes from
                                // whether column 1 reads 均等文字左.
                                eted.boolEven = Convert.ToBoolean(Convert.ToString(flex[flex.Row, 1]).Trim() == "均等文字左");
                            }
                            if (eted.ShowDialog(this) == DialogResult.OK)
                            {
                                 // After OK, column 1 is rewritten from boolEven, so the dialog
                                 // can switch a row between the left and right types.
                                 flex[flex.Row, 2] = "'" + eted.fillChar + "'" + Convert.ToString(eted.numEvenText);
                                 
                                if(eted.boolEven)//均等文字左のフラグ
                                {
                                    flex[flex.Row, 1] = "均等文字左";
                                }
                                else
                                {
                                    flex[flex.Row, 1] = "均等文字右";
                                }
                            }
                            eted.Dispose();
                            break;
                        // Any other type gets a message box, and its column 2 is cleared.
                        default:
                            mesBox.ShowBox("タイプがチェックMk、均等文字列以外です");
                            flex[flex.Row, 2]="";
                            break;
                       }
                       break;
                      // Column 7 is free question text, entered with the IME on. The result is
                      // written to the cell as returned and mirrored into textBox3.
                      case 7:
                        string jj = inputAnswer("質問", "質問は？", Convert.ToString(flex[flex.Row, 7]),ImeMode.On);
                        flex[flex.Row, 7] = jj;
                        textBox3.Text = Convert.ToString(flex[flex.Row, 7]);
                       break;
                      // The font editor first asks whether to list fixed-pitch fonts only. Yes
                      // limits the list, No shows every font, and any other answer disposes the
                      // FontDialog and returns without touching the cell.
                      case 8:
                        FontDialog fd = new FontDialog();
                        DialogResult drs = DialogResult.None;
                        
                          confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel,"フォント選択","均等幅フォントだけ表示しますか？");
                        drs=confirmDialog.ShowDialog();
                        // confirmDialog is a field. It is disposed right after ShowDialog because
                        // only the returned drs is needed afterwards.
                        if(confirmDialog!=null)confirmDialog.Dispose();
                       switch (drs)
                        {
                            case DialogResult.Yes:
                                fd.FixedPitchOnly = true;
                                break;
                            case DialogResult.No:
                                fd.FixedPitchOnly = false;
                                break;
                            default:
                                fd.Dispose();
                                return;
                        }
                        // Colour and effects are shown so that the colour and the underline and
                        // strikeout flags can be saved. Vertical fonts and the Apply button are
                        // left out.
                        fd.ShowColor = true;
                        fd.AllowVerticalFonts = false;
                        fd.ShowApply = false;
                        fd.ShowEffects = true;
                        fd.AllowSimulations = true;

                        // A blank cell opens the dialog with the session font name and size in
                        // regular style.
                        if (Convert.ToString(flex[flex.Row, 8]).Trim() == "")
                        {
                            Font newFont = new Font(SessionState.C1fontName, SessionState.C1fontSize, FontStyle.Regular);
                            fd.Font = newFont;
                       
                            // Any result other than Cancel is saved.
                            if (fd.ShowDialog() != DialogResult.Cancel)
                            {
                                string fontBL, fontIT, fontUL, fontSO;
                                if (fd.Font.Bold)
                                {
                                    fontBL = "BL";
                                }
                                else
                                {
                                    fontBL = "  ";
                                }
                                if (fd.Font.Italic)
                                {
                                    fontIT = "IT";
                                }
                                else
                                {
                                    fontIT = "  ";
                                }
                                if (fd.Font.Underline)
                                {
                                    fontUL = "UL";
                                }
                                else
                                {
                                    fontUL = "  ";
                                }
                                if (fd.Font.Strikeout)
                                {
                                    fontSO = "SO";
                                }
                                else
                                {
                                    fontSO = "  ";
                                }
                                // The saved format is Name_Size_R,G,B_BL_IT_UL_SO. Each style flag
                                // is either its two letters or two spaces, so all eight
                                // underscore-separated fields are always present. For example, a
                                // bold 12 pt black font gives "<name>_12_0,0,0_BL_  _  _  ".
                                flex[flex.Row, 8] = fd.Font.Name + "_" + Convert.ToString(fd.Font.Size) + "_" +
                                    Convert.ToString(fd.Color.R) + "," + Convert.ToString(fd.Color.G) + "," + Convert.ToString(fd.Color.B) +
                                    "_" + fontBL + "_" + fontIT + "_" + fontUL + "_" + fontSO;
                            }
                        }
                        else
                        {
                            // Only the name and size fields of the stored string are read back
                            // into the dialog, and the style starts as regular.
                            string[] a = Convert.ToString(flex[flex.Row, 8]).Split("_".ToCharArray());
                            Font newFont = new Font(a[0], Convert.ToSingle(a[1]), FontStyle.Regular);
                            fd.Font = newFont;
                           
                            if (fd.ShowDialog() != DialogResult.Cancel)
                            {
                                string fontBL, fontIT, fontUL, fontSO;
                                if (fd.Font.Bold)
                                {
                                    fontBL = "BL";
                                }
                                else
                                {
                                    fontBL = "  ";
                                }
                                if (fd.Font.Italic)
                                {
                                    fontIT = "IT";
                                }
                                else
                                {
                                    fontIT = "  ";
                                }
                                if (fd.Font.Underline)
                                {
                                    fontUL = "UL";
                                }
                                else
                                {
                                    fontUL = "  ";
                                }
                                if (fd.Font.Strikeout)
                                {
                                    fontSO = "SO";
                                }
                                else
                                {
                                    fontSO = "  ";
                                }
                                flex[flex.Row, 8] = fd.Font.Name + "_" + Convert.ToString(fd.Font.Size) + "_" +
                                    Convert.ToString(fd.Color.R) + "," + Convert.ToString(fd.Color.G) + "," + Convert.ToString(fd.Color.B) +
                                    "_" + fontBL + "_" + fontIT + "_" + fontUL + "_" + fontSO;
                            }
                        }
                        
                        // textBox3 shows the decoded cell whether or not the dialog was cancelled,
                        // so it reflects whatever the cell now holds.
                        fd.Dispose();
                        textBox3.Text = gridFontToText3(Convert.ToString(flex[flex.Row, 8]));
                        break;
                       // The pen editor starts from the stored cell or, when the cell is blank,
                       // from the SessionState pen defaults.
                       case 9:
                        penDialog pd = new penDialog();
                       if (Convert.ToString(flex[flex.Row, 9]).Trim() != "")
                       {
                           // Column 9 is stored as width_R,G,B_dash_radius, for example
                           // "0.5mm_0,0,0_Solid_0mm". Width and radius use explicit string
                           // conversions to and from C1.C1Preview.Unit. The dash name is written with
                           // Convert.ToString and read back through dashStylefromDash.
                           string[] a = Convert.ToString(flex[flex.Row, 9]).Trim().Split("_".ToCharArray());
                           pd.C1lfWidth = a[0];
                           string[] a2 = a[1].Split(",".ToCharArray());
                           // Color.FromArgb with three arguments gives an opaque colour, and each
                           // component must be 0 to 255.
                           pd.C1lfColor = Color.FromArgb(Convert.ToInt32(a2[0]), Convert.ToInt32(a2[1]), Convert.ToInt32(a2[2]));
                           pd.C1lfDashStyle = dashStylefromDash(a[2]);
                           pd.C1radius = a[3];
                       }
                       else
                       {
                           pd.C1lfWidth = SessionState.C1lfWidth;
                           pd.C1lfColor = SessionState.C1lfColor;
                           pd.C1lfDashStyle = SessionState.C1lfDashStyle;
                           pd.C1radius = SessionState.C1Radius;
                       }
                       if (pd.ShowDialog(this) == DialogResult.OK)
                       {
                           // The four fields are rejoined in the order the branch above splits
                           // them: width, R,G,B, dash and radius.
                           flex[flex.Row, 9] = pd.C1lfWidth + "_" + Convert.ToString(pd.C1lfColor.R) + "," +
                               Convert.ToString(pd.C1lfColor.G) + "," +
                               Convert.ToString(pd.C1lfColor.B) + "_" + Convert.ToString(pd.C1lfDashStyle) +
                               "_" + pd.C1radius;
                       }
                       pd.Dispose();
                       textBox3.Text = gridLineToText3(Convert.ToString(flex[flex.Row, 9]));
                       break;
                    // Column 10 is stored as lineSpacing_charSpacingmm_charWidth. For example,
                    // "2_0.5mm_100" gives line spacing 2, character spacing 0.5 and width 100.
                    case 10:
                       jikanDialog jd = new jikanDialog();
                       if (Convert.ToString(flex[flex.Row, 10]).Trim() == "")
                       {
                           jd.charSpacing = (float)SessionState.C1charSpacing.Value;
                           jd.charWidth = SessionState.C1charWidth;
                           jd.lineSpacing = SessionState.C1lineSpacing;
                       }
                       else
                       {
                           string[] a = Convert.ToString(flex[flex.Row, 10]).Trim().Split("_".ToCharArray());                         
                           jd.lineSpacing = Convert.ToInt32(a[0]);
                           // The character spacing is the text of the middle field before "mm",
                           // read as a float.
                           jd.charSpacing = Convert.ToSingle(a[1].Substring(0, a[1].IndexOf("mm")));
                           jd.charWidth = Convert.ToInt32(a[2]);
                       }                      
                       if (jd.ShowDialog(this) == DialogResult.OK)
                       {
                           // The "mm" suffix is written back with the spacing, so the branch above
                           // can cut it off again.
                           flex[flex.Row, 10] = jd.lineSpacing +"_"+jd.charSpacing+"mm_"+jd.charWidth;
                                                     
                        }
                       jd.Dispose();
                       textBox3.Text = gridCharToText3(Convert.ToString(flex[flex.Row, 10]));
                        break;
                    // The IME dialog's result is not checked. The chosen mode name decides which
                    // single marker character column 12 gets.
                    case 12:
                        IME ime = new IME();
                        ime.ShowDialog();
                        // 日本語入力indicator
                        switch (ime.IMEModeNo)
                        {
                            case "On":
                                flex[flex.Row, 12] = "○";
                                break;

                            case "Off":
                                flex[flex.Row, 12] = "Ｘ";//(全角のX)
                                break;

                            case "Hiragana":
                                flex[flex.Row, 12] = "あ";
                                break;

                            case "Katakana":
                                flex[flex.Row, 12] = "ア";
                                break;

                            // The mode name is matched exactly as spelled here.
                            case "KatakanaHalft":
                                flex[flex.Row, 12] = "ｱ";
                                break;

                            case "AlphaFull":
                                flex[flex.Row, 12] = "Ａ";//(全角のA)

                                break;

                            case "Alpha":
                                flex[flex.Row, 12] = "a";
                                break;

                            case "No":
                                flex[flex.Row, 12] = "Ｎ";//(全角のN)
                                break;

                            // Unknown mode names get ○, the same marker as "On".
                            default:
                                flex[flex.Row, 12] = "○";
                                break;
                        }
                        ime.Dispose();
                        break;
                       // Column 13 takes a page number, offered with a default of "1". Per the
                       // prompt, 0 means the page at run time.
                       case 13:
                            string aa = inputAnswer("ページ番号は？(0:実行時のページ)", "ページ設定", "1");
                            int i;
                       try
                       {
                           // The text must parse as an Int16. Non-numeric text or a value outside
                           // that range shows a message and leaves the cell unchanged.
                           i = Convert.ToInt16(aa.Trim());
                           
                       }
                       catch
                       {
                           System.Windows.Forms.MessageBox.Show("設定された値が数値では有りません。");
                           return;
                       }
                       // The page must lie from 0 to SessionState.lastPage + 1. Otherwise a
                       // message is shown and the cell is not written.
                       if (i < 0 || i > SessionState.lastPage + 1)
                       {
                           System.Windows.Forms.MessageBox.Show("設定されたページ番号が最大ページ番号を超えています。");
                           return;
                       }
                       // The typed text is stored as entered, not the parsed number. The page step
                       // at the top of the Shift branch reads it back on the next Shift-click.
                       flex[flex.Row, 13] = aa;
                       break;
                }
            }
            else
            {
                // A plain click on columns 7 to 11 shows that cell in textBox3. Font, line and
                // spacing strings are decoded by their gridXxxToText3 helpers, while question and
                // Excel cells are shown as they are.
                switch (flex.Col)
                {
                    case 7:
                        textBox3.Text = Convert.ToString(flex[flex.Row, 7]);
                        break;
                    case 8:
                        textBox3.Text = gridFontToText3(Convert.ToString(flex[flex.Row, 8]));
                        break;
                    case 9:
                        textBox3.Text = gridLineToText3(Convert.ToString(flex[flex.Row, 9]));
                        break;
                    case 10:
                        textBox3.Text = gridCharToText3(Convert.ToString(flex[flex.Row, 10]));
                        break;
                    case 11:
                        textBox3.Text = Convert.ToString(flex[flex.Row, 11]);
                        break;
                }
                // setPreRenderValue runs before SessionState.flexX and flexY are read for the
                // scroll point.
                setPreRenderValue();
                preview.BringToFront();
                PointF pt = new PointF();
                // The formula is the same as the Shift branch uses for columns 3 and 4, but with
                // the session coordinates. For example, flexX = 10 gives X = 0.
                pt.X = (SessionState.flexX - 10) * -3.78f;
                pt.Y = (SessionState.flexY - 10) * -3.78f
                    - preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137;
                preview.c1PrintPreviewControl1.PreviewPane
                    .PreviewScrollPosition = pt;
            }
        }




        /// <summary>
        /// Turns a 1-based check-mark number into its character, in the same order as the "xレo*○"
        /// string the grid editor uses. For example, 2 gives "レ", and any number outside 1 to 5
        /// gives an empty string.
        /// </summary>
        private string toCheckChar(int i)
        {
            switch (i)
            {
                case 1:
                    return "x";
                case 2:
                    return "レ";
                case 3:
                    return "o";
                case 4:
                    return "*";
                case 5:
                    return "○";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns "No" for an empty or whitespace-only string and "Yes" for anything else. The
        /// argument must not be null, because Trim is called on it.
        /// </summary>
        private string toTrueFalse(string jj)
        {
            if (jj.Trim() == "")
                return "No";
            else
                return "Yes";
        }

        /// <summary>
        /// Empties the Windows clipboard when the button is clicked.
        /// </summary>
        private void btnClearClip(object sender, System.EventArgs e)
        {

            
            System.Windows.Forms.Clipboard.Clear();
        }

    }
}
