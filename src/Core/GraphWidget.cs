// Part of the rest of the UML tool (UML.Core), written to the calls that the UML.Code files make.
using UML.Core.Data.MetaObject;

namespace UML.Core.Workbench.GraphWidget
{
	/// <summary>
	/// 画布, created with its data
	/// </summary>
	public class CanVas
	{
		private CanVasData _canvasData = new CanVasData();

		public CanVasData CanvasData
		{
			get { return _canvasData; }
		}
	}
}
