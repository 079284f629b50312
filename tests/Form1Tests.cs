using System;
using System.Reflection;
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
		public void FileExitClosesTheWindow()
		{
			Menu(0, 0).PerformClick();
			Assert.True(form.IsDisposed);
		}
	}
}
