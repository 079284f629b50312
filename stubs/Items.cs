// Stand-in for the outside control library that src/Form1.cs imports, written from Form1's calls
// alone: the columns, nodes and sub items of the tree list view, the collections that hold them,
// and the small types that Form1 names.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Collections;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Style;

[assembly: InternalsVisibleTo("Form1Tests")]

namespace LidorSystems.IntegralUI
{
	public delegate void ObjectClickEventHandler(object sender, ObjectClickEventArgs e);

	public class ObjectClickEventArgs : EventArgs
	{
		public ObjectClickEventArgs(object obj, MouseButtons button, Point position)
		{
			Object = obj;
			Button = button;
			Position = position;
		}

		public object Object { get; private set; }
		public MouseButtons Button { get; private set; }
		/// <summary>The pointer, in the tree list view's coordinates.</summary>
		public Point Position { get; private set; }
	}

	public enum ScrollMode { ItemHeight }
}

namespace LidorSystems.IntegralUI.Style
{
	public enum VisualStyle { Classic, XP, Vista }

	public class WatermarkImage
	{
	}

	public class FormatStyle
	{
		public HorizontalAlignment ContentAlign { get; set; }
	}
}

namespace LidorSystems.IntegralUI.Collections
{
	/// <summary>
	/// A list that gives each column, node or sub item added to it its owner, and lets the tree
	/// list view that holds the owner show each change.
	/// </summary>
	public class ObjectCollection : CollectionBase
	{
		object owner;

		public ObjectCollection()
		{
		}

		public ObjectCollection(object owner)
		{
			this.owner = owner;
		}

		public object this[int index]
		{
			get { return List[index]; }
		}

		public int Add(object value)
		{
			return List.Add(value);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if(value is ListObject)
				((ListObject)value).Owner = owner;
			ListObject.Changed(owner);
		}

		protected override void OnClearComplete()
		{
			ListObject.Changed(owner);
		}
	}
}

namespace LidorSystems.IntegralUI.Lists
{
	public enum ColumnFixedType { None, Left, Right }
	public enum ColumnContentType { Text, Image, Control }
	public enum ContentControlVisibility { None, OnClicked, OnHovered, AlwaysVisible }

	/// <summary>A column, node or sub item: knows what holds it, so that a change shows at once.</summary>
	public abstract class ListObject
	{
		internal object Owner;

		internal static void Changed(object owner)
		{
			while(owner is ListObject)
				owner = ((ListObject)owner).Owner;
			if(owner is TreeListView)
				((TreeListView)owner).Relayout();
		}

		internal void OnChanged()
		{
			Changed(Owner);
		}
	}

	public class ListCollection<T> : ObjectCollection
	{
		public ListCollection(object owner) : base(owner){}

		public new T this[int index]
		{
			get { return (T)base[index]; }
		}
	}

	public class TreeListViewColumn : ListObject
	{
		string headerText = string.Empty;
		string footerText = string.Empty;
		int width = 100;
		bool visible = true;
		ColumnFixedType fixedType = ColumnFixedType.None;
		ContentControlVisibility controlVisibility = ContentControlVisibility.OnClicked;

		public TreeListViewColumn()
		{
			StyleFromParent = true;
			FormatStyle = new FormatStyle();
		}

		public string HeaderText { get { return headerText; } set { headerText = value; OnChanged(); } }
		public string FooterText { get { return footerText; } set { footerText = value; OnChanged(); } }
		public int Width { get { return width; } set { width = value; OnChanged(); } }
		public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
		public ColumnFixedType Fixed { get { return fixedType; } set { fixedType = value; OnChanged(); } }
		public ContentControlVisibility ContentControlVisibility
		{
			get { return controlVisibility; }
			set { controlVisibility = value; OnChanged(); }
		}
		public ColumnContentType ContentType { get; set; }
		/// <summary>Set: the header's edge no longer resizes the column.</summary>
		public bool FixedWidth { get; set; }
		/// <summary>Cleared: the cells take FormatStyle's alignment.</summary>
		public bool StyleFromParent { get; set; }
		public FormatStyle FormatStyle { get; private set; }
	}

	public class TreeListViewNode : ListObject
	{
		internal bool Expanded;

		public TreeListViewNode()
		{
			Nodes = new ListCollection<TreeListViewNode>(this);
			SubItems = new ListCollection<TreeListViewSubItem>(this);
			ImageIndex = SelectedImageIndex = -1;
		}

		public ListCollection<TreeListViewNode> Nodes { get; private set; }
		/// <summary>One per column, at the column's position in Columns.</summary>
		public ListCollection<TreeListViewSubItem> SubItems { get; private set; }
		public int ImageIndex { get; set; }
		public int SelectedImageIndex { get; set; }

		public void Expand()
		{
			Expanded = true;
			OnChanged();
		}
	}

	public class TreeListViewSubItem : ListObject
	{
		string text = string.Empty;
		Image image;
		Control control;

		public object Tag { get; set; }
		public string Text { get { return text; } set { text = value; OnChanged(); } }
		public Image Image { get { return image; } set { image = value; OnChanged(); } }
		/// <summary>The cell's editor, placed over the cell by its column's ContentControlVisibility.</summary>
		public Control Control { get { return control; } set { control = value; OnChanged(); } }
	}
}
