// Part of the rest of the UML tool (UML.Core), written to the calls that the UML.Code files make.
using System.Collections;
using System.Windows.Forms;

namespace UML.Core.Data.MetaObject
{
	/// <summary>
	/// 画布的数据: its tree node and the shells drawn on it
	/// </summary>
	public class CanVasData
	{
		private TreeNode _treeNode = new TreeNode();
		private ArrayList _shellList = new ArrayList();

		/// <summary>
		/// 画布的树结点; the caller places it under its model root.
		/// </summary>
		public TreeNode TreeNode
		{
			get { return _treeNode; }
		}

		/// <summary>
		/// 画布上的图元, of ElementShell
		/// </summary>
		public ArrayList ShellList
		{
			get { return _shellList; }
		}
	}
}
