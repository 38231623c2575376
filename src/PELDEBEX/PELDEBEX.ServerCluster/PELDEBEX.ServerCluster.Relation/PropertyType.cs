/*
 * The kinds of property that a property relation's right side names.
 */
namespace PELDEBEX.ServerCluster.Relation
{
	public enum PropertyType
	{
		Label,
		Status
	}
}
