/*
 * Gives MSWordField records the generic EntityDao data access and adds nothing of its own.
 */
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
    public class MSWordFieldBase : EntityDao<MSWordField>
    {
    }
}
