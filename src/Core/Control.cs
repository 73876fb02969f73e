// Part of the rest of the UML tool (UML.Core), written to the calls that the UML.Code files make.
using System.Drawing;

using UML.Core.Element;
using UML.Core.Workbench.GraphWidget;

namespace UML.Core.Control
{
	/// <summary>
	/// 类在画布上的图元
	/// </summary>
	public class ElementShell
	{
		private Class _class;
		private Point _location;
		private CanVas _canVas;

		public ElementShell(Class cls)
		{
			_class = cls;
		}

		public Point Location
		{
			get { return _location; }
			set { _location = value; }
		}

		public CanVas CanVas
		{
			get { return _canVas; }
			set { _canVas = value; }
		}
	}
}
