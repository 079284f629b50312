/*
 * Drives a Form1 the way a user would and checks both the tree list view and the data behind it.
 * Menu clicks go through the main menu and through the column context menu, which is read from
 * Form1's private contextMenuColumns field. Pointer input reaches the tree list view through its
 * protected mouse handlers. xUnit builds a fresh instance for each test, so every test starts from
 * a newly loaded form, which Dispose closes. Tests run one at a time because each one shows a real
 * window on the test thread.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IntegralUITreeListViewControls;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Style;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Form1Tests
{
	/// <summary>Each test shows a Form1 as Main does, so that Load fills the tree list view.</summary>
	public class Form1Tests : IDisposable
	{
		readonly Form1 form = new Form1();
		readonly TreeListView tree;

		public Form1Tests()
		{
			// Fixing the culture keeps the formatted dates, money and freight total below the same
			// on every machine, so they match the literal strings.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			form.Show();
			// Runs the messages that Show queued before any test reads the controls.
			Application.DoEvents();
			// The tree list view is taken to be the form's first control, so the cast fails if
			// another control comes ahead of it.
			tree = (TreeListView)form.Controls[0];
		}

		public void Dispose()
		{
			form.Dispose();
		}

		MenuItem Menu(int top, int item)
		{
			// top picks an entry of the form's menu bar and item an entry under it. The tests use
			// Menu(1, i) to toggle column i + 1, since column 0 has no View entry.
			return form.Menu.MenuItems[top].MenuItems[item];
		}

		MenuItem ColumnMenu(int item, int subItem)
		{
			ContextMenu menu = (ContextMenu)typeof(Form1).GetField("contextMenuColumns",
				BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			// A negative subItem returns the top-level entry itself; for example, ColumnMenu(0,
			// -1) is the entry that toggles FixedWidth.
			return subItem < 0 ? menu.MenuItems[item] : menu.MenuItems[item].MenuItems[subItem];
		}

		/// <summary>Hands the tree list view a mouse event, as a user's pointer on it does.</summary>
		void Mouse(string handler, MouseButtons button, int x, int y)
		{
			// The handlers are protected members of Control, so they are reached by reflection;
			// virtual dispatch still lands in TreeListView's overrides.
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(tree, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
		}

		void DragHeader(int from, int to)
		{
			// y = 5 lies in the header band. from must be the column's right edge, so with a
			// 130-wide first column, pressing at 130 and moving to 170 makes the width 170 - 0 =
			// 170.
			Mouse("OnMouseDown", MouseButtons.Left, from, 5);
			Mouse("OnMouseMove", MouseButtons.Left, to, 5);
			Mouse("OnMouseUp", MouseButtons.Left, to, 5);
		}

		TreeListViewNode Order(int customer, int order)
		{
			return tree.Nodes[customer].Nodes[order];
		}

		/// <summary>Checks the cell, then rebuilds the nodes from the stored orders through Fixed Type and checks again.</summary>
		void AssertKeptThroughRebuild(int customer, int order, int column, string text)
		{
			Assert.Equal(text, Order(customer, order).SubItems[column].Text);
			// Clicking the first Fixed Type entry with column 0 selected rebuilds the nodes. The
			// second check shows that the edit reached the stored order, not only the cell.
			tree.SelectedColumn = tree.Columns[0];
			ColumnMenu(1, 0).PerformClick();
			Assert.Equal(text, Order(customer, order).SubItems[column].Text);
		}

		[Fact]
		public void StartListsCustomersWithTheirOrdersAndTheFreightTotal()
		{
			string[] headers = { "Customer", "Order Date", "Shipped Date", "Ship Via", "Freight", "Address", "City", "Country" };
			bool[] visible = { true, true, false, true, true, false, false, true };
			Assert.Equal(headers.Length, tree.Columns.Count);
			for(int j = 0; j < headers.Length; j++)
			{
				Assert.Equal(headers[j], tree.Columns[j].HeaderText);
				Assert.Equal(visible[j], tree.Columns[j].Visible);
			}

			int[] orders = { 2, 2, 1, 1, 3, 1, 2, 3, 1 };
			string[] firstOrders = { "10259", "11536", "11495", "10381", "11643", "11495", "11271", "10035", "12901" };
			Assert.Equal(orders.Length, tree.Nodes.Count);
			for(int i = 0; i < orders.Length; i++)
			{
				Assert.Equal(orders[i], tree.Nodes[i].Nodes.Count);
				Assert.Equal(firstOrders[i], tree.Nodes[i].Nodes[0].SubItems[0].Text);
				// Only customers 0, 3 and 6 start expanded.
				Assert.Equal(i % 3 == 0, tree.Nodes[i].Expanded);
			}
			Assert.Equal("Piccolo und mehr", tree.Nodes[0].SubItems[0].Text);
			Assert.NotNull(tree.Nodes[8].SubItems[7].Image);
			Assert.Equal((3058.34).ToString(), tree.Columns[4].FooterText);
		}

		[Fact]
		public void OrderDatePickerEditsTheOrder()
		{
			((DateTimePicker)Order(4, 1).SubItems[1].Control).Value = new DateTime(2008, 2, 29);
			AssertKeptThroughRebuild(4, 1, 1, "29 Feb 2008");
		}

		[Fact]
		public void ShippedDatePickerEditsTheOrder()
		{
			// Shipped Date starts hidden, so it is shown first to make its editors reachable.
			Menu(1, 1).PerformClick();
			Assert.True(tree.Columns[2].Visible);
			((DateTimePicker)Order(7, 2).SubItems[2].Control).Value = new DateTime(2007, 11, 3);
			AssertKeptThroughRebuild(7, 2, 2, "03 Nov 2007");
		}

		[Fact]
		public void ShipViaChoiceEditsTheOrder()
		{
			ComboBox box = (ComboBox)Order(0, 0).SubItems[3].Control;
			box.SelectedIndex = 2;
			// Setting SelectedIndex from code does not raise SelectionChangeCommitted, which fires
			// only on a user's choice, so the raising method is called directly.
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(box, new object[] { EventArgs.Empty });
			AssertKeptThroughRebuild(0, 0, 3, "United Package");
		}

		[Fact]
		public void FreightBoxEditsTheOrder()
		{
			((NumericUpDown)Order(6, 1).SubItems[4].Control).Value = 12.75m;
			AssertKeptThroughRebuild(6, 1, 4, "$12.75");
		}

		[Fact]
		public void ViewItemHidesItsColumnAndUnchecks()
		{
			Menu(1, 0).PerformClick();
			Assert.False(tree.Columns[1].Visible);
			Assert.False(Menu(1, 0).Checked);
		}

		[Fact]
		public void RightClickOnAHeaderOpensTheColumnMenuWithThatColumnsChecks()
		{
			tree.Columns[3].FixedWidth = true;
			// The menu's Show waits until the menu is dismissed: ending the thread's message loop ends it.
			((ContextMenu)ColumnMenu(0, -1).Parent).Popup += delegate
			{
				form.BeginInvoke(new MethodInvoker(Application.ExitThread));
			};
			// With the right button, a header edge under the pointer does not start a resize, so
			// the press goes on to ColumnClick, which selects the column and opens the menu.
			Mouse("OnMouseDown", MouseButtons.Right, 230, 5);
			Assert.Same(tree.Columns[3], tree.SelectedColumn);
			Assert.True(ColumnMenu(0, -1).Checked);
			Assert.True(ColumnMenu(1, 0).Checked);
			Assert.False(ColumnMenu(1, 1).Checked);
			Assert.True(ColumnMenu(3, 2).Checked);
			Assert.False(ColumnMenu(3, 1).Checked);
		}

		[Fact]
		public void FixedWidthStopsTheHeaderEdgeFromResizing()
		{
			tree.SelectedColumn = tree.Columns[0];
			ColumnMenu(0, -1).PerformClick();
			Assert.True(tree.Columns[0].FixedWidth);
			DragHeader(130, 170);
			// EdgeAt ignores the edge of a fixed-width column, so the drag leaves the width alone.
			Assert.Equal(130, tree.Columns[0].Width);
			ColumnMenu(0, -1).PerformClick();
			DragHeader(130, 170);
			Assert.Equal(170, tree.Columns[0].Width);
		}

		[Fact]
		public void FixedTypePinsTheColumnAndRebuildsTheRows()
		{
			// Customer 1 is expanded by hand; the loop below shows that the rebuild brings back
			// the starting pattern and collapses it again.
			tree.Nodes[1].Expand();
			tree.SelectedColumn = tree.Columns[3];
			ColumnMenu(1, 2).PerformClick();
			Assert.Equal(ColumnFixedType.Right, tree.Columns[3].Fixed);
			Assert.True(ColumnMenu(1, 2).Checked);
			Assert.False(ColumnMenu(1, 0).Checked);
			for(int i = 0; i < tree.Nodes.Count; i++)
				Assert.Equal(i % 3 == 0, tree.Nodes[i].Expanded);
		}

		[Fact]
		public void ControlVisibilityDecidesWhenTheColumnsEditorsShow()
		{
			Control box = Order(0, 0).SubItems[3].Control;
			tree.SelectedColumn = tree.Columns[3];
			ColumnMenu(3, 3).PerformClick();
			Assert.Equal(ContentControlVisibility.AlwaysVisible, tree.Columns[3].ContentControlVisibility);
			// Customer 0 starts expanded, so its first order's row is in view and its editor can
			// show.
			Assert.True(box.Visible);
			ColumnMenu(3, 0).PerformClick();
			Assert.Equal(ContentControlVisibility.None, tree.Columns[3].ContentControlVisibility);
			Assert.False(box.Visible);
		}

		[Fact]
		public void HideTakesTheColumnAwayAndUnchecksItsViewItem()
		{
			tree.SelectedColumn = tree.Columns[4];
			ColumnMenu(5, -1).PerformClick();
			Assert.False(tree.Columns[4].Visible);
			// View entry 3 belongs to column 4, so hiding the column unchecks that entry.
			Assert.False(Menu(1, 3).Checked);
		}

		[Fact]
		public void VisualStyleItemsPickOneStyleAndThemedToggles()
		{
			Menu(2, 1).PerformClick();
			Assert.Equal(VisualStyle.XP, tree.VisualStyle);
			// Exactly one of the three style entries stays checked.
			Assert.Equal(new[] { false, true, false }, new[] { Menu(2, 0).Checked, Menu(2, 1).Checked, Menu(2, 2).Checked });
			Assert.True(Menu(2, 4).Checked);
			Menu(2, 4).PerformClick();
			Assert.False(tree.UseTheme);
			Assert.False(Menu(2, 4).Checked);
		}

		[Fact]
		public void FileExitClosesTheWindow()
		{
			Menu(0, 0).PerformClick();
			// Exit disposes the form; the Dispose call that follows does nothing more to an
			// already disposed component.
			Assert.True(form.IsDisposed);
		}
	}
}
