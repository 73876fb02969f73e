/*
 * Reads a loaded assembly by reflection and turns its classes and interfaces into a WinForms tree.
 * Each namespace segment becomes a nested package node under a hidden root. Each type becomes a
 * node that carries a Class model in its Tag, with child nodes for its public properties and
 * methods. LoadAssembly has to run before GetNodes, since GetNodes reads the assembly that
 * LoadAssembly stores. Every model object and its tree node point at each other: the node's Tag
 * points to the model, and the model's TreeNode points back to the node.
 */
using System;
using System.Windows.Forms;
using System.Reflection;


using UML.Core.Element;
using UML.Core.Data;
using UML.Core.Control;
using UML.Core.Workbench;
using UML.Core.Workbench.GraphWidget;

namespace UML.Code
{
	/// <summary>
	/// 读取程序集，生成命名空间和类型的树结点
	/// </summary>
	public class AssemblyNode
	{
        /// <summary>
        /// 汇编对象
        /// </summary>
		private Assembly _asm;

        /// <summary>
        /// DLL的结点
        /// </summary>
		private TreeNode _root;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AssemblyNode()
        {
            _root = new TreeNode();
        }

        /// <summary>
        /// 获取包的结点集合
        /// </summary>
        /// <returns></returns>
        public TreeNodeCollection GetNodes()
        {
            foreach (Type t in _asm.GetTypes())
            {
                // Value types such as structs and enums are skipped here.
                if (t.IsInterface || t.IsClass)
                {
                    // Types with no namespace are skipped, so they never appear in the tree.
                    if (t.Namespace != null)
                    {
                        ParentNode(_root, t.Namespace).Nodes.Add(GetClassNode(t));
                    }
                }
            }

            return _root.Nodes;
        }

		/// <summary>
		/// Walks or builds the chain of nodes for a dotted namespace and returns the node for its
		/// last segment. For "A.B" it looks under Root for a child whose Text equals "A" and
		/// creates one if none matches. It then does the same for "B" under that node and returns
		/// the "B" node.
		/// </summary>
		private TreeNode ParentNode(TreeNode Root,string path)
		{
			TreeNode node = Root;
			TreeNode vNode=null;
			foreach(string segment in path.Split('.'))
			{
				// Reset for each segment, so the check below tells whether this level already had
				// a matching child.
				vNode=null;
				foreach(TreeNode n in node.Nodes)
				{
					if (n.Text.Equals(segment))
					{
						vNode=n;
						node=n;
						break;
					}
				}
				if(vNode==null)
                {
                    vNode = new TreeNode();
                    Package package = new Package();
                    package.Name = segment;
                    package.TreeNode = vNode;
                    // New package nodes go to the front of their level, ahead of children that
                    // were added with Add.
                    node.Nodes.Insert(0, vNode);
                    node = vNode;
                }

			}
			return vNode;
		}

        /// <summary>
        /// 获取类的结点
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
		private TreeNode GetClassNode(Type type)
		{
            //将表现层和逻辑层关联
            Class element = new Class();  
			// Builds a Class model and its node for one type, with one child node per property and
			// per method.
			TreeNode tNodeClass = new TreeNode();
            element.TreeNode = tNodeClass;
			
			element.Name = type.Name;
			tNodeClass.Tag = element;
			
			//Add stereoType
			if(type.IsClass)
			{
				// Only classes and interfaces reach this method, so the else branch is the
				// interface case.
				Stereotype stereotype = new Stereotype();
				stereotype.Init("Class");
                element.StereoType = stereotype;
			}
			else
			{
				Stereotype stereotype = new Stereotype();
				stereotype.Init("Interface");
				element.StereoType = stereotype;
			}

			//Add the Property
			foreach(PropertyInfo property in type.GetProperties())
			{
				// GetProperties() with no flags lists public instance and static properties; each
				// one becomes an Attribute child node.
				TreeNode tNodeProperty = new TreeNode();
				UML.Core.Data.Attribute attribute = new UML.Core.Data.Attribute();
				attribute.Name = property.Name;
                attribute.Type = property.PropertyType.ToString();
				
				if(property.CanRead)
				{
					// Visibility follows the getter when there is one, and the getter is found
					// even if it is non-public. Private maps to Private, anything else to
					// Protected, and a public accessor then overrides that with Public, so an
					// internal getter gives Protected.
					MethodInfo methodInfo = property.GetGetMethod(true);
                    if (methodInfo.IsPrivate)
                        attribute.Visibility = UML.Core.Data.Visibity.Private;
					else
						attribute.Visibility = UML.Core.Data.Visibity.Protected;

                    if (methodInfo.IsPublic)
						attribute.Visibility = Visibity.Public;
				}
				else
				{
					// Write-only property: the setter decides the visibility in the same way.
					MethodInfo methodInfo = property.GetSetMethod();
					if(methodInfo.IsPrivate)
						attribute.Visibility = Visibity.Private;
					else
						attribute.Visibility = Visibity.Protected;

					if(methodInfo.IsPublic)
						attribute.Visibility = Visibity.Public;

				}
				
				attribute.TreeNode = tNodeProperty;
				tNodeProperty.Tag = attribute;
				element.ClassData.Attributes.Add(attribute);
				tNodeClass.Nodes.Add(tNodeProperty);
			}
			
			//Add the Method
			foreach(MethodInfo method in type.GetMethods())
			{
				// Property accessors are shown as attributes, and the methods every class gets from
				// object are left out.
				if (method.DeclaringType == typeof(object) || (method.IsSpecialName && (method.Name.StartsWith("get_") || method.Name.StartsWith("set_"))))
					continue;
				// GetMethods() with no flags yields public methods, inherited ones included. Each
				// method kept by the filter becomes an Operation node whose arguments keep the
				// parameter names and full type names.
				TreeNode tNodeMethod = new TreeNode();
				Operation operation = new Operation();
                if (method.IsPrivate)
					operation.Visibility = Visibity.Private;
				else
					operation.Visibility = Visibity.Protected;

                if (method.IsPublic)
					operation.Visibility = Visibity.Public;

				operation.Name = method.Name;
                operation.ReturnType = method.ReturnType.ToString();

				foreach(ParameterInfo parameter in method.GetParameters())
				{
					Argument argument = new Argument();
					argument.Name = parameter.Name;

					argument.Type = parameter.ParameterType.ToString();
					operation.Arguments.Add(argument);

				}

				tNodeMethod.Tag = operation;
				operation.TreeNode = tNodeMethod;
				element.ClassData.Operations.Add(operation);
				tNodeClass.Nodes.Add(tNodeMethod);
			
			}
            // Progress line in the shared output. Namespace and type name are joined with no dot,
            // so Foo in A.B logs "A.BFoo ....Complete!".
            Factory.GetFacorty().WriteLine(type.Namespace + type.Name + " ....Complete!");
			
			return tNodeClass;
		}

        /// <summary>
        /// 加载DLL
        /// </summary>
        /// <param name="path"></param>
        public void LoadAssembly(string path)
        {
            try
            {
                // Assembly.LoadFile takes an absolute path. Any failure is shown in an error box
                // and swallowed, and _asm keeps its previous value.
                _asm = Assembly.LoadFile(path);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message,"Error!",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            
        }
	}
}
