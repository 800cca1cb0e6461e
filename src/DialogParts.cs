/*
 * Builds the shared dialog layout. Setup turns a form into a fixed, auto-sized dialog holding one
 * top-down panel, Row and Buttons add horizontal rows to that panel, and Number and List make
 * preset inputs. Setup must run first because the row methods need its panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 各ダイアログの部品の並べ方（見出し付きの行と、OK・キャンセル等のボタン）
	/// </summary>
	internal static class DialogParts
	{
		//縦に積むパネルを作ってフォームに置く
		public static FlowLayoutPanel Setup(Form f, string title)
		{
			f.Text = title;
			f.FormBorderStyle = FormBorderStyle.FixedDialog;
			f.StartPosition = FormStartPosition.CenterParent;
			f.MaximizeBox = false;
			f.MinimizeBox = false;
			f.AutoSize = true;
			f.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			FlowLayoutPanel p = new FlowLayoutPanel();
			p.FlowDirection = FlowDirection.TopDown;
			p.AutoSize = true;
			p.Padding = new Padding(8);
			f.Controls.Add(p);
			return p;
		}

		//見出しと入力部品を横に並べた１行
		public static T Row<T>(FlowLayoutPanel p, string label, T control) where T : Control
		{
			FlowLayoutPanel row = new FlowLayoutPanel();
			row.AutoSize = true;
			// The fixed label width keeps the inputs of stacked rows in one column.
			row.Controls.Add(new Label { Text = label, Width = 110, Padding = new Padding(0, 5, 0, 0) });
			row.Controls.Add(control);
			p.Controls.Add(row);
			return control;
		}

		//ボタンの行。最初のボタンを AcceptButton、結果 Cancel のものを CancelButton にする
		public static Button[] Buttons(Form f, FlowLayoutPanel p, params object[] textAndResult)
		{
			FlowLayoutPanel row = new FlowLayoutPanel();
			row.AutoSize = true;
			// Arguments come in text/result pairs, so an odd trailing item is ignored, and a wrong
			// type in either slot throws on the cast.
			Button[] buttons = new Button[textAndResult.Length / 2];
			for (int i = 0; i < buttons.Length; i++)
			{
				Button b = new Button();
				b.Text = (string)textAndResult[i * 2];
				b.DialogResult = (DialogResult)textAndResult[i * 2 + 1];
				if (i == 0) f.AcceptButton = b;
				// && binds tighter than ||, so a Cancel button becomes CancelButton even if one is
				// set, while a No button does so only when none is set yet; with Yes, No, Cancel,
				// No is set first and Cancel then replaces it.
				if (b.DialogResult == DialogResult.Cancel || b.DialogResult == DialogResult.No && f.CancelButton == null) f.CancelButton = b;
				row.Controls.Add(b);
				buttons[i] = b;
			}
			p.Controls.Add(row);
			return buttons;
		}

		public static NumericUpDown Number(decimal min, decimal max, int places, decimal value)
		{
			NumericUpDown n = new NumericUpDown();
			n.Minimum = min;
			n.Maximum = max;
			n.DecimalPlaces = places;
			n.Increment = places > 0 ? 0.1m : 1m;
			// Clamps the start value so setting Value cannot throw, e.g. Number(0, 359, 0, 400)
			// starts at 359.
			n.Value = Math.Max(min, Math.Min(max, value));
			return n;
		}

		public static ComboBox List(params string[] items)
		{
			ComboBox c = new ComboBox();
			c.DropDownStyle = ComboBoxStyle.DropDownList;
			c.Width = 160;
			c.Items.AddRange(items);
			return c;
		}
	}
}
