/*
 * Lets a caller choose an Excel book, a sheet, a start cell and, depending on endflag, an end cell
 * and a print method. The caller sets the public fields, shows the dialog and reads them back
 * after OK. On Load the fields fill the boxes, and if excelName names an existing book, its sheet
 * names are listed. Closing with OK while a required box is empty cancels the close; otherwise
 * every field is overwritten from the controls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using C1.C1Excel;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// Excel のブック・シート・セルの選択。endflag 0 は終りのセルも、2 は印刷方法（printOpt 1〜4）も選ぶ
	/// </summary>
	public class selExcelDialog : Form
	{
		public string excelName = "";
		public string sheetName = "";
		public string cell = "";
		public string cellend = "";
		public int endflag;
		public int printOpt = 1;
		public bool excelXFlag;
		private TextBox textBook = new TextBox { Width = 300, ReadOnly = true };
		private ComboBox comboSheet = DialogParts.List();
		private TextBox textCell = new TextBox { Width = 80, CharacterCasing = CharacterCasing.Upper };
		private TextBox textCellEnd = new TextBox { Width = 80, CharacterCasing = CharacterCasing.Upper };
		private ComboBox comboOpt = DialogParts.List("1 数枚　状態：プリンター", "2 数枚　状態：先行印刷", "3 下絵抜き印刷", "4 下絵　状態：先行印刷");

		public selExcelDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "Excel セル選択");
			Button buttonBook = new Button { Text = "ブック...", AutoSize = true };
			buttonBook.Click += new EventHandler(buttonBook_Click);
			FlowLayoutPanel bookRow = new FlowLayoutPanel { AutoSize = true };
			bookRow.Controls.Add(textBook);
			bookRow.Controls.Add(buttonBook);
			DialogParts.Row(p, "ブック", bookRow);
			DialogParts.Row(p, "シート", comboSheet);
			DialogParts.Row(p, "セル（例 B3）", textCell);
			Control end = DialogParts.Row(p, "終りのセル", textCellEnd).Parent;
			Control opt = DialogParts.Row(p, "印刷方法", comboOpt).Parent;
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			Load += delegate
			{
				end.Visible = endflag == 0 || endflag == 2;
				opt.Visible = endflag == 2;
				// Clamps printOpt into 1 to 4 before turning it into an index, so printOpt 0
				// selects the first method and 9 selects the fourth.
				comboOpt.SelectedIndex = Math.Max(0, Math.Min(3, printOpt - 1));
				textCell.Text = cell;
				textCellEnd.Text = cellend;
				if (File.Exists(excelName)) LoadBook(excelName);
			};
			FormClosing += new FormClosingEventHandler(selExcelDialog_FormClosing);
		}

		private void buttonBook_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "xls file (*.xls;*.xlsx) |*.xls;*.xlsx";
				if (ofd.ShowDialog(this) == DialogResult.OK) LoadBook(ofd.FileName);
			}
		}

		private void LoadBook(string file)
		{
			textBook.Text = file;
			comboSheet.Items.Clear();
			using (C1XLBook book = new C1XLBook())
			{
				book.Load(file, true);
				for (int i = 0; i < book.Sheets.Count; i++) comboSheet.Items.Add(book.Sheets[i].Name);
			}
			// IndexOf gives -1 when the earlier sheetName is not in this book, and Max turns that
			// into the first sheet.
			comboSheet.SelectedIndex = Math.Max(0, comboSheet.Items.IndexOf(sheetName ?? ""));
		}

		private void selExcelDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancel, including closing by the window's close box, skips the check and leaves
			// every field as the caller set it.
			if (DialogResult != DialogResult.OK) return;
			if (textBook.Text == "" || comboSheet.SelectedIndex < 0 || textCell.Text.Trim() == ""
				|| (endflag == 0 || endflag == 2) && textCellEnd.Text.Trim() == "")
			{
				MessageBox.Show("ブック・シート・セルを指定してください。");
				e.Cancel = true;
				return;
			}
			excelName = textBook.Text;
			excelXFlag = excelName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase);
			sheetName = (string)comboSheet.SelectedItem;
			cell = textCell.Text.Trim();
			cellend = textCellEnd.Text.Trim();
			// Written for every endflag, so when the option row is hidden this is the value Load
			// clamped into 1 to 4.
			printOpt = comboOpt.SelectedIndex + 1;
		}
	}
}
