/*
 * Runs the main editing window. On load it checks a licence: either the C: volume serial already
 * stored in OverLayMacro.ini or a typed password. initVari then reads the font, frame and offset
 * defaults from that ini into SessionState, builds the kana and symbol conversion tables, restores
 * any saved printer settings and opens the preview form minimized. The shape buttons build C1
 * render objects from SessionState position, size and line settings, add or insert them into the
 * preview document body, record them through RenderNumAdd and regenerate the document. Font
 * presets are read from and written to numbered ini sections named "fonts" plus an index, and
 * SessionState is the shared store every handler reads and writes.
 */
namespace PdfXpsDocMaker
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Collections.Generic;
	using System.Drawing.Printing;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Drawing.Text;
	using System.Runtime.Serialization;
	using System.Text;
	using System.Windows.Forms;
	using System.Management;
	using C1.C1Preview;
    using C1.Win.C1FlexGrid;
    using C1.Win.C1Preview;

	/// <summary>
	/// Form1 の概要の説明
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Set from the Shift key at each shape-button click; true means the shape goes in at
		/// SessionState.insertPoint instead of the normal placement, and the insert branch clears
		/// it before use.
		/// </summary>
		private bool insertFlag = false;	//2007/03/28追加
		private System.ComponentModel.IContainer components = null;

		private System.Drawing.Point mainMouse = new System.Drawing.Point(-1, -1);

		private float GreyRedWeight = 255f / 255f, GreyGreenWeight = 255f / 255f, GreyBlueWeight = 255f / 255f;
		private float EndRed = 0f / 255f, EndGreen = 0f / 255f, BlueOffset = 0f / 255f;
		private float Threshold = 1f, Gamma = 1f, AlphaMin = 0f, AlphaMax = 1f;

		private bool grey = false;

		private Preview PreviewCache = new Preview();

		private List<string> testList = new List<string>();

		/// <summary>
		/// Double buffering, with all painting done in WM_PAINT and by the control itself, lets the
		/// form redraw without flicker.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The shape buttons compare the preview's starting page with lastPage to decide
            // between appending and inserting, so it starts at page 0.
            SessionState.lastPage = 0;
            //Form1の一部をスクリーン内におく暫定策
            Location = new Point(0, 0);
            
            //フォント一覧をコンボボックスに入れる
            InstalledFontCollection col = new InstalledFontCollection();
            FontFamily[] ff = col.Families;

            // Every installed family name goes into comboBox1 so that FindString can later select
            // the configured font by name.
            foreach (FontFamily f in ff)
            {
                comboBox1.Items.Add(f.Name);
            }

            SessionState.C1alignmentflag = 0;

            //各種文字・枠・アイテム・拡大率以外の初期セット読込
            SessionState.inif = new IniFile(AppPaths.GetAppPath() + "\\OverLayMacro.ini");

            // The expected password is a fixed digit prefix followed by the Initial/lineSet ini
            // value, so changing that ini entry changes the password.
            string pw = "2646581" + SessionState.inif.IniReadValue("Initial", "lineSet");
            // GetHddSerial returns the C: volume serial, or an empty string when the property is
            // not found.
            string serial = GetHddSerial();
            // A stored serial equal to the current one means the password was accepted before on
            // this volume, so no prompt is shown; an ini copied to another volume brings the
            // prompt back.
            if (SessionState.inif.IniReadValue("Pass", "Serial") == serial)
            {
                this.trial = false;

                initVari();
            }
            else
            {
                // Whatever the dialog returns, including an empty answer, goes through the same
                // comparison; only an exact match unlocks full mode.
                string inputpw = inputAnswer("パスワードは？", "PassWord", "");
                if (inputpw != pw)
                {
                    // A wrong password does not stop the program; it continues in trial mode, and
                    // initVari then disables the three import buttons.
                    MessageBox.Show("パスワードが違うので　Trial　Mode　で起動します。");

                    string mes = "ソフト名：PdfXpsDocMaker PDF XPS IMAGE Document データ作成編集 " + "\r";
                    mes += "PdfXpsDocMaker by Example Works" + "\r";
                    mes += "e-mail: office@docmaker.example" + "\r";
                    mes += "購入希望者は上記アドレスにあなたのメールアドレスを" + "\r";
                    mes += "記入してメールした後" + "\r";
                    mes += "下記振込先に　￥6，5００．－　振り込んでください" + "\r";
                    mes += "OverLayPrintMacroユーザの方は無償です。その旨メールください。" + "\r";
                    mes += " （振込手数料は差し引いてもらって結構です）" + "\r";
                    mes += "折り返しパスワードを連絡します" + "\r";
                    mes += " 振込先：　セブン銀行　カトレア支店　普通 : 0000000" + "\r";
                    mes += "口座名：　山田　太郎　(ヤマダ　タロウ）";
                    MessageBox.Show(mes);

                    this.trial = true;
                    initVari();
                }
                else
                {
                    // Storing the serial lets later launches on the same volume skip the prompt.
                    SessionState.inif.IniWriteValue("Pass", "Serial", serial);

                    this.trial = false;
                    initVari();
                }
            }
        }

        /// <summary>
        /// SessionState.inif must be set before this runs, because every setting comes from it.
        /// Each Convert call throws if its ini value is not in the form that call expects, which
        /// aborts the load. The preview form is created first because the shape buttons add their
        /// objects to its document.
        /// </summary>
        private void initVari()
        {
            //previewウィンドウをあらかじめ出しておくため
            preview = new Preview();

            // Trial mode only disables these three data-import buttons; every other control stays
            // usable.
            if (trial)
            {
                button18.Enabled = false;   //WordからのＣＳＶ読込
                button22.Enabled = false;   //Excelからのコピーペースト
                button23.Enabled = false;   //Static用XLからのデータ取込
            }
            else
            {
                button18.Enabled = true;   //WordからのＣＳＶ読込
                button22.Enabled = true;   //Excelからのコピーペースト
                button23.Enabled = true;   //Static用XLからのデータ取込
            }

            //フィルターボタンの数
            filterbtnNum = 7;

            SessionState.check4 = false;
            //オフセット取得
            SessionState.offsetX = Convert.ToDecimal(SessionState.inif.IniReadValue("Initial", "offsetX"));
            SessionState.offsetY = Convert.ToDecimal(SessionState.inif.IniReadValue("Initial", "offsetY"));

            //フォント初期状態読み込み1
            SessionState.C1fontName = SessionState.inif.IniReadValue("fonts0", "fontName");
            SessionState.C1Japanese = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts0", "fontJapanese"));
            if (SessionState.C1Japanese) richTextBox1.ImeMode = ImeMode.On;
            else richTextBox1.ImeMode = ImeMode.Off;

            SessionState.C1fontSize = Convert.ToSingle(SessionState.inif.IniReadValue("fonts0", "fontSize"));
            SessionState.C1fontStrikeout = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts0", "fontStrikeout"));
            SessionState.C1fontUnderline = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts0", "fontUnderline"));
            SessionState.C1fontBold = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts0", "fontBold"));
            SessionState.C1fontItalic = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts0", "fontItalic"));
            // colorfrom3 expects the "(r,g,b)" text that saveFontsSet writes.
            SessionState.C1fontColor = colorfrom3(SessionState.inif.IniReadValue("fonts0", "fontColor"));  //文字記載の色

            //フォント等を画面コントロールに反映
            SetDocFont();

            //リッチテキストボックスの文字列表示設定
            richTextBox1.Font = new Font(SessionState.C1fontName, SessionState.C1fontSize);
            // FindString returns -1 when the font is not listed, and -1 leaves the combo box with
            // no selection.
            comboBox1.SelectedIndex = comboBox1.FindString(SessionState.C1fontName);
            // Assigning Value throws ArgumentOutOfRangeException if the stored size lies outside
            // the control's Minimum and Maximum.
            numericUpDown6.Value = (decimal)SessionState.C1fontSize;

            //罫線・文字枠初期状態読み込み1
            SessionState.C1lineSpacing = Convert.ToInt32(SessionState.inif.IniReadValue("fonts0", "lineSpacing"));
            // The ini stores bare numbers, and "mm" is appended to make the unit text; for example
            // "0.5" becomes "0.5mm". saveFontsSet writes back only the numeric Value, so the round
            // trip stays stable.
            SessionState.C1lfWidth = SessionState.inif.IniReadValue("fonts0", "lfWidth") + "mm";
            SessionState.C1lfColor = colorfrom3(SessionState.inif.IniReadValue("fonts0", "lfColor"));  //罫線枠の色
            SessionState.C1lfDashStyle = dashStylefromDash(SessionState.inif.IniReadValue("fonts0", "lfDashStyle"));
            // A radius entry of 0 gives "0mm", which btnRectangle uses to choose a plain rectangle
            // over a rounded one.
            SessionState.C1Radius = SessionState.inif.IniReadValue("fonts0", "lfRadius") + "mm";
            SessionState.C1charSpacing = SessionState.inif.IniReadValue("fonts0", "charSpacing") + "mm";
            SessionState.C1charWidth = Convert.ToInt32(SessionState.inif.IniReadValue("fonts0", "charWidth"));

            //印刷文字表示欄のイメージ初期化
            pictureBox3.Image = new Bitmap(pictureBox3.Width, pictureBox3.Height);
            SessionState.gr3 = Graphics.FromImage(pictureBox3.Image);
            SessionState.gr3.PageUnit = GraphicsUnit.Millimeter;

            //フォント等初期状態詳細表示。罫線・文字枠初期状態読み込み2
            fontDetailShow();  //詳細フォント他の表示

            string lrtext;
            // lrtext is "左" when C1boolEven is true and "右" otherwise.
            if (SessionState.C1boolEven) lrtext = "左"; else lrtext = "右";
            // The fill character and count are reset to a space and 10 on every start; neither is
            // read from the ini.
            SessionState.C1fillChar = " ";
            SessionState.C1numEvenText = 10;


            string charrtext;
            // Space, "*", "-" and "_" count as half-width ("半") and any other fill character as
            // full-width ("全"). With the defaults above and C1boolEven false, button54 reads "半
            // 10字 右".
            if (SessionState.C1fillChar == " " || SessionState.C1fillChar == "*" || SessionState.C1fillChar == "-" || SessionState.C1fillChar == "_") charrtext = "半"; else charrtext = "全";
            btnEvenText.Text = "均等文字列";

            button54.Text = charrtext + SessionState.C1fillChar + Convert.ToString(SessionState.C1numEvenText) + "字 " + lrtext;   //均等文字ステータスボタン

            //字変換用データセット
            //全角文字列を、半角に変換すりための元データセット
            string treadZen1 = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ０１２３４５６７８９　！”＃＄％＆’（）＊＋，－．／：；＜＝＞？＠［￥］＾＿‘｛｜｝～ヲァィゥェォャュョッアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン";
            // treadZen1 and treadHan1 list their characters in the same order. Both end with a
            // repeated katakana run, so those entries pair up a second time with the same
            // characters.
            ZenkakuSymbols = treadZen1.ToCharArray();     //半角変換でなくしたい文字
            string treadHan1 = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 !\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~ｦｧｨｩｪｫｬｭｮｯｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ";
            HankakuSymbols = treadHan1.ToCharArray();     //半角変換でなくしたい文字

            string treadZen2 = "ヴガギグゲゴザジズゼゾダヂヅデドバビブベボパピプペポガギグゲゴザジズゼゾダヂヅデドバビブベボパピプペポ";
            // Each full-width voiced kana is a single character, so each one takes its own slot of
            // the 51-entry array.
            ZenkakuKana = new string[51];
            for (int i = 0; i < treadZen2.Length; i++)     //半角変換でなくしたい文字
            {
                ZenkakuKana[i] = treadZen2.Substring(i, 1);
            }
            string treadHan2 = "ｳﾞｶﾞｷﾞｸﾞｹﾞｺﾞｻﾞｼﾞｽﾞｾﾞｿﾞﾀﾞﾁﾞﾂﾞﾃﾞﾄﾞﾊﾞﾋﾞﾌﾞﾍﾞﾎﾞﾊﾟﾋﾟﾌﾟﾍﾟﾎﾟｶﾞｷﾞｸﾞｹﾞｺﾞｻﾞｼﾞｽﾞｾﾞｿﾞﾀﾞﾁﾞﾂﾞﾃﾞﾄﾞﾊﾞﾋﾞﾌﾞﾍﾞﾎﾞﾊﾟﾋﾟﾌﾟﾍﾟﾎﾟ";
            HankakuKana = new string[51];
            for (int i = 0; i < treadHan2.Length; i++)     //半角変換でなくしたい文字
            {
                // A half-width voiced kana is a base character plus a separate voiced mark, so
                // each pair starts at an even index and goes into slot i/2. For example,
                // characters 2 and 3 form the second entry, stored at index 1, matching
                // ZenkakuKana[1].
                if (i % 2 == 0)
                    HankakuKana[i / 2] = treadHan2.Substring(i, 2);
            }

            //半角でなくしたい文字取り出し
            ZenSourceChars = SessionState.inif.IniReadValue("Initial", "Zenkaku1").ToCharArray();
            ZenTargetChars = SessionState.inif.IniReadValue("Initial", "Zenkaku2").ToCharArray();

            //罫線書き替えのためのカスタムドローイングのセット
            flex.DrawMode = DrawModeEnum.OwnerDraw;

            //プリンタ情報ファイルが有ったら読込
            if (System.IO.File.Exists(AppPaths.GetAppPath() + "\\prtSetWO.dat"))
            {
                //PrinterSettingsの状態を読み込み
                FileStream fs2 = new FileStream(AppPaths.GetAppPath() + "\\prtSetWO.dat", FileMode.Open);
                BinaryFormatter bin2 = new BinaryFormatter();
                bin2.SurrogateSelector = PrinterSettingsSurrogate.Selector;
                // The field is cleared first so that a failed read leaves null instead of an older
                // object.
                printerSettings = null;
                try
                {
                    printerSettings = (PrinterSettings)bin2.Deserialize(fs2);
                }
                catch (SerializationException se)
                {
                    mesBox.ShowBox("エラーが発生しました(prtSetWO)　　" + se.Message);
                    // After the message the exception is rethrown, so initVari stops here and the
                    // preview form is never shown; the finally block still closes the stream.
                    throw;
                }
                finally
                {
                    fs2.Close();
                }
            }
            if (System.IO.File.Exists(AppPaths.GetAppPath() + "\\prtSet.dat"))
            {
                //PrinterSettingsの状態を読み込み
                FileStream fs3 = new FileStream(AppPaths.GetAppPath() + "\\prtSet.dat", FileMode.Open);
                BinaryFormatter bin3 = new BinaryFormatter();
                bin3.SurrogateSelector = PrinterSettingsSurrogate.Selector;
                // Same pattern as above: the field is cleared before reading, the stream is closed
                // in finally, and a SerializationException ends initVari after the message.
                PrinterSettingsFile = null;
                try
                {
                    PrinterSettingsFile = (PrinterSettings)bin3.Deserialize(fs3);
                }
                catch (SerializationException se)
                {
                    mesBox.ShowBox("エラーが発生しました(prtSet)　　" + se.Message);
                    throw;
                }
                finally
                {
                    fs3.Close();
                }
            }

            //保存ＰＤＦ用の「囲い」ボタンを不可にしておく ：共通アクセス可能の為、出力には使っていない。　ＰＤＦ出力は、編集イメージの印刷ボタンで実施
            button50.Visible = false;

            SessionState.canceled = false;
            SessionState.previewFlag = false;
            // The preview form is shown at startup, then minimized so that it does not cover
            // Form1.
            preview.setPrinterMax();
            preview.Show();
            preview.WindowState = FormWindowState.Minimized;	//Form1と重なる場合があるので
        }

        /// <summary>
        /// Voiced kana are replaced first. If the symbol pass ran first it would widen the base
        /// character and the voiced mark separately, so "ｶﾞ" would become "カ゛" instead of "ガ".
        /// </summary>
        private string hanToZen(string jj)
        {
            StringBuilder sb = new StringBuilder(jj);
            for (int i = 0; i < HankakuKana.Length; i++)
            {
                sb = sb.Replace(HankakuKana[i], ZenkakuKana[i]);
            }
            // Position i in HankakuSymbols maps to position i in ZenkakuSymbols, so
            // ZenkakuSymbols needs at least as many entries as HankakuSymbols.
            for (int i = 0; i < HankakuSymbols.Length; i++)
            {
                sb = sb.Replace(HankakuSymbols[i], ZenkakuSymbols[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The value comes from WMI's Win32_LogicalDisk instance for drive C:. VolumeSerialNumber
        /// belongs to the volume, not to the hardware, so reformatting the drive changes it.
        /// </summary>
        private string GetHddSerial()
        {
            //1つ目のディスクのシリアル番号（製造番号）を取得する
            ManagementObject mo =
                new ManagementObject("Win32_LogicalDisk.DeviceID='C:'");

            //シリアル番号は16進数で、ハイフン"-"で区切られている
            foreach (PropertyData p in mo.Properties)
            {
                if (p.Name == "VolumeSerialNumber")
                {
                    return (string)p.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// Parses the "(r,g,b)" form written by saveFontsSet. "(255,0,0)" is trimmed to "255,0,0",
        /// split into 255, 0 and 0, and gives opaque red. Fewer than three parts throws
        /// IndexOutOfRangeException, non-numbers throw FormatException, and components outside
        /// 0–255 make FromArgb throw ArgumentException.
        /// </summary>
        private Color colorfrom3(string str)
		{
			Color result;
			string rgb = str.Trim("()".ToCharArray());
			string[] stArray = rgb.Split(',');
			int[] colarray = new int[3];
			colarray[0] = Convert.ToInt32(stArray[0]);
			colarray[1] = Convert.ToInt32(stArray[1]);
			colarray[2] = Convert.ToInt32(stArray[2]);
			result = System.Drawing.Color.FromArgb(colarray[0], colarray[1], colarray[2]);
			return result;
        }
        /// <summary>
        /// Accepts the enum names that Convert.ToString produces in saveFontsSet; any other text,
        /// including "Custom", falls back to Solid.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle dashStylefromDash(string str)
        {
            System.Drawing.Drawing2D.DashStyle result;
            switch (str)
            {
                case "Solid":
                    result = System.Drawing.Drawing2D.DashStyle.Solid ;
                    break;
                case "Dot":
                    result = System.Drawing.Drawing2D.DashStyle.Dot ;
                    break;
                case "Dash":
                    result = System.Drawing.Drawing2D.DashStyle.Dash ;
                    break;
                case "DashDotDot":
                    result = System.Drawing.Drawing2D.DashStyle.DashDotDot ;
                    break;
                case "DashDot":
                    result = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                default:
                    result = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Loads preset a from the ini section "fonts" plus a; initVari reads section fonts0 at
        /// startup with the same steps. Here fontDetailShow runs before the rich text box font is
        /// updated.
        /// </summary>
        private void loadFontsSet(int a)
		{
			string index;
			index = Convert.ToString(a);

			SessionState.C1fontName = SessionState.inif.IniReadValue("fonts" + index, "fontName");
			SessionState.C1Japanese = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + index, "fontJapanese"));
            if (SessionState.C1Japanese) richTextBox1.ImeMode = ImeMode.On;
            else richTextBox1.ImeMode = ImeMode.Off;

            SessionState.C1fontSize = Convert.ToSingle(SessionState.inif.IniReadValue("fonts" + index, "fontSize"));
			SessionState.C1fontStrikeout = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + index, "fontStrikeout"));
			SessionState.C1fontUnderline = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + index, "fontUnderline"));
			SessionState.C1fontBold = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + index,"fontBold"));
			SessionState.C1fontItalic = Convert.ToBoolean(SessionState.inif.IniReadValue("fonts" + index,"fontItalic"));
			SessionState.C1fontColor = colorfrom3(SessionState.inif.IniReadValue("fonts" + index,"fontColor"));  //文字記載の色

			//フォント等を画面コントロールに反映
			SetDocFont();

            //罫線・文字枠設定
            SessionState.C1lineSpacing = Convert.ToInt32(SessionState.inif.IniReadValue("fonts" + index, "lineSpacing"));
			SessionState.C1lfWidth = SessionState.inif.IniReadValue("fonts" + index, "lfWidth") + "mm";
			SessionState.C1lfColor = colorfrom3(SessionState.inif.IniReadValue("fonts" + index, "lfColor"));  //罫線枠の色
            SessionState.C1lfDashStyle = dashStylefromDash(SessionState.inif.IniReadValue("fonts" + index, "lfDashStyle"));
            SessionState.C1Radius = SessionState.inif.IniReadValue("fonts" + index, "lfRadius") + "mm";
			SessionState.C1charSpacing = SessionState.inif.IniReadValue("fonts" + index, "charSpacing")+ "mm";
			SessionState.C1charWidth = Convert.ToInt32(SessionState.inif.IniReadValue("fonts" + index, "charWidth"));

			fontDetailShow();  //詳細フォント他の表示

			//リッチテキストボックスの文字列表示設定
			richTextBox1.Font = new Font(SessionState.C1fontName, SessionState.C1fontSize);
			comboBox1.SelectedIndex = comboBox1.FindString(SessionState.C1fontName);
			numericUpDown6.Value = (decimal)SessionState.C1fontSize;
		}

		/// <summary>
		/// Writes the current SessionState settings to section "fonts" plus a, together with a
		/// display name under "Name", which loadFontsSet does not read. Colours are stored as
		/// "(R,G,B)", dropping alpha. Widths, radius and spacing are stored as their bare numeric
		/// Value, because loadFontsSet appends "mm" again.
		/// </summary>
		private void saveFontsSet(int a ,string settingName)
		{
			string index;
			index = Convert.ToString(a);

			SessionState.inif.IniWriteValue("fonts" + index,"Name",settingName);
			SessionState.inif.IniWriteValue("fonts" + index,"fontName",SessionState.C1fontName);
			SessionState.inif.IniWriteValue("fonts" + index,"fontJapanese",Convert.ToString(SessionState.C1Japanese));
			SessionState.inif.IniWriteValue("fonts" + index,"fontSize",Convert.ToString(SessionState.C1fontSize));
			SessionState.inif.IniWriteValue("fonts" + index,"fontStrikeout",Convert.ToString(SessionState.C1fontStrikeout));
			SessionState.inif.IniWriteValue("fonts" + index,"fontUnderline",Convert.ToString(SessionState.C1fontUnderline));
			SessionState.inif.IniWriteValue("fonts" + index,"fontBold",Convert.ToString(SessionState.C1fontBold));
			SessionState.inif.IniWriteValue("fonts" + index,"fontItalic",Convert.ToString(SessionState.C1fontItalic));

			string ca = Convert.ToString(SessionState.C1fontColor.R);
			string cb = Convert.ToString(SessionState.C1fontColor.G);
			string cc = Convert.ToString(SessionState.C1fontColor.B);
			SessionState.inif.IniWriteValue("fonts" + index,"fontColor","(" + ca + "," + cb + "," + cc + ")");  //文字記載の色

			SessionState.inif.IniWriteValue("fonts" + index,"lineSpacing",Convert.ToString(SessionState.C1lineSpacing));
			SessionState.inif.IniWriteValue("fonts" + index,"lfWidth",Convert.ToString(SessionState.C1lfWidth.Value));

			string cx = Convert.ToString(SessionState.C1lfColor.R);
			string cy = Convert.ToString(SessionState.C1lfColor.G);
			string cz = Convert.ToString(SessionState.C1lfColor.B);
			SessionState.inif.IniWriteValue("fonts" + index,"lfColor","(" + cx + "," + cy + "," + cz + ")");  //罫線枠の色
            SessionState.inif.IniWriteValue("fonts" + index, "lfDashStyle", Convert.ToString(SessionState.C1lfDashStyle));

			SessionState.inif.IniWriteValue("fonts" + index,"lfRadius",Convert.ToString(SessionState.C1Radius.Value));
			SessionState.inif.IniWriteValue("fonts" + index,"charSpacing",Convert.ToString(SessionState.C1charSpacing.Value));
			SessionState.inif.IniWriteValue("fonts" + index,"charWidth",Convert.ToString(SessionState.C1charWidth));
		}
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Selecting the whole text on focus makes typing replace the old value.
        /// </summary>
        private void numericUpDown5_GotFocus(object sender, System.EventArgs e)
		{
			numericUpDown5.Select(0,numericUpDown5.Text.Length);
		}

		private void numericUpDown5_ValueChanged(object sender, System.EventArgs e)
		{
			richTextBox1.ZoomFactor = (float)numericUpDown5.Value ;
		}

		private void btnQuit(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnRectangle(object sender, System.EventArgs e)
		{
            // Holding Shift while clicking switches to insert mode, which places the shape at
            // SessionState.insertPoint.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) insertFlag = true; else insertFlag = false;

            LineDef a3 = new LineDef(SessionState.C1lfWidth, SessionState.C1lfColor, SessionState.C1lfDashStyle);
            // A radius of "0mm" gives a plain rectangle. Any other radius gives a rounded
            // rectangle whose corner ellipse width and height both equal the radius.
            if (SessionState.C1Radius == "0mm")
            {
                RenderRectangle myrect3 = new RenderRectangle();
                myrect3.X = SessionState.RenderX;
                myrect3.Y = SessionState.RenderY;
                myrect3.Width = SessionState.RenderWidth;
                myrect3.Height = SessionState.RenderHeight;
                myrect3.Style.ShapeLine = a3;
                // A transparent fill means only the outline is drawn, so content underneath stays
                // visible.
                myrect3.Style.ShapeFillColor = Color.Transparent;

                if (insertFlag)
                {
                    insertFlag = false;
                    // insertPoint must lie between 0 and listRender.Count − 1. Otherwise it is
                    // reset to -1 and the method returns without adding or regenerating anything.
                    if (SessionState.insertPoint < 0 || SessionState.insertPoint > (SessionState.listRender.Count - 1))
                    {
                        MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                        SessionState.insertPoint = -1;
                        return;
                    }
                    preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint , myrect3);
                    SessionState.renderType =        "矩形　　　　　　";
                    RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
                }
                else
                {
					// When the preview is at lastPage the shape is appended to the end of the
					// body. Otherwise it is inserted at the index posPage returns for the page in
					// view, and RenderNumAdd gets that same index.
					if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
					{
						preview.c1PrintDocument1.Body.Children.Add(myrect3);
						SessionState.renderType =        "矩形　　　　　　";
						RenderNumAdd(SessionState.renderType);
					}
					else
					{
						int pos = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                        preview.c1PrintDocument1.Body.Children.Insert(pos, myrect3);
                        SessionState.renderType =        "矩形　　　　　　";
						RenderNumAdd(SessionState.renderType,pos);
					}
                }
            }
            else
            {
				RenderRoundRectangle myrect3R = new RenderRoundRectangle();
                myrect3R.X = SessionState.RenderX;
                myrect3R.Y = SessionState.RenderY;
                myrect3R.Width = SessionState.RenderWidth;
                myrect3R.Height = SessionState.RenderHeight;
                myrect3R.Style.ShapeLine = a3;
                myrect3R.Style.ShapeFillColor = Color.Transparent;
                myrect3R.RoundRectangle.EllipseHeight = SessionState.C1Radius;
                myrect3R.RoundRectangle.EllipseWidth = SessionState.C1Radius;

                if (insertFlag)
                {
                    insertFlag = false;
                    if (SessionState.insertPoint < 0 || SessionState.insertPoint > (SessionState.listRender.Count - 1))
                    {
                        MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                        SessionState.insertPoint = -1;
                        return;
                    }
                    preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint , myrect3R);
                    SessionState.renderType =        "角丸矩形　　　　　　";
                    RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
                }
                else
                {
					if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
					{
						preview.c1PrintDocument1.Body.Children.Add(myrect3R);
						SessionState.renderType =        "角丸矩形　　　　";
						RenderNumAdd(SessionState.renderType);
					}
					else
					{
						int pos = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                        preview.c1PrintDocument1.Body.Children.Insert(pos, myrect3R);
                        SessionState.renderType =        "角丸矩形　　　　";
						RenderNumAdd(SessionState.renderType,pos);
					}
				}
            }

            // The scroll position is saved before Generate and restored after it, so the view does
            // not jump after the document is rebuilt.
            PointF point = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
            preview.c1PrintDocument1.Generate();
            preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = point;
            preview.BringToFront();
        }

		/// <summary>
		/// Adds a white-filled rectangle with a thin white outline, which covers whatever lies
		/// beneath it. It follows the same Shift-insert, append or page-insert rules as
		/// btnRectangle.
		/// </summary>
		private void btnWhiteRectangle(object sender, System.EventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) insertFlag = true; else insertFlag = false;

            //属性の設定
            LineDef a5 = new LineDef("0.1mm", Color.White);
            //オブジェクトを作成
            RenderRectangle myrect5 = new RenderRectangle();
            myrect5.X = SessionState.RenderX;
            myrect5.Y = SessionState.RenderY;
            myrect5.Width = SessionState.RenderWidth;
            myrect5.Height = SessionState.RenderHeight;
            myrect5.Style.ShapeLine = a5;
            // Both a white brush and a white fill colour are set on the style.
            SolidBrush b5 = new SolidBrush(Color.White);
            myrect5.Style.ShapeFillBrush = b5;
            myrect5.Style.ShapeFillColor = Color.White;

			if (insertFlag)
			{
                insertFlag = false;
                if (SessionState.insertPoint < 0 || SessionState.insertPoint > (SessionState.listRender.Count - 1))
                {
                    MessageBox.Show("挿入予定箇所が不正です。\r再設定してください。");
                    SessionState.insertPoint = -1;
                    return;
                }
                preview.c1PrintDocument1.Body.Children.Insert(SessionState.insertPoint , myrect5);
                SessionState.renderType =        "塗潰白色矩形　　";
                RenderNumAdd(SessionState.renderType, SessionState.insertPoint);
            }
            else
			{
				if (preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx == SessionState.lastPage)
				{
					preview.c1PrintDocument1.Body.Children.Add(myrect5);
					SessionState.renderType =        "塗潰白色矩形　　";
					RenderNumAdd(SessionState.renderType);
				}
				else
				{
					int pos = posPage(preview.c1PrintPreviewControl1.PreviewPane.StartPageIdx);
                    preview.c1PrintDocument1.Body.Children.Insert(pos, myrect5);
                    SessionState.renderType =        "塗潰白色矩形　　";
					RenderNumAdd(SessionState.renderType,pos);
				}
			}

            PointF point = preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
            preview.c1PrintDocument1.Generate();
            preview.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = point;
            preview.BringToFront();
        }

        /// <summary>
        /// First asks whether only fixed-pitch fonts should be listed. Any answer other than Yes or
        /// No returns before the font dialog opens. The question dialog is disposed as soon as its
        /// result has been read.
        /// </summary>
        private void btnFont(object sender, System.EventArgs e)
		{
			FontDialog fd = new FontDialog();
			DialogResult result = DialogResult.None;
			dialogForm CH = new dialogForm(MessageBoxButtons.YesNoCancel,"フォント選択","均等幅フォントだけ表示しますか？");
			result = CH.ShowDialog();
            if (CH != null) CH.Dispose();
			switch(result)
			{
				case DialogResult.Yes:
					fd.FixedPitchOnly = true;
					break;
				case DialogResult.No:
					fd.FixedPitchOnly = false;
					break;
				default:
					return;
			}
			fd.ShowColor = true;
			fd.AllowVerticalFonts = true;
			fd.ShowApply = false;
			fd.ShowEffects = true;
			fd.AllowSimulations = true;
			// The font dialog starts at the current name and size in Regular style, so the stored
			// bold, italic and other flags are not preselected.
			Font f = new Font(SessionState.C1fontName,SessionState.C1fontSize,FontStyle.Regular);
			fd.Font = f;
			// Any result other than Cancel copies the chosen name, size, style flags and colour
			// into SessionState, then refreshes the detail display and the document font.
			if (fd.ShowDialog() != DialogResult.Cancel)
			{
				//フォント設定内容をSessionStateの大域変数に保存
				SessionState.C1fontName = fd.Font.Name;
				SessionState.C1fontSize = fd.Font.Size;
				SessionState.C1fontStrikeout = fd.Font.Strikeout;
				SessionState.C1fontUnderline = fd.Font.Underline;
				SessionState.C1fontBold = fd.Font.Bold;
				SessionState.C1fontItalic = fd.Font.Italic ;
				SessionState.C1fontColor = fd.Color ;

                //フォント等の表示
                fontDetailShow();

                //フォント等を画面コントロールに反映
                SetDocFont();

				// GDI character set 128 is treated as Japanese here and turns the IME on; every
				// other character set turns it off and clears C1Japanese.
				if (fd.Font.GdiCharSet == 128)
				{
					SessionState.C1Japanese = true;
					richTextBox1.ImeMode = ImeMode.On; //日本語入力にする
				}
				else	//128以外でもそうでなくても初期化
				{
					SessionState.C1Japanese = false;
					richTextBox1.ImeMode = ImeMode.Off; //日本語入力をやめる
				}
			}
		}

        //DashStyleから日本語表示の文字列に変換
        private string mesOfDashStyle(DashStyle ds)
        {
            switch(ds) {
                case DashStyle.Solid :
                    return "実線";
                case DashStyle.Dot:
                    return "点線";
                case DashStyle.Dash:
                    return "破線";
                case DashStyle.DashDot:
                    return "一点鎖線";
                case DashStyle.DashDotDot:
                    return "二点鎖線";
                default:
                    return "";
            }
        }
    }
}
