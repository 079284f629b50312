// Stand-in for the outside control library's tree list view that src/Form1.cs imports, written
// from Form1's calls alone. It draws a header, a row for each node whose parents are expanded and
// a footer in its visual style, scrolls by whole rows, hosts each sub item's editor over its cell,
// keeps fixed columns in place, resizes a column by its header's edge and reports header clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Style;

namespace LidorSystems.IntegralUI.Lists
{
	public class TreeListView : Control, ISupportInitialize
	{
		const int RowHeight = 24, BandHeight = 22, Indent = 16;

		// Per visual style: the top and bottom colors of the header and footer, and their edge.
		static readonly Color[,] bandColors = {
			{ SystemColors.ControlLightLight, SystemColors.Control, SystemColors.ControlDark },
			{ Color.White, Color.FromArgb(226, 222, 205), Color.FromArgb(249, 177, 25) },
			{ Color.White, Color.FromArgb(214, 229, 245), Color.FromArgb(132, 165, 205) } };

		VScrollBar vScroll = new VScrollBar();
		HScrollBar hScroll = new HScrollBar();
		// The rows in view order with their depths, and the visible columns with their left edges.
		List<TreeListViewNode> rows = new List<TreeListViewNode>();
		List<int> depths = new List<int>();
		List<TreeListViewColumn> shown = new List<TreeListViewColumn>();
		List<int> lefts = new List<int>();
		// Unfixed columns show between these two edges.
		int middleLeft, middleRight;
		TreeListViewColumn resizing;
		int resizeOrigin;
		TreeListViewNode selected;
		TreeListViewSubItem clicked;
		VisualStyle visualStyle = VisualStyle.Vista;
		bool useTheme = true;
		int suspended;
		bool laying;

		public TreeListView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
			Columns = new ListCollection<TreeListViewColumn>(this);
			Nodes = new ListCollection<TreeListViewNode>(this);
			ContentPanel = new Panel();
			ContentPanel.Paint += OnContentPaint;
			ContentPanel.MouseDown += OnContentMouseDown;
			ContentPanel.MouseWheel += OnContentMouseWheel;
			ContentPanel.MouseMove += delegate { UpdateControlVisibility(); };
			ContentPanel.MouseLeave += delegate { UpdateControlVisibility(); };
			MouseWheel += OnContentMouseWheel;
			vScroll.ValueChanged += delegate { Relayout(); };
			hScroll.ValueChanged += delegate { Relayout(); };
			hScroll.SmallChange = Indent;
			Controls.Add(ContentPanel);
			Controls.Add(vScroll);
			Controls.Add(hScroll);
		}

		/// <summary>Holds the rows, under the header and over the footer.</summary>
		public Panel ContentPanel { get; private set; }
		public ListCollection<TreeListViewColumn> Columns { get; private set; }
		public ListCollection<TreeListViewNode> Nodes { get; private set; }
		public TreeListViewColumn SelectedColumn { get; set; }
		public ImageList ImageList { get; set; }
		/// <summary>
		/// This stub only holds the list and never draws from it; the library shows images from it
		/// in the column headers.
		/// </summary>
		public ImageList ColumnImageList { get; set; }
		/// <summary>The images of a node that sets none of its own.</summary>
		public int ImageIndex { get; set; }
		public int SelectedImageIndex { get; set; }
		public ScrollMode ScrollMode { get; set; }
		/// <summary>
		/// This stub only holds the image and never paints it; the library draws it as a watermark
		/// behind the rows.
		/// </summary>
		public WatermarkImage WatermarkImage { get; set; }
		public VisualStyle VisualStyle { get { return visualStyle; } set { visualStyle = value; Invalidate(); } }
		public bool UseTheme { get { return useTheme; } set { useTheme = value; Invalidate(); } }
		public event ObjectClickEventHandler ColumnClick;

		public void BeginInit()
		{
			SuspendUpdate();
		}

		public void EndInit()
		{
			ResumeUpdate();
		}

		/// <summary>Holds layout and painting until ResumeUpdate.</summary>
		public void SuspendUpdate()
		{
			suspended++;
		}

		public void ResumeUpdate()
		{
			if(suspended > 0)
				suspended--;
			Relayout();
		}

		/// <summary>Shows or hides each sub item's editor again.</summary>
		public void UpdateControlVisibility()
		{
			if(suspended > 0 || laying)
				return;
			laying = true;
			PlaceControls();
			laying = false;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Relayout();
		}

