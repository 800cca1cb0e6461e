// 代替部品: ComponentOne C1.Win.C1FlexGrid の C1FlexGrid。Windows Forms の DataGridView の上に作る。
// 固定行 0・固定列 0 も普通のセルとして持ち、flex[行, 列] で読み書きする。
using System;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum DrawModeEnum { Normal, OwnerDraw }

	[Flags]
	public enum ClearFlags { Content = 1, Style = 2, UserData = 4, All = 7 }

	/// <summary>
	/// Offers only the cell text to change, so a handler cannot draw, unlike C1FlexGrid, whose
	/// OwnerDrawCellEventArgs also carries the Graphics, the cell bounds and the style.
	/// </summary>
	public class OwnerDrawCellEventArgs : EventArgs
	{
		internal OwnerDrawCellEventArgs(int row, int col, string text)
		{
			Row = row;
			Col = col;
			Text = text;
		}
		public int Row { get; private set; }
		public int Col { get; private set; }
		public string Text { get; set; }
	}

	public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

	public class RowCollection
	{
		private readonly C1FlexGrid grid;
		/// <summary>
		/// Starts at 0 here, as does the row count, unlike C1FlexGrid, whose new grid has one fixed
		/// row and one fixed column among 50 rows and 10 columns.
		/// </summary>
		private int fixedRows;
		internal RowCollection(C1FlexGrid grid) { this.grid = grid; }

		public int Fixed { get { return fixedRows; } set { fixedRows = value; grid.PaintFixed(); } }
		public int Count
		{
			get { return grid.BaseRows.Count; }
			set
			{
				while (grid.BaseRows.Count < value) grid.BaseRows.Add();
				while (grid.BaseRows.Count > value) grid.BaseRows.RemoveAt(grid.BaseRows.Count - 1);
				grid.PaintFixed();
			}
		}
		public void Insert(int index) { grid.BaseRows.Insert(index, 1); grid.PaintFixed(); }
		public void Add() { grid.BaseRows.Add(); grid.PaintFixed(); }
	}

	public class Column
	{
		private readonly DataGridViewColumn column;
		internal Column(DataGridViewColumn column) { this.column = column; }
		public Type DataType { get { return column.ValueType; } set { column.ValueType = value; } }
		public int Width { get { return column.Width; } set { column.Width = value; } }

		// "a|b|c" の選択肢から選ぶ列にする（固定行は文字のまま）
		public string ComboList
		{
			get
			{
				DataGridViewComboBoxColumn combo = column as DataGridViewComboBoxColumn;
				return combo == null ? "" : string.Join("|", combo.Items.Cast<object>());
			}
			set
			{
				C1FlexGrid grid = (C1FlexGrid)column.DataGridView;
				int index = column.Index;
				DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn { Width = column.Width, SortMode = DataGridViewColumnSortMode.NotSortable };
				combo.Items.AddRange(value.Split('|'));
				grid.Columns.RemoveAt(index);
				grid.Columns.Insert(index, combo);
				for (int r = 0; r < grid.Rows.Fixed && r < grid.BaseRows.Count; r++)
				{
					grid.BaseRows[r].Cells.RemoveAt(index);
					grid.BaseRows[r].Cells.Insert(index, new DataGridViewTextBoxCell());
				}
				grid.PaintFixed();
			}
		}
	}

	public class ColumnCollection
	{
		private readonly C1FlexGrid grid;
		private int fixedCols;
		internal ColumnCollection(C1FlexGrid grid) { this.grid = grid; }

		public int Fixed { get { return fixedCols; } set { fixedCols = value; grid.PaintFixed(); } }
		public int Count
		{
			get { return grid.Columns.Count; }
			set
			{
				while (grid.Columns.Count < value)
					grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable });
				while (grid.Columns.Count > value) grid.Columns.RemoveAt(grid.Columns.Count - 1);
				grid.PaintFixed();
			}
		}
		public Column this[int index] { get { return new Column(grid.Columns[index]); } }
	}

	public class C1FlexGrid : DataGridView
	{
		private readonly RowCollection rows;
		private readonly ColumnCollection cols;
		private int lastRow = -1, lastCol = -1;

		public event EventHandler RowColChange;
		public event OwnerDrawCellEventHandler OwnerDrawCell;

		public C1FlexGrid()
		{
			rows = new RowCollection(this);
			cols = new ColumnCollection(this);
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			ColumnHeadersVisible = false;
			RowHeadersVisible = false;
			MultiSelect = false;
			SelectionMode = DataGridViewSelectionMode.CellSelect;
		}

		internal DataGridViewRowCollection BaseRows { get { return base.Rows; } }

		public new RowCollection Rows { get { return rows; } }
		public ColumnCollection Cols { get { return cols; } }
		public DrawModeEnum DrawMode { get; set; }

		public new object this[int row, int col]
		{
			get
			{
				object v = base[col, row].Value;
				return v is string && (string)v == "" ? null : v;
			}
			set
			{
				Type t = Columns[col].ValueType;
				object v = value;
				if (row >= rows.Fixed && t != null && v != null && !t.IsInstanceOfType(v))
				{
					try { v = Convert.ToString(v) == "" ? null : Convert.ChangeType(v, t); }
					catch (FormatException) { }
				}
				base[col, row].Value = v;
			}
		}

		public int Row
		{
			get { return CurrentCell == null ? -1 : CurrentCell.RowIndex; }
			set { CurrentCell = base[Math.Max(Col, cols.Fixed), value]; }
		}

		public int Col
		{
			get { return CurrentCell == null ? -1 : CurrentCell.ColumnIndex; }
			set { CurrentCell = base[value, Math.Max(Row, rows.Fixed)]; }
		}

		/// <summary>
		/// flags is ignored and only values are cleared, in fixed cells too, unlike C1FlexGrid,
		/// where the flags choose among content, styles and user data.
		/// </summary>
		public void Clear(ClearFlags flags)
		{
			foreach (DataGridViewRow r in base.Rows)
				foreach (DataGridViewCell c in r.Cells) c.Value = null;
		}

		public void RemoveItem(int index)
		{
			base.Rows.RemoveAt(index);
		}

		// 固定行・固定列は灰色で表示する
		internal void PaintFixed()
		{
			for (int r = 0; r < base.Rows.Count; r++)
				for (int c = 0; c < Columns.Count; c++)
					if (r < rows.Fixed || c < cols.Fixed)
						base[c, r].Style.BackColor = System.Drawing.SystemColors.Control;
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (Row != lastRow || Col != lastCol)
			{
				lastRow = Row;
				lastCol = Col;
				if (RowColChange != null) RowColChange(this, EventArgs.Empty);
			}
		}

		// 選択肢に無い値も、そのまま持つ
		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null && e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(e.RowIndex, e.ColumnIndex, Convert.ToString(e.Value));
				OwnerDrawCell(this, args);
				e.Value = args.Text;
				e.FormattingApplied = true;
			}
		}
	}
}

namespace C1.Win.C1FlexGrid.Util
{
	// 元のライブラリの名前空間（Form1 は using するだけで何も使わない）
	internal static class Namespace { }
}
