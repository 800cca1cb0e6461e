/*
 * Moves macro rows between the flex grid and SessionState. Font, line and spacing settings are
 * packed into '_'-separated strings in columns 8–10, and changing the current cell turns them back
 * into readable text in textBox3. The copy handler fills the current row from the render and C1
 * settings, then steps to the next row. The clear handler wipes the grid and rewrites the headers.
 * The setRenderValue and setPreRenderValue methods read the current row's corners (columns 3–6)
 * and page (column 13) back into SessionState for drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1FlexGrid;

namespace PdfXpsDocMaker
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		//グリッドの文字列変換

		// 線スタイル	
		private string gridLineToText3(string jj)
		{
			// An empty cell gives empty text. Otherwise the code needs at least four '_' fields,
			// with field 1 holding three comma-separated colour parts.
			if(jj=="") return "";
			string[] aa, bb;
			aa=jj.Split('_');
			bb=aa[1].Split(',');

			return "線幅:"+aa[0]+" 線色:"+bb[0]+","+bb[1]+","+bb[2]+" 線種:"+aa[2]+" 角半径:"+aa[3];
		}
		//行間文字間

		private string gridCharToText3(string jj)
		{
			if(jj=="") return "";
			string[] aa;
			aa=jj.Split('_');
			// Expects three '_' fields: line spacing, character spacing and character width.
			return "行間:"+aa[0]+"% 文字間:"+aa[1]+" 文字幅:"+aa[2]+"%";
		}

		// 文字をグリットへ
		private string fontToGrid()
		{
			// Each style flag becomes a two-letter marker or two spaces, so every field keeps its
			// place. A bold size-12 black font gives name_12_0,0,0_BL_  _  _  .
			string ll,kk,mm,oo;
			if(SessionState.C1fontBold)
			{
				mm="BL";
			}
			else
			{
				mm="  ";
			}
			if(SessionState.C1fontItalic)
			{
				oo="IT";
			}
			else
			{
				oo="  ";
			}
			if(SessionState.C1fontUnderline)
			{
				kk="UL";
			}
			else
			{
				kk="  ";
			}
			if(SessionState.C1fontStrikeout)
			{
				ll="SO";
			}
			else
			{
				ll="  ";
			}
			return SessionState.C1fontName+"_"+SessionState.C1fontSize+"_"+Convert.ToString(SessionState.C1fontColor.R)+
				","+Convert.ToString(SessionState.C1fontColor.G)+","+Convert.ToString(SessionState.C1fontColor.B)+
				"_"+mm+"_"+oo+"_"+kk+"_"+ll	;
		}
		// グリット文字からフォント
		private void gridToFont(string jj)
		{
			string[] aa,bb;
			aa=jj.Split('_');
			// Writes the M1 font fields, not the C1 fields that fontToGrid reads.
			SessionState.M1fontName=aa[0];
			SessionState.M1fontSize=Convert.ToSingle(aa[1]);
			bb=aa[2].Split(',');
			SessionState.M1fontColor=Color.FromArgb(Convert.ToInt32(bb[0]),Convert.ToInt32(bb[1]),Convert.ToInt32(bb[2]));

			// Only blank versus non-blank counts after Trim, so any text in a flag field means
			// true.
			if(aa[3].Trim()=="")
			{
				SessionState.M1fontBold=false;	
			}
			else
			{
				SessionState.M1fontBold=true;
			}
			if(aa[4].Trim()=="")
			{
				SessionState.M1fontItalic=false;	
			}
			else
			{
				SessionState.M1fontItalic=true;
			}
			if(aa[5].Trim()=="")
			{
				SessionState.M1fontUnderline=false;	
			}
			else
			{
				SessionState.M1fontUnderline=true;
			}
			if(aa[6].Trim()=="")
			{
				SessionState.M1fontStrikeout=false;	
			}
			else
			{
				SessionState.M1fontStrikeout=true;
			}

		}

		// フォント グリットから テキスト3へ
		private string gridFontToText3(string jj)
		{
			if(jj=="") return "";
			string[] aa;
			aa=jj.Split('_');

			return aa[0] + " " +aa[1]+"Pt 色:"+aa[2]+" 太字:"+
				toTrueFalse(aa[3]) +" :"+
				toTrueFalse(aa[4]) +" 下線:"+
				toTrueFalse(aa[5]) +" 取消:"+
			toTrueFalse(aa[6]) ;
		}

		/// <summary>
		/// Asks for confirmation, then overwrites the current row's columns 2–6, 8–10, 12 and 13.
		/// </summary>
		private void btnCopyToGrid(object sender,System.EventArgs e)
		{
			DialogResult drResult=DialogResult.None;
			confirmDialog = new dialogForm(MessageBoxButtons.YesNo ,"確認", Convert.ToString(flex.Row) + " 行目に座標、フォント等のデータを移します。");
			drResult=confirmDialog.ShowDialog();
			// The result is saved before Dispose, so it can still be checked after the dialog is
			// gone.
			if ( confirmDialog != null ) confirmDialog.Dispose();

			if(drResult==DialogResult.No)return;				 
			// Marks column 12 with a full-width Ｎ and sets the page to 1.
			flex[flex.Row,12]="Ｎ";
			flex[flex.Row,13]="1";
			flex[flex.Row,3]=(decimal)SessionState.RenderX.Value;
			flex[flex.Row,4]=(decimal)SessionState.RenderY.Value;
			flex[flex.Row,5]=(decimal)SessionState.RenderX2.Value;
			flex[flex.Row,6]=(decimal)SessionState.RenderY2.Value;
			if(Convert.ToString(flex[flex.Row,1])=="均等文字左" || Convert.ToString(flex[flex.Row,1])=="均等文字右")
			{
				// Puts the quoted fill character before the count. A fill of * with 5 gives '*'5.
				flex[flex.Row,2]="'"+SessionState.C1fillChar+"'"+Convert.ToString(SessionState.C1numEvenText);
			}
			else if(Convert.ToString(flex[flex.Row,1])=="チェックＭｋ")
			{
				// C1checkmark is a 1-based index into the five marks, so 2 picks レ. Any value
				// outside 1–5 makes Substring throw.
				flex[flex.Row,2]="xレo*○".Substring(SessionState.C1checkmark-1,1)+","+Convert.ToString(SessionState.C1CheckPt);
			}
			else
			{
				flex[flex.Row,2]="";
			}
			flex[flex.Row,8]=fontToGrid();
			flex[flex.Row,9]=lineToGrid();
			flex[flex.Row,10]=charToGrid();
			// Moving down lets repeated presses fill rows one after another.
			flex.Row++;
		}

		private void btnGridClear(object sender,System.EventArgs e)
		{
			DialogResult resultGC;
			resultGC = MessageBox.Show("マクロ消去しますか？", "マクロデータ消去", MessageBoxButtons.YesNo);
			if(resultGC==DialogResult.No)return;				 

			// Clearing the content also removes the header captions, so row 0 is written again
			// below.
			flex.Clear(ClearFlags.Content);
			flex[0,1] ="タイプ";
			flex[0,2] ="均等字数";		
			flex[0,3] ="左上X";		
			flex[0,4] ="左上Y";		
			flex[0,5] ="右下X";		
			flex[0,6] ="右下Y";		
			flex[0,7] ="質問";
			flex[0,8] ="フォント";
			flex[0,9] ="線スタイル";
			flex[0,10] ="行間字間字幅";
			flex[0,11] ="内容";
			flex[0,12]="漢";
			flex[0,13]="Pg";
			textBox3.Text="";
		}

		private void flex_RowColChange(object sender, System.EventArgs e)
		{
			// Only columns 7–10 change textBox3. In any other column the old text stays.
			switch(flex.Col)
			{
				case 7:
					textBox3.Text=Convert.ToString(flex[flex.Row,7]);
					break;
				case 8:
					textBox3.Text=gridFontToText3(Convert.ToString(flex[flex.Row,8]));
					break;
				case 9:
					textBox3.Text=gridLineToText3(Convert.ToString(flex[flex.Row,9]));
					break;
				case 10:
					textBox3.Text=gridCharToText3(Convert.ToString(flex[flex.Row,10]));
					break;
			}
			// Row 0 is the header row, so it shows no row number.
			if (flex.Row>0)
				textBox4.Text=Convert.ToString(flex.Row)+" 行";
			else
				textBox4.Text="";
		}

		private void setRenderValue()
		{
			SessionState.RenderX=Convert.ToString(flex[flex.Row,3])+"mm";
			SessionState.RenderY=Convert.ToString(flex[flex.Row,4])+"mm";
			SessionState.RenderX2=Convert.ToString(flex[flex.Row,5])+"mm";
			SessionState.RenderY2=Convert.ToString(flex[flex.Row,6])+"mm";
			// The grid stores pages starting at 1. A cell value of 2 becomes macroPage 1.
			SessionState.macroPage=Convert.ToInt32(flex[flex.Row,13]) -1;
		}

		/// <summary>
		/// Takes the 0-based page from the caller instead of reading column 13.
		/// </summary>
		private void setRenderValue(int mm)
		{
			SessionState.RenderX=Convert.ToString(flex[flex.Row,3])+"mm";
			SessionState.RenderY=Convert.ToString(flex[flex.Row,4])+"mm";
			SessionState.RenderX2=Convert.ToString(flex[flex.Row,5])+"mm";
			SessionState.RenderY2=Convert.ToString(flex[flex.Row,6])+"mm";
			SessionState.macroPage=mm;
		}



		private void setPreRenderValue()
		{
			// Stores the corners as plain numbers rather than "mm" strings.
			SessionState.flexX=Convert.ToSingle(flex[flex.Row,3]);
			SessionState.flexY=Convert.ToSingle(flex[flex.Row,4]);
			SessionState.flexX2=Convert.ToSingle(flex[flex.Row,5]);
			SessionState.flexY2=Convert.ToSingle(flex[flex.Row,6]);
			SessionState.macroPage=Convert.ToInt32(flex[flex.Row,13]) -1;
		}



	}
}
