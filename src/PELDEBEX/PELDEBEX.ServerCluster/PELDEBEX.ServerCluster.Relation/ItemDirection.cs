/*
 * The direction of an item relation or an item flag, written by its name.
 */
namespace PELDEBEX.ServerCluster.Relation
{
	public enum ItemDirection
	{
		LeftToRight,
		RightToLeft,
		Bothway
	}
}
