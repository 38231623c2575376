/*
 * The kinds of item that item relations and item flags refer to.
 */
namespace PELDEBEX.ServerCluster.Object
{
	public enum ItemType
	{
		Document,
		Task
	}
}
