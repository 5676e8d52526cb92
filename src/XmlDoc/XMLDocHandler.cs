/*
 * Builds a Roslyn compilation from the .cs files under a root folder and finds visible API that
 * lacks doc comments. GetTypesXml lists each counted type with the relative paths of its declaring
 * files. GetTypeDocumentation takes one of those type ids and reports the type and its counted
 * members that have no doc comment, keeping only those declared in the given paths.
 */
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Unity.XmlDoc.Filter.Common;

namespace Unity.XmlDoc
{
	public record CompilationParameters(string RootPath, string[] ExcludedPaths, string[] Defines, string[] References, bool AllowUnsafe);

	public record DocError(string Id, string Path);

	public class XMLDocHandler(CompilationParameters parameters, IFilterProvider filter)
	{
		/// <summary>
		/// Folders are excluded by full-path prefix. The Defines act as preprocessor symbols, so
		/// code inside #if blocks is compiled only when its symbol is given. Trees carry paths
		/// relative to the root, which is the form that paths and the XML use.
		/// </summary>
		readonly CSharpCompilation compilation = CSharpCompilation.Create("Docs", Directory.GetFiles(parameters.RootPath, "*.cs", SearchOption.AllDirectories)
			.Where(file => !parameters.ExcludedPaths.Any(path => Path.GetFullPath(file).StartsWith(Path.GetFullPath(Path.Combine(parameters.RootPath, path)))))
			.Select(file => CSharpSyntaxTree.ParseText(File.ReadAllText(file), new CSharpParseOptions(preprocessorSymbols: parameters.Defines), Path.GetRelativePath(parameters.RootPath, file))),
			Directory.GetFiles(Path.GetDirectoryName(typeof(object).Assembly.Location), "*.dll").Concat(parameters.References).Select(path => MetadataReference.CreateFromFile(path)));

		/// <summary>
		/// Visibility is inherited: a public Inner nested in internal Hidden fails because its
		/// container fails.
		/// </summary>
		bool Counts(ISymbol symbol) => symbol.DeclaredAccessibility is Accessibility.Public or Accessibility.Protected or Accessibility.ProtectedOrInternal
			&& !symbol.IsImplicitlyDeclared && filter.Include(symbol.GetDocumentationCommentId()) && (symbol.ContainingType == null || Counts(symbol.ContainingType));

		public string GetTypesXml() => new XElement("types", compilation.GetSymbolsWithName(name => true, SymbolFilter.Type).Where(Counts)
			.Select(type => new XElement("type", new XElement("id", type.GetDocumentationCommentId()),
				new XElement("relativeFilePaths", type.Locations.Select(location => new XElement("path", location.SourceTree.FilePath)))))).ToString();

		public void GetTypeDocumentation(string typeId, string[] paths, ref List<DocError> errors)
		{
			var type = (ITypeSymbol)DocumentationCommentId.GetFirstSymbolForDeclarationId(typeId, compilation);
			// Nested types and accessors are skipped. A partial type's error takes its first
			// location found in paths, such as A.cs for Size, and it is dropped if none match.
			errors = type.GetMembers().Where(member => member is not ITypeSymbol and not IMethodSymbol { AssociatedSymbol: not null } && Counts(member)).Prepend(type)
				.Where(symbol => symbol.GetDocumentationCommentXml() == "")
				.Select(symbol => new DocError(symbol.GetDocumentationCommentId(), symbol.Locations.Select(location => location.SourceTree.FilePath).FirstOrDefault(paths.Contains)))
				.Where(error => error.Path != null).ToList();
		}
	}
}
