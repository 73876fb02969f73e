// Part of the rest of the UML tool (UML.Core), written to the calls that the UML.Code files make.
using System;

using UML.Core.Workbench.GraphWidget;

namespace UML.Core.Workbench
{
	/// <summary>
	/// 工作台, one shared instance: its output and the active canvas
	/// </summary>
	public class Factory
	{
		private static Factory _factory = new Factory();
		private CanVas _activeCanVas;

		private Factory()
		{
		}

		public static Factory GetFacorty()
		{
			return _factory;
		}

		/// <summary>
		/// 输出一行
		/// </summary>
		public void WriteLine(string text)
		{
			Console.WriteLine(text);
		}

		/// <summary>
		/// 当前的画布; the caller sets it.
		/// </summary>
		public CanVas ActiveCanVas
		{
			get { return _activeCanVas; }
			set { _activeCanVas = value; }
		}
	}
}
