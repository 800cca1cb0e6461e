/*
 * Runs the macro grid (flex) row by row, starting at the selected row, and turns each row into an
 * element of the C1 print document shown in the preview form. Column 1 names the kind of element,
 * column 13 gives its page, column 7 a prompt, column 12 an input-mode code and column 2 extra
 * parameters. Text kinds ask for text in a richDialog and pass it to RenTextMacro,
 * RenEvenTextMacro or RenRichText. Shape and check-mark kinds ask Yes/No/Cancel, then append a C1
 * render object to the document body or insert it at an index from posPage. The helpers share
 * their inputs and results through SessionState fields, so setFontChar and setRenderValue run
 * before any Render size is read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.Xml.Serialization;//XML
using System.Windows.Interop;

namespace PdfXpsDocMaker
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Handler for the one-line continuous run, starting at the current flex.Row. Each pass of
        /// the do-while loop handles one row and then moves flex.Row down by one, except on Cancel
        /// and on the early returns. The loop ends when column 1 of the new current row is blank or
        /// null, because Convert.ToString of null gives an empty string. Since the body runs before
        /// the test, the starting row is always handled once.
        /// </summary>
        private void oneLineRepeat(object sender, EventArgs e)
        {
            //************************
            // マクロ最終行の確認
            //************************
            if (checkMaxPage() == false)
            {
                // The {0:00} format pads each number to two digits, so 3 and 2 are shown as "M=03
                // P=02".
                MessageBox.Show("マクロの最大ページとページ設定が合致しません。"
                    + string.Format("M={0:00} P={1:00}", maxOfFlexPage(), SessionState.lastPage + 1));
                return;
            }

            DialogResult rv = DialogResult.None;

            // confirmDialog is a form field that the shape cases below reuse. It is created fresh
            // for each question and disposed as soon as ShowDialog returns, so no instance lasts
            // beyond its own question.
            confirmDialog = new dialogForm(MessageBoxButtons.YesNo, "一行連続実行"
                , Convert.ToString(flex.Row) + " 行目から開始しますか？");

            rv = confirmDialog.ShowDialog();
            confirmDialog?.Dispose();

            // Only a No result returns here; any other DialogResult lets the run go on.
            if (rv == DialogResult.No)
            {
                return;
            }

            // Minimizing the main form while the preview is set to normal keeps the preview
            // visible during the run. The main form is restored on Cancel, on a bad column 13 and
            // at the normal end.
            preview.WindowState = FormWindowState.Normal;
            this.WindowState = FormWindowState.Minimized;

            // setPreRenderValue runs first, and the scroll position below is then computed from
            // SessionState.flexX and flexY.
            setPreRenderValue();

            PointF position = new PointF();

            // Worked values: flexX 30 gives (30 - 10) × -3.78 = -75.6, and flexX 10 gives 0.
            position.X = (SessionState.flexX - 10.0f) * -3.78f;
            // Y also subtracts 1137 for each page before StartPageIdx. For example, flexY 50 with
            // StartPageIdx 2 gives 40 × -3.78 - 2274 = -2425.2.
            position.Y = (SessionState.flexY - 10.0f) * -3.78f - (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137);
            preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = position;

            // abortFlag is set only by a Cancel answer in one of the cases. The break after it
            // leaves the switch, not the loop, so the scroll update still runs and the while test
            // then ends the loop.
            bool abortFlag = false;

            do
            {

                // Both flags are raised again at the top of every row. execFlag is lowered after
                // each row, while previewFlag is lowered only after the loop and showPrev.
                SessionState.previewFlag = true;

                SessionState.execFlag = true;

                // Column 13 holds a one-based page number, stored here as zero-based. A blank or
                // non-numeric cell ends the whole run, with the macro state reset and the main
                // form shown again.
                try
                {
                    // マクロページを取得
                    SessionState.macroPage = Convert.ToInt32(flex[flex.Row, 13]) - 1;
                }
                catch
                {
                    // The message names the offending row. macroInit then runs and the main form
                    // is restored before the handler returns, so showPrev is not called for this
                    // run.
                    MessageBox.Show("Page欄の設定が違います。" + Convert.ToString(flex.Row) + "行");
                    macroInit();
                    this.WindowState = FormWindowState.Normal;
                    return;
                }
                // 項目名を取得
                switch (Convert.ToString(flex[flex.Row, 1]))
                {
                    // Left-aligned text. setFontChar and setRenderValue fill the SessionState font
                    // and corner values, and the width and height below are computed from those
                    // corners.
                    case ("文字列左"):
                        // A row that fails checkFlexValue ends the run at once through macroInit.
                        // Unlike Cancel, this path skips showPrev and the final window restore.
                        if (!checkFlexValue())
                        {
                            macroInit();
                            return;
                        }
                        else
                        {
                            //文字列左 
                            setFontChar();
                            setRenderValue();

                            // Width and height are the differences of the two corners' Value
                            // numbers with "mm" appended. RenderX 20 and RenderX2 70 give "50mm";
                            // if X2 is below X, the result is negative, e.g. "-50mm".
                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";


                            //************************
                            // 文字列ダイアログ表示
                            //************************
                            richDialog rd = new richDialog();
                            // Column 7 supplies the question text shown in the dialog for this
                            // row.
                            rd.question = Convert.ToString(flex[flex.Row, 7]);

                            // 入力モード
                            switch (Convert.ToString(flex[flex.Row, 12]).Trim())
                            {
                                case ("○"): rd.imm = ImeMode.On; break;
                                case ("Ｘ"): rd.imm = ImeMode.Off; break;
                                case ("あ"): rd.imm = ImeMode.Hiragana; break;
                                case ("ア"): rd.imm = ImeMode.Katakana; break;
                                case ("ｱ"): rd.imm = ImeMode.KatakanaHalf; break;
                                case ("Ａ"): rd.imm = ImeMode.AlphaFull; break;
                                case ("a"): rd.imm = ImeMode.Alpha; break;
                                case ("Ｎ"): rd.imm = ImeMode.NoControl; break;
                            }

                            // richStyle 1 is set by every plain-text kind in this method; only the
                            // リッチテキスト case sets 2.
                            rd.richStyle = 1;

                            // Cancel restores the main form, sets abortFlag and leaves flex.Row on
                            // this row. The break exits the switch, so nothing is drawn for the
                            // row and the loop stops after the scroll update.
                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // execStr keeps the text exactly as the dialog returned it.
                            SessionState.execStr = rd.rtfMacroText;

                            // The second argument is what tells the text kinds apart: 0 here, 1
                            // for centred, 2 for right, 5 and 6 for the two vertical kinds. The
                            // third argument is 0 for every horizontal kind.
                            RenTextMacro(rd.rtfMacroText, 0, 0);

                            flex.Focus();
                            // Moving down one row and back to column 3 prepares the next pass. The
                            // while test reads column 1 of this new row to decide whether the run
                            // continues.
                            flex.Row++; flex.Col = 3;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("文字列中"):
                        // Centred text runs the same steps as the left case but passes 1 to
                        // RenTextMacro. Here column 12 is cast with (string) and not trimmed, so a
                        // code with surrounding spaces, such as " あ", matches no case.
                        if (checkFlexValue())
                        {
                            //文字列中
                            setFontChar();

                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //************************
                            // 文字列ダイアログ表示
                            //************************

                            richDialog rd = new richDialog();

                            // 入力モード
                            switch ((string)flex[flex.Row, 12])
                            {
                                case ("○"): rd.imm = ImeMode.On; break;
                                case ("Ｘ"): rd.imm = ImeMode.Off; break;
                                case ("あ"): rd.imm = ImeMode.Hiragana; break;
                                case ("ア"): rd.imm = ImeMode.Katakana; break;
                                case ("ｱ"): rd.imm = ImeMode.KatakanaHalf; break;
                                case ("Ａ"): rd.imm = ImeMode.AlphaFull; break;
                                case ("a"): rd.imm = ImeMode.Alpha; break;
                                case ("Ｎ"): rd.imm = ImeMode.NoControl; break;
                            }

                            rd.question = Convert.ToString(flex[flex.Row, 7]);

                            rd.richStyle = 1;

                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            SessionState.execStr = rd.rtfMacroText;

                            // The value 1 is the only difference from the left and right cases in
                            // the drawing call.
                            RenTextMacro(rd.rtfMacroText, 1, 0);

                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("縦一行"):
                        // Vertical one-line text. After the dialog, the text is turned into two
                        // character streams, and RenTextMacro draws each with its own third
                        // argument. Cancel and a failed checkFlexValue behave as in the horizontal
                        // cases.
                        if (checkFlexValue())
                        {
                            //縦一行
                            setFontChar();

                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";
                            //************************
                            // 文字列ダイアログ表示
                            //************************
                            richDialog rd = new richDialog();

                            //入力モード
                            switch ((string)flex[flex.Row, 12])
                            {
                                case ("○"): rd.imm = ImeMode.On; break;
                                case ("あ"): rd.imm = ImeMode.Hiragana; break;
                                case ("ア"): rd.imm = ImeMode.Katakana; break;
                                case ("Ａ"): rd.imm = ImeMode.AlphaFull; break;
                                default: rd.imm = ImeMode.On; break;
                            }

                            rd.richStyle = 1;

                            rd.question = Convert.ToString(flex[flex.Row, 7]);

                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // Trim removes leading and trailing white space, so "  AB " becomes
                            // "AB" of length 2. That length sizes every buffer below.
                            string _str = rd.rtfMacroText.Trim();

                            int _maxB = _str.Length;

                            // ch is a 1 by _maxB array. The first loop puts a full-width space in
                            // every cell, and the second overwrites each cell with the character
                            // at the same index of hanToZen(_str).
                            char[,] ch = new char[1, _maxB];
                            int _i = 0;

                            while (_i < _maxB)
                            {
                                ch[0, _i] = Convert.ToChar("　");
                                _i++;
                            }

                            _i = 0;
                            while (_i < _maxB)
                            {
                                // hanToZen is called again for every index. Substring(_i, 1) needs
                                // its result to be at least _maxB characters long, or an
                                // ArgumentOutOfRangeException is thrown.
                                ch[0, _i] = Convert.ToChar(hanToZen(_str).Substring(_i, 1));
                                _i++;
                            }

                            // ofRich1 holds two slots per character, the character and a carriage
                            // return, so "ＡＢ" becomes "Ａ\rＢ\r" of length 4. ofRich2 holds one slot
                            // per character and has no separators.
                            ofRich1 = new Char[_str.Length * 2];
                            ofRich2 = new Char[_str.Length];

                            for (int _j = 0; _j < _str.Length; _j++)
                            {
                                ofRich1[2 * _j] = ch[0, _j];
                                ofRich1[2 * _j + 1] = '\r';
                                // A character found anywhere in ZenSourceChars is replaced by a
                                // full-width space in ofRich1. The inner loop scans the whole
                                // table, so a second match only repeats the blanking.
                                for (_i = 0; _i < ZenSourceChars.Length; _i++)
                                {
                                    if (ch[0, _j] == ZenSourceChars[_i]) ofRich1[2 * _j] = '　';
                                }
                            }

                            for (int _j = 0; _j < _str.Length; _j++)
                            {
                                ofRich2[_j] = '　';
                                for (_i = 0; _i < ZenSourceChars.Length; _i++)
                                {
                                    if (ch[0, _j] == ZenSourceChars[_i]) ofRich2[_j] = ZenTargetChars[_i];
                                }
                            }

                            // Both streams go to RenTextMacro with the same second argument 5. The
                            // third argument is 1 for the line-per-character stream and 3 for the
                            // substitute stream.
                            RenTextMacro(new string(ofRich1), 5, 1);
                            RenTextMacro(new string(ofRich2), 5, 3);

                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                            // C1alignment is set back to 0 after both vertical kinds; the
                            // horizontal text kinds do not change it in this method.
                            SessionState.C1alignment = 0;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("縦一行下揃"):
                        // Bottom-aligned vertical text runs the same steps as 縦一行. The only change
                        // is the second argument to RenTextMacro, 6 instead of 5.
                        if (checkFlexValue())
                        {
                            //縦一行下揃え
                            setFontChar();

                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //************************
                            // 文字列ダイアログ表示
                            //************************
                            richDialog rd = new richDialog();

                            //入力モード
                            switch ((string)flex[flex.Row, 12])
                            {
                                case ("○"): rd.imm = ImeMode.On; break;
                                case ("あ"): rd.imm = ImeMode.Hiragana; break;
                                case ("ア"): rd.imm = ImeMode.Katakana; break;
                                case ("Ａ"): rd.imm = ImeMode.AlphaFull; break;
                                default: rd.imm = ImeMode.On; break;
                            }

                            rd.richStyle = 1;

                            rd.question = Convert.ToString(flex[flex.Row, 7]);

                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // As in 縦一行, the trimmed length sets the size of ch, ofRich1 (twice
                            // the length) and ofRich2.
                            string _str = rd.rtfMacroText.Trim();

                            int _maxB = _str.Length;

                            char[,] ch = new char[1, _maxB];
                            int _i = 0;

                            while (_i < _maxB)
                            {
                                ch[0, _i] = Convert.ToChar("　");
                                _i++;
                            }

                            _i = 0;
                            while (_i < _maxB)
                            {
                                ch[0, _i] = Convert.ToChar(hanToZen(_str).Substring(_i, 1));
                                _i++;
                            }

                            ofRich1 = new Char[_str.Length * 2];
                            ofRich2 = new Char[_str.Length];

                            for (int _j = 0; _j < _str.Length; _j++)
                            {
                                ofRich1[2 * _j] = ch[0, _j];
                                ofRich1[2 * _j + 1] = '\r';
                                for (_i = 0; _i < ZenSourceChars.Length; _i++)
                                {
                                    if (ch[0, _j] == ZenSourceChars[_i]) ofRich1[2 * _j] = '　';
                                }
                            }

                            for (int _j = 0; _j < _str.Length; _j++)
                            {
                                ofRich2[_j] = '　';
                                for (_i = 0; _i < ZenSourceChars.Length; _i++)
                                {
                                    if (ch[0, _j] == ZenSourceChars[_i]) ofRich2[_j] = ZenTargetChars[_i];
                                }
                            }

                            // Both calls pass 6; the third arguments 1 and 3 again separate the
                            // character stream from the substitute stream.
                            RenTextMacro(new string(ofRich1), 6, 1);
                            RenTextMacro(new string(ofRich2), 6, 3);

                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                            SessionState.C1alignment = 0;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("文字列右"):
                        // Right-aligned text is the same as the left case apart from the untrimmed
                        // (string) cast for column 12 and the value 2 passed to RenTextMacro.
                        if (checkFlexValue())
                        {
                            //文字列右
                            setFontChar();

                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //************************
                            // 文字列ダイアログ表示
                            //************************
                            richDialog rd = new richDialog();

                            // 入力モード
                            switch ((string)flex[flex.Row, 12])
                            {
                                case ("○"): rd.imm = ImeMode.On; break;
                                case ("Ｘ"): rd.imm = ImeMode.Off; break;
                                case ("あ"): rd.imm = ImeMode.Hiragana; break;
                                case ("ア"): rd.imm = ImeMode.Katakana; break;
                                case ("ｱ"): rd.imm = ImeMode.KatakanaHalf; break;
                                case ("Ａ"): rd.imm = ImeMode.AlphaFull; break;
                                case ("a"): rd.imm = ImeMode.Alpha; break;
                                case ("Ｎ"): rd.imm = ImeMode.NoControl; break;
                            }

                            rd.question = Convert.ToString(flex[flex.Row, 7]);

                            rd.richStyle = 1;

                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            SessionState.execStr = rd.rtfMacroText;

                            // The value 2 marks the right-aligned layout in the call shared with
                            // the left and centred cases.
                            RenTextMacro(rd.rtfMacroText, 2, 0);

                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("均等文字左"):
                        // Even-spaced text padded on the right. Column 2 carries its fill
                        // character and length. setRenderValue runs both before and after the
                        // dialog, and the width and height are computed only after the second
                        // call.
                        if (checkFlexValue())
                        {
                            setFontChar();

                            setRenderValue();

                            // A blank or whitespace-only column 2 ends the run through macroInit.
                            // Since Convert.ToString of null gives "", an empty cell is stopped
                            // here too.
                            if (Convert.ToString(flex[flex.Row, 2]).Trim() == "")
                            {
                                macroInit();
                                return;
                            }

                            // Splitting on the apostrophe needs at least three parts. With fewer,
                            // the run stops as for a blank value. Only the first
                            // character of part 1 is used as the fill.
                            string[] initValue = Convert.ToString(flex[flex.Row, 2]).Trim().Split('\'');
                            // Example: column 2 "'＊'8" splits into "", "＊" and "8", and part 0 is
                            // ignored. "＊'8" gives only two parts and is refused.
                            if (initValue.Length < 3 || initValue[2] == "" || initValue[1] == "")
                            {
                                macroInit();
                                return;
                            }

                            SessionState.M1fillChar = initValue[1];
                            // The length is stored as a byte, so part 2 must read as a whole
                            // number from 0 to 255 for Convert.ToByte.
                            SessionState.M1numEvenText = Convert.ToByte(initValue[2]);

                            //************************
                            // リッチテキストの表示
                            //************************
                            richDialog rd = new richDialog();

                            // 入力モード
                            switch (Convert.ToString(flex[flex.Row, 12]))
                            {
                                case "○": rd.imm = ImeMode.On; break;
                                case "Ｘ": rd.imm = ImeMode.Off; break;
                                case "あ": rd.imm = ImeMode.Hiragana; break;
                                case "ア": rd.imm = ImeMode.Katakana; break;
                                case "ｱ": rd.imm = ImeMode.KatakanaHalf; break;
                                case "Ａ": rd.imm = ImeMode.AlphaFull; break;
                                case "a": rd.imm = ImeMode.Alpha; break;
                                case "Ｎ": rd.imm = ImeMode.NoControl; break;
                            }

                            rd.question = Convert.ToString(flex[flex.Row, 7]);
                            rd.richStyle = 1;
                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // PadRight fills up to the length with the fill character, and
                            // Substring then cuts anything longer. With length 5 and '＊', "ABC"
                            // gives "ABC＊＊" and "ABCDEFG" gives "ABCDE". Convert.ToChar of a
                            // string needs exactly one character.
                            string str = rd.rtfMacroText.Trim().PadRight(SessionState.M1numEvenText, Convert.ToChar(SessionState.M1fillChar));

                            str = str.Substring(0, SessionState.M1numEvenText);
                            // execStr gets the raw dialog text, not the padded string that is
                            // drawn.
                            SessionState.execStr = rd.rtfMacroText;

                            // setRenderValue runs again here, and the size is recomputed from its
                            // result just before RenEvenTextMacro uses it.
                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            RenEvenTextMacro(str);
                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;

                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("均等文字右"):
                        // Even-spaced text padded on the left. Its parameter checks and dialog are
                        // the same as in 均等文字左.
                        if (checkFlexValue())
                        {
                            setFontChar();

                            setRenderValue();

                            if (Convert.ToString(flex[flex.Row, 2]).Trim() == "")
                            {
                                macroInit();
                                return;
                            }

                            // Column 2 is split on the apostrophe exactly as in the left case, and
                            // the same three-part rule applies.
                            string[] initValue = Convert.ToString(flex[flex.Row, 2]).Trim().Split('\'');
                            if (initValue.Length < 3 || initValue[2] == "" || initValue[1] == "")
                            {
                                macroInit();
                                return;
                            }

                            SessionState.M1fillChar = initValue[1];
                            SessionState.M1numEvenText = Convert.ToByte(initValue[2]);

                            //************************
                            // リッチテキストの表示
                            //************************
                            richDialog rd = new richDialog();

                            // 入力モード
                            switch (Convert.ToString(flex[flex.Row, 12]))
                            {
                                case "○": rd.imm = ImeMode.On; break;
                                case "Ｘ": rd.imm = ImeMode.Off; break;
                                case "あ": rd.imm = ImeMode.Hiragana; break;
                                case "ア": rd.imm = ImeMode.Katakana; break;
                                case "ｱ": rd.imm = ImeMode.KatakanaHalf; break;
                                case "Ａ": rd.imm = ImeMode.AlphaFull; break;
                                case "a": rd.imm = ImeMode.Alpha; break;
                                case "Ｎ": rd.imm = ImeMode.NoControl; break;
                            }

                            rd.question = Convert.ToString(flex[flex.Row, 7]);
                            rd.richStyle = 1;

                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // PadLeft puts the fill before the text, so "ABC" with length 5 and
                            // '＊' gives "＊＊ABC". Substring(0, length) keeps the first characters,
                            // so "ABCDEFG" still gives "ABCDE", the same as the left case.
                            string str = rd.rtfMacroText.Trim().PadLeft(SessionState.M1numEvenText, Convert.ToChar(SessionState.M1fillChar));

                            str = str.Substring(0, SessionState.M1numEvenText);

                            // As in the left case, execStr keeps the unpadded dialog text.
                            SessionState.execStr = rd.rtfMacroText;

                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            RenEvenTextMacro(str);
                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("リッチテキスト"):
                        // Rich text: the dialog opens in richStyle 2, and RenRichText receives the
                        // rich text whole.
                        if (checkFlexValue())
                        {
                            setFontChar();
                            setRenderValue();

                            // Setting macroPage to -1 replaces the column 13 value for this row
                            // only; the next row reads column 13 again at the top of the loop.
                            SessionState.macroPage = -1;

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //************************
                            // リッチテキストの表示
                            //************************
                            richDialog rd = new richDialog();

                            // 入力モード
                            switch (Convert.ToString(flex[flex.Row, 12]))
                            {
                                case "○": rd.imm = ImeMode.On; break;
                                case "Ｘ": rd.imm = ImeMode.Off; break;
                                case "あ": rd.imm = ImeMode.Hiragana; break;
                                case "ア": rd.imm = ImeMode.Katakana; break;
                                case "ｱ": rd.imm = ImeMode.KatakanaHalf; break;
                                case "Ａ": rd.imm = ImeMode.AlphaFull; break;
                                case "a": rd.imm = ImeMode.Alpha; break;
                                case "Ｎ": rd.imm = ImeMode.NoControl; break;
                            }

                            rd.question = Convert.ToString(flex[flex.Row, 7]);
                            // Style 2 is used only by this case.
                            rd.richStyle = 2;

                            if (rd.ShowDialog(this) == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            SessionState.execStr = rd.rtfMacroText;

                            // RenRichText gets the same text that was just stored in execStr.
                            RenRichText(rd.rtfMacroText);

                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("チェックＭｋ"):
                        // Check mark. The row is confirmed first: Yes draws a mark in a 10 mm
                        // square, No skips the row without drawing, and Cancel stops the run.
                        if (checkFlexValue())
                        {
                            setFontChar();

                            //ダイアログ
                            DialogResult dg = DialogResult.None;

                            // Three buttons are offered, with column 7 as the message text.
                            confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel,
                                "チェックＭｋ",
                                Convert.ToString(flex[flex.Row, 7]));

                            dg = confirmDialog.ShowDialog(this);

                            confirmDialog?.Dispose();

                            if (dg == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // No moves to the next row without resetting the column or the focus,
                            // and the loop goes on. This row's mark is never drawn.
                            if (dg == DialogResult.No)
                            {
                                flex.Row++;
                                break;
                            }

                            // 値の取得
                            SessionState.RenderX = Convert.ToString(flex[flex.Row, 3]) + "mm";
                            SessionState.RenderY = Convert.ToString(flex[flex.Row, 4]) + "mm";
                            // The box is a fixed 10 mm square taken from columns 3 and 4, not from
                            // setRenderValue. X 25 and Y 40 give corners 25mm,40mm and 35mm,50mm.
                            SessionState.RenderX2 = Convert.ToString(SessionState.RenderX.Value + 10.0d) + "mm";
                            SessionState.RenderY2 = Convert.ToString(SessionState.RenderY.Value + 10.0d) + "mm";

                            SessionState.RenderWidth = "10mm";
                            SessionState.RenderHeight = "10mm";

                            // renTxt gets its font and text in the switch below and its position
                            // and size after it.
                            RenderText renTxt = new RenderText();

                            // チェックマーク文字 x レ o * ○
                            try { SessionState.M1checkmark = "xレo*○".IndexOf(Convert.ToString(flex[flex.Row, 2]).Substring(0, 1)) + 1; }
                            catch { macroInit(); return; }
                            // A character not in the list gives 0 and stops the run the same way.
                            if (SessionState.M1checkmark == 0) { macroInit(); return; }

                            // Column 2 holds the mark character, then a point size after a comma.
                            // "レ,12" gives mark 2 at 12 points, and "x,9.5" gives mark 1 at 9.5.
                            string[] initValue = Convert.ToString(flex[flex.Row, 2]).Split(',');
                            // The font size after the comma is needed; a missing comma or a
                            // non-numeric size stops the run the same way.
                            Single fSize;
                            // A missing comma makes initValue[1] throw an index error, which the
                            // catch treats the same as a non-numeric size.
                            try { fSize = Convert.ToSingle(initValue[1]); }
                            catch { macroInit(); return; }
                            System.Drawing.Font checkFont;
                            // Marks 1 and 2 are drawn as a letter in the "Wingdings 2" font,
                            // created bold in points with 1 passed as the gdiCharSet argument.
                            switch (SessionState.M1checkmark)
                            {
                                case 1:                //ｘ
                                    // This font stays assigned to the text style and is not
                                    // disposed in this method.
                                    checkFont = new System.Drawing.Font("Wingdings 2", fSize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    renTxt.Style.Font = checkFont;
                                    renTxt.Text = "O";
                                    break;
                                case 2:                //レ
                                    checkFont = new System.Drawing.Font("Wingdings 2", fSize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    renTxt.Style.Font = checkFont;
                                    renTxt.Text = "P";
                                    break;
                                case 3:                //o
                                    checkFont = new System.Drawing.Font("MS ゴシック", fSize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    checkFont.Dispose();
                                    // For marks 3 to 5 only the size and bold are set on the
                                    // style, so the document's default font face is used.
                                    // checkFont is created but not applied, and is disposed.
                                    renTxt.Style.FontSize = fSize;
                                    renTxt.Style.FontBold = true;
                                    renTxt.Text = "o";
                                    break;
                                case 4:                //＊
                                    checkFont = new System.Drawing.Font("MS ゴシック", fSize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    checkFont.Dispose();
                                    renTxt.Style.FontSize = fSize;
                                    renTxt.Style.FontBold = true;
                                    renTxt.Text = "*";
                                    break;
                                case 5:                //○
                                    checkFont = new System.Drawing.Font("MS ゴシック", fSize, FontStyle.Bold, GraphicsUnit.Point, 1);
                                    checkFont.Dispose();
                                    renTxt.Style.FontSize = fSize;
                                    renTxt.Style.FontBold = true;
                                    renTxt.Text = "○";
                                    break;
                            }

                            // Position and size are applied after the switch, so every mark uses
                            // the same 10 mm box.
                            renTxt.X = SessionState.RenderX;
                            renTxt.Y = SessionState.RenderY;
                            renTxt.Width = SessionState.RenderWidth;
                            renTxt.Height = SessionState.RenderHeight;

                            // renderType is the label string that RenderNumAdd receives for this
                            // element.
                            switch (SessionState.M1checkmark)
                            {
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

                            // With macroPage -1, the target is the page the preview currently
                            // starts at; otherwise it is the page from column 13. An element for
                            // the last page is appended to the body. One for an earlier page is
                            // inserted at posPage's index, and RenderNumAdd receives that same
                            // index.
                            if (SessionState.macroPage == -1)
                            {
                                // Example: with lastPage 2 and the preview starting at page 2, the
                                // mark is appended.
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(renTxt);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        // This return skips macroInit, showPrev and the final
                                        // window restore, unlike the Cancel path. Elements drawn
                                        // by earlier rows stay in the document.
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }

                                    // posPage turns the page index into the insert position in
                                    // Body.Children. Passing the same i to RenderNumAdd gives both
                                    // calls the same position.
                                    int i = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(i, renTxt);
                                    RenderNumAdd(SessionState.renderType, i);
                                }
                            }
                            else
                            {
                                // Example: with lastPage 2, macroPage 0 inserts at posPage(0),
                                // macroPage 2 appends, and macroPage 3 shows the page message and
                                // returns.
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(renTxt);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }

                                    int i = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(i, renTxt);
                                    RenderNumAdd(SessionState.renderType, i);
                                }
                            }

                            flex.Focus();
                            // Like the text cases, a drawn mark moves the grid to the next row,
                            // column 3.
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("直線"):
                        // Straight line. The box comes from setRenderValue and the pen from
                        // SessionState. The same Yes/No/Cancel rules as the check mark apply.
                        if (checkFlexValue())
                        {
                            setFontChar();
                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //ダイアログ
                            DialogResult dg = DialogResult.None;

                            confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel, "直線"
                                , Convert.ToString(flex[flex.Row, 7]));

                            dg = confirmDialog.ShowDialog(this);

                            confirmDialog?.Dispose();

                            if (dg == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            // No skips this row's line and moves on, leaving the column unchanged.
                            if (dg == DialogResult.No)
                            {
                                flex.Row++;
                                break;
                            }

                            // ペンを作成する
                            LineDef ld = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);

                            // The pen built just above combines the width, colour and dash style
                            // already held in SessionState; this method does not set them.
                            RenderLine rl = new RenderLine();

                            rl.X = SessionState.RenderX;
                            rl.Y = SessionState.RenderY;
                            rl.Width = SessionState.RenderWidth;
                            rl.Height = SessionState.RenderHeight;
                            rl.Style.ShapeLine = ld;

                            // Label passed to RenderNumAdd for a line.
                            SessionState.renderType = "直線　　　　　　";

                            // Same page placement as the check mark: the preview's start page for
                            // -1, otherwise column 13. The last page appends, and earlier pages
                            // insert at posPage.
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(rl);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }

                                    int i = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(i, rl);
                                    RenderNumAdd(SessionState.renderType, i);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(rl);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }

                                    int i = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(i, rl);
                                    RenderNumAdd(SessionState.renderType, i);
                                }
                            }
                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("矩形"):
                        // Rectangle. M1Radius decides between a plain and a rounded rectangle, and
                        // both get the pen and a transparent fill.
                        if (checkFlexValue())
                        {
                            setFontChar();

                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //ダイアログ
                            DialogResult dg = DialogResult.None;

                            confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel, "矩形"
                                , Convert.ToString(flex[flex.Row, 7]));

                            dg = confirmDialog.ShowDialog(this);

                            confirmDialog?.Dispose();

                            if (dg == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            if (dg == DialogResult.No)
                            {
                                flex.Row++;
                                break;
                            }

                            // ペンを作成する
                            LineDef ld = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);

                            // The test is against the exact value "0mm". Any other radius, e.g.
                            // "3mm", draws a rounded rectangle.
                            if (SessionState.M1Radius == "0mm")
                            {

                                RenderRectangle rr = new RenderRectangle();

                                rr.X = SessionState.RenderX;
                                rr.Y = SessionState.RenderY;
                                rr.Width = SessionState.RenderWidth;
                                rr.Height = SessionState.RenderHeight;
                                rr.Style.ShapeLine = ld;

                                // 塗りつぶし色無しは特別に
                                rr.Style.ShapeFillColor = Color.Transparent;

                                // Label for the plain rectangle; the rounded one uses its own
                                // label below.
                                SessionState.renderType = "矩形　　　　　　";

                                // Page placement follows the same rules as the check mark and the
                                // line.
                                if (SessionState.macroPage == -1)
                                {
                                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(rr);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }

                                        int i = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                        preview.c1PrintDocument1.Body.Children.Insert(i, rr);
                                        RenderNumAdd(SessionState.renderType, i);
                                    }
                                }
                                else
                                {
                                    if (SessionState.macroPage == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(rr);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }

                                        int i = posPage(SessionState.macroPage);
                                        preview.c1PrintDocument1.Body.Children.Insert(i, rr);
                                        RenderNumAdd(SessionState.renderType, i);
                                    }
                                }
                            }
                            else
                            {

                                RenderRoundRectangle rrr = new RenderRoundRectangle();

                                rrr.X = SessionState.RenderX;
                                rrr.Y = SessionState.RenderY;
                                rrr.Width = SessionState.RenderWidth;
                                rrr.Height = SessionState.RenderHeight;
                                rrr.Style.ShapeLine = ld;

                                // 塗りつぶし色無しは特別に
                                rrr.Style.ShapeFillColor = Color.Transparent;

                                // Both corner ellipse dimensions take the radius, so each corner
                                // is a circular arc of that size.
                                rrr.RoundRectangle.EllipseHeight = SessionState.M1Radius;
                                rrr.RoundRectangle.EllipseWidth = SessionState.M1Radius;

                                // Label passed to RenderNumAdd for a rounded rectangle.
                                SessionState.renderType = "角丸矩形　　　　";

                                // Same placement rules as the plain rectangle, applied to rrr.
                                if (SessionState.macroPage == -1)
                                {
                                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(rrr);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }

                                        int i = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                        preview.c1PrintDocument1.Body.Children.Insert(i, rrr);
                                        RenderNumAdd(SessionState.renderType, i);
                                    }
                                }
                                else
                                {
                                    if (SessionState.macroPage == SessionState.lastPage)
                                    {
                                        preview.c1PrintDocument1.Body.Children.Add(rrr);
                                        RenderNumAdd(SessionState.renderType);
                                    }
                                    else
                                    {
                                        if (SessionState.lastPage < SessionState.macroPage)
                                        {
                                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                            return;
                                        }

                                        int i = posPage(SessionState.macroPage);
                                        preview.c1PrintDocument1.Body.Children.Insert(i, rrr);
                                        RenderNumAdd(SessionState.renderType, i);
                                    }
                                }

                            }
                            flex.Focus();
                            flex.Row++; flex.Col = 3;

                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    case ("円楕円"):
                        // Circle or ellipse drawn as a RenderArc in the box from setRenderValue,
                        // with the same confirmation rules as the other shapes.
                        if (checkFlexValue())
                        {
                            setFontChar();
                            setRenderValue();

                            SessionState.RenderWidth = Convert.ToString(SessionState.RenderX2.Value - SessionState.RenderX.Value) + "mm";
                            SessionState.RenderHeight = Convert.ToString(SessionState.RenderY2.Value - SessionState.RenderY.Value) + "mm";

                            //ダイアログ
                            DialogResult dg = DialogResult.None;

                            confirmDialog = new dialogForm(MessageBoxButtons.YesNoCancel, "円楕円"
                                , Convert.ToString(flex[flex.Row, 7]));

                            dg = confirmDialog.ShowDialog(this);

                            confirmDialog?.Dispose();

                            if (dg == DialogResult.Cancel)
                            {
                                this.WindowState = FormWindowState.Normal;
                                abortFlag = true;

                                break;
                            }

                            if (dg == DialogResult.No)
                            {
                                flex.Row++;
                                break;
                            }

                            // ペンを作成する
                            LineDef ld = new LineDef(SessionState.M1lfWidth, SessionState.M1lfColor, SessionState.M1lfDashStyle);

                            // The arc gets the same box and pen as the line and rectangles; no
                            // angles are set in this method.
                            RenderArc ra = new RenderArc();

                            ra.X = SessionState.RenderX;
                            ra.Y = SessionState.RenderY;
                            ra.Width = SessionState.RenderWidth;
                            ra.Height = SessionState.RenderHeight;
                            ra.Style.ShapeLine = ld;

                            // Label passed to RenderNumAdd for a circle or ellipse.
                            SessionState.renderType = "円楕円　　　　　";

                            // Same placement rules as the other shapes, applied to ra.
                            if (SessionState.macroPage == -1)
                            {
                                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(ra);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }

                                    int i = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                                    preview.c1PrintDocument1.Body.Children.Insert(i, ra);
                                    RenderNumAdd(SessionState.renderType, i);
                                }
                            }
                            else
                            {
                                if (SessionState.macroPage == SessionState.lastPage)
                                {
                                    preview.c1PrintDocument1.Body.Children.Add(ra);
                                    RenderNumAdd(SessionState.renderType);
                                }
                                else
                                {
                                    if (SessionState.lastPage < SessionState.macroPage)
                                    {
                                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                                        return;
                                    }

                                    int i = posPage(SessionState.macroPage);
                                    preview.c1PrintDocument1.Body.Children.Insert(i, ra);
                                    RenderNumAdd(SessionState.renderType, i);
                                }
                            }
                            flex.Focus();

                            flex.Row++; flex.Col = 3;
                        }
                        else
                        {
                            macroInit();
                            return;
                        }
                        break;
                    //※※※※※※※※※※※※※※※※※※※※※※※※※
                    default:
                        {
                            // An unrecognised item name is skipped without checkFlexValue or
                            // drawing. The row moves on, and the loop continues if the new row's
                            // column 1 is not blank.
                            flex.Focus();
                            flex.Row++; flex.Col = 3;
                            break;

                        }
                }

                // The row is finished, so execFlag drops until the next pass raises it again.
                SessionState.execFlag = false;

                //スクロールさせる
                setPreRenderValue();
                // The scroll position is recomputed with the same formula as before the loop, now
                // for the new current row. This also runs after Cancel and after a No answer.
                PointF position2 = new PointF();
                position2.X = (SessionState.flexX - 10.0f) * -3.78f;
                position2.Y = (SessionState.flexY - 10.0f) * -3.78f - (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx * 1137);
                preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = position2;

            } while (abortFlag == false && Convert.ToString(flex[flex.Row, 1]).Trim() != "");

            //プレビュー画面表示
            showPrev();

            // Only the normal end and the Cancel path reach showPrev and this point; every other
            // return leaves previewFlag set.
            SessionState.previewFlag = false;

            // The main form comes back once the preview has been shown.
            this.WindowState = FormWindowState.Normal;
        }


    }
}
