/*
 * Exercises Form1's formatting controls and its rich-text-box tools. Each test starts a trial-mode
 * Form1 through Ui.StartForm1 and answers its dialogs from a queued script. Most settings live in
 * static SessionState fields, so tests set C1 fields directly and then assert on them, on status
 * text or on document items created afterwards. The grid read-back fills the M1 fields, and
 * presets are stored in OverLayMacro.ini, which KeepIni restores. Because SessionState is static
 * and StartForm1 resets only some of it, values set here can persist into later tests.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace PdfXpsDocMaker.Tests
{
	// 書式の設定と文字入力欄の道具
	public class StyleTests
	{
		[Fact]
		public void FontDialogAsksForFixedPitchAndSetsTheFont()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				// Answering キャンセル to the fixed-pitch question must end the handler before any font
				// dialog opens.
				Ui.WhenMessage("均等幅フォントだけ", "キャンセル");
				Ui.Click(form, "btnFont");
				// Checks both for a FontDialog form and for any form titled Font.
				Assert.False(Application.OpenForms.Cast<Form>().Any(f => f is FontDialog || f.Text == "Font"));

				// Answering いいえ lets the font dialog open; OK there keeps the preset size 20 and
				// passes it on to the status text and the document style.
				SessionState.C1fontSize = 20;
				Ui.WhenMessage("均等幅フォントだけ", "いいえ");
				Ui.WhenDialogOk();
				Ui.Click(form, "btnFont");
				Assert.Equal("IPAGothic", SessionState.C1fontName);
				Assert.Equal(20, SessionState.C1fontSize);
				Assert.Contains("20 Pt", Ui.Get<TextBox>(form, "textBox2").Text);
				Assert.Equal(20, Ui.Doc(form).Style.FontSize);
			});
		}

		[Fact]
		public void TextBoxFontControlsChangeTheSelection()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				RichTextBox rtb = Ui.Get<RichTextBox>(form, "richTextBox1");
				rtb.Text = "書式";
				rtb.SelectAll();
				// Selecting a name in the combo applies that font to the current rich-text-box
				// selection.
				Ui.Get<ComboBox>(form, "comboBox1").SelectedItem = "IPAPGothic";
				Assert.Equal("IPAPGothic", rtb.SelectionFont.Name);
				Ui.Get<NumericUpDown>(form, "numericUpDown6").Value = 18;
				Assert.Equal(18, rtb.SelectionFont.Size);
				// Each style box is clicked once and the styles combine, so all four flags end up
				// set.
				foreach (string h in new[] { "checkBold", "checkItalic", "checkUnderLine", "checkStrikeout" }) Ui.Click(form, h);
				Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout, rtb.SelectionFont.Style);
				// A second Italic click with Shift held must clear italic from the selection.
				Ui.Hold(Keys.Shift, () => Ui.Click(form, "checkItalic"));
				Assert.False(rtb.SelectionFont.Italic);

				// Red is set on the colour dialog before it opens, so OK returns red to both the
				// selection and button48's text colour.
				Ui.Get<ColorDialog>(form, "colorDialog1").Color = Color.Red;
				Ui.WhenDialogOk();
				Ui.Click(form, "checkFontColor");
				Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
				Assert.Equal(Color.Red.ToArgb(), Ui.Get<Button>(form, "button48").ForeColor.ToArgb());
			});
		}

		[Fact]
		public void LineAndSpacingDialogsSetTheStyleAndTheNextItemUsesIt()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Ui.When<penDialog>(d =>
				{
					// The pen dialog's properties are set directly rather than through its
					// controls.
					d.C1lfWidth = "1.5mm";
					d.C1lfColor = Color.Blue;
					d.C1lfDashStyle = DashStyle.Dash;
					d.DialogResult = DialogResult.OK;
				});
				Ui.Click(form, "btnLineStyle");
				// The status text lists width, dash style and a 0mm corner radius.
				Assert.Equal("ライン　：幅 1.5mm  線種：破線 矩形角半径 0mm", Ui.Get<TextBox>(form, "textBox1").Text);
				Ui.When<jikanDialog>(d =>
				{
					NumericUpDown[] n = Ui.All(d).OfType<NumericUpDown>().ToArray();
					// In order these are line spacing 150, character spacing 0.5 and character
					// width 80, matching the assert below.
					n[0].Value = 150; n[1].Value = 0.5m; n[2].Value = 80;
					d.DialogResult = DialogResult.OK;
				});
				Ui.Click(form, "btnCharSpace");
				// C1charSpacing is compared through its numeric Value.
				Assert.Equal(new object[] { 150, 0.5, 80 }, new object[] { SessionState.C1lineSpacing, SessionState.C1charSpacing.Value, SessionState.C1charWidth });

				// The rectangle becomes body child 0 and the text child 1, and each takes the line
				// or spacing style set above.
				Ui.SetRect(form, 20, 20, 100, 60);
				Ui.Click(form, "btnRectangle");
				Ui.Get<RichTextBox>(form, "richTextBox1").Text = "字間";
				Ui.Click(form, "btnRenderText");
				C1PrintDocument doc = Ui.Doc(form);
				LineDef line = doc.Body.Children[0].Style.ShapeLine;
				Assert.Equal(new object[] { 1.5, Color.Blue, DashStyle.Dash }, new object[] { line.Width.Value, line.Color, line.DashStyle });
				Assert.Equal(new object[] { 150f, 80f }, new object[] { doc.Body.Children[1].Style.LineSpacing, doc.Body.Children[1].Style.CharWidth });
			});
		}

		[Fact]
		public void PresetSavedUnderANameLoadsBackTheSame()
		{
			// KeepIni wraps Run, so the preset written to the ini file is removed even if the test
			// fails.
			Ui.KeepIni(() => Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				SessionState.C1fontSize = 15;
				SessionState.C1fontBold = true;
				SessionState.C1fontColor = Color.FromArgb(10, 20, 30);
				SessionState.C1lfColor = Color.FromArgb(40, 50, 60);
				SessionState.C1lfDashStyle = DashStyle.DashDot;
				SessionState.C1lfWidth = "0.7mm";
				SessionState.C1charSpacing = "0.2mm";
				SessionState.C1lineSpacing = 130;
				Ui.When<FormList>(f =>
				{
					ListBox list = Ui.All(f).OfType<ListBox>().First();
					// Slot 0 shows black with a solid line; slot 5 is selected, and Yes saves the
					// current style there.
					Assert.Contains("色 R,G,B((0,0,0))  線種  Solid", (string)list.Items[0]);
					list.SetSelected(5, true);
					f.DialogResult = DialogResult.Yes;
				});
				// The name given to the saved preset.
				Ui.When<inputDialog>(d => { Ui.All(d).OfType<TextBox>().First().Text = "テスト設定"; d.DialogResult = DialogResult.OK; });
				Ui.Click(form, "button59_Click");
				// Slot 5 is stored under the ini section fonts5.
				Assert.Equal("テスト設定", SessionState.inif.IniReadValue("fonts5", "Name"));

				// Loading slot 0 first resets the style, for example font size 12, so the later
				// load of slot 5 visibly brings the values back.
				Ui.WhenList(0);
				Ui.Click(form, "btnInitial");
				Assert.Equal(12, SessionState.C1fontSize);
				Ui.When<FormList>(f =>
				{
					ListBox list = Ui.All(f).OfType<ListBox>().First();
					Assert.Contains("色 R,G,B((40,50,60))  線種  DashDot", (string)list.Items[5]);
					list.SetSelected(5, true);
					f.DialogResult = DialogResult.Yes;
				});
				Ui.Click(form, "btnInitial");
				// All eight values set at the start come back from slot 5; colours are compared as
				// ARGB ints and unit values by their numbers.
				Assert.Equal(new object[] { 15f, true, Color.FromArgb(10, 20, 30).ToArgb(), Color.FromArgb(40, 50, 60).ToArgb(), DashStyle.DashDot, 0.7, 0.2, 130 },
					new object[] { SessionState.C1fontSize, SessionState.C1fontBold, SessionState.C1fontColor.ToArgb(), SessionState.C1lfColor.ToArgb(),
						SessionState.C1lfDashStyle, SessionState.C1lfWidth.Value, SessionState.C1charSpacing.Value, SessionState.C1lineSpacing });
			}));
		}

		[Fact]
		public void StatusButtonsShowAlignmentEvenTextAndMark()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				Ui.When<AlignDialog>(d =>
				{
					// Index 3 with 90 degrees must give button53 the text shown and store 3 and 90
					// in SessionState.
					Ui.All(d).OfType<ComboBox>().First().SelectedIndex = 3;
					Ui.All(d).OfType<NumericUpDown>().First().Value = 90;
					d.DialogResult = DialogResult.OK;
				});
				Ui.Click(form, "button53_Click");
				Assert.Equal("縦書　左揃　90°", Ui.Get<Button>(form, "button53").Text);
				Assert.Equal(new[] { 3, 90 }, new[] { SessionState.C1alignment, SessionState.C1angle });

				Ui.When<evenTextDialog>(d =>
				{
					// The fill character, a count of 6 and the 左 side must all appear in
					// button54's text.
					Ui.All(d).OfType<TextBox>().First().Text = "＊";
					Ui.All(d).OfType<NumericUpDown>().First().Value = 6;
					Ui.All(d).OfType<RadioButton>().First(r => r.Text == "左").Checked = true;
					d.DialogResult = DialogResult.OK;
				});
				Ui.Click(form, "button54_Click");
				Assert.Equal("全＊6字 左", Ui.Get<Button>(form, "button54").Text);

				Ui.When<markDialog>(d =>
				{
					// List index 4 stores C1checkmark 5, and the size 16 appears on button55.
					Ui.All(d).OfType<ComboBox>().First().SelectedIndex = 4;
					Ui.All(d).OfType<NumericUpDown>().First().Value = 16;
					d.DialogResult = DialogResult.OK;
				});
				Ui.Click(form, "button55_Click");
				Assert.Equal("○ 16", Ui.Get<Button>(form, "button55").Text);
				Assert.Equal(5, SessionState.C1checkmark);
			});
		}

		[Fact]
		public void TextBoxToolsEditZoomAndWarn()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				RichTextBox rtb = Ui.Get<RichTextBox>(form, "richTextBox1");
				// Mono の RichTextBox は日本語を RTF に正しく書き出さないので英字で確かめる
				rtb.Text = "cut";
				rtb.SelectAll();
				Ui.Click(form, "cmdCopy");
				// Copy puts the selection on the system clipboard.
				Assert.Equal("cut", Clipboard.GetText());
				Ui.Click(form, "cmdCut");
				Assert.Equal("", rtb.Text);
				Ui.Click(form, "cmdPaste");
				Ui.Click(form, "cmdPaste");
				// Two pastes give cutcut; TrimEnd ignores trailing whitespace.
				Assert.Equal("cutcut", rtb.Text.TrimEnd());
				// Mono の RichTextBox は貼り付けを元に戻さないので、呼べることだけを見る
				Ui.Click(form, "cmdUndo");
				Ui.Click(form, "cmdRedo");
				Ui.Click(form, "btnRichBoxClear");
				Assert.Equal("", rtb.Text);
				// RTF with a font table is put on the clipboard for btnClipToRich to paste.
				Clipboard.SetData(DataFormats.Rtf, @"{\rtf1\ansi{\fonttbl{\f0 IPAGothic;}}\f0 clip}");
				Ui.Click(form, "btnClipToRich");
				Assert.Equal("clip", rtb.Text.Trim());
				Ui.Click(form, "btnClearClip");
				Assert.False(Clipboard.ContainsText());

				Ui.Get<NumericUpDown>(form, "numericUpDown5").Value = 2;
				// numericUpDown5 sets the zoom factor directly.
				Assert.Equal(2f, rtb.ZoomFactor);
				Ui.Click(form, "text1_Click");
				Ui.Click(form, "text2_Click");
				Ui.Click(form, "textBox3_Click");
				// Each of the three read-only fields warns once when clicked, so the warning
				// appears exactly three times.
				Assert.Equal(3, Ui.Messages.Count(m => m.Contains("この欄は変更出来ません")));
			});
		}

		[Fact]
		public void GridStringsReadBackAsTheSameStyle()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.StartForm1();
				SessionState.C1fontName = "IPAPGothic";
				SessionState.C1fontSize = 14;
				SessionState.C1fontColor = Color.FromArgb(1, 2, 3);
				SessionState.C1fontItalic = true;
				SessionState.C1fontUnderline = true;
				SessionState.C1lfWidth = "0.4mm";
				SessionState.C1lfColor = Color.FromArgb(4, 5, 6);
				SessionState.C1lfDashStyle = DashStyle.Dot;
				SessionState.C1Radius = "2mm";
				SessionState.C1lineSpacing = 120;
				SessionState.C1charSpacing = "0.3mm";
				SessionState.C1charWidth = 90;
				// Each pair writes the C1 style out to grid form and reads it back into the M1
				// fields; the asserts compare M1 with the values set here.
				Ui.Call(form, "gridToFont", Ui.Call(form, "fontToGrid"));
				Ui.Call(form, "gridToLine", Ui.Call(form, "lineToGrid"));
				Ui.Call(form, "gridToChar", Ui.Call(form, "charToGrid"));
				// Bold and strikeout are expected to read back false.
				Assert.Equal(new object[] { "IPAPGothic", 14f, Color.FromArgb(1, 2, 3).ToArgb(), false, true, true, false },
					new object[] { SessionState.M1fontName, SessionState.M1fontSize, SessionState.M1fontColor.ToArgb(), SessionState.M1fontBold, SessionState.M1fontItalic, SessionState.M1fontUnderline, SessionState.M1fontStrikeout });
				Assert.Equal(new object[] { 0.4, Color.FromArgb(4, 5, 6).ToArgb(), DashStyle.Dot, 2.0 },
					new object[] { SessionState.M1lfWidth.Value, SessionState.M1lfColor.ToArgb(), SessionState.M1lfDashStyle, SessionState.M1Radius.Value });
				Assert.Equal(new object[] { 120, 0.3, 90 }, new object[] { SessionState.M1lineSpacing, SessionState.M1charSpacing.Value, SessionState.M1charWidth });
			});
		}
	}
}
