using System;
using System.IO;
using System.Windows.Forms;

using UML.Code;
using UML.Core.Element;
using UML.Core.Workbench;
using UML.Core.Workbench.GraphWidget;

namespace Example
{
	/// <summary>
	/// Does the workbench's part: a model root with a canvas under it, then an assembly or a C#
	/// source file read into the tree, and the classes read written out again.
	/// Example.exe &lt;assembly.dll&gt; | &lt;source.cs&gt; [Language] [out.cs]
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			TreeNode root = new TreeNode("Model");
			CanVas canVas = new CanVas();
			canVas.CanvasData.TreeNode.Text = "CanVas";
			root.Nodes.Add(canVas.CanvasData.TreeNode);
			Factory.GetFacorty().ActiveCanVas = canVas;

			if (!args[0].EndsWith(".cs"))
			{
				AssemblyNode assemblyNode = new AssemblyNode();
				assemblyNode.LoadAssembly(Path.GetFullPath(args[0]));
				Print(assemblyNode.GetNodes(), 0);
				return;
			}

			CodeFactory factory = new CodeFactory();
			factory.CurrentLanguage = LanguageSorts.Csharp;
			factory.GetCodeConverse().LoadFile(args[0]);
			Print(root.Nodes, 0);
			Console.WriteLine("Shells on the canvas: " + canVas.CanvasData.ShellList.Count);

			if (args.Length > 1)
				factory.CurrentLanguage = (LanguageSorts)Enum.Parse(typeof(LanguageSorts), args[1]);
			UML.Code.CodeGenerates.CodeGenerate generate = factory.GetCodeGenerate();
			StreamWriter writer = null;
			if (args.Length > 2)
				writer = new StreamWriter(args[2]);
			foreach (TreeNode node in root.Nodes)
			{
				Class cls = node.Tag as Class;
				if (cls == null)
					continue;
				if (writer == null)
					Console.WriteLine(generate.GenerateCode(cls));
				else
					generate.GenerateCode(cls, writer);
			}
			if (writer != null)
				writer.Close();
		}

		/// <summary>
		/// 打印树, one node a line, indented by depth
		/// </summary>
		private static void Print(TreeNodeCollection nodes, int depth)
		{
			foreach (TreeNode node in nodes)
			{
				Console.WriteLine(new string(' ', depth * 2) + node.Text);
				Print(node.Nodes, depth + 1);
			}
		}
	}
}
