/*
 * Builds a tree-list demo in which each customer is a root row and each of its orders is a child
 * row whose cells host editable controls: date pickers, a combo box and a numeric box. On load,
 * Initialize fills two in-memory collections, defines eight columns and then builds the nodes, so
 * columns must exist before nodes. Orders are tied to customers only by position: InsertNodes
 * walks `_orders` with one running row index, taking a fixed count per customer. Each embedded
 * control's Tag points to its subitem, and that subitem's Tag holds the order row, so change
 * handlers update both the cell text and the matching OrderObject. Menus toggle column visibility,
 * visual style and theming, and a right-click header menu edits the clicked column.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI;

namespace IntegralUITreeListViewControls
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region Model classes

		/// <summary>
		/// Plain holder for one customer row. CountryID is used directly as an index into
		/// imgCountries when root rows are built, so it must be a valid image index there.
		/// </summary>
		internal class CustomerObject
		{
			internal CustomerObject()
			{
			}
			
			/// <summary>
			/// Copies the arguments as given, with no validation; null strings stay null.
			/// </summary>
			internal CustomerObject(string customerID, string customer, 
				string address, string city, int countryID, string country)
			{
				_customerID = customerID;
				_customer = customer;
				_address = address;
				_city = city;
				_countryID = countryID;
				_country = country;
			}

			/// <summary>
			/// Every setter in this class and in OrderObject only assigns when the value differs.
			/// No event is raised, so changing a property never repaints the tree by itself.
			/// </summary>
			internal string CustomerID
			{
				get { return _customerID; }
				set
				{
					if(_customerID != value)
					{
						_customerID = value;
					}
				}
			}
			
			internal string Customer
			{
				get { return _customer; }
				set
				{
					if(_customer != value)
					{
						_customer = value;
					}
				}
			}

			internal string Address
			{
				get { return _address; }
				set
				{
					if(_address != value)
					{
						_address = value;
					}
				}
			}

			internal string City
			{
				get { return _city; }
				set
				{
					if(_city != value)
					{
						_city = value;
					}
				}
			}

			internal int CountryID
			{
				get { return _countryID; }
				set
				{
					if(_countryID != value)
					{
						_countryID = value;
					}
				}
			}

			internal string Country
			{
				get { return _country; }
				set
				{
					if(_country != value)
					{
						_country = value;
					}
				}
			}

			/// <summary>
			/// String fields default to empty, so a parameterless instance yields empty cell text
			/// rather than null.
			/// </summary>
			int _countryID;
			string _customerID = string.Empty;
			string _customer = string.Empty;
			string _address = string.Empty;
			string _city = string.Empty;
			string _country = string.Empty;
		}
		
		/// <summary>
		/// Typed wrapper over the library collection so callers can read CustomerObject without
		/// casting.
		/// </summary>
		internal class CustomerObjectCollection : LidorSystems.IntegralUI.Collections.ObjectCollection
		{
			public CustomerObjectCollection() : base(){}
			public CustomerObjectCollection(object owner) : base(owner){}

			/// <summary>
			/// Uses `as`, so an element that is not a CustomerObject comes back as null instead of
			/// throwing a cast error.
			/// </summary>
			public new CustomerObject this[int index] 
			{ 
				get { return base[index] as CustomerObject; } 
			}
		}
		
		/// <summary>
		/// Plain holder for one order row. CustomerID is stored but never used to find the parent;
		/// InsertNodes pairs orders with customers purely by their position in `_orders`.
		/// </summary>
		internal class OrderObject
		{
			internal OrderObject()
			{
			}
			
			internal OrderObject(string customerID, string orderID, 
				DateTime orderDate, DateTime shippedDate, 
				string shipVia, double freight)
			{
				_customerID = customerID;
				_orderID = orderID;
				_orderDate = orderDate;
				_shippedDate = shippedDate;
				_shipVia = shipVia;
				_freight = freight;
			}

			internal string OrderID
			{
				get { return _orderID; }
				set
				{
					if(_orderID != value)
					{
						_orderID = value;
					}
				}
			}

			internal string CustomerID
			{
				get { return _customerID; }
				set
				{
					if(_customerID != value)
					{
						_customerID = value;
					}
				}
			}
			
			internal DateTime OrderDate
			{
				get { return _orderDate; }
				set
				{
					if(_orderDate != value)
					{
						_orderDate = value;
					}
				}
			}
			
			internal DateTime ShippedDate
			{
				get { return _shippedDate; }
				set
				{
					if(_shippedDate != value)
					{
						_shippedDate = value;
					}
				}
			}

			internal string ShipVia
			{
				get { return _shipVia; }
				set
				{
					if(_shipVia != value)
					{
						_shipVia = value;
					}
				}
			}
			
			internal double Freight
			{
				get { return _freight; }
				set
				{
					if(_freight != value)
					{
						_freight = value;
					}
				}
			}
			
			double _freight;
			string _customerID = string.Empty;
			string _orderID = string.Empty;
			/// <summary>
			/// Both dates default to today's date when the parameterless constructor is used.
			/// </summary>
			DateTime _orderDate = DateTime.Today;
			DateTime _shippedDate = DateTime.Today;
			string _shipVia = string.Empty;
		}

		/// <summary>
		/// Typed wrapper over the library collection; like CustomerObjectCollection, its indexer
		/// returns null for a non-OrderObject element.
		/// </summary>
		internal class OrderObjectCollection : LidorSystems.IntegralUI.Collections.ObjectCollection
		{
			public OrderObjectCollection() : base(){}
			public OrderObjectCollection(object owner) : base(owner){}

			public new OrderObject this[int index] 
			{ 
				get { return base[index] as OrderObject; } 
			}
		}
		#endregion
		//Items collections
		CustomerObjectCollection _customers;
		/// <summary>
		/// Order rows in the exact sequence InsertNodes consumes them; the position in this
		/// collection is the row key stored in every order subitem's Tag.
		/// </summary>
		OrderObjectCollection _orders;
		
		/// <summary>
		/// Only InsertNodes resets this value and only InsertSubNode adds to it, so it reflects
		/// freight as of the last node rebuild.
		/// </summary>
		double totalFreight = 0;
		private LidorSystems.IntegralUI.Lists.TreeListView treeListView1;
		private System.Windows.Forms.ImageList imgCountries;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem mnuClassic;
		private System.Windows.Forms.MenuItem mnuXP;
		private System.Windows.Forms.MenuItem mnuVista;
		private System.Windows.Forms.MenuItem mnuThemed;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu contextMenuColumns;
		private System.Windows.Forms.MenuItem mnuColFixedWidth;
		private System.Windows.Forms.MenuItem mnuColFixedType;
		private System.Windows.Forms.MenuItem menuItem53;
		private System.Windows.Forms.MenuItem menuItem54;
		private System.Windows.Forms.MenuItem menuItem55;
		private System.Windows.Forms.MenuItem menuItem56;
		private System.Windows.Forms.MenuItem mnuColCtrlVisibility;
		private System.Windows.Forms.MenuItem menuItem58;
		private System.Windows.Forms.MenuItem menuItem59;
		private System.Windows.Forms.MenuItem menuItem60;
		private System.Windows.Forms.MenuItem menuItem61;
		private System.Windows.Forms.MenuItem menuItem62;
		private System.Windows.Forms.MenuItem mnuColHide;
		private System.Windows.Forms.MenuItem mnuView;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The collections are created before Load fires, so they already exist when Initialize
		/// fills them.
		/// </summary>
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Collections used to keep item data
			_customers = new CustomerObjectCollection();
			_orders = new OrderObjectCollection();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the designer container, which owns the two image
			// lists and the main menu.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            LidorSystems.IntegralUI.Style.WatermarkImage watermarkImage1 = new LidorSystems.IntegralUI.Style.WatermarkImage();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.treeListView1 = new LidorSystems.IntegralUI.Lists.TreeListView();
            this.imgCountries = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.mnuView = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuClassic = new System.Windows.Forms.MenuItem();
            this.mnuXP = new System.Windows.Forms.MenuItem();
            this.mnuVista = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.mnuThemed = new System.Windows.Forms.MenuItem();
            this.contextMenuColumns = new System.Windows.Forms.ContextMenu();
            this.mnuColFixedWidth = new System.Windows.Forms.MenuItem();
            this.mnuColFixedType = new System.Windows.Forms.MenuItem();
            this.menuItem53 = new System.Windows.Forms.MenuItem();
            this.menuItem54 = new System.Windows.Forms.MenuItem();
            this.menuItem55 = new System.Windows.Forms.MenuItem();
            this.menuItem56 = new System.Windows.Forms.MenuItem();
            this.mnuColCtrlVisibility = new System.Windows.Forms.MenuItem();
            this.menuItem58 = new System.Windows.Forms.MenuItem();
            this.menuItem59 = new System.Windows.Forms.MenuItem();
            this.menuItem60 = new System.Windows.Forms.MenuItem();
            this.menuItem61 = new System.Windows.Forms.MenuItem();
            this.menuItem62 = new System.Windows.Forms.MenuItem();
            this.mnuColHide = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.treeListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListView1
            // 
            this.treeListView1.ColumnImageList = this.imgCountries;
            this.treeListView1.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.treeListView1.ContentPanel.Location = new System.Drawing.Point(3, 3);
            this.treeListView1.ContentPanel.Name = "";
            this.treeListView1.ContentPanel.Size = new System.Drawing.Size(434, 283);
            this.treeListView1.ContentPanel.TabIndex = 3;
            this.treeListView1.ContentPanel.TabStop = false;
            this.treeListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView1.ImageIndex = 0;
            this.treeListView1.ImageList = this.imageList1;
            this.treeListView1.Location = new System.Drawing.Point(0, 0);
            this.treeListView1.Name = "treeListView1";
            this.treeListView1.SelectedImageIndex = 0;
            this.treeListView1.Size = new System.Drawing.Size(440, 289);
            this.treeListView1.TabIndex = 0;
            this.treeListView1.Text = "treeListView1";
            this.treeListView1.UseTheme = true;
            this.treeListView1.WatermarkImage = watermarkImage1;
            this.treeListView1.ColumnClick += new LidorSystems.IntegralUI.ObjectClickEventHandler(this.treeListView1_ColumnClick);
            // 
            // imgCountries
            // 
            this.imgCountries.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgCountries.ImageStream")));
            this.imgCountries.TransparentColor = System.Drawing.Color.Transparent;
            this.imgCountries.Images.SetKeyName(0, "");
            this.imgCountries.Images.SetKeyName(1, "");
            this.imgCountries.Images.SetKeyName(2, "");
            this.imgCountries.Images.SetKeyName(3, "");
            this.imgCountries.Images.SetKeyName(4, "");
            this.imgCountries.Images.SetKeyName(5, "");
            this.imgCountries.Images.SetKeyName(6, "");
            this.imgCountries.Images.SetKeyName(7, "");
            this.imgCountries.Images.SetKeyName(8, "");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.mnuView,
            this.menuItem4});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuExit});
            this.menuItem1.Text = "File";
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 0;
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.OnExit_Click);
            // 
            // mnuView
            // 
            this.mnuView.Index = 1;
            this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem5,
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9,
            this.menuItem10,
            this.menuItem11});
            this.mnuView.Text = "View";
            // 
            // menuItem5
            // 
            this.menuItem5.Checked = true;
            this.menuItem5.Index = 0;
            this.menuItem5.Text = "Order Date";
            this.menuItem5.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 1;
            this.menuItem6.Text = "Shipped Date";
            this.menuItem6.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem7
            // 
            this.menuItem7.Checked = true;
            this.menuItem7.Index = 2;
            this.menuItem7.Text = "Ship Via";
            this.menuItem7.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem8
            // 
            this.menuItem8.Checked = true;
            this.menuItem8.Index = 3;
            this.menuItem8.Text = "Freight";
            this.menuItem8.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 4;
            this.menuItem9.Text = "Address";
            this.menuItem9.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 5;
            this.menuItem10.Text = "City";
            this.menuItem10.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem11
            // 
            this.menuItem11.Checked = true;
            this.menuItem11.Index = 6;
            this.menuItem11.Text = "Country";
            this.menuItem11.Click += new System.EventHandler(this.OnColumnsVisibilityClick);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuClassic,
            this.mnuXP,
            this.mnuVista,
            this.menuItem16,
            this.mnuThemed});
            this.menuItem4.Text = "Visual Style";
            // 
            // mnuClassic
            // 
            this.mnuClassic.Index = 0;
            this.mnuClassic.RadioCheck = true;
            this.mnuClassic.Text = "Classic";
            this.mnuClassic.Click += new System.EventHandler(this.OnVisualStyleClick);
            // 
            // mnuXP
            // 
            this.mnuXP.Index = 1;
            this.mnuXP.RadioCheck = true;
            this.mnuXP.Text = "XP";
            this.mnuXP.Click += new System.EventHandler(this.OnVisualStyleClick);
            // 
            // mnuVista
            // 
            this.mnuVista.Checked = true;
            this.mnuVista.Index = 2;
            this.mnuVista.RadioCheck = true;
            this.mnuVista.Text = "Vista";
            this.mnuVista.Click += new System.EventHandler(this.OnVisualStyleClick);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 3;
            this.menuItem16.Text = "-";
            // 
            // mnuThemed
            // 
            this.mnuThemed.Checked = true;
            this.mnuThemed.Index = 4;
            this.mnuThemed.Text = "Themed";
            this.mnuThemed.Click += new System.EventHandler(this.OnThemedClick);
            // 
            // contextMenuColumns
            // 
            this.contextMenuColumns.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColFixedWidth,
            this.mnuColFixedType,
            this.menuItem56,
            this.mnuColCtrlVisibility,
            this.menuItem62,
            this.mnuColHide});
            // 
            // mnuColFixedWidth
            // 
            this.mnuColFixedWidth.Index = 0;
            this.mnuColFixedWidth.Text = "Fixed Width";
            this.mnuColFixedWidth.Click += new System.EventHandler(this.OnMenuFixedWidthClick);
            // 
            // mnuColFixedType
            // 
            this.mnuColFixedType.Index = 1;
            this.mnuColFixedType.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem53,
            this.menuItem54,
            this.menuItem55});
            this.mnuColFixedType.Text = "Fixed Type";
            // 
            // menuItem53
            // 
            this.menuItem53.Checked = true;
            this.menuItem53.Index = 0;
            this.menuItem53.RadioCheck = true;
            this.menuItem53.Text = "None";
            this.menuItem53.Click += new System.EventHandler(this.OnMenuFixedTypeClick);
            // 
            // menuItem54
            // 
            this.menuItem54.Index = 1;
            this.menuItem54.RadioCheck = true;
            this.menuItem54.Text = "Left";
            this.menuItem54.Click += new System.EventHandler(this.OnMenuFixedTypeClick);
            // 
            // menuItem55
            // 
            this.menuItem55.Index = 2;
            this.menuItem55.RadioCheck = true;
            this.menuItem55.Text = "Right";
            this.menuItem55.Click += new System.EventHandler(this.OnMenuFixedTypeClick);
            // 
            // menuItem56
            // 
            this.menuItem56.Index = 2;
            this.menuItem56.Text = "-";
            // 
            // mnuColCtrlVisibility
            // 
            this.mnuColCtrlVisibility.Index = 3;
            this.mnuColCtrlVisibility.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem58,
            this.menuItem59,
            this.menuItem60,
            this.menuItem61});
            this.mnuColCtrlVisibility.Text = "Control Visibility";
            // 
            // menuItem58
            // 
            this.menuItem58.Index = 0;
            this.menuItem58.RadioCheck = true;
            this.menuItem58.Text = "None";
            this.menuItem58.Click += new System.EventHandler(this.OnMenuCtrlVisibilityClick);
            // 
            // menuItem59
            // 
            this.menuItem59.Checked = true;
            this.menuItem59.Index = 1;
            this.menuItem59.RadioCheck = true;
            this.menuItem59.Text = "On Click";
            this.menuItem59.Click += new System.EventHandler(this.OnMenuCtrlVisibilityClick);
            // 
            // menuItem60
            // 
            this.menuItem60.Index = 2;
            this.menuItem60.RadioCheck = true;
            this.menuItem60.Text = "On Hover";
            this.menuItem60.Click += new System.EventHandler(this.OnMenuCtrlVisibilityClick);
            // 
            // menuItem61
            // 
            this.menuItem61.Index = 3;
            this.menuItem61.RadioCheck = true;
            this.menuItem61.Text = "Always Visible";
            this.menuItem61.Click += new System.EventHandler(this.OnMenuCtrlVisibilityClick);
            // 
            // menuItem62
            // 
            this.menuItem62.Index = 4;
            this.menuItem62.Text = "-";
            // 
            // mnuColHide
            // 
            this.mnuColHide.Index = 5;
            this.mnuColHide.Text = "Hide";
            this.mnuColHide.Click += new System.EventHandler(this.OnMenuColumnHideClick);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(440, 289);
            this.Controls.Add(this.treeListView1);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IntegralUI TreeListView - Custom Controls Demo";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeListView1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until the form closes; STAThread is required for WinForms
			// controls.
			Application.Run(new Form1());
		}
		
		/// <summary>
		/// Building the content on Load rather than in the constructor means the form and the tree
		/// already exist when nodes and embedded controls are created.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			Initialize();
		}
		
		/// <summary>
		/// The order of steps matters: FillList must run before InsertNodes, which reads both
		/// collections by index. InsertColumns must also run before InsertNodes, because the node
		/// builders loop over the columns and switch on their header text.
		/// </summary>
		void Initialize()
		{
			// Suspending updates batches every column and node change into one refresh at
			// ResumeUpdate.
			treeListView1.SuspendUpdate();

			//Important!
			//Setting this property properly allows for TreeListView editing of child controls. 
			treeListView1.ScrollMode = ScrollMode.ItemHeight;

			FillList();
			InsertColumns();
			InsertNodes();
			
			treeListView1.ResumeUpdate();
		}
		
		#region Populate data 
		/// <summary>
		/// Appends nine customers and sixteen orders. Orders are grouped by customer, in customer
		/// order, with counts of 2, 2, 1, 1, 3, 1, 2, 3 and 1; InsertNodes hardcodes the same
		/// counts. Calling this twice would duplicate every entry.
		/// </summary>
		private void FillList()
		{
			CustomerObject customer = null;
			OrderObject order = null;

			//Line 0 Customer 0
			customer = new CustomerObject("0", "Piccolo und mehr", "Geislweg 14", "Salzburg", 0, "Austria");
			_customers.Add(customer);
			//Line 0 Order 0
			order = new OrderObject("0", "10259", 
				new DateTime(2005, 9, 13), 
				new DateTime(2005, 9, 27),
				"Federal Shipping", 360.63);
			// Order IDs need not be unique (11495 appears twice); nothing looks orders up by ID.
			_orders.Add(order);
			//Line 0 Order 1
			order = new OrderObject("0", "11094", 
				new DateTime(2006, 1, 20), 
				new DateTime(2006, 2, 5), 
				"Federal Shipping", 200.14);
			_orders.Add(order);

			//Line 1 Customer 1
			customer = new CustomerObject("1", "Frankenversand", "Berliner Platz 43", "München", 1, "Germany");
			_customers.Add(customer);
			//Line 1 Order 0
			order = new OrderObject("1", "11536", 
				new DateTime(2006, 12, 9), 
				new DateTime(2007, 1, 7), 
				"Speedy Express", 86.53);
			_orders.Add(order);
			//Line 1 Order 1
			order = new OrderObject("1", "14472", 
				new DateTime(2007, 11, 14), 
				new DateTime(2007, 11, 25), 
				"Speedy Express", 112.30);
			_orders.Add(order);

			//Line 2 Customer 2
			customer = new CustomerObject("2", "Laughing Bacchus Wine Cellars", "1900 Oak St.", "Vancouver", 2, "Canada");
			_customers.Add(customer);
			//Line 2 Order 0
			order = new OrderObject("2", "11495", 
				new DateTime(2006, 8, 7), 
				new DateTime(2006, 9, 20), 
				"United Package", 49.28);
			_orders.Add(order);

			//Line 3 Customer 3
			customer = new CustomerObject("3", "La maison d'Asie", "1 rue Alsace-Lorraine", "Toulouse", 3, "France");
			_customers.Add(customer);
			//Line 3 Order 0
			order = new OrderObject("3", "10381", 
				new DateTime(2005, 12, 3), 
				new DateTime(2005, 12, 13), 
				"United Package", 0.45);
			_orders.Add(order);

			//Line 4 Customer 4
			customer = new CustomerObject("4", "Save-a-lot Markets", "187 Suffolk Ln.", "Boise", 4, "USA");
			_customers.Add(customer);
			//Line 4 Order 0
			order = new OrderObject("4", "11643", 
				new DateTime(2006, 12, 22), 
				new DateTime(2007, 1, 7), 
				"Speedy Express", 86.53);
			_orders.Add(order);
			//Line 4 Order 1
			order = new OrderObject("4", "13281", 
				new DateTime(2007, 3, 17), 
				new DateTime(2007, 3, 27), 
				"Federal Shipping", 112.76);
			_orders.Add(order);
			//Line 4 Order 2
			order = new OrderObject("4", "13672", 
				new DateTime(2007, 6, 28), 
				new DateTime(2007, 7, 5), 
				"Federal Shipping", 98.27);
			_orders.Add(order);

			//Line 5 Customer 5
			customer = new CustomerObject("5", "Franchi S.p.A.", "Via Monte Bianco 34", "Torino", 5, "Italy");
			_customers.Add(customer);
			//Line 5 Order 0
			order = new OrderObject("5", "11495", 
				new DateTime(2007, 3, 19), 
				new DateTime(2007, 3, 21), 
				"Speedy Express", 372.15);
			_orders.Add(order);

			//Line 6 Customer 6
			customer = new CustomerObject("6", "Consolidated Holdings", "Berkeley Gardens", "London", 6, "UK");
			_customers.Add(customer);
			//Line 6 Order 0
			order = new OrderObject("6", "11271", 
				new DateTime(2006, 4, 17), 
				new DateTime(2006, 5, 2), 
				"United Package", 212.32);
			_orders.Add(order);
			//Line 6 Order 1
			order = new OrderObject("6", "14256", 
				new DateTime(2007, 10, 10), 
				new DateTime(2007, 10, 24), 
				"Speedy Express", 451.73);
			_orders.Add(order);

			//Line 7 Customer 7
			customer = new CustomerObject("7", "Comércio Mineiro", "Av. dos Lusíadas, 23", "São Paulo", 7, "Brazil");
			_customers.Add(customer);
			//Line 7 Order 0
			order = new OrderObject("7", "10035", 
				new DateTime(2005, 2, 16), 
				new DateTime(2005, 2, 28), 
				"Speedy Express", 194.32);
			_orders.Add(order);
			//Line 7 Order 1
			order = new OrderObject("7", "11572", 
				new DateTime(2006, 12, 20), 
				new DateTime(2007, 1, 12), 
				"Federal Shipping", 245.12);
			_orders.Add(order);
			//Line 7 Order 2
			order = new OrderObject("7", "14219", 
				new DateTime(2007, 10, 6), 
				new DateTime(2007, 10, 19), 
				"Speedy Express", 278.65);
			_orders.Add(order);

			//Line 8 Customer 8
			customer = new CustomerObject("8", "Galería del gastrónomo", "Rambla de Cataluña, 23", "Barcelona", 8, "Spain");
			_customers.Add(customer);
			//Line 8 Order 0
			order = new OrderObject("8", "12901", 
				new DateTime(2007, 6, 11), 
				new DateTime(2007, 6, 21), 
				"Federal Shipping", 197.16);
			_orders.Add(order);
		}

		/// <summary>
		/// Defines eight columns, in order: Customer, Order Date, Shipped Date, Ship Via, Freight,
		/// Address, City and Country. The header texts act as keys: the node builders switch on
		/// them, and the View menu matches its item texts against them. InsertNodes also reaches
		/// Freight by its position, index 4.
		/// </summary>
		private void InsertColumns()
		{
			// Clearing first keeps the column count at eight if this ever runs again.
			treeListView1.Columns.Clear();
			TreeListViewColumn column = new TreeListViewColumn();
			
			//Customer Name
			column.Fixed = ColumnFixedType.Left;
			column.HeaderText = "Customer";
			column.Width = 130;
			treeListView1.Columns.Add(column);

			//Order Date
			column = new TreeListViewColumn();
			column.HeaderText = "Order Date";
			// Control content type lets cells in this column host the embedded controls that
			// InsertSubNode creates.
			column.ContentType = ColumnContentType.Control;
			column.ContentControlVisibility = ContentControlVisibility.OnHovered;
			column.Width = 90;
			column.StyleFromParent = false;
			column.FormatStyle.ContentAlign = HorizontalAlignment.Center;
			treeListView1.Columns.Add(column);

			//Shipped Date
			column = new TreeListViewColumn();
			column.HeaderText = "Shipped Date";
			column.ContentType = ColumnContentType.Control;
			column.ContentControlVisibility = ContentControlVisibility.OnHovered;
			column.Width = 90;
			// Starts hidden, which matches the unchecked "Shipped Date" item in the View menu;
			// Address and City follow the same pairing.
			column.Visible = false;
			column.StyleFromParent = false;
			column.FormatStyle.ContentAlign = HorizontalAlignment.Center;
			treeListView1.Columns.Add(column);

			//Ship Via
			column = new TreeListViewColumn();
			column.HeaderText = "Ship Via";
			column.ContentType = ColumnContentType.Control;
			column.ContentControlVisibility = ContentControlVisibility.OnHovered;
			column.Width = 110;
			treeListView1.Columns.Add(column);

			//Freight
			column = new TreeListViewColumn();
			column.HeaderText = "Freight";
			column.ContentType = ColumnContentType.Control;
			// Placeholder only; InsertNodes replaces it with the summed freight as a plain number,
			// without the dollar sign.
			column.FooterText = "$0.00";
			column.StyleFromParent = false;
			column.FormatStyle.ContentAlign = HorizontalAlignment.Right;
			treeListView1.Columns.Add(column);

			//Address
			column = new TreeListViewColumn();
			// Address, City and Country are pinned to the right edge.
			column.Fixed = ColumnFixedType.Right;
			column.HeaderText = "Address";
			column.Width = 110;
			column.Visible = false;
			treeListView1.Columns.Add(column);

			//City
			column = new TreeListViewColumn();
			column.Fixed = ColumnFixedType.Right;
			column.HeaderText = "City";
			column.Visible = false;
			treeListView1.Columns.Add(column);
			                                              
			//Country
			column = new TreeListViewColumn();
			column.Fixed = ColumnFixedType.Right;
			column.HeaderText = "Country";
			// Image content: root rows put a flag image here, and order rows get no subitem for
			// this column at all.
			column.ContentType = ColumnContentType.Image;
			column.StyleFromParent = false;
			column.FormatStyle.ContentAlign = HorizontalAlignment.Center;
			column.Width = 50;
			treeListView1.Columns.Add(column);
		}
		
		/// <summary>
		/// Rebuilds every node from the collections. `rowIndex` is one cursor shared across all
		/// customers, so the order counts in the switch must match FillList's grouping. For
		/// example, customer 0 takes rows 0 and 1, customer 1 takes 2 and 3, customer 2 takes 4,
		/// customer 3 takes 5, and customer 4 takes 6, 7 and 8. A wrong count would attach orders
		/// to the wrong customer or index past the end of `_orders`.
		/// </summary>
		private void InsertNodes()
		{
			treeListView1.Nodes.Clear();
			// Reset so that a rebuild, as done by OnMenuFixedTypeClick, does not add to the
			// previous total.
			totalFreight = 0;
			
			TreeListViewNode customerNode = null;
			int rowIndex = 0;
			for(int i =0; i< _customers.Count; i++)
			{
				
				customerNode = InsertRootNode(i);
				switch(i)
				{
					//The following lines of code insert customers with 2 orders 
					case 0:  // Piccolo und mehr
					case 1:  // Frankenversand
					case 6:  // Consolidated Holdings
						InsertSubNode(customerNode, i, rowIndex++);
						InsertSubNode(customerNode, i, rowIndex++);
						break;

					//The following lines of code insert customers with 3 orders 
					case 4:  // Save-a-lot Markets
					case 7:  // Comércio Mineiro
						InsertSubNode(customerNode, i, rowIndex++);
						InsertSubNode(customerNode, i, rowIndex++);
						InsertSubNode(customerNode, i, rowIndex++);
						break;

					// Customers 2, 3, 5 and 8 fall here with a single order.
					default:
						InsertSubNode(customerNode, i, rowIndex++);
						break;
				}
							
				//The following lines of code expand customer i (0,3,6) on the treelistview 
				if(i%3 ==0)
				{
					customerNode.Expand();
				}
							
				// The node is added only after its child order nodes are attached.
				treeListView1.Nodes.Add(customerNode);
			}

			// Index 4 is the Freight column. The footer shows the double's default string form, so
			// it has no currency sign.
			treeListView1.Columns[4].FooterText = totalFreight.ToString();
		}

		/// <summary>
		/// Func InsertRootNode
		/// Iserts a root for the treelistview. 
		/// </summary>
		/// <param name="index">Index no. on the collection</param>
		/// <returns>TreeListViewNode</returns>
		private TreeListViewNode InsertRootNode(int index)
		{
			// Image index 0 of imageList1 marks customer rows; order rows use index 1.
			TreeListViewNode customerNode = new TreeListViewNode();
			customerNode.ImageIndex = customerNode.SelectedImageIndex = 0;
			
			TreeListViewSubItem subItem = null;
			//Anzahl der Columns im TreeListView discriminiert den Loop
			for(int j = 0;j< treeListView1.Columns.Count; j++)
			{
				subItem = new TreeListViewSubItem(); 
				//Customer Number
				subItem.Tag = index;
				// Mapping by header text instead of position keeps values in the right cells even
				// if columns are reordered. Unmatched columns still receive an empty subitem, so
				// the subitems stay aligned one-to-one with the columns.
				switch (treeListView1.Columns[j].HeaderText)
				{
					case "Customer": 
						subItem.Text = _customers[index].Customer;
						break;
					case "Address":
						subItem.Text = _customers[index].Address;
						break;
					case "City":
						subItem.Text = _customers[index].City;
						break;
					case "Country":
						// Sets an image instead of text; the CountryID picks the flag from
						// imgCountries.
						subItem.Image = imgCountries.Images[_customers[index].CountryID];
						break;
				}
				customerNode.SubItems.Add(subItem);
			}

			return customerNode;
		}
		
		/// <summary>
		/// Func InsertSubNode
		/// Inserts a couple of subnodes with sub items
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="index"></param>
		/// <param name="row"></param>
		private void InsertSubNode(TreeListViewNode parentNode, int index, int row)
		{
			// Builds one order row from `_orders[row]` and attaches it under `parentNode`. The
			// `index` argument is never read.
			TreeListViewNode orderNode = new TreeListViewNode();
			orderNode.ImageIndex = orderNode.SelectedImageIndex = 1;
			
			//Declare Controls
			DateTimePicker box = null;
			ComboBox cmb = null;
			NumericUpDown numeric = null;
			TreeListViewSubItem subItem = null;

			// Stops one short of the column count, so the last column (currently Country) gets no
			// subitem on order rows. This skip is by position, not by header text.
			for(int j = 0; j < treeListView1.Columns.Count -1; j++)
			{
				subItem = new TreeListViewSubItem(); 
				//Order row
				subItem.Tag = row;
				switch (treeListView1.Columns[j].HeaderText)
				{
					case "Customer": 
						subItem.Text = _orders[row].OrderID;
						break;
					case "Order Date":
						box = new DateTimePicker();
						box.Format = DateTimePickerFormat.Short;
						// Back-reference from the control to its cell; handlers follow `box.Tag`
						// to the subitem, then `subItem.Tag` to the row.
						box.Tag = subItem;
						// Value is assigned before ValueChanged is hooked, so the initial value
						// does not run OnOrderDateChanged.
						box.Value = _orders[row].OrderDate;
						// The control is new, so these removals do nothing; the remove-then-add
						// pair ensures each handler is attached exactly once.
						box.GotFocus -= new EventHandler(OnCtrlGotFocus);
						box.ValueChanged -= new EventHandler(OnOrderDateChanged);
						box.GotFocus += new EventHandler(OnCtrlGotFocus);
						box.ValueChanged += new EventHandler(OnOrderDateChanged);
						subItem.Control = box;
						// The cell text mirrors the picker in "dd MMM yyy" form; yyy prints at
						// least three year digits, so 13 Sep 2005 shows the full 2005.
						subItem.Text = box.Value.ToString("dd MMM yyy");
						break;
					case "Shipped Date":
						box = new DateTimePicker();
						box.Format = DateTimePickerFormat.Short;
						box.Tag = subItem;
						box.Value = _orders[row].ShippedDate;
						box.GotFocus -= new EventHandler(OnCtrlGotFocus);
						box.ValueChanged -= new EventHandler(OnShippedDateChanged);
						box.GotFocus += new EventHandler(OnCtrlGotFocus);
						box.ValueChanged += new EventHandler(OnShippedDateChanged);
						subItem.Control = box;
						subItem.Text = box.Value.ToString("dd MMM yyy");
						break;
					case "Ship Via":
						// The combo offers exactly these three carriers. SelectionChangeCommitted
						// only fires on a user choice, so setting SelectedItem here does not run
						// the handler.
						subItem.Text = _orders[row].ShipVia;
						cmb = new ComboBox();
						cmb.Items.Add("Federal Shipping");
						cmb.Items.Add("Speedy Express");
						cmb.Items.Add("United Package");
						cmb.SelectedItem = _orders[row].ShipVia;
						cmb.Tag = subItem;
						cmb.GotFocus -= new EventHandler(OnCtrlGotFocus);
						cmb.SelectionChangeCommitted -= new EventHandler(OnShipViaChanged);
						cmb.GotFocus += new EventHandler(OnCtrlGotFocus);
						cmb.SelectionChangeCommitted += new EventHandler(OnShipViaChanged);
						subItem.Control = cmb;
						break;
					case "Freight":
						// For example, 360.63 becomes "$360.63", using the current culture's
						// decimal separator.
						subItem.Text = "$" + _orders[row].Freight.ToString();
						numeric = new NumericUpDown();
						// Value must stay within 0 to 1000 or NumericUpDown throws; every seeded
						// freight is below 1000.
						numeric.Minimum = 0;
						numeric.Maximum = 1000;
						numeric.DecimalPlaces = 2;
						numeric.Value = Convert.ToDecimal(_orders[row].Freight);
						numeric.Tag = subItem;
						numeric.GotFocus -= new EventHandler(OnCtrlGotFocus);
						numeric.ValueChanged -= new EventHandler(OnFreightChanged);
						numeric.GotFocus += new EventHandler(OnCtrlGotFocus);
						numeric.ValueChanged += new EventHandler(OnFreightChanged);
						subItem.Control = numeric;
						// Strips the leading "$" and parses the rest back, so "$360.63" adds
						// 360.63 to the total.
						totalFreight += Convert.ToDouble(subItem.Text.Substring(1, subItem.Text.Length-1));
						break;
				}
				orderNode.SubItems.Add(subItem);
			}
			
			// The parent is not yet in the tree at this point; InsertNodes adds it afterwards.
			parentNode.Nodes.Add(orderNode);
		}
		#endregion	
		#region Events
		/// <summary>
		/// On ColumnClick
		/// Fires the Column header context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeListView1_ColumnClick(object sender, ObjectClickEventArgs e)
		{
			//Fires context popup on right click in header
			if(e.Button == MouseButtons.Right 
				&& e.Object is TreeListViewColumn)
			{
				// Remembering the column in SelectedColumn is what lets the context-menu handlers
				// act on it later; they do nothing while it is null.
				TreeListViewColumn column = (TreeListViewColumn)e.Object; 
				treeListView1.SelectedColumn = column;

				// The following steps sync the menu checkmarks with the column's current state
				// before the menu is shown.
				mnuColFixedWidth.Checked = column.FixedWidth;
				for(int j = 0; j< mnuColFixedType.MenuItems.Count; j++)
				{
					mnuColFixedType.MenuItems[j].Checked = false;
				}
				// Menu positions: 0 is None, 1 is Left, 2 is Right, matching the order
				// OnMenuFixedTypeClick decodes.
				switch(column.Fixed)
				{
					case ColumnFixedType.Left:
						mnuColFixedType.MenuItems[1].Checked = true;
						break;
					case ColumnFixedType.Right:
						mnuColFixedType.MenuItems[2].Checked = true;
						break;
					default:
						mnuColFixedType.MenuItems[0].Checked = true;
						break;
				}
				
				for(int j = 0; j< mnuColCtrlVisibility.MenuItems.Count; j++)
				{
					mnuColCtrlVisibility.MenuItems[j].Checked = false;
				}
				switch(column.ContentControlVisibility)
				{
					case ContentControlVisibility.None:
						mnuColCtrlVisibility.MenuItems[0].Checked = true;
						break;
					case ContentControlVisibility.OnHovered:
						mnuColCtrlVisibility.MenuItems[2].Checked = true;
						break;
					case ContentControlVisibility.AlwaysVisible:
						mnuColCtrlVisibility.MenuItems[3].Checked = true;
						break;
					// OnClicked and any other value both show as "On Click" at position 1.
					default:
						mnuColCtrlVisibility.MenuItems[1].Checked = true;
						break;
				}
				// `e.Position` is taken relative to the tree, so the menu opens at the clicked
				// header.
				contextMenuColumns.Show(treeListView1, e.Position);
			}
		}

		private void OnCtrlGotFocus(object sender, EventArgs e)
		{
			// Lets the tree re-evaluate which embedded controls to show once one of them takes
			// focus.
			treeListView1.UpdateControlVisibility();
		}
		
		//Events fired from controls in subitems
		private void OnOrderDateChanged(object sender, EventArgs e)
		{
			if(sender is DateTimePicker)
			{
				//Item assignment
				DateTimePicker box = (DateTimePicker)sender;
				// Follows the chain built in InsertSubNode: the control's Tag gives the subitem,
				// and the subitem's Tag gives the boxed row index.
				TreeListViewSubItem sItem = (TreeListViewSubItem)box.Tag;
				// The cell text is refreshed so the value still shows when the picker is hidden.
				sItem.Text = box.Value.ToString("dd MMM yyy");
				_orders[Convert.ToInt32(sItem.Tag)].OrderDate = box.Value;
			}
		}

		private void OnShippedDateChanged(object sender, EventArgs e)
		{
			if(sender is DateTimePicker)
			{
				//Item assignment
				DateTimePicker box = (DateTimePicker)sender;
				TreeListViewSubItem sItem = (TreeListViewSubItem)box.Tag;
				sItem.Text = box.Value.ToString("dd MMM yyy");
				// Same chain as OnOrderDateChanged, writing to ShippedDate instead.
				_orders[Convert.ToInt32(sItem.Tag)].ShippedDate = box.Value;
			}
		}

		private void OnShipViaChanged(object sender, EventArgs e)
		{
			if(sender is ComboBox)
			{
				//Item assignment
				ComboBox cmb = (ComboBox)sender;
				TreeListViewSubItem sItem = (TreeListViewSubItem)cmb.Tag;
				// SelectedItem is always one of the three fixed carriers here, because the event
				// only follows a user pick from the list.
				sItem.Text = cmb.SelectedItem.ToString();
				_orders[Convert.ToInt32(sItem.Tag)].ShipVia = sItem.Text;
			}
		}

		private void OnFreightChanged(object sender, EventArgs e)
		{
			if(sender is NumericUpDown)
			{
				//Item assignment
				NumericUpDown numeric = (NumericUpDown)sender;
				TreeListViewSubItem sItem = (TreeListViewSubItem)numeric.Tag;
				// Rebuilds the "$" text and then parses it back, so 86.53 becomes "$86.53" and
				// then 86.53 again in the order.
				sItem.Text = "$" + numeric.Value.ToString();
				_orders[Convert.ToInt32(sItem.Tag)].Freight = Convert.ToDouble(
					sItem.Text.Substring(1, sItem.Text.Length-1));
				// Repaints so the new text shows. totalFreight and the footer are left unchanged
				// until the next InsertNodes.
				treeListView1.Invalidate();
			}
		}

		private void OnColumnsVisibilityClick(object sender, EventArgs e)
		{
			if(sender is MenuItem)
			{
				MenuItem mnu = (MenuItem)sender;
				// The checkmark is flipped first and then copied to the column, so the menu and
				// the column stay in step.
				mnu.Checked = !mnu.Checked;

				foreach(TreeListViewColumn column in treeListView1.Columns)
				{
					// The menu text must equal a column's header text; only the first match
					// changes, and without a match only the checkmark flips.
					if(column.HeaderText == mnu.Text)
					{
						column.Visible = mnu.Checked;
						break;
					}
				}
			}
		}


		//Visual style
		private void OnVisualStyleClick(object sender, System.EventArgs e)
		{
			if(sender is MenuItem)
			{
				MenuItem mnu = (MenuItem)sender;
				// Only the first three items (Classic, XP, Vista) form the radio group; the
				// separator and Themed at positions 3 and 4 are left alone.
				for(int j = 0; j < 3; j++)
				{
					if(mnu.Parent.MenuItems[j] != mnu)
					{
						mnu.Parent.MenuItems[j].Checked = false;
					}
					else
					{
						mnu.Checked = true;
					}
				}

				// The clicked item's position selects the style: 0 for Classic, 1 for XP, 2 for
				// Vista.
				switch(mnu.Index)
				{
					case 0:
						treeListView1.VisualStyle = LidorSystems.IntegralUI.Style.VisualStyle.Classic;
						break;
					case 1:
						treeListView1.VisualStyle = LidorSystems.IntegralUI.Style.VisualStyle.XP;
						break;
					case 2:
						treeListView1.VisualStyle = LidorSystems.IntegralUI.Style.VisualStyle.Vista;
						break;
				}			
			}
		}
		#endregion

		#region Control events
		private void OnThemedClick(object sender, System.EventArgs e)
		{
			// Themed toggles independently of the visual style choice.
			mnuThemed.Checked = !mnuThemed.Checked;
			treeListView1.UseTheme = mnuThemed.Checked;
		}

		private void OnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OnMenuCtrlVisibilityClick(object sender, System.EventArgs e)
		{
			if(sender is MenuItem && treeListView1.SelectedColumn != null)
			{
				MenuItem mnu = (MenuItem)sender; 
				int index = 0;
				// Clears every sibling and records the clicked item's position. That position
				// selects the mode, in the same order ColumnClick uses to set the checkmarks.
				for(int j = 0; j< mnu.Parent.MenuItems.Count; j++)
				{
					mnu.Parent.MenuItems[j].Checked = false;
					if(mnu.Parent.MenuItems[j] == mnu)
						index =j;
				}
				mnu.Checked = true;

				switch(index)
				{
					case 0:
						treeListView1.SelectedColumn.ContentControlVisibility = ContentControlVisibility.None;
						break;
					case 1:
						treeListView1.SelectedColumn.ContentControlVisibility = ContentControlVisibility.OnClicked;
						break;
					case 2:
						treeListView1.SelectedColumn.ContentControlVisibility = ContentControlVisibility.OnHovered;
						break;
					case 3:
						treeListView1.SelectedColumn.ContentControlVisibility = ContentControlVisibility.AlwaysVisible;
						break;
				}
			}
		}

		private void OnMenuFixedTypeClick(object sender, System.EventArgs e)
		{
			if(sender is MenuItem && treeListView1.SelectedColumn != null)
			{
				MenuItem mnu = (MenuItem)sender; 
				int index = 0;
				for(int j = 0; j< mnu.Parent.MenuItems.Count; j++)
				{
					mnu.Parent.MenuItems[j].Checked = false;
					if(mnu.Parent.MenuItems[j] == mnu)
						index =j;
				}
				mnu.Checked = true;

				// Position 0 (None) and any other position fall to the default and unpin the
				// column.
				switch(index)
				{
					case 1:
						treeListView1.SelectedColumn.Fixed = ColumnFixedType.Left;
						break;
					case 2:
						treeListView1.SelectedColumn.Fixed = ColumnFixedType.Right;
						break;
					default:
						treeListView1.SelectedColumn.Fixed = ColumnFixedType.None;
						break;
				}

				// Rebuilds all nodes after the pin change, which recreates every embedded control
				// and recomputes the freight footer from current `_orders` values. Edits survive
				// because they were already written to the collection.
				treeListView1.SuspendUpdate();
				InsertNodes();
				treeListView1.ResumeUpdate();
			}
		}

		private void OnMenuFixedWidthClick(object sender, System.EventArgs e)
		{
			if(sender is MenuItem && treeListView1.SelectedColumn != null)
			{
				MenuItem mnu = (MenuItem)sender; 
				mnu.Checked = !mnu.Checked;
				// Fixed width follows the toggled checkmark.
				treeListView1.SelectedColumn.FixedWidth = mnu.Checked;
			}
		}

		private void OnMenuColumnHideClick(object sender, System.EventArgs e)
		{
			if(treeListView1.SelectedColumn != null)
			{
				//Columns visibility
				treeListView1.SelectedColumn.Visible = false;
				//Menu checkmark -- this is better: will catch name changes
				for(int j = 0; j < mnuView.MenuItems.Count; j++)
				{
					// Keeps the View item in sync, so the next click on that item re-checks it and
					// shows the column again. Customer has no View item, so hiding it changes no
					// checkmark.
					if(mnuView.MenuItems[j].Text == treeListView1.SelectedColumn.HeaderText)
					{
						mnuView.MenuItems[j].Checked = false;
						break;
					}
				}
			}
		}
		#endregion
    }
}
