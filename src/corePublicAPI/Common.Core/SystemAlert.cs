/*
 * A stored model with only the base Id, creation time and removal flag.
 */
using PELDEBEX.ServerCluster.Data;

namespace PELDEBEX.ServerCluster.Common
{
    public class SystemAlert : ModelBase
    {
    }
}
