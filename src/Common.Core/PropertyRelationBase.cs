/*
 * Data access for PropertyRelation rows, each linking a left entity to a right property by type
 * and Id, built on EntityDao<PropertyRelation>. Load binds the four keys to a named query and
 * returns the matching relation. Insert builds a relation from the keys and passes it to the
 * inherited insert without any existence check. Update loads the relation and writes it back only
 * when its IsRemoved flag differs from the requested value.
 */
using System;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>
    /// PropertyRelation的Base类
    /// </summary>
    public class PropertyRelationBase : EntityDao<PropertyRelation>
    {
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库连接</param>
        /// <param name="leftType">左边类型</param>
        /// <param name="leftId">左边id</param>
        /// <param name="rightType">右边类型</param>
        /// <param name="rightId">右边id</param>
        /// <returns>关系</returns>
        public static PropertyRelation Load(Access access, EntityType leftType, Guid leftId, PropertyType rightType, Guid rightId)
        {
            // The enum types are bound as their member names and the Ids as Guids, matching the
            // way ItemRelation lookups bind them.
            string command = Queries.PropertyRelation.Load;
            Parameters parameters = new Parameters();

            parameters.Add("LeftType", leftType.ToString());
            parameters.Add("LeftId", leftId);
            parameters.Add("RightType", rightType.ToString());
            parameters.Add("RightId", rightId);

            access.Query(command, parameters);

            return EntityDao<PropertyRelation>.Load(access, command, parameters);
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <param name="access">数据库连接</param>
        /// <param name="leftType">左边类型</param>
        /// <param name="leftId">左边id</param>
        /// <param name="rightType">右边类型</param>
        /// <param name="rightId">右边id</param>
        public static void Insert(Access access, EntityType leftType, Guid leftId, PropertyType rightType, Guid rightId)
        {
            // IsRemoved is not set in the initializer, so the new relation keeps whatever default
            // PropertyRelation gives it.
            PropertyRelation relation = new PropertyRelation
            {
                LeftId = leftId,
                LeftType = leftType,
                RightId = rightId,
                RightType = rightType,
            };

            // Resolves to the inherited EntityDao<PropertyRelation>.Insert. Calling this twice
            // with the same keys asks for two inserts.
            Insert(access, relation);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="leftType">左边类型</param>
        /// <param name="leftId">左边Id</param>
        /// <param name="rightType">右边类型</param>
        /// <param name="rightId">右边Id</param>
        /// <param name="removed">是否删除</param>
        public static void Update(Database.Access access, EntityType leftType, Guid leftId, PropertyType rightType, Guid rightId, bool removed)
        {
            PropertyRelation relation = Load(access, leftType, leftId, rightType, rightId);

            // A missing relation makes this a no-op; Update never creates one.
            if (relation != null)
            {
                // Writes only on an actual change. For example, asking for removed true on a row
                // already flagged true costs one load and no write.
                if (relation.IsRemoved != removed)
                {
                    relation.IsRemoved = removed;

                    EntityDao<PropertyRelation>.Update(access, relation);
                }
            }
        }
    }
}
