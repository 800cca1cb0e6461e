/*
 * Holds state shared across the program's forms and processing as static fields, so every reader
 * and writer sees the same values and nothing resets them between operations. The fields group
 * into session data, the placement rectangle, the current text and line style, the style for macro
 * lines, and Excel objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.C1Preview;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 画面・マクロ・Excel 処理で共有する状態（大域変数）
	/// </summary>
	public static class SessionState
	{
		//セッション・ini
		public static IniFile inif;
		public static int lastPage;		//最終ページ（0始まり）
		public static int insertPoint = -1;	//挿入予定箇所
		public static int macroPage;
		public static int formListFlag;	//FormList の動作 0〜5
		public static int ExcelPrintOpt;
		public static List<string> listRender = new List<string>();	//レンダリング行の一覧
		public static Stack<int> macroStack = new Stack<int>();
		public static string renderType;
		public static string execStr;
		public static bool execFlag;
		public static bool previewFlag;
		public static bool macroListFlag;
		public static bool selectListFlag;
		public static bool canceled;
		public static bool returnFlag;
		public static bool check4;
		public static bool ExcelMacro;
		public static decimal offsetX, offsetY;	//印刷オフセット mm
		public static Graphics gr3;
		public static PointF pos1;

		//位置（矩形）
		public static Unit RenderX, RenderY, RenderX2, RenderY2, RenderWidth, RenderHeight;
		/// <summary>
		/// setPrinterMax sets these to the whole page, from 0mm up to the paper's width and height.
		/// </summary>
		public static Unit RenderAX, RenderAY, RenderAX2, RenderAY2;	//余白枠
		/// <summary>
		/// Before each change, Preview saves the prior rectangle here and then writes new mm values
		/// into RenderX through RenderHeight. RenderWidth is X2 − X and RenderHeight is Y2 − Y.
		/// </summary>
		public static Unit OldRenderX, OldRenderY, OldRenderX2, OldRenderY2;
		public static float flexX, flexY, flexX2, flexY2;
		public static double newX1, newY1, newX2, newY2;	//位置調整後の座標 mm
		public static string n0, n5;

		//現在のスタイル
		public static string C1fontName;
		public static float C1fontSize;
		public static bool C1Japanese, C1fontBold, C1fontItalic, C1fontStrikeout, C1fontUnderline;
		public static Color C1fontColor, C1lfColor;
		public static int C1lineSpacing, C1charWidth;
		public static Unit C1lfWidth, C1Radius, C1charSpacing;
		public static DashStyle C1lfDashStyle;
		public static int C1alignment, C1alignmentflag, C1angle;
		/// <summary>
		/// Uses the same 1–5 numbering as markDialog's mark, which maps 1 to its first entry.
		/// </summary>
		public static int C1checkmark = 1;	//1〜5: x レ o * ○
		public static float C1CheckPt = 12;
		public static bool C1boolEven;
		public static string C1fillChar;
		public static byte C1numEvenText;

		//マクロ行のスタイル
		public static string M1fontName;
		public static float M1fontSize;
		public static Color M1fontColor, M1lfColor;
		public static bool M1fontBold, M1fontItalic, M1fontUnderline, M1fontStrikeout;
		public static int M1lineSpacing, M1charWidth, M1checkmark;
		public static Unit M1charSpacing, M1lfWidth, M1Radius;
		public static DashStyle M1lfDashStyle;
		public static string M1fillChar;
		public static byte M1numEvenText;

		//Excel
		public static C1.C1Excel.C1XLBook wb = new C1.C1Excel.C1XLBook();
		public static string C1ExcelName, C1SheetName;
		public static bool excelXFlag, excelImageflag;
		public static Bitmap excelImage;
		public static Microsoft.Office.Interop.Excel.ApplicationClass objExcel;
		public static Microsoft.Office.Interop.Excel.Workbook objBook;
		public static Microsoft.Office.Interop.Excel.Worksheet objSheet;
		public static Microsoft.Office.Interop.Excel.Range objRange;
	}
}
