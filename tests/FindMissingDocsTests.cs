/*
 * Checks, on three small files in a fresh temp folder, that exactly the expected undocumented
 * members are reported.
 */
#:package xunit.v3@3.2.2
#:project ../src
using Unity.XmlDoc;
using Unity.XmlDoc.Filter.Common;
using Unity.XmlDoc.FindMissingDocs;
using Xunit;

public class ComputeErrorsTests : IFilterProvider
{
	public bool Include(string id) => id != "M:Tool.Skip";

	[Fact]
	public void ListsUndocumented()
	{
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		File.WriteAllText("A.cs", "/// W\npublic partial class Tool { public int Size { get; set; } internal class Hidden { public class Inner { } } public void Skip() { } }");
		File.WriteAllText("B.cs", "using System;\npublic partial class Tool {\n#if X\npublic void Draw(Uri u) { }\n#endif\n}\npublic class Gadget { }");
		File.WriteAllText("C.cs", "public class Legacy { }");
		// Draw counts only under define X, Include drops Skip, Tool carries a doc comment, and
		// Legacy is not expected.
		Assert.Equal<DocError>([new("M:Tool.Draw(System.Uri)", "B.cs"), new("P:Tool.Size", "A.cs"), new("T:Gadget", "B.cs")], FindMissingDocs.ComputeErrorsForTypesIn(null, ["C.cs"], ["X"], this).OrderBy(error => error.Id));
	}
}
