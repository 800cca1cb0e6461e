/*
 * Builds the content of the preview's C1 print document and adjusts images, windows and dragging
 * for the form. The RenText, RenRichText and RenEvenText methods turn the interactive style
 * settings (the C1 fields of SessionState) into C1Preview render objects. The macro variants do
 * the same from the M1 fields, and every object is positioned in millimetres from
 * SessionState.RenderX/Y/Width/Height. Each placed object is logged by RenderNumAdd into
 * SessionState.listRender at the same index it took in Body.Children, so the two lists stay
 * parallel and posPage can turn a page number into a body index by scanning the log for page-break
 * records. Placement is chosen from insertFlag with SessionState.insertPoint, from
 * SessionState.macroPage, and from the preview's visible start page compared with
 * SessionState.lastPage. OutImage applies a GDI+ colour matrix and gamma to a bitmap, and the
 * mouse and button handlers minimise the preview window or drag this borderless form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Printing;
using C1.C1Excel;
using System.Windows.Xps.Packaging;
using C1.C1Preview;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices.ComTypes;
using OpenCvSharp;
using OpenCvSharp.Extensions;


namespace PdfXpsDocMaker
{
    public partial class Form1 : Form
    {
        #region 画像フィルタ
        /// <summary>
        /// Returns a new bitmap of the same size as sourceImage, drawn through a colour matrix and
        /// gamma; the caller owns the returned Bitmap, and sourceImage is not disposed here.
        /// </summary>
        private Bitmap OutImage(System.Drawing.Bitmap sourceImage)
        {
            // Off-diagonal weights of the matrix: with grey set they copy the channel weights so
            // every output channel gets the same weighted sum, otherwise they are zero and each
            // channel is only scaled by its own weight.
            float ngr, ngg, ngb;

            if (grey)
            {
                ngr = GreyRedWeight;
                ngg = GreyGreenWeight;
                ngb = GreyBlueWeight;
            }
            else
            {
                ngr = 0;
                ngg = 0;
                ngb = 0;
            }

            // 画像処理用マトリックスの作成
            var colorMatrixElements = new float[][]{
                new float[]{GreyRedWeight,ngr,ngr,AlphaMin, 0},
                new float[]{ngg,GreyGreenWeight,ngg,AlphaMin,0},
                new float[]{ngb,ngb,GreyBlueWeight,AlphaMin,0},
                new float[]{0,0,0,1,0},
                new float[]{EndRed,EndGreen,BlueOffset,AlphaMax,1}};

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(colorMatrixElements);
            ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
            // Gamma and the matrix are both set for ColorAdjustType.Bitmap, so they take effect
            // when the DrawImage call below draws the bitmap.
            imageAttributes.SetGamma(Gamma, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            imageAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            // 出力用のBitmapを作成
            int w = sourceImage.Width;
            int h = sourceImage.Height;
            // The target gets the Bitmap default 32bpp ARGB format, whatever the source format is,
            // so the alpha column of the matrix has somewhere to go.
            Bitmap OutputImage = new Bitmap(w , h);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(OutputImage);

            //指定した位置に、指定した大きさで画像を描画
            g.DrawImage(
                sourceImage,
                new Rectangle(0, 0, w, h),
                0, 0, w, h,
                GraphicsUnit.Pixel,
                imageAttributes);
            g.Dispose();
            imageAttributes.Dispose();

            if (Threshold < 1 && Threshold > 0)
            {
                using (IplImage img1 = Cv.CreateImage(Cv.Size(OutputImage.Width, OutputImage.Height), BitDepth.U8, 3))
                {
                    BitmapConverter.ToIplImage(OutputImage, img1);
                }
            }


            // The wait cursor set above is reset here before returning, so any exception thrown in
            // between would leave it showing.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return OutputImage;
        }
        #endregion

        #region Render
        /// <summary>
        /// Places one text element from the macro (M1) style settings. type picks the alignment (0
        /// left, 1 center, 2 right, 5 and 6 left). flag picks the record label and, for types 5 and
        /// 6, whether the text is rotated 270 degrees (flag 2 or 3).
        /// </summary>
        void RenTextMacro(String str, int type, int flag)
        {
            #region RenderText処理
            RenderText Ren = new RenderText();

            Ren.SplitVertBehavior = SplitBehaviorEnum.Default;

            // Values not listed here, such as 3 and 4, fall to the default case: left-aligned with
            // no rotation.
            switch (type)
            {
                case 0://Left
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    Ren.Style.TextAngle = 0;
                    break;
                case 1://center
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Center;
                    Ren.Style.TextAngle = 0;
                    break;
                case 2:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Right;
                    Ren.Style.TextAngle = 0;
                    break;
                case 5:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    if (flag == 2 || flag == 3)
                    {
                        Ren.Style.TextAngle = 270;
                    }
                    else
                    {
                        Ren.Style.TextAngle = 0;
                    }
                    break;
                case 6://縦１列右上下中央
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    if (flag == 2 || flag == 3)
                    {
                        Ren.Style.TextAngle = 270;
                    }
                    else
                    {
                        Ren.Style.TextAngle = 0;
                    }
                    break;
                default:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    Ren.Style.TextAngle = 0;
                    break;
            }

            Ren.Style.FontName = SessionState.M1fontName;
            Ren.Style.FontSize = SessionState.M1fontSize;
            Ren.Style.TextColor = SessionState.M1fontColor;

            Ren.Style.FontBold = SessionState.M1fontBold;
            Ren.Style.FontItalic = SessionState.M1fontItalic;
            Ren.Style.FontStrikeout = SessionState.M1fontStrikeout;
            Ren.Style.FontUnderline = SessionState.M1fontUnderline;

            Ren.Style.CharSpacing = SessionState.M1charSpacing;
            Ren.Style.CharWidth = SessionState.M1charWidth;
            Ren.Style.LineSpacing = SessionState.M1lineSpacing;
            Ren.Style.WordWrap = false;

            Ren.X = SessionState.RenderX;
            // Type 6 anchors the text to the bottom of the render box by moving Y up by the text's
            // height. One character takes fontSize × 25.4 × lineSpacing / 7200 mm, which equals
            // fontSize × 25.4 / 72 mm when lineSpacing is 100. With 12 pt, spacing 100 and 5
            // characters, rotated text (flag 2/3) moves up 4.233 × 5 = 21.17 mm; otherwise it
            // moves up by 5 / 2 = 2 characters, since integer division truncates.
            if (type == 6)
            {
                if (flag == 2 || flag == 3)
                {
                    Ren.Y = Convert.ToString(SessionState.RenderY.Value + SessionState.RenderHeight.Value - SessionState.M1fontSize * 25.4 * SessionState.M1lineSpacing / 7200d * str.Length) + "mm";
                }
                else
                {
                    Ren.Y = Convert.ToString(SessionState.RenderY.Value + SessionState.RenderHeight.Value - SessionState.M1fontSize * 25.4 * SessionState.M1lineSpacing / 7200d * (str.Length / 2)) + "mm";
                }
            }
            else
            {
                Ren.Y = SessionState.RenderY;
            }
            Ren.Width = SessionState.RenderWidth;
            Ren.Height = SessionState.RenderHeight;

            Ren.Style.JustifyLastLine = false;
            Ren.Text = str;

            // The label chosen here becomes the first field of the listRender record and selects
            // how RenderNumAdd picks the preview text. It must match the case labels there
            // exactly, full-width padding included.
            if (flag == 1)
            {
                SessionState.renderType = "文字縦１列　　　";
            }
            else if (flag == 2 || flag == 3)
            {
                SessionState.renderType = "文字縦２列　　　";
            }
            else
            {
                SessionState.renderType = "文字列　　　　　";
            }


            // macroPage -1 means the macro row named no page, so the page on screen in the preview
            // is used instead; otherwise the named page is the target.
            if (SessionState.macroPage == -1)
            {
                // When the target is the last page, appending to the end of the body puts the
                // element there. Any other page needs posPage to find the body index where that
                // page's content ends.
                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                {
                    //新規に追加
                    preview.c1PrintDocument1.Body.Children.Add(Ren);
                    RenderNumAdd(SessionState.renderType);
                }
                else
                {
                    if (SessionState.lastPage < SessionState.macroPage)
                    {
                        // flex.Row is shown so the user can find the macro row whose page setting
                        // is rejected; in this branch the element is not added.
                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                    }
                    else
                    {
                        int posPageResult = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                        preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren);
                        RenderNumAdd(SessionState.renderType, posPageResult);
                    }
                }
            }
            else
            {

                if (SessionState.macroPage == SessionState.lastPage)
                {
                    preview.c1PrintDocument1.Body.Children.Add(Ren);
                    RenderNumAdd(SessionState.renderType);
                }
                else
                {
                    if (SessionState.lastPage < SessionState.macroPage)
                    {
                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                        // Returning here skips adding the element, so neither Body.Children nor
                        // listRender changes.
                        return;
                    }

                    int posPageResult = posPage(SessionState.macroPage);
                    preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren);
                    RenderNumAdd(SessionState.renderType, posPageResult);

                }
            }
            #endregion

        }

        /// <summary>
        /// Copies the interactive (C1) font settings into the document-wide style, which newly
        /// created text takes unless its own style overrides it.
        /// </summary>
        private void SetDocFont()
        {
            //新規文字生成時のドキュメントフォント指定

            preview.c1PrintDocument1.Style.FontBold = SessionState.C1fontBold;
            preview.c1PrintDocument1.Style.FontName = SessionState.C1fontName;
            preview.c1PrintDocument1.Style.FontSize = SessionState.C1fontSize;
            preview.c1PrintDocument1.Style.FontStrikeout = SessionState.C1fontStrikeout;
            preview.c1PrintDocument1.Style.FontUnderline = SessionState.C1fontUnderline;
            preview.c1PrintDocument1.Style.FontItalic = SessionState.C1fontItalic;
            preview.c1PrintDocument1.Style.TextColor = SessionState.C1fontColor;

        }

        /// <summary>
        /// Formats a Unit's numeric value with at least three integer digits and one decimal, for
        /// example 12.34 to "012.3mm", 5 to "005.0mm" and 1234.5 to "1234.5mm". The "mm" suffix is
        /// always appended, whatever unit the value was in.
        /// </summary>
        string UnitToRenderNum(Unit a)
        {

            string returnValue;

            double dd = a.Value;
            returnValue = string.Format("{0:000.0}", dd) + "mm";
            return returnValue;
        }

        /// <summary>
        /// Appends a log record for an element that was just added at the end of Body.Children,
        /// keeping listRender and the body in step. The record has the form "label ｜ X ｜ Y ｜ X2 ｜
        /// Y2 ｜ preview", with up to 11 characters of preview text.
        /// </summary>
        void RenderNumAdd(String b)
        {
            //リストに追加した描画記録
            String renderType = b;
            String tt;

            // In interactive use (execFlag false), the preview comes from the first line of
            // richTextBox1. During execution it comes from SessionState.execStr. Any other label,
            // such as a page break, uses the label itself as its preview.
            if (SessionState.execFlag == false)
            {
                switch (renderType)
                {
                    case "文字列　　　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "リッチテキスト　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "均等文字列　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "文字縦１列　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "文字縦２列　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    default:
                        tt = to11String(b.Trim());
                        break;
                }
            }
            else
            {
                switch (renderType)
                {
                    case "文字列　　　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "リッチテキスト　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "均等文字列　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "文字縦１列　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "文字縦２列　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    default:
                        tt = to11String(b.Trim());
                        break;
                }
            }

            // The coordinates come from SessionState at the time of the call, not from the render
            // object, so the caller must not change RenderX/Y/X2/Y2 between placing the element
            // and logging it.
            SessionState.listRender.Add(b + " ｜ " + UnitToRenderNum(SessionState.RenderX) + " ｜ " + UnitToRenderNum(SessionState.RenderY) + " ｜ " + UnitToRenderNum(SessionState.RenderX2) + " ｜ " + UnitToRenderNum(SessionState.RenderY2) + " ｜ " + tt);

            // When macro recording is on, the body index of the new element, which is now last, is
            // pushed. The stack then holds positions in the order the elements were created.
            if (SessionState.macroListFlag == true)
            {
                SessionState.macroStack.Push(preview.c1PrintDocument1.Body.Children.Count - 1);
            }

        }

        /// <summary>
        /// Same as the overload above, but for an element inserted at body index k. The record is
        /// inserted at the same k so listRender stays index-aligned with Body.Children, and k is
        /// what gets pushed onto the macro stack.
        /// </summary>
        void RenderNumAdd(String b, int k)
        {

            //リストに追加した描画記録

            String renderType = b;
            String tt;

            if (SessionState.execFlag == false)
            {
                switch (renderType)
                {
                    case "文字列　　　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "リッチテキスト　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "均等文字列　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "文字縦１列　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    case "文字縦２列　　　":
                        tt = to11String(richTextBox1.Lines[0].Trim());
                        break;
                    default:
                        tt = to11String(b.Trim());
                        break;
                }
            }
            else
            {
                switch (renderType)
                {
                    case "文字列　　　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "リッチテキスト　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "均等文字列　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "文字縦１列　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    case "文字縦２列　　　":
                        tt = to11String(SessionState.execStr.Trim());
                        break;
                    default:
                        tt = to11String(b.Trim());
                        break;
                }
            }

            //リストに記録を追加
            SessionState.listRender.Insert(k, b + " ｜ " + UnitToRenderNum(SessionState.RenderX) + " ｜ " + UnitToRenderNum(SessionState.RenderY) + " ｜ " + UnitToRenderNum(SessionState.RenderX2) + " ｜ " + UnitToRenderNum(SessionState.RenderY2) + " ｜ " + tt);

            if (SessionState.macroListFlag == true)
            {
                SessionState.macroStack.Push(k);
            }
        }

        //ページ設定
        int posPage(int start)
        {
            // Returns the listRender index of the page-break record numbered start (0-based), or 0
            // when fewer than start + 1 such records exist. Because the log is index-aligned with
            // the body, inserting at this index places the element just ahead of that page-break
            // record. Example: with records at 3, 10 and 20, start 1 finds 3 and then 10, and
            // returns 10.
            int x = 0;
            int startPos1 = 0;
            // The search string must equal the stored page-break record character for character,
            // including full-width spaces, the four zero coordinates and the trailing padding, or
            // no page is ever found.
            for (int i = 0; i < start + 1; i++)
            {
                //新ページを見つける
                x = SessionState.listRender.IndexOf("新ページ　　　　 ｜ 000.0mm ｜ 000.0mm ｜ 000.0mm ｜ 000.0mm ｜ New Page   ", startPos1);

                // A failed search ends the scan, so it does not start again from 0.
                if (x == -1) break;
                //見つけた位置の次の位置に戻す
                startPos1 = x + 1;
            }


            // A missing record is mapped to 0, so callers then insert at the very start of the
            // body.
            if (x == -1) x = 0;

            return x;
        }

        /// <summary>
        /// Truncates a preview to at most 11 characters. The length limit is measured after
        /// trimming CR and LF, but the substring is taken from the untrimmed string, so "Hello,
        /// world!" gives "Hello, worl" and "abc" stays "abc". A null input throws inside the try
        /// and returns the fixed fallback label.
        /// </summary>
        string to11String(string jj)
        {
            string jj2;
            try
            {
                jj2 = jj.Substring(0, Math.Min(jj.Trim("\n\r".ToCharArray()).Length, 11));
            }
            catch
            {
                jj2 = "イメージデータ";
            }
            return jj2;
        }

        /// <summary>
        /// Places one text element from the interactive (C1) settings. The position comes from
        /// insertFlag/insertPoint or the page shown in the preview. For the two-column mode (flag
        /// 2), the preview's numeric field is then stepped down by one line.
        /// </summary>
        void RenText(String str)
        {
            #region RenderText処理
            RenderText Ren = new RenderText();

            Ren.SplitVertBehavior = SplitBehaviorEnum.Default;

            // Unlike the macro version, cases 0 to 4 use the user's chosen angle (C1angle). The
            // default case leaves the angle unset, so the element keeps its style's default.
            switch (SessionState.C1alignment)
            {
                case 0://Left
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    Ren.Style.TextAngle = SessionState.C1angle;
                    break;
                case 1://center
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Center;
                    Ren.Style.TextAngle = SessionState.C1angle;
                    break;
                case 2:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Right;
                    Ren.Style.TextAngle = SessionState.C1angle;
                    break;
                case 3:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    Ren.Style.TextAngle = SessionState.C1angle;
                    break;
                case 4:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Right;
                    Ren.Style.TextAngle = SessionState.C1angle;
                    break;
                case 5:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    if (SessionState.C1alignmentflag == 2 || SessionState.C1alignmentflag == 3)
                    {
                        Ren.Style.TextAngle = 270;
                    }
                    else
                    {
                        Ren.Style.TextAngle = 0;
                    }
                    break;
                case 6://縦１列右上下中央
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    if (SessionState.C1alignmentflag == 2 || SessionState.C1alignmentflag == 3)
                    {
                        Ren.Style.TextAngle = 270;
                    }
                    else
                    {
                        Ren.Style.TextAngle = 0;
                    }
                    break;
                default:
                    Ren.Style.TextAlignHorz = AlignHorzEnum.Left;
                    break;
            }

            Ren.Style.FontName = SessionState.C1fontName;
            Ren.Style.FontSize = SessionState.C1fontSize;
            Ren.Style.TextColor = SessionState.C1fontColor;

            Ren.Style.FontBold = SessionState.C1fontBold;
            Ren.Style.FontItalic = SessionState.C1fontItalic;
            Ren.Style.FontStrikeout = SessionState.C1fontStrikeout;
            Ren.Style.FontUnderline = SessionState.C1fontUnderline;

            Ren.Style.CharSpacing = SessionState.C1charSpacing;
            Ren.Style.CharWidth = SessionState.C1charWidth;
            Ren.Style.LineSpacing = SessionState.C1lineSpacing;
            Ren.Style.WordWrap = false;
            // Word wrap is turned on only when the Japanese option is off.
            if (SessionState.C1Japanese == false)
            {
                Ren.Style.WordWrap = true;
            }

            Ren.X = SessionState.RenderX;
            // Alignment 6 uses the same bottom-anchored Y formula as in RenTextMacro, but with the
            // C1 font size and line spacing.
            if (SessionState.C1alignment == 6)
            {
                if (SessionState.C1alignmentflag == 2 || SessionState.C1alignmentflag == 3)
                {
                    Ren.Y = Convert.ToString(SessionState.RenderY.Value + SessionState.RenderHeight.Value - SessionState.C1fontSize * 25.4 * SessionState.C1lineSpacing / 7200d * str.Length) + "mm";
                }
                else
                {
                    Ren.Y = Convert.ToString(SessionState.RenderY.Value + SessionState.RenderHeight.Value - SessionState.C1fontSize * 25.4 * SessionState.C1lineSpacing / 7200d * (str.Length / 2)) + "mm";
                }
            }
            else
            {
                Ren.Y = SessionState.RenderY;
            }
            Ren.Width = SessionState.RenderWidth;
            Ren.Height = SessionState.RenderHeight;
            Ren.Style.JustifyLastLine = false;
            Ren.Text = str;

            if (SessionState.C1alignmentflag == 1)
            {
                SessionState.renderType = "文字縦１列　　　";
            }
            else if (SessionState.C1alignmentflag == 2 || SessionState.C1alignmentflag == 3)
            {
                SessionState.renderType = "文字縦２列　　　";
            }
            else
            {
                SessionState.renderType = "文字列　　　　　";
            }

            // insertFlag is cleared before validation, so one insert request is used up even when
            // it is rejected. The valid range is 0 to listRender.Count − 1, which means an insert
            // can never append after the last record.
            if (insertFlag == true)
            {
                insertFlag = false;

                //挿入予定箇所が不正な場合は処理しない
                if (SessionState.insertPoint < 0 || SessionState.insertPoint > SessionState.listRender.Count - 1)
                {
                    MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                    SessionState.insertPoint = -1;
                    return;
                }

                preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, Ren);
                RenderNumAdd(SessionState.renderType, SessionState.insertPoint);

            }
            else
            {
                if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                {
                    //新規に追加
                    preview.c1PrintDocument1.Body.Children.Add(Ren);
                    RenderNumAdd(SessionState.renderType);
                }
                else
                {

                    int posPageResult = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                    preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren);
                    RenderNumAdd(SessionState.renderType, posPageResult);
                }
            }

            // For two-column text, the preview's numeric field is lowered by one character height
            // in millimetres, for example 12 × 25.4 / 72 ≈ 4.233 mm for 12 pt. Converting to
            // decimal throws if the result falls outside the control's Minimum/Maximum.
            if (SessionState.C1alignmentflag == 2)
            {
                double h = SessionState.C1fontSize * 25.4 / 72f;
                preview.numericUpDown1.Value = (decimal)((double)preview.numericUpDown1.Value - h);
            }

            #endregion
        }

        /// <summary>
        /// Places an RTF block in the render box. Formatting comes from the RTF itself, so no style
        /// fields are copied. Placement combines RenText's insert request with RenTextMacro's
        /// macroPage rule.
        /// </summary>
        void RenRichText(String jj)
        {
            #region RenderText処理
            RenderRichText Ren2 = new RenderRichText();

            Ren2.SplitVertBehavior = SplitBehaviorEnum.Default;


            Ren2.Rtf = jj;


            Ren2.X = SessionState.RenderX;
            Ren2.Y = SessionState.RenderY;
            Ren2.Width = SessionState.RenderWidth;
            Ren2.Height = SessionState.RenderHeight;


            SessionState.renderType = "リッチテキスト　";

            if (SessionState.macroPage == -1)
            {
                // An insert request is honoured only when no macro page is set; with macroPage
                // set, the request is left pending and placement follows the page rules below.
                if (insertFlag == true)
                {
                    insertFlag = false;
                    if (SessionState.insertPoint < 0 || SessionState.insertPoint > SessionState.listRender.Count - 1)
                    {
                        MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                        SessionState.insertPoint = -1;
                        return;
                    }

                    preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, Ren2);

                    RenderNumAdd(SessionState.renderType, SessionState.insertPoint);

                }
                else
                {
                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                    {
                        //新規に追加
                        preview.c1PrintDocument1.Body.Children.Add(Ren2);
                        RenderNumAdd(SessionState.renderType);

                    }
                    else
                    {
                        if (SessionState.lastPage < SessionState.macroPage)
                        {
                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");

                        }
                        else
                        {
                            int posPageResult = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                            preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren2);
                            RenderNumAdd(SessionState.renderType, posPageResult);
                        }
                    }
                }
            }
            else
            {
                if (SessionState.macroPage == SessionState.lastPage)
                {
                    preview.c1PrintDocument1.Body.Children.Add(Ren2);
                    RenderNumAdd(SessionState.renderType);
                }
                else
                {
                    if (SessionState.lastPage < SessionState.macroPage)
                    {
                        MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                        return;
                    }

                    int posPageResult = posPage(SessionState.macroPage);
                    preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren2);
                    RenderNumAdd(SessionState.renderType, posPageResult);

                }
            }

            #endregion
        }

        /// <summary>
        /// Spreads the first C1numEvenText characters of str evenly across the box, one RenderText
        /// per character. str needs at least that many characters, or Substring throws partway
        /// through and leaves the earlier characters placed.
        /// </summary>
        void RenEvenText(String str)
        {
            int i;
            // Each cell is RenderWidth / n wide, while the X steps below use X2 − X. With RenderX
            // 10, RenderX2 70, RenderWidth 60 and n 3, cells start at 10, 30 and 50 mm and are 20
            // mm wide.
            Unit WPos = Convert.ToString(SessionState.RenderWidth.Value / SessionState.C1numEvenText) + "mm";

            for (i = 0; i < SessionState.C1numEvenText; i++)
            {
                //１文字追加する毎に新規生成
                RenderText Ren = new RenderText();

                Ren.Text = str.Substring(i, 1);

                Ren.Style.FontName = SessionState.C1fontName;
                Ren.Style.FontSize = SessionState.C1fontSize;
                Ren.Style.TextColor = SessionState.C1fontColor;
                Ren.Style.FontBold = SessionState.C1fontBold;
                Ren.Style.FontItalic = SessionState.C1fontItalic;
                Ren.Style.FontUnderline = SessionState.C1fontUnderline;
                Ren.Style.CharSpacing = SessionState.C1charSpacing;
                Ren.Style.CharWidth = SessionState.C1charWidth;
                Ren.Style.LineSpacing = SessionState.C1lineSpacing;
                Ren.Style.WordWrap = false;
                // An integer i times a double difference keeps the division in floating point, so
                // the positions do not round down to whole millimetres.
                Ren.X = Convert.ToString(SessionState.RenderX.Value + (SessionState.RenderX2.Value - SessionState.RenderX.Value) * i / SessionState.C1numEvenText) + "mm";
                Ren.Y = SessionState.RenderY;
                Ren.Width = WPos;
                Ren.Height = SessionState.RenderHeight;

                SessionState.renderType = "均等文字列　　　";
                // insertFlag stays set for the whole loop so every character follows the first
                // one. It is cleared on the failure path and after the loop.
                if (insertFlag == true)
                {

                    //挿入予定箇所が不正な場合は処理しない
                    if (SessionState.insertPoint < 0 || SessionState.insertPoint > SessionState.listRender.Count - 1)
                    {
                        MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                        SessionState.insertPoint = -1;
                        insertFlag = false;
                        // Characters placed in earlier passes stay in the document and the log
                        // when a later insert point is rejected.
                        return;
                    }

                    preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint, Ren);
                    RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
                    // Moving the insert point forward after each character keeps the characters in
                    // left-to-right order in the body and the log.
                    SessionState.insertPoint++;

                }
                else
                {
                    // Without an insert request, the page is checked again for each character.
                    // Appending at the last page keeps the order; on other pages each character
                    // goes to posPage's index, which moves forward as the page-break record shifts
                    // down.
                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                    {
                        //新規に追加
                        preview.c1PrintDocument1.Body.Children.Add(Ren);
                        RenderNumAdd(SessionState.renderType);

                    }
                    else
                    {
                        int posPageResult = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                        preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren);
                        RenderNumAdd(SessionState.renderType, posPageResult);
                    }
                }
            }

            insertFlag = false;

        }

        /// <summary>
        /// Macro version of the evenly spaced text, using the M1 count, font and spacing. It has no
        /// insert request and leaves WordWrap at its default. As in RenTextMacro, the page comes
        /// from macroPage or the preview's visible start page.
        /// </summary>
        void RenEvenTextMacro(String str)
        {
            int i;
            Unit WPos = Convert.ToString(SessionState.RenderWidth.Value / SessionState.M1numEvenText) + "mm";

            // str must have at least M1numEvenText characters; a page-setting error returns
            // partway, keeping the characters already placed.
            for (i = 0; i < SessionState.M1numEvenText; i++)
            {
                //１文字追加する毎に新規生成
                RenderText Ren = new RenderText();

                Ren.Text = str.Substring(i, 1);

                Ren.Style.FontName = SessionState.M1fontName;
                Ren.Style.FontSize = SessionState.M1fontSize;
                Ren.Style.TextColor = SessionState.M1fontColor;
                Ren.Style.FontBold = SessionState.M1fontBold;
                Ren.Style.FontItalic = SessionState.M1fontItalic;
                Ren.Style.FontUnderline = SessionState.M1fontUnderline;
                Ren.Style.CharSpacing = SessionState.M1charSpacing;
                Ren.Style.CharWidth = SessionState.M1charWidth;
                Ren.Style.LineSpacing = SessionState.M1lineSpacing;
                Ren.X = Convert.ToString(SessionState.RenderX.Value + (SessionState.RenderX2.Value - SessionState.RenderX.Value) * i / SessionState.M1numEvenText) + "mm";
                Ren.Y = SessionState.RenderY;
                Ren.Width = WPos;
                Ren.Height = SessionState.RenderHeight;

                SessionState.renderType = "均等文字列　　　";

                if (SessionState.macroPage == -1)
                {
                    if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
                    {
                        //新規に追加
                        preview.c1PrintDocument1.Body.Children.Add(Ren);
                        RenderNumAdd(SessionState.renderType);

                    }
                    else
                    {
                        if (SessionState.lastPage < SessionState.macroPage)
                        {
                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                            return;
                        }

                        int posPageResult = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                        preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren);
                        RenderNumAdd(SessionState.renderType, posPageResult);
                    }
                }

                else
                {
                    if (SessionState.macroPage == SessionState.lastPage)
                    {
                        //新規に追加
                        preview.c1PrintDocument1.Body.Children.Add(Ren);
                        RenderNumAdd(SessionState.renderType);
                    }
                    else
                    {
                        if (SessionState.lastPage < SessionState.macroPage)
                        {
                            MessageBox.Show(Convert.ToString(flex.Row) + "行のページの設定が違います。");
                            return;
                        }

                        int posPageResult = posPage(SessionState.macroPage);
                        preview.c1PrintDocument1.Body.Children.Insert(posPageResult, Ren);
                        RenderNumAdd(SessionState.renderType, posPageResult);

                    }
                }
            }
        }
        #endregion

        //最小化ボタン
        private void button21_Click(object sender, EventArgs e)
        {
            // Toggles the preview window between minimised and normal, so the same button both
            // hides and restores it.
            if (preview.WindowState == FormWindowState.Minimized)
            {
                preview.WindowState = FormWindowState.Normal;
            }
            else
            {
                preview.WindowState = FormWindowState.Minimized;
            }
        }
        #region カスタムウインドウ移動処理　ドラッグ処理マネージャ
        /// <summary>
        /// Stores the press point in screen coordinates, because the form moves during the drag and
        /// client coordinates would shift with it.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            mainMouse.X = e.X;
            mainMouse.Y = e.Y;
            mainMouse = this.PointToScreen(mainMouse);
        }

        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            // The move point is also turned into screen coordinates, so it can be compared with
            // the stored press point even though the form keeps moving.
            Point MovePoint = new Point(e.X, e.Y);
            MovePoint = this.PointToScreen(MovePoint);

            // Dragging moves the form only while the left button is held and the pointer has
            // moved. Example: a press at screen (100,100) and a move to (105,98) shift Location by
            // (+5, −2).
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && mainMouse != MovePoint)
            {
                Location = new Point(Location.X + MovePoint.X - mainMouse.X, Location.Y + MovePoint.Y - mainMouse.Y);//マウス移動量の移動。
                // Storing the new point makes each later move apply only the step since the last
                // event, not the total since the press.
                mainMouse = MovePoint;
            }
        }
        #endregion

    }

}
