namespace Unity.XmlDoc.Filter.Common
{
	/// <summary>Picks the documentation ids to check</summary>
	public interface IFilterProvider
	{
		bool Include(string id);
	}

	public class PassThroughFilter : IFilterProvider
	{
		public bool Include(string id) => true;
	}
}
