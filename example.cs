/*
 * Prints each error found for the first argument and the remaining arguments.
 */
#:project src
using Unity.XmlDoc.FindMissingDocs;

foreach (var error in FindMissingDocs.ComputeErrorsForTypesIn(args[0], args[1..], null))
{
	Console.WriteLine(error);
}
