/*
 * Loads one ItemRelation joining an entity on the left to an item on the right in a given
 * direction, through the inherited EntityDao Load with named parameters.
 */
using System;

using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Common
{
    public class ItemRelationBase : EntityDao<ItemRelation>
    {
        public static ItemRelation Load(Access access, EntityType leftType, Guid leftId, ItemType rightType, Guid rightId, ItemDirection direction)
        {
            var query = Queries.ItemRelation.Load;

            var parameters = new Parameters();
            parameters.Add("left_type", leftType.ToString());
            parameters.Add("left_id", leftId);
            parameters.Add("right_type", rightType.ToString());
            parameters.Add("right_id", rightId);
            // As with the type arguments, the direction enum is sent as its name.
            parameters.Add("item_direction", direction.ToString());

            return Load(access, query, parameters);
        }
    }
}
