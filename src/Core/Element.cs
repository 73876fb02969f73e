// Part of the rest of the UML tool (UML.Core), written to the calls that the UML.Code files make.
using System.Collections;

using UML.Core.Data;

namespace UML.Core.Element
{
	/// <summary>
	/// 类元素; its name is its ClassData's name.
	/// </summary>
	public class Class : NamedElement
	{
		private ClassData _classData = new ClassData();
		private Stereotype _stereoType;
		private ArrayList _shellList = new ArrayList();

		public override string Name
		{
			get { return _classData.Name; }
			set
			{
				_classData.Name = value;
				ShowName();
			}
		}

		public ClassData ClassData
		{
			get { return _classData; }
		}

		public Stereotype StereoType
		{
			get { return _stereoType; }
			set { _stereoType = value; }
		}

		/// <summary>
		/// 显示这个类的图元, of ElementShell
		/// </summary>
		public ArrayList ShellList
		{
			get { return _shellList; }
		}
	}

	/// <summary>
	/// 包元素
	/// </summary>
	public class Package : NamedElement
	{
	}

	/// <summary>
	/// 构造型
	/// </summary>
	public class Stereotype
	{
		private string _name;

		public void Init(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}
}
