// Stand-in for the DevExpress TreeList that EasyTraderQuote uses, over a Windows Forms TreeView:
// each node keeps one value per column and shows the value of the visible column.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListColumn
	{
		public string Caption="";
		public string FieldName="";
		public string Name="";
		public int VisibleIndex=-1;
		public int Width=75;
		public bool AllNodesSummary=false;
		public SummaryItemType SummaryFooter=SummaryItemType.None;
		public string SummaryFooterStrFormat="";
		public string StyleName="";
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNodes : IEnumerable
	{
		private ArrayList nodes=new ArrayList();

		internal void Add(TreeListNode node)
		{
			nodes.Add(node);
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public TreeListNode this[int index]
		{
			get { return (TreeListNode)nodes[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}

	public class TreeListNode
	{
		private TreeList treeList;
		private object[] values;
		private TreeListNode parentNode;
		private TreeListNodes nodes=new TreeListNodes();
		private bool hasChildren=false;
		internal TreeNode treeNode=new TreeNode();
		public object Data;

		internal TreeListNode(TreeList treeList, object[] values, TreeListNode parentNode)
		{
			this.treeList=treeList;
			this.values=values;
			this.parentNode=parentNode;
			treeNode.Tag=this;
		}

		public TreeListNode ParentNode
		{
			get { return parentNode; }
		}

		public TreeListNodes Nodes
		{
			get { return nodes; }
		}

		public object GetValue(string fieldName)
		{
			return values[treeList.ColumnIndex(fieldName)];
		}

		public void SetValue(string fieldName, object value)
		{
			values[treeList.ColumnIndex(fieldName)]=value;
			treeList.RefreshNode(this);
		}

		public string GetDisplayText(string fieldName)
		{
			object value=GetValue(fieldName);
			return value==null?"":value.ToString();
		}

		/// <summary>
		/// True shows the expand button before any child exists: an empty placeholder child
		/// stands in until the first real child is appended.
		/// </summary>
		public bool HasChildren
		{
			get { return hasChildren||nodes.Count>0; }
			set
			{
				hasChildren=value;
				UpdatePlaceholder();
			}
		}

		internal void UpdatePlaceholder()
		{
			bool needsPlaceholder=hasChildren&&nodes.Count==0;
			bool hasPlaceholder=treeNode.Nodes.Count>0&&treeNode.Nodes[0].Tag==null;
			if(needsPlaceholder&&!hasPlaceholder)
			{
				treeNode.Nodes.Add(new TreeNode());
			}
			else if(!needsPlaceholder&&hasPlaceholder)
			{
				treeNode.Nodes.RemoveAt(0);
			}
		}

		/// <summary>
		/// Setting true raises BeforeExpand first, so its handler can load the children.
		/// </summary>
		public bool Expanded
		{
			get { return treeNode.IsExpanded; }
			set
			{
				if(value)
				{
					treeNode.Expand();
				}
				else
				{
					treeNode.Collapse();
				}
			}
		}
	}
}

namespace DevExpress.XtraTreeList
{
	[Flags]
	public enum BehaviorOptionsFlags
	{
		None=0,
		CachedItems=1
	}

	[Flags]
	public enum MenuOptionsFlags
	{
		None=0,
		UseMenu=1
	}

	[Flags]
	public enum ViewOptionsFlags
	{
		None=0,
		AutoMinRowHeight=1,
		ShowIndicator=2,
		FocusCellOnTab=4
	}

	public enum SummaryItemType
	{
		None,
		Count
	}

	public enum HitInfoType
	{
		None,
		SelectImage
	}

	public class TreeListHitInfo
	{
		public HitInfoType HitInfoType=HitInfoType.None;
		public TreeListNode Node;
	}

	public class NodeEventArgs : EventArgs
	{
		public TreeListNode Node;

		public NodeEventArgs(TreeListNode node)
		{
			Node=node;
		}
	}

	public class BeforeExpandEventArgs : NodeEventArgs
	{
		public BeforeExpandEventArgs(TreeListNode node) : base(node)
		{
		}
	}

	public class FocusedNodeChangedEventArgs : NodeEventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode node) : base(node)
		{
		}
	}

	public class GetSelectImageEventArgs : NodeEventArgs
	{
		public int NodeImageIndex=-1;

		public GetSelectImageEventArgs(TreeListNode node) : base(node)
		{
		}
	}

	public class GetStateImageEventArgs : GetSelectImageEventArgs
	{
		public GetStateImageEventArgs(TreeListNode node) : base(node)
		{
		}
	}

	public class CompareNodeValuesEventArgs : EventArgs
	{
		public TreeListNode Node1;
		public TreeListNode Node2;
		public SortOrder SortOrder=SortOrder.None;
		public int Result=0;
	}

	public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
	public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
	public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
	public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

	public class TreeListStyles
	{
		private Hashtable styles=new Hashtable();

		public void AddReplace(string name, DevExpress.Utils.ViewStyle style)
		{
			// Styles are only kept, and nothing here draws with them. DevExpress TreeList paints
			// its cells by these named styles.
			styles[name]=style;
		}
	}

	public class TreeList : TreeView, ISupportInitialize
	{
		private ArrayList columns=new ArrayList();
		private TreeListNodes nodes=new TreeListNodes();
		private TreeListStyles styles=new TreeListStyles();
		/// <summary>
		/// These option flags are plain fields that no code here reads. ShowIndicator, for example,
		/// shows no indicator column, as it would in DevExpress.
		/// </summary>
		public BehaviorOptionsFlags BehaviorOptions;
		public MenuOptionsFlags MenuOptions;
		public ViewOptionsFlags ViewOptions;

		public new event BeforeExpandEventHandler BeforeExpand;
		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event GetSelectImageEventHandler GetSelectImage;
		public event GetStateImageEventHandler GetStateImage;
		// Declared only: no column headers are shown, so nothing sorts the nodes.
		public event CompareNodeValuesEventHandler CompareNodeValues;

		public ArrayList Columns
		{
			get { return columns; }
		}

		public TreeListStyles Styles
		{
			get { return styles; }
		}

		public new TreeListNodes Nodes
		{
			get { return nodes; }
		}

		public ImageList SelectImageList
		{
			get { return ImageList; }
			set { ImageList=value; }
		}

		public TreeListNode FocusedNode
		{
			get { return SelectedNode==null?null:(TreeListNode)SelectedNode.Tag; }
			set { SelectedNode=value==null?null:value.treeNode; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void BeginUnboundLoad()
		{
			BeginUpdate();
		}

		public void EndUnboundLoad()
		{
			EndUpdate();
		}

		public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode)
		{
			object[] values=new object[columns.Count];
			Array.Copy(nodeData,values,Math.Min(nodeData.Length,values.Length));
			TreeListNode node=new TreeListNode(this,values,parentNode);
			if(parentNode==null)
			{
				nodes.Add(node);
				base.Nodes.Add(node.treeNode);
			}
			else
			{
				parentNode.Nodes.Add(node);
				parentNode.treeNode.Nodes.Add(node.treeNode);
				parentNode.UpdatePlaceholder();
			}
			RefreshNode(node);
			return node;
		}

		public TreeListHitInfo GetHitInfo(Point point)
		{
			TreeViewHitTestInfo info=HitTest(point);
			TreeListHitInfo hitInfo=new TreeListHitInfo();
			if(info.Node!=null)
			{
				hitInfo.Node=(TreeListNode)info.Node.Tag;
			}
			// Only SelectImage or None is reported. DevExpress reports many more hit kinds, such
			// as cells and expand buttons.
			if(hitInfo.Node!=null && info.Location==TreeViewHitTestLocations.Image)
			{
				hitInfo.HitInfoType=HitInfoType.SelectImage;
			}
			return hitInfo;
		}

		internal int ColumnIndex(string fieldName)
		{
			for(int i=0;i<columns.Count;i++)
			{
				if(((TreeListColumn)columns[i]).FieldName==fieldName)
				{
					return i;
				}
			}
			throw new ArgumentException("No column "+fieldName);
		}

		/// <summary>
		/// Shows the value of the visible column and asks the node's images again.
		/// </summary>
		internal void RefreshNode(TreeListNode node)
		{
			// A TreeView node holds one text, so only the column with the lowest non-negative
			// VisibleIndex is shown. DevExpress shows every visible column as a cell. Example:
			// with two columns at VisibleIndex 1 and 0, the second column's value becomes the node
			// text.
			TreeListColumn visibleColumn=null;
			foreach(TreeListColumn column in columns)
			{
				if(column.VisibleIndex>=0 && (visibleColumn==null || column.VisibleIndex<visibleColumn.VisibleIndex))
				{
					visibleColumn=column;
				}
			}
			if(visibleColumn!=null)
			{
				node.treeNode.Text=node.GetDisplayText(visibleColumn.FieldName);
			}
			if(GetSelectImage!=null)
			{
				GetSelectImageEventArgs e=new GetSelectImageEventArgs(node);
				GetSelectImage(this,e);
				node.treeNode.ImageIndex=ShownIndex(ImageList,e.NodeImageIndex);
				node.treeNode.SelectedImageIndex=node.treeNode.ImageIndex;
			}
			if(GetStateImage!=null)
			{
				GetStateImageEventArgs e=new GetStateImageEventArgs(node);
				GetStateImage(this,e);
				node.treeNode.StateImageIndex=ShownIndex(StateImageList,e.NodeImageIndex);
			}
		}

		/// <summary>
		/// An index past the list's images shows blank.
		/// </summary>
		private static int ShownIndex(ImageList list, int index)
		{
			return list!=null && index<list.Images.Count?index:-1;
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			TreeListNode node=(TreeListNode)e.Node.Tag;
			if(node!=null && BeforeExpand!=null)
			{
				BeforeExpand(this,new BeforeExpandEventArgs(node));
			}
			base.OnBeforeExpand(e);
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			RefreshNode((TreeListNode)e.Node.Tag);
			base.OnAfterExpand(e);
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			RefreshNode((TreeListNode)e.Node.Tag);
			base.OnAfterCollapse(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			if(FocusedNodeChanged!=null)
			{
				// FocusedNode is read after the select, so the args carry only the new node.
				// DevExpress's args also give the old one.
				FocusedNodeChanged(this,new FocusedNodeChangedEventArgs(FocusedNode));
			}
			base.OnAfterSelect(e);
		}
	}
}
