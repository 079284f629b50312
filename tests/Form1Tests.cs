using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IntegralUITreeListViewControls;
using LidorSystems.IntegralUI.Lists;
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
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			form.Show();
			Application.DoEvents();
			tree = (TreeListView)form.Controls[0];
		}

		public void Dispose()
		{
			form.Dispose();
		}

		MenuItem Menu(int top, int item)
		{
			return form.Menu.MenuItems[top].MenuItems[item];
		}

		MenuItem ColumnMenu(int item, int subItem)
		{
			ContextMenu menu = (ContextMenu)typeof(Form1).GetField("contextMenuColumns",
				BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			return subItem < 0 ? menu.MenuItems[item] : menu.MenuItems[item].MenuItems[subItem];
		}

		TreeListViewNode Order(int customer, int order)
		{
			return tree.Nodes[customer].Nodes[order];
		}

		/// <summary>Checks the cell, then rebuilds the nodes from the stored orders through Fixed Type and checks again.</summary>
		void AssertKeptThroughRebuild(int customer, int order, int column, string text)
		{
			Assert.Equal(text, Order(customer, order).SubItems[column].Text);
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
		public void FileExitClosesTheWindow()
		{
			Menu(0, 0).PerformClick();
			Assert.True(form.IsDisposed);
		}
	}
}
