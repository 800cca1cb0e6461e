/*
 * Saves the macro grid to a pipe-separated .C1M text file and loads it back, one grid row per
 * line, using code page 932 (Shift_JIS) both ways. Grid row 0 holds the headers and rows 1 onward
 * hold the records. Columns 1 to 13 map to the fields in order, and the load handler fills the
 * grid in the same order the save handler wrote it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Management;

using C1.C1Preview;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.C1Excel;
using System.IO;

namespace PdfXpsDocMaker
{
    public partial class Form1 : Form
    {
        // マクロセーブ
        private void btnMacroSave(System.Object sender, System.EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = AppPaths.GetAppPath();
            sfd.Filter = "C1M file (*.C1M) |*.C1M";
            sfd.Title = "Macroセーブ";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;
            if(sfd.ShowDialog() == DialogResult.OK){
                String file = sfd.FileName;
                // The .C1M extension is forced even if the user typed another one, so saving to
                // "a.txt" writes "a.C1M".
                file = Path.ChangeExtension(file, ".C1M");
                // The false argument overwrites any existing file. The encoding must match the one
                // the load handler reads with.
                using(System.IO.StreamWriter strm = new System.IO.StreamWriter(file, false, Encoding.GetEncoding(932))){
                int i = 1;
                // Rows are written while this row or the next has a type, so one blank row inside
                // the list is saved as an empty record, and two blank rows in a row end the file.
                // The last row of the grid has no next row, and the grid's end also ends the file.
                while(i < flex.Rows.Count && (Convert.ToString(flex[i,1]).Trim() != "" || (i + 1 < flex.Rows.Count && Convert.ToString(flex[i+1,1]).Trim() != ""))){
                    // This writes back into the grid, not just the file, so saving also fills an
                    // empty page column with "1", including on blank separator rows.
                    if(Convert.ToString(flex[i, 13]).Trim() == "")flex[i, 13] = "1";
                    // Each line gets 13 fields and 12 separators. A blank row becomes twelve '|'
                    // followed by "1", which splits back into 13 fields on load.
                    String sOut = Convert.ToString(flex[i, 1]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 2]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 3]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 4]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 5]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 6]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 7]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 8]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 9]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 10]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 11]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 12]) + "|";
                    sOut = sOut + Convert.ToString(flex[i, 13]);
                    strm.WriteLine(sOut);
                    i += 1;
                }
                strm.Close();
                }
                mesBox.ShowBox("セーブしました。");
            }
            sfd.Dispose();
        }
        // マクロロード
        private void btnMacroLoad(System.Object sender, System.EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = AppPaths.GetAppPath();
            ofd.Filter = "C1M file (*.C1M) |*.C1M";
            ofd.Title = "Macroロード";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            if(ofd.ShowDialog() == DialogResult.OK){
                String file = ofd.FileName;
                // The extension is forced here too, so the file actually read is the .C1M one next
                // to the chosen name.
                file = Path.ChangeExtension(file, ".C1M");
                // Clearing content also empties the header row, so the headers are written again
                // below before the records are filled in.
                flex.Clear(ClearFlags.Content);
                flex[0, 1] = "タイプ";
                flex[0, 2] = "均等字数";
                flex[0, 3] = "左上X";
                flex[0, 4] = "左上Y";
                flex[0, 5] = "右下X";
                flex[0, 6] = "右下Y";
                flex[0, 7] = "質問";
                flex[0, 8] = "フォント";
                flex[0, 9] = "線スタイル";
                flex[0,10] = "行間字間字幅";
                flex[0,11] = "セル位置";
                flex[0,12] = "漢";
                flex[0,13] = "Pg";
                System.IO.StreamReader strm = new StreamReader(file, Encoding.GetEncoding(932));
                int i = 1;
                // Peek returns -1 at the end of the stream, so every line is read, including the
                // blank records that saving produced.
                while(strm.Peek() > -1){
                    String s = strm.ReadLine();
                    String[] sout = s.Split('|');
                    // Files with 13 fields fill columns 1 to 13, and older 12-field files are
                    // still accepted: they have no page column, which is set to "0" (the page
                    // shown at run time).
                    if(sout.Length == 13){
                        for(int j=0; j<13; j++)flex[i, j+1] = sout[j];
                    }
                    if(sout.Length == 12){
                        for(int j=0; j<12; j++){
                            flex[i, j+1] = sout[j];
                            flex[i, 13] = "0";
                        }
                    }
                    // The row advances for every line. A line with neither 12 nor 13 fields still
                    // takes a row, which stays empty after the clear.
                    i += 1;
                }
                strm.Close();
                mesBox.ShowBox("ロードしました。");
                // Moves the grid cursor to the first data row.
                flex.Row = 1;
            }
            ofd.Dispose();
        }
    }
}
