/*
 * Runs a single row of a macro table in the flex grid against a print preview document. Column 1
 * of the row names an action: aligned or vertical text, padded even text, rich text, a clipboard
 * image, a check mark, a line, a rectangle or an ellipse. Most actions validate the row and load
 * its area and style into static SessionState fields through helpers such as setRenderValue and
 * setFontChar. Then, usually after a text dialog or a Yes/No confirmation, they add a C1 render
 * object to preview.c1PrintDocument1 and call Generate. Drawing actions share one page rule built
 * on macroPage, lastPage, posPage and RenderNumAdd. On success the grid cursor moves to the next
 * row, so repeated calls step through the macro.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.Schema;
using C1.Win.C1FlexGrid;
using System.Drawing;
using System.Windows.Documents;
using C1.C1Preview;
using C1.C1Excel;
using System.Drawing.Imaging;

namespace PdfXpsDocMaker
{
    public partial class Form1 : Form
    {

 
        #region " Event Procedures (General) "

       /// <summary>
       /// Handles the macro row at flex.Row. Column 1 picks the action, column 7 supplies the
       /// prompt shown in dialogs, column 12 holds an IME symbol and column 13 the page. An action
       /// that completes regenerates the preview and moves the grid to column 3 of the next row. A
       /// cancelled or invalid row clears SessionState.execFlag and returns; some of those paths
       /// also advance the row so the macro can move past it.
       /// </summary>
       private void oneLine(object sender, EventArgs e)
        {
            // Rows below 1 are never read as macro rows; the cursor is moved to row 1 before any
            // column is read.
            if (flex.Row < 1) flex.Row = 1;
            // execFlag stays true while the row runs, and the end of the handler and the cancel
            // paths set it back to false. previewFlag is set false here and is not restored
            // anywhere in this handler.
            SessionState.execFlag = true;
            SessionState.previewFlag = false; // Preview抑止

            // 出力帳票枚数取得
            try
            {
                // Column 13 holds a 1-based page number, while macroPage is 0-based: "3" gives 2.
                // A cell holding 0, or a null cell that Convert.ToInt32 turns into 0, gives -1,
                // which the placement code below treats as the page now shown in the preview.
                SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
            }
            catch
            {
                // Text that is not an integer lands here. The message names the row, macroInit is
                // called, and the handler leaves without running the row or touching the scroll
                // position.
                MessageBox.Show("Page欄の設定が違います。" + Convert.ToString(flex.Row) + "行");
                macroInit();
                return;
            }
            //スクロール位置確認
            PointF b1 = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;

            // flexX and flexY are read right after this call to aim the preview at the row's
            // position. The scroll position saved just above is put back at the end of the
            // handler, but only when the switch exits by break. Each return inside the switch
            // leaves the pane where the next lines move it.
            setPreRenderValue();
            PointF sp = new PointF();
            // Example: flexX 60 gives (60 - 10) * -3.78 = -189, so positions right of 10 give
            // negative offsets.
            sp.X = (SessionState.flexX - 10) * -3.78f;
            // The page term shifts the offset by whole pages. Example: flexY 110 with StartPageIdx
            // 2 gives (110 - 10) * -3.78 - 2 * 1137 = -378 - 2274 = -2652.
            sp.Y = (SessionState.flexY - 10) * -3.78f - preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137;
             
             // The pane is moved before any dialog opens, so the target spot is on screen while
             // the user answers.
             preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = sp;
             // Preview抑止 ON
             SessionState.execFlag = true;

            // Column 1 selects the action by exact text. A label matching no case falls through to
            // the end of the handler, which clears execFlag and restores the scroll but does not
            // advance the row.
            switch (Convert.ToString(flex[flex.Row, 1]))
            {
                // The three horizontal text cases share one pattern: validate, set font and area,
                // turn the area into millimetre strings, prompt for text, then pass it to
                // RenTextMacro. Only the second argument differs: 0 here, 1 for the middle case
                // and 2 for the right case.
                case "文字列左":
                    {
                        //中央寄せ、均等配置右寄せフラグクリア
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        // The width and height below are computed from RenderX, RenderX2, RenderY
                        // and RenderY2 after these two calls, so they must run first.
                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        //文字入力ダイアログ
                        richDialog rd = new richDialog();
                        // The prompt text shown in the dialog comes from column 7 of the same row.
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        // A null cell, or a symbol matching no case, leaves rd.imm as the dialog
                        // already had it.
                        switch ((string)flex[flex.Row, 12])
                        {
                            // "○" turns the IME on and "Ｘ" turns it off; the other symbols pick a
                            // specific input mode, and "Ｎ" leaves the IME uncontrolled.
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "Ｘ":
                                rd.imm = ImeMode.Off;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "ｱ":
                                rd.imm = ImeMode.KatakanaHalf;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            case "a":
                                rd.imm = ImeMode.Alpha;
                                break;
                            case "Ｎ":
                                rd.imm = ImeMode.NoControl;
                                break;
                        }
                        // richStyle 11 is passed by every plain-text case in this handler; only
                        // the rich text case passes 12.
                        rd.richStyle = 11;
                        // Only Cancel stops the row; any other dialog result goes on to render.
                        if (rd.ShowDialog(this) == DialogResult.Cancel)
                        {
                            SessionState.execFlag = false;
                            return;
                        }
                        // execStr keeps the dialog text exactly as returned, before any rendering.
                        SessionState.execStr = rd.rtfMacroText;
                        RenTextMacro(rd.rtfMacroText, 0, 0);
                        // Generate rebuilds the preview document so the new element appears before
                        // the cursor moves on.
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        // Moving to the next row and column 3 sets the grid up for the next call
                        // of this handler.
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }
                // Same steps as the left-aligned case; only the RenTextMacro mode changes, to 1.
                case "文字列中":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; } // 中央寄せ、均等配置フラグクリア

                        setFontChar();
                        setRenderValue();

                        // mm単位であることが必須 インチ単位が入っていると次の計算でエラーになるのを防ぐ
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        //文字入力ダイアログ
                        richDialog rd = new richDialog();
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "Ｘ":
                                rd.imm = ImeMode.Off;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "ｱ":
                                rd.imm = ImeMode.KatakanaHalf;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            case "a":
                                rd.imm = ImeMode.Alpha;
                                break;
                            case "Ｎ":
                                rd.imm = ImeMode.NoControl;
                                break;
                        }
                        rd.richStyle = 11;
                        if (rd.ShowDialog(this) == DialogResult.Cancel)
                        {
                            SessionState.execFlag = false;
                            return;
                        }

                        SessionState.execStr = rd.rtfMacroText;
                        // Mode 1 with a third argument of 0, the same third argument the left and
                        // right cases pass.
                        RenTextMacro(rd.rtfMacroText, 1, 0);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }

                // Vertical text is built as two strings. One holds a character per line. The other
                // holds, at the same positions, replacement characters for those found in
                // ZenSourceChars. Both are passed to RenTextMacro.
                case "縦一行":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }
                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        //文字入力ダイアログ
                        richDialog rd = new richDialog();

                        // Only four symbols are mapped here. Any other value, including "Ｘ" or an
                        // empty cell, turns the IME on.
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            default:                               
                                rd.imm = ImeMode.On;
                                break;
                        }

                        rd.richStyle = 11;
                        // The prompt is set after the IME mapping here, which makes no difference
                        // because both are read only when the dialog opens.
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        if (rd.ShowDialog(this) == DialogResult.Cancel) { SessionState.execFlag = false; return; }

                        //文章を一行毎に分割 
                        string me = rd.rtfMacroText.Trim();
                        int length1 = me.Length;
                        // izen is a one-row grid. It is first filled with full-width spaces, then
                        // each position is overwritten with the character at the same index of
                        // hanToZen's result.
                        char[,] izen = new char[1, length1];
                        int i = 0;
                        while (i < length1)
                        { izen[0, i] = Convert.ToChar("　"); i = i + 1; }
                        i = 0;
                        while (i < length1)
                        {
                            // hanToZen is applied to the whole text on every pass, and one
                            // character is taken at index i. Its result must therefore be at least
                            // as long as me.
                            izen[0, i] = Convert.ToChar(hanToZen(me).Substring(i, 1));
                            i = i + 1;
                        }
                        ofRich1 = new char[me.Length * 2]; // charに\rが入るので、2倍の要素数の配列が必要
                        ofRich2 = new char[me.Length];
                        int j;
                        // Character j goes to index 2j and a carriage return to 2j+1. A
                        // three-character text c0 c1 c2 becomes c0 \r c1 \r c2 \r, one character
                        // per line.
                        for (j = 0; j < me.Length; j++)
                        {
                            ofRich1[2 * j] = izen[0, j];
                            ofRich1[2 * j + 1] = '\r';
                            // A character found in ZenSourceChars is blanked with a full-width
                            // space in this string. Its line stays empty here and it is drawn
                            // through ofRich2 instead.
                            for (i = 0; i < ZenSourceChars.Length; i++)
                            {
                                if (izen[0, j] == ZenSourceChars[i]) ofRich1[2 * j] = '　';
                            }
                        }
                        for (j = 0; j < me.Length; j++)
                        {
                            ofRich2[j] = '　';
                            for (i = 0; i < ZenSourceChars.Length; i++)
                            {
                                // The inner loop does not stop at a match, so a character listed
                                // twice in ZenSourceChars takes the target of its later index.
                                if (izen[0, j] == ZenSourceChars[i]) ofRich2[j] = ZenTargetChars[i];
                            }
                        }
                        // Both strings use mode 5 and differ only in the third argument: 1 for the
                        // line-broken column and 3 for the substituted characters. ofRich1 and
                        // ofRich2 are form fields and keep these arrays after the call.
                        RenTextMacro(new string(ofRich1), 5, 1);
                        RenTextMacro(new string(ofRich2), 5, 3);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        // C1alignment is reset to 0 after a vertical row. Unlike the horizontal
                        // cases, execStr is not set here.
                        SessionState.C1alignment = 0;
                        break;
                    }

                // Identical to the vertical case above, except that both RenTextMacro calls
                // receive mode 6 instead of 5.
                case "縦一行下揃":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        //文字入力ダイアログ
                        richDialog rd = new richDialog();
                        // As in the other vertical case, any symbol other than these four turns
                        // the IME on.
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            default:
                                rd.imm = ImeMode.On;
                                break;
                        }
                        rd.richStyle = 11;
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        if (rd.ShowDialog(this) == DialogResult.Cancel) { SessionState.execFlag = false; return; }

                        //文章を一行毎に分割 
                        string me = rd.rtfMacroText.Trim();
                        // Empty text after trimming gives empty arrays here as well.
                        int length1 = me.Length;
                        char[,] izen = new char[1, length1];
                        int i = 0;
                        while (i < length1)
                        { izen[0, i] = Convert.ToChar("　"); i = i + 1; }
                        i = 0;
                        while (i < length1)
                        {
                            izen[0, i] = Convert.ToChar(hanToZen(me).Substring(i, 1));
                            i = i + 1;
                        }
                        ofRich1 = new char[me.Length * 2]; // charに\rが入るので、2倍の要素数の配列が必要
                        ofRich2 = new char[me.Length];
                        int j;
                        // Same layout as before: character j at 2j, a carriage return at 2j+1, and
                        // characters in ZenSourceChars blanked.
                        for (j = 0; j < me.Length; j++)
                        {
                            ofRich1[2 * j] = izen[0, j];
                            ofRich1[2 * j + 1] = '\r';
                            for (i = 0; i < ZenSourceChars.Length; i++)
                            {
                                if (izen[0, j] == ZenSourceChars[i]) ofRich1[2 * j] = '　';
                            }
                        }
                        // Same substitution string as before, with the later match winning for
                        // duplicated source characters.
                        for (j = 0; j < me.Length; j++)
                        {
                            ofRich2[j] = '　';
                            for (i = 0; i < ZenSourceChars.Length; i++)
                            {
                                if (izen[0, j] == ZenSourceChars[i]) ofRich2[j] = ZenTargetChars[i];
                            }
                        }
                        // Mode 6 with third arguments 1 and 3, matching the pairing of the mode 5
                        // case.
                        RenTextMacro(new string(ofRich1), 6, 1);
                        RenTextMacro(new string(ofRich2), 6, 3);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        SessionState.C1alignment = 0;
                        break;
                    }

                // Same steps as the left-aligned case with RenTextMacro mode 2.
                case "文字列右":
                    {
                        //中央寄せ、均等配置右寄せフラグクリア

                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        //文字入力ダイアログ
                        richDialog rd = new richDialog();
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "Ｘ":
                                rd.imm = ImeMode.Off;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "ｱ":
                                rd.imm = ImeMode.KatakanaHalf;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            case "a":
                                rd.imm = ImeMode.Alpha;
                                break;
                            case "Ｎ":
                                rd.imm = ImeMode.NoControl;
                                break;
                        }
                        // The prompt is set after the IME mapping, which makes no difference to
                        // the dialog.
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        rd.richStyle = 11;
                        if (rd.ShowDialog(this) == DialogResult.Cancel) { SessionState.execFlag = false; return; }

                        SessionState.execStr = rd.rtfMacroText;
                        // Mode 2 with a third argument of 0.
                        RenTextMacro(rd.rtfMacroText, 2, 0);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }
                // Fits the text into a fixed number of slots for RenEvenTextMacro. The text is
                // padded on the right with the fill character up to the slot count, then cut to
                // exactly that count.
                case "均等文字左":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        // A blank column 2 clears execFlag and returns without advancing the row.
                        if (Convert.ToString(flex[flex.Row, 2]).Trim() == "") { SessionState.execFlag = false; return; }
                        // Column 2 is split on apostrophes. Part 1 is the fill character and part
                        // 2 is the slot count, so the value must hold at least two apostrophes.
                        // With fewer, the row is left like a blank one.
                        string[] initValue = Convert.ToString(flex[flex.Row, 2]).Trim().Split(Convert.ToChar("'"));
                        // Example: "x'*'5" splits into "x", "*" and "5"; part 0 is not read here.
                        // A value with one apostrophe, such as "'*", gives two parts and the row
                        // is left.
                        if (initValue.Length < 3 || initValue[2] == "" || initValue[1] == "") { SessionState.execFlag = false; return; }
                        // 第２、等分割最大個数
                        SessionState.M1fillChar = initValue[1];
                        // Convert.ToByte limits the slot count to 0 through 255. Text outside that
                        // range, or text that is not a number, throws from this line.
                        SessionState.M1numEvenText = Convert.ToByte(initValue[2]);

                        richDialog rd = new richDialog();
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "Ｘ":
                                rd.imm = ImeMode.Off;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "ｱ":
                                rd.imm = ImeMode.KatakanaHalf;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            case "a":
                                rd.imm = ImeMode.Alpha;
                                break;
                            case "Ｎ":
                                rd.imm = ImeMode.NoControl;
                                break;
                        }
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        rd.richStyle = 11;
                        // After the dialog, text "ABC" with fill "*" and count 5 becomes "ABC**",
                        // and "ABCDEFG" is cut to "ABCDE". A count of 0 gives an empty string.
                        if (rd.ShowDialog(this) == DialogResult.Cancel) { SessionState.execFlag = false; return; }

                        //均等配置時には「"' "Arial,均等文字数 で指定」左寄に、指定欄まで充填
                        string me = rd.rtfMacroText.Trim().PadRight(Convert.ToInt32(SessionState.M1numEvenText), Convert.ToChar(SessionState.M1fillChar));
                        // fillCharは全角を入力できないことに注意
                        me = me.Substring(0, SessionState.M1numEvenText);
                        // execStr gets the dialog text as typed, not the padded and cut string.
                        SessionState.execStr = rd.rtfMacroText;

                        // setRenderValue runs a second time here. The width and height are
                        // recomputed from its result before RenEvenTextMacro draws the padded
                        // string.
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";
                        RenEvenTextMacro(me);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }
                // Like the left-fitted case, but the text is padded on the left, so the fill
                // characters come before it.
                case "均等文字右":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        if (Convert.ToString(flex[flex.Row, 2]).Trim() == "") { SessionState.execFlag = false; return; }

                        string[] initValue = Convert.ToString(flex[flex.Row, 2]).Trim().Split(Convert.ToChar("'"));
                        // Same rule as before: at least two apostrophes with a non-empty fill part
                        // and a non-empty count part, or the row is left.
                        if (initValue.Length < 3 || initValue[2] == "" || initValue[1] == "") { SessionState.execFlag = false; return; }
                        //第２、等分割最大個数
                        SessionState.M1fillChar = initValue[1];
                        // The count again goes through Convert.ToByte, so it must be 0 to 255.
                        SessionState.M1numEvenText = Convert.ToByte(initValue[2]);

                        richDialog rd = new richDialog();
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "Ｘ":
                                rd.imm = ImeMode.Off;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "ｱ":
                                rd.imm = ImeMode.KatakanaHalf;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            case "a":
                                rd.imm = ImeMode.Alpha;
                                break;
                            case "Ｎ":
                                rd.imm = ImeMode.NoControl;
                                break;
                        }
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        rd.richStyle = 11;
                        // After the dialog, text "ABC" with fill "*" and count 5 becomes "**ABC".
                        // Longer text is still cut from its start: "ABCDEFG" gives "ABCDE",
                        // keeping the first characters, not the last.
                        if (rd.ShowDialog(this) == DialogResult.Cancel) { SessionState.execFlag = false; return; }

                        //均等配置時には「"' "Arial,均等文字数 で指定」右寄に、指定欄まで充填
                        string me = rd.rtfMacroText.Trim().PadLeft(Convert.ToInt32(SessionState.M1numEvenText), Convert.ToChar(SessionState.M1fillChar));
                        // fillCharは全角を入力できないことに注意
                        me = me.Substring(0, SessionState.M1numEvenText);

                        // As in the left case, execStr holds the raw dialog text.
                        SessionState.execStr = rd.rtfMacroText;

                        // The area is read again after the dialog, and width and height are
                        // rebuilt from it.
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        RenEvenTextMacro(me);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }

                // Rich text uses the same validation, area and IME steps. The dialog runs with
                // richStyle 12, and its text goes to RenRichText with no padding or splitting.
                case "リッチテキスト":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        //文字入力ダイアログ
                        richDialog rd = new richDialog();
                        switch ((string)flex[flex.Row, 12])
                        {
                            case "○":
                                rd.imm = ImeMode.On;
                                break;
                            case "Ｘ":
                                rd.imm = ImeMode.Off;
                                break;
                            case "あ":
                                rd.imm = ImeMode.Hiragana;
                                break;
                            case "ア":
                                rd.imm = ImeMode.Katakana;
                                break;
                            case "ｱ":
                                rd.imm = ImeMode.KatakanaHalf;
                                break;
                            case "Ａ":
                                rd.imm = ImeMode.AlphaFull;
                                break;
                            case "a":
                                rd.imm = ImeMode.Alpha;
                                break;
                            case "Ｎ":
                                rd.imm = ImeMode.NoControl;
                                break;
                        }
                        rd.question = Convert.ToString(flex[flex.Row, 7]);
                        rd.richStyle = 12;
                        if (rd.ShowDialog(this) == DialogResult.Cancel) { SessionState.execFlag = false; return; }

                        SessionState.execStr = rd.rtfMacroText;
                        // RenRichText receives the whole dialog text, the same string stored in
                        // execStr.
                        RenRichText(rd.rtfMacroText);
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }

                // Places the clipboard image in the row's area. The clipboard is checked before
                // the row is validated.
                case "クリップ画像":
                    {
                        // With no image on the clipboard the row is skipped and the cursor
                        // advances, so a running macro can move past it.
                        if (Clipboard.ContainsImage() == false)
                        {
                            mesBox.ShowBox("ClipBoard にイメージデータが存在しません。");
                            SessionState.execFlag = false;
                            flex.Row += 1;
                            return;
                        }
                        // The clipboard is checked first, so a row that fails this validation but
                        // has no clipboard image still advances.
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        // 画像挿入
                        RenderImage MyImage = new RenderImage();

                        // The clipboard image is cast to Bitmap and goes through OutImage; the
                        // image the render object receives is OutImage's result.
                        Bitmap clipBitmap = (Bitmap)Clipboard.GetImage();

                        MyImage.Image = OutImage(clipBitmap);
                        MyImage.X = SessionState.RenderX;
                        MyImage.Y = SessionState.RenderY;
                        MyImage.Height = SessionState.RenderHeight;
                        MyImage.Width = SessionState.RenderWidth;
                        // renderType names the element kind for RenderNumAdd. In this handler,
                        // RenderNumAdd is called right after each Add to or Insert into the
                        // document body.
                        SessionState.renderType = "画像フィルタ範囲";
                        // Placement rule shared by every drawing case below. macroPage -1 targets
                        // the page now shown in the preview; any other value targets that page.
                        // When the target equals lastPage the element is appended. Otherwise it is
                        // inserted at the index posPage returns, and RenderNumAdd receives that
                        // index too. Example: page "3" gives macroPage 2. With lastPage 2 the
                        // element is appended, with lastPage 4 it is inserted at posPage(2), and
                        // with lastPage 1 the row is rejected.
                        if (SessionState.macroPage == -1) // 画像は-1設定
                        {
                            if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                            {
                                // Appending puts the element at the end of the body, on the last
                                // page.
                                preview.c1PrintDocument1.Body.Children.Add(MyImage);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                // posPage turns the page index into a position in Body.Children,
                                // so the element lands among that page's children.
                                int ar = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, MyImage);  //再レンダリングの手段として1行追加
                                // Passing ar keeps RenderNumAdd's record in step with the
                                // insertion point.
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        else
                        {
                            // An explicit page number is compared with lastPage directly.
                            if (SessionState.macroPage == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(MyImage);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                // A page after lastPage cannot be placed. The message names the
                                // row, macroInit is called, and the handler returns before
                                // Generate and without restoring the scroll.
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                // Insertion for an explicit page before the last one uses that
                                // page's position from posPage.
                                int ar = posPage(SessionState.macroPage);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, MyImage);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }

                // Places a 10 mm square mark at the millimetre position in columns 3 and 4 after a
                // Yes/No confirmation. It calls neither checkFlexValue nor setFontChar nor
                // setRenderValue; all its geometry comes from the row.
                case "チェックＭｋ":
                    {
                        DialogResult q2 = DialogResult.None;
                        // The dialog shows column 7 as its message, and its result is read before
                        // the dialog is disposed.
                        confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "チェックＭｋ", Convert.ToString(flex[flex.Row, 7]));
                        q2 = confirmDialog.ShowDialog();
                        confirmDialog.Dispose();

                        // Only No skips the row, and the row advances so the macro moves on. Any
                        // other result continues.
                        if (q2 == DialogResult.No)
                        {
                            SessionState.execFlag = false;
                            flex.Row += 1;
                            return;
                        }
                        // Example: columns 3 and 4 holding "30" and "45" give RenderX 30mm and
                        // RenderY 45mm.
                        SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                        SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                        // The far corner is set 10 mm beyond the start on each axis, giving 40mm
                        // and 55mm for the example above.
                        SessionState.RenderX2 = (SessionState.RenderX.Value + 10).ToString() + "mm";
                        SessionState.RenderY2 = (SessionState.RenderY.Value + 10).ToString() + "mm";
                        // Width and height are fixed, whatever the area columns used by other
                        // actions hold.
                        SessionState.RenderWidth = "10mm";
                        SessionState.RenderHeight = "10mm";
                        RenderText word = new RenderText();
                        // メモ：ダイアログでチェックを選んだら、文字に変えるというやり方で実装
                        try
                        {
                            // The first character of column 2 picks the mark by its position in
                            // "xレo*○", giving 1 to 5. A character not in the list gives 0, and the
                            // row is left without placing anything. An empty column
                            // makes Substring throw, and the catch leaves quietly with the flag
                            // cleared.
                            SessionState.M1checkmark = "xレo*○".IndexOf(Convert.ToString(flex[flex.Row, 2]).Substring(0, 1)) + 1; //"xレo*○"の何番目か取得
                        }
                        catch
                        { SessionState.execFlag = false; return; }  // 何も書いてないとFLEXエラーになって落ちちゃうんだ、戻してやらないと
                        if (SessionState.M1checkmark == 0) { SessionState.execFlag = false; return; }

                        string[] initValue = Convert.ToString(flex[flex.Row, 2]).Split(',');
                        // Column 2 must also carry the font size after a comma, as in "x,12".
                        // Without a comma or a size the row is left as above.
                        float fsize;
                        // Example: "レ,14" gives mark 2 and size 14. A missing size part or text
                        // that is not a number throws inside the try, and the row is left with
                        // execFlag cleared.
                        try { fsize = Convert.ToSingle(initValue[1]); }
                        catch { SessionState.execFlag = false; return; }
                        // Marks 1 and 2 set a Wingdings 2 font built with character set 1 and draw
                        // the letters O and P. Marks 3 to 5 set only the size and bold flag on the
                        // style and draw the plain characters.
                        switch (SessionState.M1checkmark)
                        {
                            case 1:
                                Font f1 = new Font("Wingdings 2", fsize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                word.Style.Font = f1;
                                word.Text = "O";
                                break;
                            case 2:
                                Font f2 = new Font("Wingdings 2", fsize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                word.Style.Font = f2;
                                word.Text = "P"; //レ
                                break;
                            case 3:
                                Font f3 = new Font("MS ゴシック", fsize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                f3.Dispose();
                                word.Style.FontSize = fsize;
                                word.Style.FontBold = true;
                                word.Text = "o";
                                break;
                            case 4:
                                Font f4 = new Font("MS ゴシック", fsize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                f4.Dispose();
                                word.Style.FontSize = fsize;
                                word.Style.FontBold = true;
                                word.Text = "*";
                                break;
                            case 5:
                                Font f5 = new Font("MS ゴシック", fsize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                f5.Dispose();
                                word.Style.FontSize = fsize;
                                word.Style.FontBold = true;
                                word.Text = "○";
                                break;
                        }
                        // Position and size come from the values set above, so every mark occupies
                        // a 10 mm square.
                        word.X = SessionState.RenderX;
                        word.Y = SessionState.RenderY;
                        word.Width = SessionState.RenderWidth;
                        word.Height = SessionState.RenderHeight;

                        // Each mark value has its own fixed label, recorded through renderType by
                        // RenderNumAdd.
                        switch(SessionState.M1checkmark)
                        {
                            case 1:
                                SessionState.renderType="チェック　　　ｘ ";
                                break;
                            case 2:
                                SessionState.renderType="チェック　　　レ";
                                break;
                            case 3:
                                SessionState.renderType="チェック　　　ｏ ";
                                break;
                            case 4:
                                SessionState.renderType="チェック　　　＊ ";
                                break;
                            case 5:
                                SessionState.renderType="チェック　　　○";
                                break;
                        }
                        // Same placement rule as the image case: -1 uses the shown page, and other
                        // values use the page from column 13.
                        if (SessionState.macroPage == -1)
                        {
                            if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(word);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                // Insertion into the shown page uses that page's body position
                                // from posPage.
                                int ar = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, word);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        else
                        {
                            if (SessionState.macroPage == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(word);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                int ar = posPage(SessionState.macroPage);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, word);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        // Regenerates only after the mark has been added or inserted; the
                        // rejected-page paths return before this.
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }
                // Draws a line across the area box after a Yes/No confirmation. The area comes
                // from setRenderValue, and a row that fails checkFlexValue returns before the
                // dialog appears.
                case "直線":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        DialogResult q3 = DialogResult.None;
                        confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "直線", Convert.ToString(flex[flex.Row, 7]));
                        q3 = confirmDialog.ShowDialog();
                        confirmDialog.Dispose();

                        // As with the check mark, only No skips the row and advances it.
                        if (q3 == DialogResult.No)
                        {
                            SessionState.execFlag = false;
                            flex.Row += 1;
                            return;
                        }
                        // Width, colour and dash style come from the SessionState line fields as
                        // they stand when this row runs; the row sets none of them here.
                        LineDef myLine = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);
                        RenderLine RL = new RenderLine();
                        RL.X = SessionState.RenderX;
                        RL.Y = SessionState.RenderY;
                        // The line spans the box from RenderX and RenderY over the computed width
                        // and height.
                        RL.Width = SessionState.RenderWidth;
                        RL.Height = SessionState.RenderHeight;
                        RL.Style.ShapeLine = myLine;
                        // renderType is set before placement so RenderNumAdd records this element
                        // as a line.
                        SessionState.renderType = "直線　　　　　　";
                        // Placement follows the same page rule as the other drawing cases.
                        if (SessionState.macroPage == -1)
                        {
                            if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(RL);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                int ar = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, RL);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        else
                        {
                            if (SessionState.macroPage == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(RL);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                int ar = posPage(SessionState.macroPage);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, RL);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }
                // Draws an outlined rectangle in the area box after confirmation. The corner style
                // depends on SessionState.M1Radius.
                case "矩形":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        DialogResult q4 = DialogResult.None;
                        confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "矩形", Convert.ToString(flex[flex.Row, 7]));
                        q4 = confirmDialog.ShowDialog();
                        confirmDialog.Dispose();

                        if (q4 == DialogResult.No)
                        {
                            SessionState.execFlag = false;
                            flex.Row += 1;
                            return;
                        }
                        // The same three line fields give the outline for both the square and the
                        // rounded form.
                        LineDef myLine = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);
                        // This is an exact string compare. Only the text "0mm" picks the
                        // square-cornered rectangle; any other text, such as "0.0mm" or "3mm",
                        // builds a rounded one.
                        if (SessionState.M1Radius == "0mm")
                        {
                            RenderRectangle RR = new RenderRectangle();
                            //座標はミリ単位で入力されている
                            RR.X = SessionState.RenderX;
                            RR.Y = SessionState.RenderY;
                            RR.Width = SessionState.RenderWidth;
                            RR.Height = SessionState.RenderHeight;
                            RR.Style.ShapeLine = myLine;
                            // The fill is transparent, so only the outline shows over what is
                            // already on the page.
                            RR.Style.ShapeFillColor = Color.Transparent;
                            SessionState.renderType = "矩形　　　　　　";
                            // Placement follows the same page rule as the other drawing cases.
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(RR);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        macroInit();
                                        return;
                                    }
                                    int ar = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(ar, RR);  //再レンダリングの手段として1行追加
                                    RenderNumAdd(SessionState.renderType,ar);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(RR);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        macroInit();
                                        return;
                                    }
                                    int ar = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(ar, RR);  //再レンダリングの手段として1行追加
                                    RenderNumAdd(SessionState.renderType,ar);
                                }
                            }
                        }
                        else
                        {
                            // The rounded form uses the same box and outline as the square form.
                            RenderRoundRectangle RRR = new RenderRoundRectangle();
                            RRR.X = SessionState.RenderX;
                            RRR.Y = SessionState.RenderY;
                            RRR.Width = SessionState.RenderWidth;
                            RRR.Height = SessionState.RenderHeight;
                            RRR.Style.ShapeLine = myLine;
                            RRR.Style.ShapeFillColor = Color.Transparent;
                            // The radius string is used for both ellipse sizes, so corners are
                            // rounded evenly in both directions.
                            RRR.RoundRectangle.EllipseHeight = SessionState.M1Radius;
                            RRR.RoundRectangle.EllipseWidth = SessionState.M1Radius;
                            // A separate label lets RenderNumAdd tell rounded rectangles from
                            // square ones.
                            SessionState.renderType = "角丸矩形　　　　";
                            // Same page rule as the square rectangle branch.
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(RRR);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        macroInit();
                                        return;
                                    }
                                    int ar = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(ar, RRR);  //再レンダリングの手段として1行追加
                                    RenderNumAdd(SessionState.renderType,ar);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(RRR);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        macroInit();
                                        return;
                                    }
                                    int ar = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(ar, RRR);  //再レンダリングの手段として1行追加
                                    RenderNumAdd(SessionState.renderType,ar);
                                }
                            }
                        }
                        // Generate runs once for either branch after the element is placed.
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }

                // Both Excel labels only move the grid to the next row. Nothing is rendered, the
                // preview is not regenerated, and execFlag is cleared at the end as for any other
                // row.
                case "Excelレンジ":
                    flex.Focus();
                    flex.Row += 1;
                    flex.Col = 3;
                    break;

                case "ExcelImage":
                    flex.Focus();
                    flex.Row += 1;
                    flex.Col = 3;
                    break;

                // Draws an arc shape filling the area box with the shared line style after a
                // Yes/No confirmation, placed by the same page rule.
                case "円楕円":
                    {
                        if (checkFlexValue() == false) { SessionState.execFlag = false; return; }

                        setFontChar();
                        setRenderValue();
                        //範囲はmm単位で予め正規化
                        SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                        SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                        DialogResult q3 = DialogResult.None;
                        // The confirmation shows column 7 as its message, as in the line and
                        // rectangle cases.
                        confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "円楕円", Convert.ToString(flex[flex.Row, 7]));
                        q3 = confirmDialog.ShowDialog();
                        confirmDialog.Dispose();

                        if (q3 == DialogResult.No)
                        {
                            SessionState.execFlag = false;
                            flex.Row += 1;
                            return;
                        }
                        LineDef myLine = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);

                        // No fill is set on the arc; only its ShapeLine is assigned.
                        RenderArc arc = new RenderArc();
                        arc.X = SessionState.RenderX;
                        arc.Y = SessionState.RenderY;
                        arc.Width = SessionState.RenderWidth;
                        arc.Height = SessionState.RenderHeight;
                        arc.Style.ShapeLine = myLine;
                        // renderType is set before placement so RenderNumAdd records this element
                        // as an ellipse.
                        SessionState.renderType = "円楕円　　　　　";
                        // Same page rule as the other drawing cases.
                        if (SessionState.macroPage == -1)
                        {
                            if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(arc);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                int ar = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, arc);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        else
                        {
                            if (SessionState.macroPage == SessionState.lastPage)
                            {
                                preview.c1PrintDocument1.Body.Children.Add(arc);
                                RenderNumAdd(SessionState.renderType);
                            }
                            else
                            {
                                if (SessionState.lastPage < SessionState.macroPage)
                                {
                                    MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                    macroInit();
                                    return;
                                }
                                int ar = posPage(SessionState.macroPage);
                                preview.c1PrintDocument1.Body.Children.Insert(ar, arc);  //再レンダリングの手段として1行追加
                                RenderNumAdd(SessionState.renderType,ar);
                            }
                        }
                        // Regenerates once the arc has been added or inserted.
                        preview.c1PrintDocument1.Generate();
                        flex.Focus();
                        flex.Row += 1;
                        flex.Col = 3;
                        break;
                    }
            }
           
            // Reached after any case that ends with break, or when no case matched the label.
            // Returns from inside the switch skip this point.
            SessionState.execFlag = false; // Preview抑止 OFF
            // 表示位置を元の位置に戻す
            preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = b1;
            // The preview is brought to the front once the row is done and the scroll position is
            // restored.
            preview.BringToFront();
        }        
        #endregion
   }
}
