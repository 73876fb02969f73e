// Part of the rest of the UML tool (UML.Core), written to the calls that the UML.Code files make.
using System.Collections;
using System.Windows.Forms;

namespace UML.Core.Data
{
	/// <summary>
	/// 可见性
	/// </summary>
	public enum Visibity
	{
		Public,
		Protected,
		Private
	}

	/// <summary>
	/// A model element with a name, shown by a tree node: the node shows the element's name when
	/// it is set, and again whenever the name changes.
	/// </summary>
	public abstract class NamedElement
	{
		private string _name = "";
		private TreeNode _treeNode;

		/// <summary>
		/// 名称
		/// </summary>
		public virtual string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				ShowName();
			}
		}

		/// <summary>
		/// 树结点
		/// </summary>
		public TreeNode TreeNode
		{
			get { return _treeNode; }
			set
			{
				_treeNode = value;
				ShowName();
			}
		}

		/// <summary>
		/// 在树结点上显示名称
		/// </summary>
		protected void ShowName()
		{
			if (_treeNode != null)
				_treeNode.Text = Name;
		}
	}

	/// <summary>
	/// 类的属性
	/// </summary>
	public class Attribute : NamedElement
	{
		private string _type;
		private Visibity _visibility;

		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public Visibity Visibility
		{
			get { return _visibility; }
			set { _visibility = value; }
		}
	}

	/// <summary>
	/// 类的方法; a blank return type stands for none.
	/// </summary>
	public class Operation : NamedElement
	{
		private string _returnType = "";
		private Visibity _visibility;
		private ArrayList _arguments = new ArrayList();

		public string ReturnType
		{
			get { return _returnType; }
			set { _returnType = value; }
		}

		public Visibity Visibility
		{
			get { return _visibility; }
			set { _visibility = value; }
		}

		/// <summary>
		/// 参数列表, of Argument
		/// </summary>
		public ArrayList Arguments
		{
			get { return _arguments; }
		}
	}

	/// <summary>
	/// 方法的参数
	/// </summary>
	public class Argument
	{
		private string _name;
		private string _type;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}
	}

	/// <summary>
	/// 类的数据: name, visibility and members
	/// </summary>
	public class ClassData
	{
		private string _name = "";
		private Visibity _visibility;
		private ArrayList _attributes = new ArrayList();
		private ArrayList _operations = new ArrayList();

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public Visibity Visibility
		{
			get { return _visibility; }
			set { _visibility = value; }
		}

		/// <summary>
		/// 属性列表, of Attribute
		/// </summary>
		public ArrayList Attributes
		{
			get { return _attributes; }
		}

		/// <summary>
		/// 方法列表, of Operation
		/// </summary>
		public ArrayList Operations
		{
			get { return _operations; }
		}
	}
}
