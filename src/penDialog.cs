/*
 * A line settings dialog whose properties read and write the controls directly. A caller sets the
 * properties before showing the dialog and reads them afterwards; they do not check how the dialog
 * was closed. Width and radius pass as C1 Unit values in mm, and the colour is kept as the colour
 * button's BackColor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.C1Preview;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// 線の設定（幅・色・線種・矩形の角半径）
	/// </summary>
	public class penDialog : Form
	{
		private NumericUpDown numWidth = DialogParts.Number(0, 20, 1, 0.1m);
		private NumericUpDown numRadius = DialogParts.Number(0, 100, 1, 0);
		private ComboBox comboDash = DialogParts.List("実線", "点線", "破線", "一点鎖線", "二点鎖線");
		private Button buttonColor = new Button();
		/// <summary>
		/// dashes lines up with the combo entries, so index i maps to dashes[i].
		/// </summary>
		private static readonly DashStyle[] dashes = { DashStyle.Solid, DashStyle.Dot, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot };

		public penDialog()
		{
			FlowLayoutPanel p = DialogParts.Setup(this, "線の設定");
			DialogParts.Row(p, "線の幅 mm", numWidth);
			buttonColor.Text = "色...";
			buttonColor.Click += new EventHandler(buttonColor_Click);
			DialogParts.Row(p, "線の色", buttonColor);
			DialogParts.Row(p, "線種", comboDash);
			DialogParts.Row(p, "矩形角半径 mm", numRadius);
			DialogParts.Buttons(this, p, "OK", DialogResult.OK, "キャンセル", DialogResult.Cancel);
			comboDash.SelectedIndex = 0;
		}

		public Unit C1lfWidth
		{
			get { return new Unit((double)numWidth.Value, "mm"); }
			// Values above the box's maximum are cut down to that maximum.
			set { numWidth.Value = Math.Min(numWidth.Maximum, (decimal)value.Millimeters); }
		}

		public Unit C1radius
		{
			get { return new Unit((double)numRadius.Value, "mm"); }
			set { numRadius.Value = Math.Min(numRadius.Maximum, (decimal)value.Millimeters); }
		}

		public Color C1lfColor
		{
			get { return buttonColor.BackColor; }
			set { buttonColor.BackColor = value; }
		}

		public DashStyle C1lfDashStyle
		{
			get { return dashes[Math.Max(0, comboDash.SelectedIndex)]; }
			// A style not found in dashes, such as Custom, gets index -1 and falls back to solid.
			// The getter likewise reads no selection as solid.
			set { comboDash.SelectedIndex = Math.Max(0, Array.IndexOf(dashes, value)); }
		}

		private void buttonColor_Click(object sender, EventArgs e)
		{
			using (ColorDialog cd = new ColorDialog())
			{
				cd.Color = buttonColor.BackColor;
				if (cd.ShowDialog(this) == DialogResult.OK) buttonColor.BackColor = cd.Color;
			}
		}
	}
}
