/*
 * Writes a C# source to a temporary file and loads it, with a fresh canvas active on the shared
 * Factory, through either the factory's reader or UML.Code.CodeGenerate's LoadFile; the tests then
 * check the class tree under the root, the shells on the canvas and the captured console text.
 */
using System;
using System.IO;
using System.Windows.Forms;

using UML.Core.Control;
using UML.Core.Data;
using UML.Core.Element;
using UML.Core.Workbench;
using UML.Core.Workbench.GraphWidget;
using Xunit;

using CodeFactory = UML.Code.CodeFactory;
using LanguageSorts = UML.Code.LanguageSorts;

namespace UML.CodeTests
{
	/// <summary>
	/// Both tests set the shared Factory's canvas and read its output, so they stay in one class.
	/// </summary>
	public class CodeConverseTests
	{
		/// <summary>
		/// The commented-out Ghost class is expected to yield no node, so only Account, Ledger and
		/// Brace appear.
		/// </summary>
		private const string Source = @"// class Ghost { }
public class Account
{
	private int _balance;

	protected Account(int start)
	{
		_balance = start;
	}

	public int Balance
	{
		get { return _balance; }
		set { _balance = value; }
	}

	public bool Transfer(Account target, int amount)
	{
		if (amount > 0)
		{
			_balance -= amount;
		}
		return true;
	}
}

class Ledger
{
	public void Post(Account account)
	{
	}

	public void Close()
	{
	}
}

class Brace
{
	public string Open(int depth)
	{
		return ""{"";
	}
}
";

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with an empty root, a
		/// new canvas and empty captured output.
		/// </summary>
		private TreeNode _root = new TreeNode();
		private CanVas _canVas = new CanVas();
		private StringWriter _output = new StringWriter();

		private void Load(string path, bool older)
		{
			_root.Nodes.Add(_canVas.CanvasData.TreeNode);
			Factory.GetFacorty().ActiveCanVas = _canVas;
			CodeFactory factory = new CodeFactory();
			factory.CurrentLanguage = LanguageSorts.Csharp;
			TextWriter console = Console.Out;
			// Output is captured only around the read and restored in finally, so a throwing read
			// leaves later output unaffected.
			Console.SetOut(_output);
			try
			{
				if (older)
					new UML.Code.CodeGenerate().LoadFile(path);
				else
					factory.GetCodeConverse().LoadFile(path);
			}
			finally
			{
				Console.SetOut(console);
			}
		}

		private static string Names(TreeNodeCollection nodes)
		{
			string names = "";
			foreach (TreeNode node in nodes)
				names += node.Text + ";";
			return names;
		}

		private void LoadSource(bool older)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, Source);
			try
			{
				Load(path, older);
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Parameterless methods are read, and a class whose braces never balance keeps its own members.
		/// </summary>
		private void AssertMembers()
		{
			// The leading empty entry is the canvas's own tree node, whose text is not set here;
			// the classes follow it in source order.
			Assert.Equal(";Account;Ledger;Brace;", Names(_root.Nodes));
			// The constructor comes first as an operation named after the class, then Transfer,
			// then the Balance property; the _balance field gets no node.
			Assert.Equal("Account;Transfer;Balance;", Names(_root.Nodes[1].Nodes));
			Assert.Equal("Post;Close;", Names(_root.Nodes[2].Nodes));
			Assert.Equal("Open;", Names(_root.Nodes[3].Nodes));
		}

		[Fact]
		public void SourceClassesGoOnTheActiveCanvas()
		{
			LoadSource(false);

			AssertMembers();
			Assert.Equal(3, _canVas.CanvasData.ShellList.Count);
			foreach (ElementShell shell in _canVas.CanvasData.ShellList)
			{
				Assert.Equal(new System.Drawing.Point(100, 100), shell.Location);
				Assert.Same(_canVas, shell.CanVas);
			}
			Assert.Single(((Class)_root.Nodes[2].Tag).ShellList);

			Operation constructor = (Operation)_root.Nodes[1].Nodes[0].Tag;
			Assert.Equal(Visibity.Protected, constructor.Visibility);
			Operation transfer = (Operation)_root.Nodes[1].Nodes[1].Tag;
			Assert.Equal("bool", transfer.ReturnType);
			Assert.Equal("target", ((Argument)transfer.Arguments[0]).Name);
			Assert.Equal("amount", ((Argument)transfer.Arguments[1]).Name);
			Assert.Equal(2, transfer.Arguments.Count);
			// The reader is expected to echo the whole source text to the console.
			Assert.Contains(Source, _output.ToString());
		}

		[Fact]
		public void OlderReaderReadsTheSameMembers()
		{
			LoadSource(true);

			AssertMembers();
		}

		[Fact]
		public void MissingFileAddsNothing()
		{
			string path = Path.Combine(Path.GetTempPath(), "no-such-source.cs");

			Load(path, false);

			// The file is expected to be absent; the reader reports it on the console without
			// throwing, and the root keeps only the canvas node.
			Assert.Contains("The " + path + " File not exist", _output.ToString());
			Assert.Single(_root.Nodes);
			Assert.Empty(_canVas.CanvasData.ShellList);
		}
	}
}
