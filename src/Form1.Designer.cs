using System;

namespace PdfXpsDocMaker
{
	partial class Form1
	{
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label3 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.numericUpDown6 = new System.Windows.Forms.NumericUpDown();
			this.button48 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.buttonFont = new System.Windows.Forms.Button();
			this.buttonLineStyle = new System.Windows.Forms.Button();
			this.buttonCharSpace = new System.Windows.Forms.Button();
			this.buttonInitial = new System.Windows.Forms.Button();
			this.button59 = new System.Windows.Forms.Button();
			this.buttonBold = new System.Windows.Forms.Button();
			this.buttonItalic = new System.Windows.Forms.Button();
			this.buttonUnderLine = new System.Windows.Forms.Button();
			this.buttonStrikeout = new System.Windows.Forms.Button();
			this.buttonUndo = new System.Windows.Forms.Button();
			this.buttonRedo = new System.Windows.Forms.Button();
			this.buttonCut = new System.Windows.Forms.Button();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.buttonPaste = new System.Windows.Forms.Button();
			this.buttonClipToRich = new System.Windows.Forms.Button();
			this.buttonRichBoxClear = new System.Windows.Forms.Button();
			this.buttonClearClip = new System.Windows.Forms.Button();
			this.button53 = new System.Windows.Forms.Button();
			this.button54 = new System.Windows.Forms.Button();
			this.button55 = new System.Windows.Forms.Button();
			this.button21 = new System.Windows.Forms.Button();
			this.buttonRenderText = new System.Windows.Forms.Button();
			this.buttonRenderRichText = new System.Windows.Forms.Button();
			this.btnEvenText = new System.Windows.Forms.Button();
			this.buttonCheck = new System.Windows.Forms.Button();
			this.buttonRenderLine = new System.Windows.Forms.Button();
			this.buttonRectangle = new System.Windows.Forms.Button();
			this.buttonWhiteRectangle = new System.Windows.Forms.Button();
			this.button52 = new System.Windows.Forms.Button();
			this.buttonPie = new System.Windows.Forms.Button();
			this.buttonSetFontSize = new System.Windows.Forms.Button();
			this.buttonSetAreaHeight = new System.Windows.Forms.Button();
			this.buttonLoadImagePart = new System.Windows.Forms.Button();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.buttonLoadImageFilter = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.buttonFromClipPart = new System.Windows.Forms.Button();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.buttonFromXPS = new System.Windows.Forms.Button();
			this.buttonBaseCond = new System.Windows.Forms.Button();
			this.buttonScanner = new System.Windows.Forms.Button();
			this.buttonDigicame = new System.Windows.Forms.Button();
			this.buttonRenderSave = new System.Windows.Forms.Button();
			this.buttonRenderLoad = new System.Windows.Forms.Button();
			this.buttonClearAll = new System.Windows.Forms.Button();
			this.buttonDeleteRend = new System.Windows.Forms.Button();
			this.buttonEraseLastRender = new System.Windows.Forms.Button();
			this.buttonAdjustLocation = new System.Windows.Forms.Button();
			this.buttonPageInsert = new System.Windows.Forms.Button();
			this.buttonSetInsertMark = new System.Windows.Forms.Button();
			this.buttonMarkUp = new System.Windows.Forms.Button();
			this.button38 = new System.Windows.Forms.Button();
			this.buttonViewReset = new System.Windows.Forms.Button();
			this.buttonQuit = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonPrintWObase = new System.Windows.Forms.Button();
			this.button56 = new System.Windows.Forms.Button();
			this.button62 = new System.Windows.Forms.Button();
			this.button18 = new System.Windows.Forms.Button();
			this.button22 = new System.Windows.Forms.Button();
			this.button23 = new System.Windows.Forms.Button();
			this.button58 = new System.Windows.Forms.Button();
			this.flex = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.buttonCopyToGrid = new System.Windows.Forms.Button();
			this.button51 = new System.Windows.Forms.Button();
			this.buttonGridClear = new System.Windows.Forms.Button();
			this.buttonAddRow = new System.Windows.Forms.Button();
			this.buttonInsertRow = new System.Windows.Forms.Button();
			this.buttonRemoveRow = new System.Windows.Forms.Button();
			this.buttonMacroSave = new System.Windows.Forms.Button();
			this.buttonMacroLoad = new System.Windows.Forms.Button();
			this.buttonOneLine = new System.Windows.Forms.Button();
			this.buttonOneLineRepeat = new System.Windows.Forms.Button();
			this.button37 = new System.Windows.Forms.Button();
			this.button61 = new System.Windows.Forms.Button();
			this.button50 = new System.Windows.Forms.Button();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flex)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("IPAGothic", 12F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(8, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(400, 22);
			this.label3.TabIndex = 0;
			this.label3.Text = "PdfXpsDocMaker　帳票データ作成";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(8, 32);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(512, 190);
			this.richTextBox1.TabIndex = 1;
			this.richTextBox1.Text = "";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(8, 228);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(220, 24);
			this.comboBox1.Sorted = true;
			this.comboBox1.TabIndex = 2;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// numericUpDown6
			// 
			this.numericUpDown6.DecimalPlaces = 1;
			this.numericUpDown6.Location = new System.Drawing.Point(232, 228);
			this.numericUpDown6.Maximum = new decimal(new int[] {500, 0, 0, 0});
			this.numericUpDown6.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDown6.Name = "numericUpDown6";
			this.numericUpDown6.Size = new System.Drawing.Size(64, 24);
			this.numericUpDown6.TabIndex = 3;
			this.numericUpDown6.Value = new decimal(new int[] {10, 0, 0, 0});
			this.numericUpDown6.ValueChanged += new System.EventHandler(this.checkFontSize);
			// 
			// button48
			// 
			this.button48.Location = new System.Drawing.Point(300, 226);
			this.button48.Name = "button48";
			this.button48.Size = new System.Drawing.Size(70, 28);
			this.button48.TabIndex = 4;
			this.button48.Text = "文字色";
			this.button48.UseVisualStyleBackColor = true;
			this.button48.Click += new System.EventHandler(this.checkFontColor);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(376, 232);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.TabIndex = 5;
			this.label1.Text = "表示倍率";
			// 
			// numericUpDown5
			// 
			this.numericUpDown5.DecimalPlaces = 1;
			this.numericUpDown5.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDown5.Location = new System.Drawing.Point(440, 228);
			this.numericUpDown5.Maximum = new decimal(new int[] {5, 0, 0, 0});
			this.numericUpDown5.Minimum = new decimal(new int[] {5, 0, 0, 65536});
			this.numericUpDown5.Name = "numericUpDown5";
			this.numericUpDown5.Size = new System.Drawing.Size(64, 24);
			this.numericUpDown5.TabIndex = 6;
			this.numericUpDown5.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDown5.GotFocus += new System.EventHandler(this.numericUpDown5_GotFocus);
			this.numericUpDown5.ValueChanged += new System.EventHandler(this.numericUpDown5_ValueChanged);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(8, 258);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(512, 44);
			this.textBox2.TabIndex = 7;
			this.textBox2.Click += new System.EventHandler(this.text2_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 306);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(330, 24);
			this.textBox1.TabIndex = 8;
			this.textBox1.Click += new System.EventHandler(this.text1_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.White;
			this.pictureBox3.Location = new System.Drawing.Point(344, 306);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(176, 24);
			this.pictureBox3.TabIndex = 9;
			// 
			// buttonFont
			// 
			this.buttonFont.Location = new System.Drawing.Point(8, 336);
			this.buttonFont.Name = "buttonFont";
			this.buttonFont.Size = new System.Drawing.Size(124, 28);
			this.buttonFont.TabIndex = 10;
			this.buttonFont.Text = "フォント";
			this.buttonFont.UseVisualStyleBackColor = true;
			this.buttonFont.Click += new System.EventHandler(this.btnFont);
			// 
			// buttonLineStyle
			// 
			this.buttonLineStyle.Location = new System.Drawing.Point(136, 336);
			this.buttonLineStyle.Name = "buttonLineStyle";
			this.buttonLineStyle.Size = new System.Drawing.Size(124, 28);
			this.buttonLineStyle.TabIndex = 11;
			this.buttonLineStyle.Text = "線スタイル";
			this.buttonLineStyle.UseVisualStyleBackColor = true;
			this.buttonLineStyle.Click += new System.EventHandler(this.btnLineStyle);
			// 
			// buttonCharSpace
			// 
			this.buttonCharSpace.Location = new System.Drawing.Point(264, 336);
			this.buttonCharSpace.Name = "buttonCharSpace";
			this.buttonCharSpace.Size = new System.Drawing.Size(124, 28);
			this.buttonCharSpace.TabIndex = 12;
			this.buttonCharSpace.Text = "行間・字間・字幅";
			this.buttonCharSpace.UseVisualStyleBackColor = true;
			this.buttonCharSpace.Click += new System.EventHandler(this.btnCharSpace);
			// 
			// buttonInitial
			// 
			this.buttonInitial.Location = new System.Drawing.Point(392, 336);
			this.buttonInitial.Name = "buttonInitial";
			this.buttonInitial.Size = new System.Drawing.Size(124, 28);
			this.buttonInitial.TabIndex = 13;
			this.buttonInitial.Text = "設定読込";
			this.buttonInitial.UseVisualStyleBackColor = true;
			this.buttonInitial.Click += new System.EventHandler(this.btnInitial);
			// 
			// button59
			// 
			this.button59.Location = new System.Drawing.Point(8, 368);
			this.button59.Name = "button59";
			this.button59.Size = new System.Drawing.Size(124, 28);
			this.button59.TabIndex = 14;
			this.button59.Text = "設定登録";
			this.button59.UseVisualStyleBackColor = true;
			this.button59.Click += new System.EventHandler(this.button59_Click);
			// 
			// buttonBold
			// 
			this.buttonBold.Location = new System.Drawing.Point(136, 368);
			this.buttonBold.Name = "buttonBold";
			this.buttonBold.Size = new System.Drawing.Size(92, 28);
			this.buttonBold.TabIndex = 15;
			this.buttonBold.Text = "太字";
			this.buttonBold.UseVisualStyleBackColor = true;
			this.buttonBold.Click += new System.EventHandler(this.checkBold);
			// 
			// buttonItalic
			// 
			this.buttonItalic.Location = new System.Drawing.Point(232, 368);
			this.buttonItalic.Name = "buttonItalic";
			this.buttonItalic.Size = new System.Drawing.Size(92, 28);
			this.buttonItalic.TabIndex = 16;
			this.buttonItalic.Text = "斜体";
			this.buttonItalic.UseVisualStyleBackColor = true;
			this.buttonItalic.Click += new System.EventHandler(this.checkItalic);
			// 
			// buttonUnderLine
			// 
			this.buttonUnderLine.Location = new System.Drawing.Point(328, 368);
			this.buttonUnderLine.Name = "buttonUnderLine";
			this.buttonUnderLine.Size = new System.Drawing.Size(92, 28);
			this.buttonUnderLine.TabIndex = 17;
			this.buttonUnderLine.Text = "下線";
			this.buttonUnderLine.UseVisualStyleBackColor = true;
			this.buttonUnderLine.Click += new System.EventHandler(this.checkUnderLine);
			// 
			// buttonStrikeout
			// 
			this.buttonStrikeout.Location = new System.Drawing.Point(424, 368);
			this.buttonStrikeout.Name = "buttonStrikeout";
			this.buttonStrikeout.Size = new System.Drawing.Size(92, 28);
			this.buttonStrikeout.TabIndex = 18;
			this.buttonStrikeout.Text = "取消線";
			this.buttonStrikeout.UseVisualStyleBackColor = true;
			this.buttonStrikeout.Click += new System.EventHandler(this.checkStrikeout);
			// 
			// buttonUndo
			// 
			this.buttonUndo.Location = new System.Drawing.Point(8, 400);
			this.buttonUndo.Name = "buttonUndo";
			this.buttonUndo.Size = new System.Drawing.Size(98, 28);
			this.buttonUndo.TabIndex = 19;
			this.buttonUndo.Text = "元に戻す";
			this.buttonUndo.UseVisualStyleBackColor = true;
			this.buttonUndo.Click += new System.EventHandler(this.cmdUndo);
			// 
			// buttonRedo
			// 
			this.buttonRedo.Location = new System.Drawing.Point(110, 400);
			this.buttonRedo.Name = "buttonRedo";
			this.buttonRedo.Size = new System.Drawing.Size(98, 28);
			this.buttonRedo.TabIndex = 20;
			this.buttonRedo.Text = "やり直し";
			this.buttonRedo.UseVisualStyleBackColor = true;
			this.buttonRedo.Click += new System.EventHandler(this.cmdRedo);
			// 
			// buttonCut
			// 
			this.buttonCut.Location = new System.Drawing.Point(212, 400);
			this.buttonCut.Name = "buttonCut";
			this.buttonCut.Size = new System.Drawing.Size(98, 28);
			this.buttonCut.TabIndex = 21;
			this.buttonCut.Text = "切り取り";
			this.buttonCut.UseVisualStyleBackColor = true;
			this.buttonCut.Click += new System.EventHandler(this.cmdCut);
			// 
			// buttonCopy
			// 
			this.buttonCopy.Location = new System.Drawing.Point(314, 400);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(98, 28);
			this.buttonCopy.TabIndex = 22;
			this.buttonCopy.Text = "コピー";
			this.buttonCopy.UseVisualStyleBackColor = true;
			this.buttonCopy.Click += new System.EventHandler(this.cmdCopy);
			// 
			// buttonPaste
			// 
			this.buttonPaste.Location = new System.Drawing.Point(416, 400);
			this.buttonPaste.Name = "buttonPaste";
			this.buttonPaste.Size = new System.Drawing.Size(98, 28);
			this.buttonPaste.TabIndex = 23;
			this.buttonPaste.Text = "貼り付け";
			this.buttonPaste.UseVisualStyleBackColor = true;
			this.buttonPaste.Click += new System.EventHandler(this.cmdPaste);
			// 
			// buttonClipToRich
			// 
			this.buttonClipToRich.Location = new System.Drawing.Point(8, 432);
			this.buttonClipToRich.Name = "buttonClipToRich";
			this.buttonClipToRich.Size = new System.Drawing.Size(124, 28);
			this.buttonClipToRich.TabIndex = 24;
			this.buttonClipToRich.Text = "クリップ→テキスト";
			this.buttonClipToRich.UseVisualStyleBackColor = true;
			this.buttonClipToRich.Click += new System.EventHandler(this.btnClipToRich);
			// 
			// buttonRichBoxClear
			// 
			this.buttonRichBoxClear.Location = new System.Drawing.Point(136, 432);
			this.buttonRichBoxClear.Name = "buttonRichBoxClear";
			this.buttonRichBoxClear.Size = new System.Drawing.Size(124, 28);
			this.buttonRichBoxClear.TabIndex = 25;
			this.buttonRichBoxClear.Text = "テキスト消去";
			this.buttonRichBoxClear.UseVisualStyleBackColor = true;
			this.buttonRichBoxClear.Click += new System.EventHandler(this.btnRichBoxClear);
			// 
			// buttonClearClip
			// 
			this.buttonClearClip.Location = new System.Drawing.Point(264, 432);
			this.buttonClearClip.Name = "buttonClearClip";
			this.buttonClearClip.Size = new System.Drawing.Size(124, 28);
			this.buttonClearClip.TabIndex = 26;
			this.buttonClearClip.Text = "クリップ消去";
			this.buttonClearClip.UseVisualStyleBackColor = true;
			this.buttonClearClip.Click += new System.EventHandler(this.btnClearClip);
			// 
			// button53
			// 
			this.button53.Location = new System.Drawing.Point(8, 472);
			this.button53.Name = "button53";
			this.button53.Size = new System.Drawing.Size(124, 28);
			this.button53.TabIndex = 27;
			this.button53.Text = "左揃　0°";
			this.button53.UseVisualStyleBackColor = true;
			this.button53.Click += new System.EventHandler(this.button53_Click);
			// 
			// button54
			// 
			this.button54.Location = new System.Drawing.Point(136, 472);
			this.button54.Name = "button54";
			this.button54.Size = new System.Drawing.Size(124, 28);
			this.button54.TabIndex = 28;
			this.button54.Text = "半 10字 右";
			this.button54.UseVisualStyleBackColor = true;
			this.button54.Click += new System.EventHandler(this.button54_Click);
			// 
			// button55
			// 
			this.button55.Location = new System.Drawing.Point(264, 472);
			this.button55.Name = "button55";
			this.button55.Size = new System.Drawing.Size(124, 28);
			this.button55.TabIndex = 29;
			this.button55.Text = "x 12";
			this.button55.UseVisualStyleBackColor = true;
			this.button55.Click += new System.EventHandler(this.button55_Click);
			// 
			// button21
			// 
			this.button21.Location = new System.Drawing.Point(392, 472);
			this.button21.Name = "button21";
			this.button21.Size = new System.Drawing.Size(124, 28);
			this.button21.TabIndex = 30;
			this.button21.Text = "プレビュー表示";
			this.button21.UseVisualStyleBackColor = true;
			this.button21.Click += new System.EventHandler(this.button21_Click);
			// 
			// buttonRenderText
			// 
			this.buttonRenderText.Location = new System.Drawing.Point(8, 504);
			this.buttonRenderText.Name = "buttonRenderText";
			this.buttonRenderText.Size = new System.Drawing.Size(124, 28);
			this.buttonRenderText.TabIndex = 31;
			this.buttonRenderText.Text = "文字列配置";
			this.buttonRenderText.UseVisualStyleBackColor = true;
			this.buttonRenderText.Click += new System.EventHandler(this.btnRenderText);
			// 
			// buttonRenderRichText
			// 
			this.buttonRenderRichText.Location = new System.Drawing.Point(136, 504);
			this.buttonRenderRichText.Name = "buttonRenderRichText";
			this.buttonRenderRichText.Size = new System.Drawing.Size(124, 28);
			this.buttonRenderRichText.TabIndex = 32;
			this.buttonRenderRichText.Text = "リッチテキスト配置";
			this.buttonRenderRichText.UseVisualStyleBackColor = true;
			this.buttonRenderRichText.Click += new System.EventHandler(this.btnRenderRichText);
			// 
			// btnEvenText
			// 
			this.btnEvenText.Location = new System.Drawing.Point(264, 504);
			this.btnEvenText.Name = "btnEvenText";
			this.btnEvenText.Size = new System.Drawing.Size(124, 28);
			this.btnEvenText.TabIndex = 33;
			this.btnEvenText.Text = "均等文字列";
			this.btnEvenText.UseVisualStyleBackColor = true;
			this.btnEvenText.Click += new System.EventHandler(this.btnEvenText_Click);
			// 
			// buttonCheck
			// 
			this.buttonCheck.Location = new System.Drawing.Point(392, 504);
			this.buttonCheck.Name = "buttonCheck";
			this.buttonCheck.Size = new System.Drawing.Size(124, 28);
			this.buttonCheck.TabIndex = 34;
			this.buttonCheck.Text = "チェックマーク配置";
			this.buttonCheck.UseVisualStyleBackColor = true;
			this.buttonCheck.Click += new System.EventHandler(this.btnCheck);
			// 
			// buttonRenderLine
			// 
			this.buttonRenderLine.Location = new System.Drawing.Point(8, 536);
			this.buttonRenderLine.Name = "buttonRenderLine";
			this.buttonRenderLine.Size = new System.Drawing.Size(124, 28);
			this.buttonRenderLine.TabIndex = 35;
			this.buttonRenderLine.Text = "直線";
			this.buttonRenderLine.UseVisualStyleBackColor = true;
			this.buttonRenderLine.Click += new System.EventHandler(this.btnRenderLine);
			// 
			// buttonRectangle
			// 
			this.buttonRectangle.Location = new System.Drawing.Point(136, 536);
			this.buttonRectangle.Name = "buttonRectangle";
			this.buttonRectangle.Size = new System.Drawing.Size(124, 28);
			this.buttonRectangle.TabIndex = 36;
			this.buttonRectangle.Text = "矩形";
			this.buttonRectangle.UseVisualStyleBackColor = true;
			this.buttonRectangle.Click += new System.EventHandler(this.btnRectangle);
			// 
			// buttonWhiteRectangle
			// 
			this.buttonWhiteRectangle.Location = new System.Drawing.Point(264, 536);
			this.buttonWhiteRectangle.Name = "buttonWhiteRectangle";
			this.buttonWhiteRectangle.Size = new System.Drawing.Size(124, 28);
			this.buttonWhiteRectangle.TabIndex = 37;
			this.buttonWhiteRectangle.Text = "白塗り矩形";
			this.buttonWhiteRectangle.UseVisualStyleBackColor = true;
			this.buttonWhiteRectangle.Click += new System.EventHandler(this.btnWhiteRectangle);
			// 
			// button52
			// 
			this.button52.Location = new System.Drawing.Point(392, 536);
			this.button52.Name = "button52";
			this.button52.Size = new System.Drawing.Size(124, 28);
			this.button52.TabIndex = 38;
			this.button52.Text = "線色塗り矩形";
			this.button52.UseVisualStyleBackColor = true;
			this.button52.Click += new System.EventHandler(this.button52_Click);
			// 
			// buttonPie
			// 
			this.buttonPie.Location = new System.Drawing.Point(8, 568);
			this.buttonPie.Name = "buttonPie";
			this.buttonPie.Size = new System.Drawing.Size(124, 28);
			this.buttonPie.TabIndex = 39;
			this.buttonPie.Text = "円・楕円";
			this.buttonPie.UseVisualStyleBackColor = true;
			this.buttonPie.Click += new System.EventHandler(this.btnPie);
			// 
			// buttonSetFontSize
			// 
			this.buttonSetFontSize.Location = new System.Drawing.Point(136, 568);
			this.buttonSetFontSize.Name = "buttonSetFontSize";
			this.buttonSetFontSize.Size = new System.Drawing.Size(124, 28);
			this.buttonSetFontSize.TabIndex = 40;
			this.buttonSetFontSize.Text = "高さ→文字サイズ";
			this.buttonSetFontSize.UseVisualStyleBackColor = true;
			this.buttonSetFontSize.Click += new System.EventHandler(this.btnSetFontSize);
			// 
			// buttonSetAreaHeight
			// 
			this.buttonSetAreaHeight.Location = new System.Drawing.Point(264, 568);
			this.buttonSetAreaHeight.Name = "buttonSetAreaHeight";
			this.buttonSetAreaHeight.Size = new System.Drawing.Size(124, 28);
			this.buttonSetAreaHeight.TabIndex = 41;
			this.buttonSetAreaHeight.Text = "文字サイズ→高さ";
			this.buttonSetAreaHeight.UseVisualStyleBackColor = true;
			this.buttonSetAreaHeight.Click += new System.EventHandler(this.btnSetAreaHeight);
			// 
			// buttonLoadImagePart
			// 
			this.buttonLoadImagePart.Location = new System.Drawing.Point(8, 608);
			this.buttonLoadImagePart.Name = "buttonLoadImagePart";
			this.buttonLoadImagePart.Size = new System.Drawing.Size(124, 28);
			this.buttonLoadImagePart.TabIndex = 42;
			this.buttonLoadImagePart.Text = "画像ファイル配置";
			this.buttonLoadImagePart.UseVisualStyleBackColor = true;
			this.buttonLoadImagePart.Click += new System.EventHandler(this.btnLoadImagePart);
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(136, 610);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(80, 24);
			this.checkBox2.TabIndex = 43;
			this.checkBox2.Text = "フィルター";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// buttonLoadImageFilter
			// 
			this.buttonLoadImageFilter.Location = new System.Drawing.Point(264, 608);
			this.buttonLoadImageFilter.Name = "buttonLoadImageFilter";
			this.buttonLoadImageFilter.Size = new System.Drawing.Size(124, 28);
			this.buttonLoadImageFilter.TabIndex = 44;
			this.buttonLoadImageFilter.Text = "画像ファイル下絵";
			this.buttonLoadImageFilter.UseVisualStyleBackColor = true;
			this.buttonLoadImageFilter.Click += new System.EventHandler(this.btnLoadImageFilter);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(392, 610);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(80, 24);
			this.checkBox1.TabIndex = 45;
			this.checkBox1.Text = "フィルター";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// buttonFromClipPart
			// 
			this.buttonFromClipPart.Location = new System.Drawing.Point(8, 640);
			this.buttonFromClipPart.Name = "buttonFromClipPart";
			this.buttonFromClipPart.Size = new System.Drawing.Size(124, 28);
			this.buttonFromClipPart.TabIndex = 46;
			this.buttonFromClipPart.Text = "クリップ画像配置";
			this.buttonFromClipPart.UseVisualStyleBackColor = true;
			this.buttonFromClipPart.Click += new System.EventHandler(this.btnFromClipPart);
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(136, 642);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(80, 24);
			this.checkBox3.TabIndex = 47;
			this.checkBox3.Text = "フィルター";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// buttonFromXPS
			// 
			this.buttonFromXPS.Location = new System.Drawing.Point(264, 640);
			this.buttonFromXPS.Name = "buttonFromXPS";
			this.buttonFromXPS.Size = new System.Drawing.Size(124, 28);
			this.buttonFromXPS.TabIndex = 48;
			this.buttonFromXPS.Text = "XPSから画像";
			this.buttonFromXPS.UseVisualStyleBackColor = true;
			this.buttonFromXPS.Click += new System.EventHandler(this.btnFromXPS);
			// 
			// buttonBaseCond
			// 
			this.buttonBaseCond.Location = new System.Drawing.Point(392, 640);
			this.buttonBaseCond.Name = "buttonBaseCond";
			this.buttonBaseCond.Size = new System.Drawing.Size(124, 28);
			this.buttonBaseCond.TabIndex = 49;
			this.buttonBaseCond.Text = "下絵条件";
			this.buttonBaseCond.UseVisualStyleBackColor = true;
			this.buttonBaseCond.Click += new System.EventHandler(this.btnBaseCond);
			// 
			// buttonScanner
			// 
			this.buttonScanner.Location = new System.Drawing.Point(8, 672);
			this.buttonScanner.Name = "buttonScanner";
			this.buttonScanner.Size = new System.Drawing.Size(124, 28);
			this.buttonScanner.TabIndex = 50;
			this.buttonScanner.Text = "スキャナ";
			this.buttonScanner.UseVisualStyleBackColor = true;
			this.buttonScanner.Click += new System.EventHandler(this.buttonScanner_Click);
			// 
			// buttonDigicame
			// 
			this.buttonDigicame.Location = new System.Drawing.Point(136, 672);
			this.buttonDigicame.Name = "buttonDigicame";
			this.buttonDigicame.Size = new System.Drawing.Size(124, 28);
			this.buttonDigicame.TabIndex = 51;
			this.buttonDigicame.Text = "デジカメ補正";
			this.buttonDigicame.UseVisualStyleBackColor = true;
			this.buttonDigicame.Click += new System.EventHandler(this.btnDigicame);
			// 
			// buttonRenderSave
			// 
			this.buttonRenderSave.Location = new System.Drawing.Point(8, 712);
			this.buttonRenderSave.Name = "buttonRenderSave";
			this.buttonRenderSave.Size = new System.Drawing.Size(124, 28);
			this.buttonRenderSave.TabIndex = 52;
			this.buttonRenderSave.Text = "文書保存";
			this.buttonRenderSave.UseVisualStyleBackColor = true;
			this.buttonRenderSave.Click += new System.EventHandler(this.btnRenderSave);
			// 
			// buttonRenderLoad
			// 
			this.buttonRenderLoad.Location = new System.Drawing.Point(136, 712);
			this.buttonRenderLoad.Name = "buttonRenderLoad";
			this.buttonRenderLoad.Size = new System.Drawing.Size(124, 28);
			this.buttonRenderLoad.TabIndex = 53;
			this.buttonRenderLoad.Text = "文書読込";
			this.buttonRenderLoad.UseVisualStyleBackColor = true;
			this.buttonRenderLoad.Click += new System.EventHandler(this.btnRenderLoad);
			// 
			// buttonClearAll
			// 
			this.buttonClearAll.Location = new System.Drawing.Point(264, 712);
			this.buttonClearAll.Name = "buttonClearAll";
			this.buttonClearAll.Size = new System.Drawing.Size(124, 28);
			this.buttonClearAll.TabIndex = 54;
			this.buttonClearAll.Text = "全消去";
			this.buttonClearAll.UseVisualStyleBackColor = true;
			this.buttonClearAll.Click += new System.EventHandler(this.btnClearAll);
			// 
			// buttonDeleteRend
			// 
			this.buttonDeleteRend.Location = new System.Drawing.Point(392, 712);
			this.buttonDeleteRend.Name = "buttonDeleteRend";
			this.buttonDeleteRend.Size = new System.Drawing.Size(124, 28);
			this.buttonDeleteRend.TabIndex = 55;
			this.buttonDeleteRend.Text = "選択消去";
			this.buttonDeleteRend.UseVisualStyleBackColor = true;
			this.buttonDeleteRend.Click += new System.EventHandler(this.btnDeleteRend);
			// 
			// buttonEraseLastRender
			// 
			this.buttonEraseLastRender.Location = new System.Drawing.Point(8, 744);
			this.buttonEraseLastRender.Name = "buttonEraseLastRender";
			this.buttonEraseLastRender.Size = new System.Drawing.Size(124, 28);
			this.buttonEraseLastRender.TabIndex = 56;
			this.buttonEraseLastRender.Text = "最後を消去";
			this.buttonEraseLastRender.UseVisualStyleBackColor = true;
			this.buttonEraseLastRender.Click += new System.EventHandler(this.btnEraseLastRender);
			// 
			// buttonAdjustLocation
			// 
			this.buttonAdjustLocation.Location = new System.Drawing.Point(136, 744);
			this.buttonAdjustLocation.Name = "buttonAdjustLocation";
			this.buttonAdjustLocation.Size = new System.Drawing.Size(124, 28);
			this.buttonAdjustLocation.TabIndex = 57;
			this.buttonAdjustLocation.Text = "位置調整";
			this.buttonAdjustLocation.UseVisualStyleBackColor = true;
			this.buttonAdjustLocation.Click += new System.EventHandler(this.adjustLocation);
			// 
			// buttonPageInsert
			// 
			this.buttonPageInsert.Location = new System.Drawing.Point(264, 744);
			this.buttonPageInsert.Name = "buttonPageInsert";
			this.buttonPageInsert.Size = new System.Drawing.Size(124, 28);
			this.buttonPageInsert.TabIndex = 58;
			this.buttonPageInsert.Text = "ページ挿入";
			this.buttonPageInsert.UseVisualStyleBackColor = true;
			this.buttonPageInsert.Click += new System.EventHandler(this.pageInsert);
			// 
			// buttonSetInsertMark
			// 
			this.buttonSetInsertMark.Location = new System.Drawing.Point(392, 744);
			this.buttonSetInsertMark.Name = "buttonSetInsertMark";
			this.buttonSetInsertMark.Size = new System.Drawing.Size(124, 28);
			this.buttonSetInsertMark.TabIndex = 59;
			this.buttonSetInsertMark.Text = "挿入予定箇所";
			this.buttonSetInsertMark.UseVisualStyleBackColor = true;
			this.buttonSetInsertMark.Click += new System.EventHandler(this.setInsertMark);
			// 
			// buttonMarkUp
			// 
			this.buttonMarkUp.Location = new System.Drawing.Point(8, 776);
			this.buttonMarkUp.Name = "buttonMarkUp";
			this.buttonMarkUp.Size = new System.Drawing.Size(124, 28);
			this.buttonMarkUp.TabIndex = 60;
			this.buttonMarkUp.Text = "マーク";
			this.buttonMarkUp.UseVisualStyleBackColor = true;
			this.buttonMarkUp.Click += new System.EventHandler(this.markUp);
			// 
			// button38
			// 
			this.button38.Location = new System.Drawing.Point(136, 776);
			this.button38.Name = "button38";
			this.button38.Size = new System.Drawing.Size(124, 28);
			this.button38.TabIndex = 61;
			this.button38.Text = "マーク後を消去";
			this.button38.UseVisualStyleBackColor = true;
			this.button38.Click += new System.EventHandler(this.button38_Click);
			// 
			// buttonViewReset
			// 
			this.buttonViewReset.Location = new System.Drawing.Point(264, 776);
			this.buttonViewReset.Name = "buttonViewReset";
			this.buttonViewReset.Size = new System.Drawing.Size(124, 28);
			this.buttonViewReset.TabIndex = 62;
			this.buttonViewReset.Text = "表示リセット";
			this.buttonViewReset.UseVisualStyleBackColor = true;
			this.buttonViewReset.Click += new System.EventHandler(this.viewReset);
			// 
			// buttonQuit
			// 
			this.buttonQuit.Location = new System.Drawing.Point(392, 776);
			this.buttonQuit.Name = "buttonQuit";
			this.buttonQuit.Size = new System.Drawing.Size(124, 28);
			this.buttonQuit.TabIndex = 63;
			this.buttonQuit.Text = "終了";
			this.buttonQuit.UseVisualStyleBackColor = true;
			this.buttonQuit.Click += new System.EventHandler(this.btnQuit);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(8, 808);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(124, 28);
			this.buttonPrint.TabIndex = 64;
			this.buttonPrint.Text = "印刷";
			this.buttonPrint.UseVisualStyleBackColor = true;
			this.buttonPrint.Click += new System.EventHandler(this.btnPrint);
			// 
			// buttonPrintWObase
			// 
			this.buttonPrintWObase.Location = new System.Drawing.Point(136, 808);
			this.buttonPrintWObase.Name = "buttonPrintWObase";
			this.buttonPrintWObase.Size = new System.Drawing.Size(124, 28);
			this.buttonPrintWObase.TabIndex = 65;
			this.buttonPrintWObase.Text = "下絵なし印刷";
			this.buttonPrintWObase.UseVisualStyleBackColor = true;
			this.buttonPrintWObase.Click += new System.EventHandler(this.btnPrintWObase);
			// 
			// button56
			// 
			this.button56.Location = new System.Drawing.Point(264, 808);
			this.button56.Name = "button56";
			this.button56.Size = new System.Drawing.Size(124, 28);
			this.button56.TabIndex = 66;
			this.button56.Text = "プリンタ設定";
			this.button56.UseVisualStyleBackColor = true;
			this.button56.Click += new System.EventHandler(this.button56_Click);
			// 
			// button62
			// 
			this.button62.Location = new System.Drawing.Point(392, 808);
			this.button62.Name = "button62";
			this.button62.Size = new System.Drawing.Size(124, 28);
			this.button62.TabIndex = 67;
			this.button62.Text = "プリンタ・オフセット";
			this.button62.UseVisualStyleBackColor = true;
			this.button62.Click += new System.EventHandler(this.button62_Click);
			// 
			// button18
			// 
			this.button18.Location = new System.Drawing.Point(8, 840);
			this.button18.Name = "button18";
			this.button18.Size = new System.Drawing.Size(124, 28);
			this.button18.TabIndex = 68;
			this.button18.Text = "WordからのＣＳＶ読込";
			this.button18.UseVisualStyleBackColor = true;
			// 
			// button22
			// 
			this.button22.Location = new System.Drawing.Point(136, 840);
			this.button22.Name = "button22";
			this.button22.Size = new System.Drawing.Size(124, 28);
			this.button22.TabIndex = 69;
			this.button22.Text = "Excelからのコピーペースト";
			this.button22.UseVisualStyleBackColor = true;
			// 
			// button23
			// 
			this.button23.Location = new System.Drawing.Point(264, 840);
			this.button23.Name = "button23";
			this.button23.Size = new System.Drawing.Size(124, 28);
			this.button23.TabIndex = 70;
			this.button23.Text = "Static用XLからのデータ取込";
			this.button23.UseVisualStyleBackColor = true;
			// 
			// button58
			// 
			this.button58.Location = new System.Drawing.Point(392, 840);
			this.button58.Name = "button58";
			this.button58.Size = new System.Drawing.Size(124, 28);
			this.button58.TabIndex = 71;
			this.button58.Text = "デバッグ";
			this.button58.UseVisualStyleBackColor = true;
			this.button58.Visible = false;
			this.button58.Click += new System.EventHandler(this.button58_Click);
			// 
			// flex
			// 
			this.flex.Location = new System.Drawing.Point(530, 32);
			this.flex.Name = "flex";
			this.flex.Size = new System.Drawing.Size(742, 600);
			this.flex.TabIndex = 72;
			this.flex.Cols.Count = 14;
			this.flex.Rows.Count = 100;
			this.flex.Rows.Fixed = 1;
			this.flex.Cols.Fixed = 1;
			this.flex.Cols[3].DataType = typeof(decimal);
			this.flex.Cols[4].DataType = typeof(decimal);
			this.flex.Cols[5].DataType = typeof(decimal);
			this.flex.Cols[6].DataType = typeof(decimal);
			this.flex.Cols[1].ComboList = "文字列左|文字列中|文字列右|縦一行|縦一行下揃|均等文字左|均等文字右|リッチテキスト|直線|矩形|円楕円|チェックＭｋ|クリップ画像|Excelレンジ|ExcelImage";
			this.flex.Cols[0].Width = 36;
			this.flex.Cols[1].Width = 96;
			this.flex.Cols[2].Width = 60;
			this.flex.Cols[3].Width = 56;
			this.flex.Cols[4].Width = 56;
			this.flex.Cols[5].Width = 56;
			this.flex.Cols[6].Width = 56;
			this.flex.Cols[7].Width = 110;
			this.flex.Cols[8].Width = 120;
			this.flex.Cols[9].Width = 120;
			this.flex.Cols[10].Width = 110;
			this.flex.Cols[11].Width = 110;
			this.flex.Cols[12].Width = 30;
			this.flex.Cols[13].Width = 30;
			this.flex[0, 1] = "タイプ";
			this.flex[0, 2] = "均等字数";
			this.flex[0, 3] = "左上X";
			this.flex[0, 4] = "左上Y";
			this.flex[0, 5] = "右下X";
			this.flex[0, 6] = "右下Y";
			this.flex[0, 7] = "質問";
			this.flex[0, 8] = "フォント";
			this.flex[0, 9] = "線スタイル";
			this.flex[0, 10] = "行間字間字幅";
			this.flex[0, 11] = "内容";
			this.flex[0, 12] = "漢";
			this.flex[0, 13] = "Pg";
			this.flex.Click += new System.EventHandler(this.flex_Click);
			this.flex.RowColChange += new System.EventHandler(this.flex_RowColChange);
			this.flex.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.flex_OwnerDrawCell);
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(530, 636);
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(640, 24);
			this.textBox3.TabIndex = 73;
			this.textBox3.Click += new System.EventHandler(this.textBox3_Click);
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(1176, 636);
			this.textBox4.Name = "textBox4";
			this.textBox4.ReadOnly = true;
			this.textBox4.Size = new System.Drawing.Size(96, 24);
			this.textBox4.TabIndex = 74;
			// 
			// buttonCopyToGrid
			// 
			this.buttonCopyToGrid.Location = new System.Drawing.Point(530, 666);
			this.buttonCopyToGrid.Name = "buttonCopyToGrid";
			this.buttonCopyToGrid.Size = new System.Drawing.Size(124, 28);
			this.buttonCopyToGrid.TabIndex = 75;
			this.buttonCopyToGrid.Text = "グリッドへ";
			this.buttonCopyToGrid.UseVisualStyleBackColor = true;
			this.buttonCopyToGrid.Click += new System.EventHandler(this.btnCopyToGrid);
			// 
			// button51
			// 
			this.button51.Location = new System.Drawing.Point(658, 666);
			this.button51.Name = "button51";
			this.button51.Size = new System.Drawing.Size(124, 28);
			this.button51.TabIndex = 76;
			this.button51.Text = "座標だけグリッドへ";
			this.button51.UseVisualStyleBackColor = true;
			this.button51.Click += new System.EventHandler(this.button51_Click);
			// 
			// buttonGridClear
			// 
			this.buttonGridClear.Location = new System.Drawing.Point(786, 666);
			this.buttonGridClear.Name = "buttonGridClear";
			this.buttonGridClear.Size = new System.Drawing.Size(124, 28);
			this.buttonGridClear.TabIndex = 77;
			this.buttonGridClear.Text = "マクロ消去";
			this.buttonGridClear.UseVisualStyleBackColor = true;
			this.buttonGridClear.Click += new System.EventHandler(this.btnGridClear);
			// 
			// buttonAddRow
			// 
			this.buttonAddRow.Location = new System.Drawing.Point(914, 666);
			this.buttonAddRow.Name = "buttonAddRow";
			this.buttonAddRow.Size = new System.Drawing.Size(124, 28);
			this.buttonAddRow.TabIndex = 78;
			this.buttonAddRow.Text = "行追加";
			this.buttonAddRow.UseVisualStyleBackColor = true;
			this.buttonAddRow.Click += new System.EventHandler(this.btnAddRow);
			// 
			// buttonInsertRow
			// 
			this.buttonInsertRow.Location = new System.Drawing.Point(1042, 666);
			this.buttonInsertRow.Name = "buttonInsertRow";
			this.buttonInsertRow.Size = new System.Drawing.Size(124, 28);
			this.buttonInsertRow.TabIndex = 79;
			this.buttonInsertRow.Text = "行挿入";
			this.buttonInsertRow.UseVisualStyleBackColor = true;
			this.buttonInsertRow.Click += new System.EventHandler(this.btnInsertRow);
			// 
			// buttonRemoveRow
			// 
			this.buttonRemoveRow.Location = new System.Drawing.Point(530, 698);
			this.buttonRemoveRow.Name = "buttonRemoveRow";
			this.buttonRemoveRow.Size = new System.Drawing.Size(124, 28);
			this.buttonRemoveRow.TabIndex = 80;
			this.buttonRemoveRow.Text = "行削除";
			this.buttonRemoveRow.UseVisualStyleBackColor = true;
			this.buttonRemoveRow.Click += new System.EventHandler(this.btnRemoveRow);
			// 
			// buttonMacroSave
			// 
			this.buttonMacroSave.Location = new System.Drawing.Point(658, 698);
			this.buttonMacroSave.Name = "buttonMacroSave";
			this.buttonMacroSave.Size = new System.Drawing.Size(124, 28);
			this.buttonMacroSave.TabIndex = 81;
			this.buttonMacroSave.Text = "マクロ保存";
			this.buttonMacroSave.UseVisualStyleBackColor = true;
			this.buttonMacroSave.Click += new System.EventHandler(this.btnMacroSave);
			// 
			// buttonMacroLoad
			// 
			this.buttonMacroLoad.Location = new System.Drawing.Point(786, 698);
			this.buttonMacroLoad.Name = "buttonMacroLoad";
			this.buttonMacroLoad.Size = new System.Drawing.Size(124, 28);
			this.buttonMacroLoad.TabIndex = 82;
			this.buttonMacroLoad.Text = "マクロ読込";
			this.buttonMacroLoad.UseVisualStyleBackColor = true;
			this.buttonMacroLoad.Click += new System.EventHandler(this.btnMacroLoad);
			// 
			// buttonOneLine
			// 
			this.buttonOneLine.Location = new System.Drawing.Point(914, 698);
			this.buttonOneLine.Name = "buttonOneLine";
			this.buttonOneLine.Size = new System.Drawing.Size(124, 28);
			this.buttonOneLine.TabIndex = 83;
			this.buttonOneLine.Text = "１行実行";
			this.buttonOneLine.UseVisualStyleBackColor = true;
			this.buttonOneLine.Click += new System.EventHandler(this.oneLine);
			// 
			// buttonOneLineRepeat
			// 
			this.buttonOneLineRepeat.Location = new System.Drawing.Point(1042, 698);
			this.buttonOneLineRepeat.Name = "buttonOneLineRepeat";
			this.buttonOneLineRepeat.Size = new System.Drawing.Size(124, 28);
			this.buttonOneLineRepeat.TabIndex = 84;
			this.buttonOneLineRepeat.Text = "連続実行";
			this.buttonOneLineRepeat.UseVisualStyleBackColor = true;
			this.buttonOneLineRepeat.Click += new System.EventHandler(this.oneLineRepeat);
			// 
			// button37
			// 
			this.button37.Location = new System.Drawing.Point(530, 730);
			this.button37.Name = "button37";
			this.button37.Size = new System.Drawing.Size(124, 28);
			this.button37.TabIndex = 85;
			this.button37.Text = "Excelマクロ実行";
			this.button37.UseVisualStyleBackColor = true;
			this.button37.Click += new System.EventHandler(this.btnExecExcel);
			// 
			// button61
			// 
			this.button61.Location = new System.Drawing.Point(658, 730);
			this.button61.Name = "button61";
			this.button61.Size = new System.Drawing.Size(124, 28);
			this.button61.TabIndex = 86;
			this.button61.Text = "Excel個別印刷";
			this.button61.UseVisualStyleBackColor = true;
			this.button61.Click += new System.EventHandler(this.button61_Click);
			// 
			// button50
			// 
			this.button50.Location = new System.Drawing.Point(786, 730);
			this.button50.Name = "button50";
			this.button50.Size = new System.Drawing.Size(124, 28);
			this.button50.TabIndex = 87;
			this.button50.Text = "中止";
			this.button50.UseVisualStyleBackColor = true;
			this.button50.Click += new System.EventHandler(this.button50_Click);
			// 
			// checkBox4
			// 
			this.checkBox4.Location = new System.Drawing.Point(914, 732);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(100, 24);
			this.checkBox4.TabIndex = 88;
			this.checkBox4.Text = "予備設定";
			this.checkBox4.UseVisualStyleBackColor = true;
			this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// printDialog1
			// 
			this.printDialog1.UseEXDialog = true;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1280, 1000);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.button50);
			this.Controls.Add(this.button61);
			this.Controls.Add(this.button37);
			this.Controls.Add(this.buttonOneLineRepeat);
			this.Controls.Add(this.buttonOneLine);
			this.Controls.Add(this.buttonMacroLoad);
			this.Controls.Add(this.buttonMacroSave);
			this.Controls.Add(this.buttonRemoveRow);
			this.Controls.Add(this.buttonInsertRow);
			this.Controls.Add(this.buttonAddRow);
			this.Controls.Add(this.buttonGridClear);
			this.Controls.Add(this.button51);
			this.Controls.Add(this.buttonCopyToGrid);
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.flex);
			this.Controls.Add(this.button58);
			this.Controls.Add(this.button23);
			this.Controls.Add(this.button22);
			this.Controls.Add(this.button18);
			this.Controls.Add(this.button62);
			this.Controls.Add(this.button56);
			this.Controls.Add(this.buttonPrintWObase);
			this.Controls.Add(this.buttonPrint);
			this.Controls.Add(this.buttonQuit);
			this.Controls.Add(this.buttonViewReset);
			this.Controls.Add(this.button38);
			this.Controls.Add(this.buttonMarkUp);
			this.Controls.Add(this.buttonSetInsertMark);
			this.Controls.Add(this.buttonPageInsert);
			this.Controls.Add(this.buttonAdjustLocation);
			this.Controls.Add(this.buttonEraseLastRender);
			this.Controls.Add(this.buttonDeleteRend);
			this.Controls.Add(this.buttonClearAll);
			this.Controls.Add(this.buttonRenderLoad);
			this.Controls.Add(this.buttonRenderSave);
			this.Controls.Add(this.buttonDigicame);
			this.Controls.Add(this.buttonScanner);
			this.Controls.Add(this.buttonBaseCond);
			this.Controls.Add(this.buttonFromXPS);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.buttonFromClipPart);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.buttonLoadImageFilter);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.buttonLoadImagePart);
			this.Controls.Add(this.buttonSetAreaHeight);
			this.Controls.Add(this.buttonSetFontSize);
			this.Controls.Add(this.buttonPie);
			this.Controls.Add(this.button52);
			this.Controls.Add(this.buttonWhiteRectangle);
			this.Controls.Add(this.buttonRectangle);
			this.Controls.Add(this.buttonRenderLine);
			this.Controls.Add(this.buttonCheck);
			this.Controls.Add(this.btnEvenText);
			this.Controls.Add(this.buttonRenderRichText);
			this.Controls.Add(this.buttonRenderText);
			this.Controls.Add(this.button21);
			this.Controls.Add(this.button55);
			this.Controls.Add(this.button54);
			this.Controls.Add(this.button53);
			this.Controls.Add(this.buttonClearClip);
			this.Controls.Add(this.buttonRichBoxClear);
			this.Controls.Add(this.buttonClipToRich);
			this.Controls.Add(this.buttonPaste);
			this.Controls.Add(this.buttonCopy);
			this.Controls.Add(this.buttonCut);
			this.Controls.Add(this.buttonRedo);
			this.Controls.Add(this.buttonUndo);
			this.Controls.Add(this.buttonStrikeout);
			this.Controls.Add(this.buttonUnderLine);
			this.Controls.Add(this.buttonItalic);
			this.Controls.Add(this.buttonBold);
			this.Controls.Add(this.button59);
			this.Controls.Add(this.buttonInitial);
			this.Controls.Add(this.buttonCharSpace);
			this.Controls.Add(this.buttonLineStyle);
			this.Controls.Add(this.buttonFont);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.numericUpDown5);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button48);
			this.Controls.Add(this.numericUpDown6);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.label3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form1";
			this.Text = "PdfXpsDocMaker";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flex)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown6;
		private System.Windows.Forms.Button button48;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDown5;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Button buttonFont;
		private System.Windows.Forms.Button buttonLineStyle;
		private System.Windows.Forms.Button buttonCharSpace;
		private System.Windows.Forms.Button buttonInitial;
		private System.Windows.Forms.Button button59;
		private System.Windows.Forms.Button buttonBold;
		private System.Windows.Forms.Button buttonItalic;
		private System.Windows.Forms.Button buttonUnderLine;
		private System.Windows.Forms.Button buttonStrikeout;
		private System.Windows.Forms.Button buttonUndo;
		private System.Windows.Forms.Button buttonRedo;
		private System.Windows.Forms.Button buttonCut;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.Button buttonPaste;
		private System.Windows.Forms.Button buttonClipToRich;
		private System.Windows.Forms.Button buttonRichBoxClear;
		private System.Windows.Forms.Button buttonClearClip;
		private System.Windows.Forms.Button button53;
		private System.Windows.Forms.Button button54;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.Button buttonRenderText;
		private System.Windows.Forms.Button buttonRenderRichText;
		private System.Windows.Forms.Button btnEvenText;
		private System.Windows.Forms.Button buttonCheck;
		private System.Windows.Forms.Button buttonRenderLine;
		private System.Windows.Forms.Button buttonRectangle;
		private System.Windows.Forms.Button buttonWhiteRectangle;
		private System.Windows.Forms.Button button52;
		private System.Windows.Forms.Button buttonPie;
		private System.Windows.Forms.Button buttonSetFontSize;
		private System.Windows.Forms.Button buttonSetAreaHeight;
		private System.Windows.Forms.Button buttonLoadImagePart;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Button buttonLoadImageFilter;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button buttonFromClipPart;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.Button buttonFromXPS;
		private System.Windows.Forms.Button buttonBaseCond;
		private System.Windows.Forms.Button buttonScanner;
		private System.Windows.Forms.Button buttonDigicame;
		private System.Windows.Forms.Button buttonRenderSave;
		private System.Windows.Forms.Button buttonRenderLoad;
		private System.Windows.Forms.Button buttonClearAll;
		private System.Windows.Forms.Button buttonDeleteRend;
		private System.Windows.Forms.Button buttonEraseLastRender;
		private System.Windows.Forms.Button buttonAdjustLocation;
		private System.Windows.Forms.Button buttonPageInsert;
		private System.Windows.Forms.Button buttonSetInsertMark;
		private System.Windows.Forms.Button buttonMarkUp;
		private System.Windows.Forms.Button button38;
		private System.Windows.Forms.Button buttonViewReset;
		private System.Windows.Forms.Button buttonQuit;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonPrintWObase;
		private System.Windows.Forms.Button button56;
		private System.Windows.Forms.Button button62;
		private System.Windows.Forms.Button button18;
		private System.Windows.Forms.Button button22;
		private System.Windows.Forms.Button button23;
		private System.Windows.Forms.Button button58;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Button buttonCopyToGrid;
		private System.Windows.Forms.Button button51;
		private System.Windows.Forms.Button buttonGridClear;
		private System.Windows.Forms.Button buttonAddRow;
		private System.Windows.Forms.Button buttonInsertRow;
		private System.Windows.Forms.Button buttonRemoveRow;
		private System.Windows.Forms.Button buttonMacroSave;
		private System.Windows.Forms.Button buttonMacroLoad;
		private System.Windows.Forms.Button buttonOneLine;
		private System.Windows.Forms.Button buttonOneLineRepeat;
		private System.Windows.Forms.Button button37;
		private System.Windows.Forms.Button button61;
		private System.Windows.Forms.Button button50;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		private bool trial;	//Trial Mode
		private int filterbtnNum;	//フィルターボタンの数
		private int numOfObjectL;	//マークした時点のオブジェクト数
		private System.Drawing.Printing.PrinterSettings printerSettings;	//下絵なし印刷用
		private System.Drawing.Printing.PrinterSettings PrinterSettingsFile;	//通常印刷用
		private char[] ZenkakuSymbols, HankakuSymbols;
		private char[] ZenSourceChars, ZenTargetChars;	//縦書きで置き換える文字と置き換え後の文字
		private string[] ZenkakuKana, HankakuKana;
		private char[] ofRich1, ofRich2;
		private System.Drawing.Pen pen3;	//線の見本用
	}
}
