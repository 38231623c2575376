/*
 * Specializes EntityDao for BinaryFile entities without adding any members of its own.
 */
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Common
{
	public class BinaryFileBase : EntityDao<BinaryFile>
	{
		public BinaryFileBase()
		{
		}
	}
}
