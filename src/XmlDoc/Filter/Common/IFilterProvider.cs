/*
 * Decides by documentation comment id which symbols get checked; PassThroughFilter includes every
 * id.
 */
namespace Unity.XmlDoc.Filter.Common
{
	public interface IFilterProvider
	{
		bool Include(string id);
	}

	public class PassThroughFilter : IFilterProvider
	{
		public bool Include(string id) => true;
	}
}
