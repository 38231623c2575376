/*
 * The kinds of relation between two entities, written by their names.
 */
namespace PELDEBEX.ServerCluster.Relation
{
	public enum EntityRelationType
	{
		Administrative,
		Business,
		Membership,
		Logical
	}
}
