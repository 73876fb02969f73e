/*
 * Loads this test's own compiled assembly with AssemblyNode and checks the tree it builds from the
 * Sample.Shapes types below: a node per namespace part, a Class per type with its stereotype, and
 * member nodes tagged with Attribute, Operation and Argument data.
 */
using System.Windows.Forms;

using UML.Code;
using UML.Core.Data;
using UML.Core.Element;
using Xunit;

using Attribute = UML.Core.Data.Attribute;

namespace UML.CodeTests
{
	public class AssemblyNodeTests
	{
		/// <summary>
		/// Searches only the direct children and returns the first node whose text matches, or
		/// null, which makes the calling assertion throw.
		/// </summary>
		private static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text)
					return node;
			}
			return null;
		}

		[Fact]
		public void AssemblyBecomesTreeOfPackagesAndClasses()
		{
			AssemblyNode assemblyNode = new AssemblyNode();
			assemblyNode.LoadAssembly(typeof(Sample.Shapes.Circle).Assembly.Location);
			TreeNodeCollection nodes = assemblyNode.GetNodes();

			TreeNode sample = Find(nodes, "Sample");
			TreeNode shapes = (TreeNode)Assert.Single(sample.Nodes);
			Assert.Equal("Shapes", shapes.Text);
			Assert.Equal(2, shapes.Nodes.Count);
			Assert.Equal("Interface", ((Class)Find(shapes.Nodes, "IShape").Tag).StereoType.Name);

			TreeNode circle = Find(shapes.Nodes, "Circle");
			Assert.Equal("Class", ((Class)circle.Tag).StereoType.Name);
			// Only Radius, Label and Scale get nodes; the property accessor methods and the
			// members Circle inherits are expected to get none.
			Assert.Equal(3, circle.Nodes.Count);
			Assert.Equal(Visibity.Private, ((Attribute)Find(circle.Nodes, "Label").Tag).Visibility);
			Attribute radius = (Attribute)Find(circle.Nodes, "Radius").Tag;
			Assert.Equal("System.Double", radius.Type);
			Assert.Equal(Visibity.Public, radius.Visibility);
			Operation scale = (Operation)Find(circle.Nodes, "Scale").Tag;
			Argument factor = (Argument)Assert.Single(scale.Arguments);
			Assert.Equal("factor", factor.Name);
			Assert.Equal("System.Double", factor.Type);
		}
	}
}

namespace Sample.Shapes
{
	public interface IShape
	{
	}

	public class Circle
	{
		public double Radius { get; set; }

		public string Label { private get; set; }

		public void Scale(double factor)
		{
		}
	}
}
