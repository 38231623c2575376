/*
 * The kinds of entity that a relation's side can name.
 */
namespace PELDEBEX.ServerCluster.Object
{
	public enum EntityType
	{
		Administrator,
		Article,
		Category,
		Company,
		Contact,
		File,
		Product,
		Project,
		Tags,
		TreeNode
	}
}
