/*
 * The kinds of message sent; the only kind is a relation insertion.
 */
namespace PELDEBEX.ServerCluster.Core
{
	public enum MessageType
	{
		RelationInserted
	}
}
