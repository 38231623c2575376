/*
 * Gives SystemAlert generic EntityDao data access and declares an Ops class with no members.
 */
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
    public class SystemAlertBase : EntityDao<SystemAlert>
    {
    }

    public class SystemAlertOps
    {
    }
}
