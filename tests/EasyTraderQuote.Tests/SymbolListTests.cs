/*
 * Checks the symbol-list tree. At start it shows 13 top nodes and creates missing folders such as
 * Great Britain under Symbol_List, and a folder's list files are loaded only when it is expanded.
 * Key and mouse input reach the tree's protected handlers through Raise. A folder's check state
 * follows its children. Checked lists are kept in Property.checkedSymbolLists by full path, and
 * after a restart both the expansion and the checks come back.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace EasyTraderQuote.Tests
{
	public class SymbolListTests : AppTest
	{
		/// <summary>
		/// Returns the direct child whose Name column shows the given text, or null if there is
		/// none.
		/// </summary>
		private static TreeListNode Node(TreeListNodes nodes, string name)
		{
			foreach(TreeListNode node in nodes)
			{
				if(node.GetDisplayText("Name")==name)
				{
					return node;
				}
			}
			return null;
		}

		[Fact]
		public void ChecksListsByKeyAndImageAndRemembersThem()
		{
			Directory.CreateDirectory(Path.Combine(folder,"Symbol_List","USA"));
			string tech=Path.Combine(folder,"Symbol_List","USA","Tech.txt");
			string energy=Path.Combine(folder,"Symbol_List","USA","Energy.txt");
			File.WriteAllText(tech,"Name\tYahoo\tMSN\r\n");
			File.WriteAllText(energy,"Name\tYahoo\tMSN\r\n");
			Form1 form=Start(null);
			TreeList tree=Find<TreeList>(form,"treeList1");
			Assert.Equal(13,tree.Nodes.Count);
			Assert.True(Directory.Exists(Path.Combine(folder,"Symbol_List","Great Britain")));

			// Enter on a folder expands it, and its lists load then.
			TreeListNode usa=Node(tree.Nodes,"USA");
			Assert.True(usa.HasChildren);
			Assert.Equal(0,usa.Nodes.Count);
			tree.FocusedNode=usa;
			Raise(tree,"OnKeyDown",new KeyEventArgs(Keys.Enter));
			Assert.True(usa.Expanded);
			Assert.Equal(2,usa.Nodes.Count);

			tree.FocusedNode=Node(usa.Nodes,"Tech.txt");
			Raise(tree,"OnKeyDown",new KeyEventArgs(Keys.Space));
			Assert.Equal(CheckState.Checked,Node(usa.Nodes,"Tech.txt").GetValue("Check"));
			// With one of its two lists checked, USA is indeterminate.
			Assert.Equal(CheckState.Indeterminate,usa.GetValue("Check"));
			Assert.True(form.Property.checkedSymbolLists.ContainsKey(tech));
			Assert.False(form.Property.checkedSymbolLists.ContainsKey(energy));

			// A left click on the node's image checks it too.
			Rectangle label=Shown(Shown(((TreeView)tree).Nodes,"USA").Nodes,"Energy.txt").Bounds;
			Raise(tree,"OnMouseDown",new MouseEventArgs(MouseButtons.Left,1,label.Left-8,label.Top+label.Height/2,0));
			// With both lists checked, USA becomes fully checked.
			Assert.Equal(CheckState.Checked,usa.GetValue("Check"));
			Assert.True(form.Property.checkedSymbolLists.ContainsKey(energy));
			form.Close();

			form=Start(null);
			tree=Find<TreeList>(form,"treeList1");
			usa=Node(tree.Nodes,"USA");
			Assert.True(usa.Expanded);
			Assert.Equal(CheckState.Checked,usa.GetValue("Check"));
			Assert.Equal(CheckState.Checked,Node(usa.Nodes,"Energy.txt").GetValue("Check"));
		}

		/// <summary>
		/// Does the same search as Node over the TreeView nodes, matching on Text and returning
		/// null if none matches.
		/// </summary>
		private static TreeNode Shown(TreeNodeCollection nodes, string text)
		{
			foreach(TreeNode node in nodes)
			{
				if(node.Text==text)
				{
					return node;
				}
			}
			return null;
		}
	}
}