		void AddRows(ListCollection<TreeListViewNode> nodes, int depth)
		{
			foreach(TreeListViewNode node in nodes)
			{
				rows.Add(node);
				depths.Add(depth);
				if(node.Expanded)
					AddRows(node.Nodes, depth + 1);
			}
		}

		/// <summary>
		/// Lays out the rows, the columns (Left-fixed, unfixed, then Right-fixed against the right
		/// edge) and the scroll bars again, and repaints.
		/// </summary>
		internal void Relayout()
		{
			if(suspended > 0 || laying)
				return;
			laying = true;
			rows.Clear();
			depths.Clear();
			AddRows(Nodes, 0);
			shown.Clear();
			lefts.Clear();
			// Widths indexed by ColumnFixedType: unfixed, Left, Right.
			int[] widths = new int[3];
			foreach(ColumnFixedType fix in new ColumnFixedType[] { ColumnFixedType.Left, ColumnFixedType.None, ColumnFixedType.Right })
			{
				foreach(TreeListViewColumn column in Columns)
				{
					if(column.Visible && column.Fixed == fix)
					{
						shown.Add(column);
						widths[(int)fix] += column.Width;
					}
				}
			}

			int rowsHeight = Math.Max(0, ClientSize.Height - 2 * BandHeight);
			vScroll.Visible = rows.Count * RowHeight > rowsHeight;
			int areaWidth = ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0);
			hScroll.Visible = widths[0] + widths[1] + widths[2] > areaWidth;
			if(hScroll.Visible)
			{
				rowsHeight = Math.Max(0, rowsHeight - hScroll.Height);
				vScroll.Visible = rows.Count * RowHeight > rowsHeight;
				areaWidth = ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0);
			}
			int page = Math.Max(1, rowsHeight / RowHeight);
			ContentPanel.SetBounds(0, BandHeight, areaWidth, rowsHeight);
			vScroll.SetBounds(areaWidth, BandHeight, vScroll.Width, rowsHeight);
			hScroll.SetBounds(0, 2 * BandHeight + rowsHeight, areaWidth, hScroll.Height);
			middleLeft = widths[(int)ColumnFixedType.Left];
			middleRight = Math.Max(middleLeft, areaWidth - widths[(int)ColumnFixedType.Right]);
			hScroll.LargeChange = Math.Max(1, middleRight - middleLeft);
			hScroll.Maximum = Math.Max(0, widths[0] - 1);
			hScroll.Value = Math.Max(0, Math.Min(hScroll.Value, widths[0] - hScroll.LargeChange));
			int[] next = { middleLeft - hScroll.Value, 0, middleRight };
			foreach(TreeListViewColumn column in shown)
			{
				lefts.Add(next[(int)column.Fixed]);
				next[(int)column.Fixed] += column.Width;
			}
			vScroll.LargeChange = page;
			vScroll.Maximum = Math.Max(0, rows.Count - 1);
			vScroll.Value = Math.Max(0, Math.Min(vScroll.Value, rows.Count - page));
			PlaceControls();
			laying = false;
			Invalidate(true);
		}

		/// <summary>One past the last row in view.</summary>
		int EndRow()
		{
			return Math.Min(rows.Count, vScroll.Value + (ContentPanel.Height + RowHeight - 1) / RowHeight);
		}

		/// <summary>
		/// Hosts every node's editors in ContentPanel and shows each over its cell as its column's
		/// ContentControlVisibility says. Editors of nodes that have left the tree leave the panel.
		/// </summary>
		void PlaceControls()
		{
			Dictionary<Control, Rectangle> placed = new Dictionary<Control, Rectangle>();
			Point pointer = ContentPanel.PointToClient(Cursor.Position);
			for(int row = vScroll.Value; row < EndRow(); row++)
			{
				for(int k = 0; k < shown.Count; k++)
				{
					TreeListViewSubItem item = SubItemAt(rows[row], k);
					Rectangle cell = CellBounds(row, k);
					if(shown[k].Fixed == ColumnFixedType.None)
						cell.Intersect(new Rectangle(middleLeft, cell.Y, middleRight - middleLeft, cell.Height));
					ContentControlVisibility mode = shown[k].ContentControlVisibility;
					if(item != null && item.Control != null && cell.Width > 0 && shown[k].ContentType == ColumnContentType.Control &&
						(mode == ContentControlVisibility.AlwaysVisible || mode == ContentControlVisibility.OnClicked && item == clicked ||
						mode == ContentControlVisibility.OnHovered && (cell.Contains(pointer) || item.Control.ContainsFocus)))
						placed[item.Control] = cell;
				}
			}
			List<Control> hosted = new List<Control>();
			CollectControls(Nodes, hosted);
			foreach(Control control in hosted)
			{
				if(control.Parent != ContentPanel)
				{
					ContentPanel.Controls.Add(control);
					control.MouseLeave += OnEditorLeave;
					control.Leave += OnEditorLeave;
				}
				Rectangle cell;
				if(placed.TryGetValue(control, out cell))
					control.Bounds = cell;
				control.Visible = placed.ContainsKey(control);
			}
			foreach(Control control in new ArrayList(ContentPanel.Controls))
			{
				if(!hosted.Contains(control))
				{
					ContentPanel.Controls.Remove(control);
					control.MouseLeave -= OnEditorLeave;
					control.Leave -= OnEditorLeave;
				}
			}
		}

		void CollectControls(ListCollection<TreeListViewNode> nodes, List<Control> hosted)
		{
			foreach(TreeListViewNode node in nodes)
			{
				foreach(TreeListViewSubItem item in node.SubItems)
				{
					if(item.Control != null)
						hosted.Add(item.Control);
				}
				CollectControls(node.Nodes, hosted);
			}
		}

		/// <summary>An editor the pointer or the focus has left: a clicked one is done.</summary>
		void OnEditorLeave(object sender, EventArgs e)
		{
			if(clicked != null && clicked.Control == sender && !clicked.Control.ContainsFocus)
				clicked = null;
			UpdateControlVisibility();
		}

		/// <summary>The indexes in shown, unfixed columns first, so that the fixed ones cover them.</summary>
		IEnumerable<int> PaintOrder()
		{
			for(int pass = 0; pass < 2; pass++)
			{
				for(int k = 0; k < shown.Count; k++)
				{
					if((shown[k].Fixed == ColumnFixedType.None) == (pass == 0))
						yield return k;
				}
			}
		}

		/// <summary>The index in shown of the column on top at x, or -1.</summary>
		int ColumnAt(int x)
		{
			int found = -1;
			foreach(int k in PaintOrder())
			{
				if(x >= lefts[k] && x < lefts[k] + shown[k].Width)
					found = k;
			}
			return found;
		}

		/// <summary>The index in shown of the column whose header edge is under the pointer and may be dragged, or -1.</summary>
		int EdgeAt(MouseEventArgs e)
		{
			int found = -1;
			foreach(int k in PaintOrder())
			{
				if(e.Y < BandHeight && Math.Abs(lefts[k] + shown[k].Width - e.X) <= 3)
					found = k;
			}
			return found >= 0 && !shown[found].FixedWidth ? found : -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			int k = e.Y < BandHeight ? ColumnAt(e.X) : -1, edge = EdgeAt(e);
			if(e.Button == MouseButtons.Left && edge >= 0)
			{
				resizing = shown[edge];
				resizeOrigin = e.X - resizing.Width;
			}
			else if(k >= 0 && ColumnClick != null)
				ColumnClick(this, new ObjectClickEventArgs(shown[k], e.Button, e.Location));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(resizing != null)
				resizing.Width = Math.Max(8, e.X - resizeOrigin);
			else
				Cursor = EdgeAt(e) >= 0 ? Cursors.VSplit : Cursors.Default;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			resizing = null;
		}

		Rectangle CellBounds(int row, int k)
		{
			return new Rectangle(lefts[k], (row - vScroll.Value) * RowHeight, shown[k].Width, RowHeight);
		}

		TreeListViewSubItem SubItemAt(TreeListViewNode node, int k)
		{
			int index = ((IList)Columns).IndexOf(shown[k]);
			return index >= 0 && index < node.SubItems.Count ? node.SubItems[index] : null;
		}

		void OnContentMouseDown(object sender, MouseEventArgs e)
		{
			Focus();
			int row = vScroll.Value + e.Y / RowHeight, k = ColumnAt(e.X);
			if(row >= rows.Count || k < 0)
				return;
			TreeListViewNode node = rows[row];
			int glyph = lefts[k] + depths[row] * Indent;
			if(k == 0 && node.Nodes.Count > 0 && e.X >= glyph && e.X < glyph + Indent)
				node.Expanded = !node.Expanded;
			else
			{
				selected = node;
				clicked = SubItemAt(node, k);
			}
			Relayout();
			if(clicked != null && clicked.Control != null && clicked.Control.Visible)
				clicked.Control.Focus();
		}

		void OnContentMouseWheel(object sender, MouseEventArgs e)
		{
			int last = Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1);
			vScroll.Value = Math.Max(0, Math.Min(last, vScroll.Value - e.Delta / 40));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if(suspended > 0)
				return;
			int footer = BandHeight + ContentPanel.Height;
			PaintBand(e.Graphics, new Rectangle(0, 0, Width, BandHeight), string.Empty, HorizontalAlignment.Left);
			PaintBand(e.Graphics, new Rectangle(0, footer, Width, BandHeight), string.Empty, HorizontalAlignment.Left);
			foreach(int k in PaintOrder())
			{
				PaintBand(e.Graphics, new Rectangle(lefts[k], 0, shown[k].Width, BandHeight),
					shown[k].HeaderText, HorizontalAlignment.Left);
				PaintBand(e.Graphics, new Rectangle(lefts[k], footer, shown[k].Width, BandHeight),
					shown[k].FooterText, Align(shown[k]));
			}
		}

		void PaintBand(Graphics g, Rectangle r, string text, HorizontalAlignment align)
		{
			int style = (int)VisualStyle;
			if(r.Width <= 0)
				return;
			// A theme paints a gradient; without one the band is flat.
			using(Brush brush = UseTheme ? (Brush)new LinearGradientBrush(r, bandColors[style, 0], bandColors[style, 1], 90f) :
				new SolidBrush(bandColors[style, 1]))
				g.FillRectangle(brush, r);
			if(VisualStyle == VisualStyle.Classic)
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
			else
			{
				using(Pen pen = new Pen(bandColors[style, 2], VisualStyle == VisualStyle.XP ? 3 : 1))
					g.DrawLine(pen, r.Left, r.Bottom - 2, r.Right, r.Bottom - 2);
				g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Top + 3, r.Right - 1, r.Bottom - 4);
			}
			DrawText(g, text, r, align, SystemColors.ControlText);
		}

		void OnContentPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.FillRectangle(SystemBrushes.Window, e.ClipRectangle);
			if(suspended > 0)
				return;
			for(int row = vScroll.Value; row < EndRow(); row++)
			{
				foreach(int k in PaintOrder())
					PaintCell(g, row, k, CellBounds(row, k));
			}
		}

		void PaintCell(Graphics g, int row, int k, Rectangle cell)
		{
			TreeListViewNode node = rows[row];
			bool isSelected = node == selected;
			g.FillRectangle(isSelected ? SystemBrushes.Highlight : SystemBrushes.Window, cell);
			g.DrawRectangle(SystemPens.ControlLight, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
			Rectangle content = cell;
			if(k == 0)
			{
				// The first column carries the tree: indent, expand glyph and the node's image.
				int x = cell.X + depths[row] * Indent;
				if(node.Nodes.Count > 0)
				{
					Rectangle box = new Rectangle(x + 4, cell.Y + RowHeight / 2 - 4, 8, 8);
					g.FillRectangle(SystemBrushes.Window, box);
					g.DrawRectangle(SystemPens.ControlDark, box);
					g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
					if(!node.Expanded)
						g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
				}
				x += Indent;
				int image = isSelected ? node.SelectedImageIndex : node.ImageIndex;
				if(image < 0)
					image = isSelected ? SelectedImageIndex : ImageIndex;
				if(ImageList != null && image >= 0 && image < ImageList.Images.Count)
				{
					ImageList.Draw(g, x, cell.Y + (RowHeight - ImageList.ImageSize.Height) / 2, image);
					x += ImageList.ImageSize.Width + 2;
				}
				content = Rectangle.FromLTRB(x, cell.Top, Math.Max(x, cell.Right), cell.Bottom);
			}
			TreeListViewSubItem item = SubItemAt(node, k);
			if(item == null)
				return;
			HorizontalAlignment align = Align(shown[k]);
			if(item.Image != null)
			{
				int x = align == HorizontalAlignment.Left ? content.X + 2 : align == HorizontalAlignment.Right ?
					content.Right - item.Image.Width - 2 : content.X + (content.Width - item.Image.Width) / 2;
				g.DrawImage(item.Image, x, content.Y + (RowHeight - item.Image.Height) / 2);
			}
			DrawText(g, item.Text, content, align, isSelected ? SystemColors.HighlightText : SystemColors.WindowText);
		}

		static HorizontalAlignment Align(TreeListViewColumn column)
		{
			return column.StyleFromParent ? HorizontalAlignment.Left : column.FormatStyle.ContentAlign;
		}

		void DrawText(Graphics g, string text, Rectangle r, HorizontalAlignment align, Color color)
		{
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis |
				(align == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter :
				align == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
			TextRenderer.DrawText(g, text, Font, r, color, flags);
		}
	}
}
