/*
 * A preview window whose four number boxes edit the placement rectangle held in SessionState. Each
 * box change saves the current rectangle into the Old* fields, then writes the new corners, width
 * and height as mm values. numOff and numOn bracket batches of programmatic changes so that only
 * one update runs. setPrinterMax sizes the page from the default printer and resets the margin
 * frame and box limits.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.C1Preview;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// プレビュー画面。上の４つの数値欄が配置する矩形（左上X・Y、右下X・Y　mm）
	/// </summary>
	public class Preview : Form
	{
		public C1PrintDocument c1PrintDocument1;
		public C1.Win.C1Preview.C1PrintPreviewControl c1PrintPreviewControl1;
		public NumericUpDown numericUpDown1;
		public NumericUpDown numericUpDown2;
		public NumericUpDown numericUpDown3;
		public NumericUpDown numericUpDown4;
		private Button buttonNewPage;
		private FlowLayoutPanel panel1;
		private bool numHold = false;

		public Preview()
		{
			c1PrintDocument1 = new C1PrintDocument();
			c1PrintPreviewControl1 = new C1.Win.C1Preview.C1PrintPreviewControl();
			panel1 = new FlowLayoutPanel();
			numericUpDown1 = new NumericUpDown();
			numericUpDown2 = new NumericUpDown();
			numericUpDown3 = new NumericUpDown();
			numericUpDown4 = new NumericUpDown();
			buttonNewPage = new Button();
			SuspendLayout();

			panel1.Dock = DockStyle.Top;
			panel1.Height = 32;
			string[] names = { "左上X", "左上Y", "右下X", "右下Y" };
			NumericUpDown[] nums = { numericUpDown1, numericUpDown2, numericUpDown3, numericUpDown4 };
			for (int i = 0; i < 4; i++)
			{
				panel1.Controls.Add(new Label { Text = names[i], AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
				nums[i].DecimalPlaces = 1;
				nums[i].Increment = 0.1m;
				nums[i].Maximum = 1000;
				nums[i].Width = 70;
				nums[i].ValueChanged += new EventHandler(numericUpDown_ValueChanged);
				panel1.Controls.Add(nums[i]);
			}
			buttonNewPage.Text = "新ページ";
			buttonNewPage.Click += new EventHandler(buttonNewPage_Click);
			panel1.Controls.Add(buttonNewPage);

			c1PrintPreviewControl1.Dock = DockStyle.Fill;
			c1PrintPreviewControl1.Document = c1PrintDocument1;

			// The Fill control is added before the Top panel, so the panel takes its strip first
			// and the preview fills what is left.
			Controls.Add(c1PrintPreviewControl1);
			Controls.Add(panel1);
			Text = "Preview";
			ClientSize = new Size(860, 900);
			StartPosition = FormStartPosition.Manual;
			Location = new Point(400, 0);
			ResumeLayout(false);
		}

		//Unit を mm に
		public Unit tomm(Unit u)
		{
			// Returns the same length expressed in mm; for example, 1 inch becomes 25.4mm.
			return new Unit(u.Millimeters, "mm");
		}

		//既定のプリンタの用紙を文書のページにし、余白枠と数値欄の上限をページに合わせる
		public void setPrinterMax()
		{
			double w = 210, h = 297;
			try
			{
				PrinterSettings ps = new PrinterSettings();
				// An invalid printer keeps the 210 × 297 mm defaults, as does any exception thrown
				// in this block.
				if (ps.IsValid)
				{
					PaperSize paper = ps.DefaultPageSettings.PaperSize;
					bool landscape = ps.DefaultPageSettings.Landscape;
					//用紙は 1/100 インチ単位なので 0.5mm に丸める（A4 の 827 は 210mm）
					w = Math.Round((landscape ? paper.Height : paper.Width) * 0.254 * 2) / 2;
					// For example, a portrait paper height of 1169 gives 296.93 mm; doubled that
					// is 593.85, rounded 594, and halved 297. Landscape swaps the two sides.
					h = Math.Round((landscape ? paper.Width : paper.Height) * 0.254 * 2) / 2;
				}
			}
			catch (Exception)
			{
				//プリンタが無ければ A4
			}
			c1PrintDocument1.PageLayout.PageSettings.Width = w + "mm";
			c1PrintDocument1.PageLayout.PageSettings.Height = h + "mm";
			SessionState.RenderAX = "0mm";
			SessionState.RenderAY = "0mm";
			SessionState.RenderAX2 = w + "mm";
			SessionState.RenderAY2 = h + "mm";
			// The box limits follow the page size so the corners cannot be set beyond the paper.
			numericUpDown1.Maximum = numericUpDown3.Maximum = (decimal)w;
			numericUpDown2.Maximum = numericUpDown4.Maximum = (decimal)h;
			c1PrintDocument1.Generate();
		}

		public void numOff()
		{
			numHold = true;
		}

		public void numOn()
		{
			numHold = false;
			// Calling the handler directly applies all four boxes at once after the changes made
			// while held.
			numericUpDown_ValueChanged(this, EventArgs.Empty);
		}

		private void numericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (numHold) return;
			// The previous rectangle is saved before being overwritten, so callers can compare or
			// restore it.
			SessionState.OldRenderX = SessionState.RenderX;
			SessionState.OldRenderY = SessionState.RenderY;
			SessionState.OldRenderX2 = SessionState.RenderX2;
			SessionState.OldRenderY2 = SessionState.RenderY2;
			SessionState.RenderX = numericUpDown1.Value + "mm";
			SessionState.RenderY = numericUpDown2.Value + "mm";
			SessionState.RenderX2 = numericUpDown3.Value + "mm";
			SessionState.RenderY2 = numericUpDown4.Value + "mm";
			// Width and height are right minus left and bottom minus top. For example, X 20 and X2
			// 120 give 100mm. They turn negative if the corners are reversed.
			SessionState.RenderWidth = (numericUpDown3.Value - numericUpDown1.Value) + "mm";
			SessionState.RenderHeight = (numericUpDown4.Value - numericUpDown2.Value) + "mm";
		}

		private void buttonNewPage_Click(object sender, EventArgs e)
		{
			// Asks the first open Form1 to add a page. If none is open, the click does nothing.
			foreach (Form f in Application.OpenForms)
			{
				if (f is Form1)
				{
					((Form1)f).c1PageAdd();
					break;
				}
			}
		}
	}
}
