/*
 * A list picker whose behavior follows SessionState.formListFlag, read once in the constructor. It
 * shows listRender with line breaks flattened, and on closing with Yes it fills returnList,
 * returnValue and, in mode 3, the SessionState coordinate and text fields. The four coordinate
 * inputs show only in mode 3, where selecting a row loads its '｜'-separated coordinates into them
 * for editing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 一覧から選ぶダイアログ。SessionState.formListFlag で動作が決まる
	/// 0,1: フォント設定の番号（returnValue）
	/// 2: レンダリング行の複数選択（returnList に昇順の位置、returnValue に個数）
	/// 3: １行選んで座標を直す（returnList[0]、SessionState.newX1〜newY2・n0・n5）
	/// 4,5: 位置を１つ選ぶ（returnValue）
	/// 2 のほかは、何も選ばずに「はい」ならキャンセルで閉じる
	/// </summary>
	public class FormList : Form
	{
		public List<string> listRender = new List<string>();
		public int returnValue = -1;
		public List<int> returnList = new List<int>();
		private ListBox listBox1 = new ListBox();
		private NumericUpDown[] coords = new NumericUpDown[4];
		private FlowLayoutPanel coordPanel = new FlowLayoutPanel();
		private int mode;

		public FormList()
		{
			mode = SessionState.formListFlag;
			FlowLayoutPanel p = DialogParts.Setup(this, "一覧");
			listBox1.Width = 760;
			listBox1.Height = 400;
			listBox1.HorizontalScrollbar = true;
			listBox1.SelectionMode = mode == 2 ? SelectionMode.MultiExtended : SelectionMode.One;
			listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
			p.Controls.Add(listBox1);
			coordPanel.AutoSize = true;
			string[] names = { "左上X", "左上Y", "右下X", "右下Y" };
			for (int i = 0; i < 4; i++)
			{
				coordPanel.Controls.Add(new Label { Text = names[i], AutoSize = true, Padding = new Padding(0, 5, 0, 0) });
				coords[i] = DialogParts.Number(-1000, 1000, 1, 0);
				coordPanel.Controls.Add(coords[i]);
			}
			coordPanel.Visible = mode == 3;
			p.Controls.Add(coordPanel);
			DialogParts.Buttons(this, p, "はい", DialogResult.Yes, "いいえ", DialogResult.No, "キャンセル", DialogResult.Cancel);
			Load += new EventHandler(FormList_Load);
			FormClosing += new FormClosingEventHandler(FormList_FormClosing);
		}

		private void FormList_Load(object sender, EventArgs e)
		{
			Text = new string[] { "フォント設定の読込", "フォント設定の登録", "消去する行の選択", "位置調整する行の選択", "ページを挿入する位置", "挿入予定箇所の選択" }[Math.Max(0, Math.Min(5, mode))];
			foreach (string s in listRender) listBox1.Items.Add(s.Replace("\r\n", " "));
			// The extra item's index equals listRender.Count, so choosing it returns the position
			// after the last row.
			if (mode == 4) listBox1.Items.Add("（最後）");
		}

		//行の４つの座標（"000.0mm"）を数値欄に出す
		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mode != 3 || listBox1.SelectedIndex < 0) return;
			string[] f = listRender[listBox1.SelectedIndex].Split('｜');
			// Fields 1–4 are the coordinates; a shorter row fills only as many inputs as it has
			// fields, and a field that does not parse leaves its input unchanged.
			for (int i = 0; i < 4 && i + 1 < f.Length; i++)
			{
				decimal v;
				// Invariant culture reads a period as the decimal point whatever the system
				// locale, and the value is clamped to the input's ±1000 range.
				if (decimal.TryParse(f[i + 1].Replace("mm", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
					coords[i].Value = Math.Max(coords[i].Minimum, Math.Min(coords[i].Maximum, v));
			}
		}

		private void FormList_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.Yes) return;
			returnList.Clear();
			foreach (int i in listBox1.SelectedIndices) returnList.Add(i);
			// Sorting gives callers the positions in ascending order.
			returnList.Sort();
			if (mode == 2)
			{
				returnValue = returnList.Count;
				return;
			}
			returnValue = listBox1.SelectedIndex;
			//何も選ばなければ選択なしで閉じる
			if (returnValue < 0)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}
			if (mode == 3)
			{
				string[] f = listRender[returnValue].Split('｜');
				// Field 0 is kept as it stands, including any spaces before the separator.
				SessionState.n0 = f[0];
				//区切りは " ｜ " なので、内容の前の空白１つは区切りの一部
				SessionState.n5 = f.Length < 6 ? "" : f[5].StartsWith(" ") ? f[5].Substring(1) : f[5];
				// The coordinates come from the inputs, which may have been edited after the row
				// was picked, not from the row text.
				SessionState.newX1 = (double)coords[0].Value;
				SessionState.newY1 = (double)coords[1].Value;
				SessionState.newX2 = (double)coords[2].Value;
				SessionState.newY2 = (double)coords[3].Value;
			}
		}
	}
}
