using System;
using System.Collections.Generic;
using System.Xml;
using Unity.XmlDoc;
using Unity.XmlDoc.Filter.Common;

namespace Unity.XmlDoc.FindMissingDocs
{
	/// <summary>
	/// Class file for FindMissingDocs
	/// Provides an API for documentation verification of type within a project
	/// </summary>
	public static class FindMissingDocs
	{
		public static List<DocError> ComputeErrorsForTypesIn(string rootPath, string[] excludedPaths, string[] defines, IFilterProvider filter = null)
		{
			// A null filter becomes a PassThroughFilter; null paths and defines become empty
			// arrays below.
			if (filter == null)
			{
				filter = new PassThroughFilter();
			}
			// XMLDocHandler is the entrypoint to the XMLDocumentation generator library
			// Initialize this object, and have it process a specified directory, a set of defines
			// and exclude certain dirs
			var docHandler = new XMLDocHandler(new CompilationParameters(rootPath ?? ".", excludedPaths ?? new string[] { }, defines ?? new string[] { }, new string[] { }, false), filter);

			// Give me the Types xml, please
			string TypeXml = docHandler.GetTypesXml();

			// Take that massive string and convert it to an Xml doc
			XmlDocument TypeXmlDoc = new XmlDocument();
			TypeXmlDoc.LoadXml(TypeXml);

			// Prepare a List<DocError> to hold our results
			var DocErrors = new List<DocError>();

			// Declared outside the loop and filled through ref by each GetTypeDocumentation call;
			// AddRange copies its items before the next type reuses it.
			List<DocError> typeErrors = null;
			// Read through the Xml
			foreach (XmlNode typenode in TypeXmlDoc.SelectNodes("//type"))
			{
				// Every type node needs an id child, or SelectSingleNode returns null and this
				// line throws.
				string typeid = typenode.SelectSingleNode("id").InnerText;
				var pathNodes = typenode.SelectNodes("relativeFilePaths/path");
				var paths = new List<string>();
				foreach (XmlNode pathNode in pathNodes)
				{
					paths.Add(pathNode.InnerText);
				}

				// for each type, give it fodder and find out whether or not there are problems, provide the list of errors
				try
				{
					docHandler.GetTypeDocumentation(typeid, paths.ToArray(), ref typeErrors);
				}
				catch
				{
					Console.Error.WriteLine("Exception thrown while processing type [" + typeid + "] for paths [" + String.Join(", ", paths) + "]. Rethrowing...");
					// Bare throw keeps the original stack trace, so one failing type aborts the
					// whole run and no partial list is returned.
					throw;
				}

				// add our found errors to the List
				DocErrors.AddRange(typeErrors);
			}

			return DocErrors;
		}
	}
}
