/*
 * Static helpers that read and change ItemRelation rows, each linking a left entity (type plus Id)
 * to a right item (type plus Id) with a direction and an IsRemoved flag. The loaders fill a
 * Parameters set, passing the enum types as their names and the Ids as Guids, and hand a named
 * query to EntityDao. Contains builds its own inline SQL instead. Insert checks Contains with
 * removed set to false before writing, and only after a write does it load the item's user Ids and
 * send a RelationInserted message through the relation dispatcher. The flag-setting Update
 * overloads write back only the rows whose IsRemoved differs, Delete and the six-argument Update
 * repeat over the three directions, and MoveSpecial inserts the new relation before deleting the
 * one under the original entity.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>
    /// Item聚合Relation操作的类
    /// </summary>
    public class ItemRelationOps
    {
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">实体名称</param>
        /// <param name="entityId">实体Id</param>
        /// <param name="itemType">项目名称</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, EntityType entityType, Guid entityId, ItemType itemType)
        {
            // Looks up relations by the left entity's type and Id and the right item's type. No
            // right Id, direction or removed flag is bound, so every item of that type tied to the
            // entity comes back. Update(access, entityType, entityId, itemType, isRemoved) relies
            // on this breadth.
            Parameters parameters = new Parameters();

            string query = Queries.ItemRelation.LoadAllByEntityTypeEntityIdItemType;
            parameters.Add("LeftType", entityType.ToString());
            parameters.Add("LeftId", entityId);
            parameters.Add("RightType", itemType.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">实体类型</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, EntityType entityType, ItemType itemType, Guid itemId)
        {
            // This is the right-side counterpart of the lookup above. It binds one specific item
            // plus the left entity type, but no LeftId, so relations from any entity of that type
            // to the item are returned.
            Parameters parameters = new Parameters();

            string query = Queries.ItemRelation.LoadAllByEntityTypeItemTypeItemId;
            parameters.Add("LeftType", entityType.ToString());
            parameters.Add("RightId", itemId);
            parameters.Add("RightType", itemType.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载Left指向为某个Entity，Right指向为某个项目的Relation
        /// </summary>
        /// <param name="access">数据库连接</param>
        /// <param name="entityType">Entity类型</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="direction">方向</param>
        /// <returns>集合</returns>
        public static IList<ItemRelation> LoadAll(Access access, EntityType entityType, ItemType itemType, Guid itemId, ItemDirection direction)
        {
            Parameters parameters = new Parameters();

            // Adds the direction, passed as the enum member's name, to the right-side lookup. Only
            // relations stored with that direction match.
            string query = Queries.ItemRelation.LoadAllByTypeAndIdAndDirection;
            parameters.Add("LeftType", entityType.ToString());
            parameters.Add("RightId", itemId);
            parameters.Add("RightType", itemType.ToString());
            parameters.Add("Direction", direction.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">实体类型</param>
        /// <param name="entityId">实体Id</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, EntityType entityType, Guid entityId, ItemType itemType, Guid itemId)
        {
            Parameters parameters = new Parameters();

            // All four keys are bound, but neither Direction nor IsRemoved is. The list can
            // therefore hold one row per direction and both live and removed rows for the same
            // pair.
            string query = Queries.ItemRelation.LoadAllByEntityTypeEntityIdItemTypeItemId;
            parameters.Add("LeftType", entityType.ToString());
            parameters.Add("LeftId", entityId);
            parameters.Add("RightType", itemType.ToString());
            parameters.Add("RightId", itemId);

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, ItemType itemType, Guid itemId)
        {
            Parameters parameters = new Parameters();

            // Only the item side is bound, so relations from every left entity type are returned.
            // Update(access, itemType, itemId, isRemoved) uses this to flag all relations of one
            // item at once.
            string query = Queries.ItemRelation.LoadAllByItemTypeItemId;
            parameters.Add("RightId", itemId);
            parameters.Add("RightType", itemType.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">实体名称</param>
        /// <param name="entityId">实体Id</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, EntityType entityType, Guid entityId)
        {
            Parameters parameters = new Parameters();

            // Binds only the left side, which returns every relation the entity holds, whatever
            // the item type, direction or removed state.
            string query = Queries.ItemRelation.LoadAllByEntity;
            parameters.Add("LeftId", entityId);
            parameters.Add("LeftType", entityType.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="userId">用户Id</param>
        /// <param name="itemType">项目名称</param>
        /// <param name="itemId">项目Id</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, Guid userId, ItemType itemType, Guid itemId)
        {
            Parameters parameters = new Parameters();

            string query = Queries.ItemRelation.LoadAllByItemTypeItemId;
            parameters.Add("UserId", userId);
            parameters.Add("RightId", itemId);
            parameters.Add("RightType", itemType.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="userId">用户Id</param>
        /// <param name="itemType">项目名称</param>
        /// <param name="itemId">项目Id</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAllShared(Access access, Guid userId, ItemType itemType, Guid itemId)
        {
            Parameters parameters = new Parameters();

            // Uses the shared-entity query with the user, the item Id and the item type name
            // bound.
            string query = Queries.ItemRelation.LoadAllSharedEntity;
            parameters.Add("UserId", userId);
            parameters.Add("RightId", itemId);
            parameters.Add("RightType", itemType.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载关系列表
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="itemType">项目名称</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="direction">方向</param>
        /// <returns>关系列表</returns>
        public static IList<ItemRelation> LoadAll(Access access, ItemType itemType, Guid itemId, ItemDirection direction)
        {
            Parameters parameters = new Parameters();

            // Binds the item side and the direction but no left entity type, so it matches
            // relations from any kind of entity.
            string query = Queries.ItemRelation.LoadAllByTypeAndId;
            parameters.Add("RightId", itemId);
            parameters.Add("RightType", itemType.ToString());
            parameters.Add("Direction", direction.ToString());

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="itemType">项目名称</param>
        /// <param name="itemId">项目Id</param>
        /// <returns>用户Id列表</returns>
        public static IList<Guid> LoadAllUserIds(Access access, ItemType itemType, Guid itemId)
        {
            // Returns bare Guids rather than relation objects, and Insert uses this list as the
            // recipients of its notification. The parameter names here are the lower-case itemType
            // and itemId, unlike the other lookups, so they have to match this query's
            // placeholders.
            string command = Queries.ItemRelation.LoadAllUserIdsByItem;
            Parameters parameters = new Parameters();

            parameters.Add("itemType", itemType.ToString());
            parameters.Add("itemId", itemId);

            return EntityDao.LoadAll<Guid>(access, command, parameters);
        }

        /// <summary>
        /// 是否包含
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">实体名称</param>
        /// <param name="entityId">实体Id</param>
        /// <param name="itemType">项目名称</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="direction">方向</param>
        /// <returns>是否存在</returns>
        public static bool Contains(Access access, EntityType entityType, Guid entityId, ItemType itemType, Guid itemId, ItemDirection direction)
        {
            Parameters parameters = new Parameters();

            parameters.Add("LeftType", entityType.ToString());
            parameters.Add("LeftId", entityId);
            parameters.Add("RightType", itemType.ToString());
            parameters.Add("RightId", itemId);
            parameters.Add("Direction", direction.ToString());

            // The select list echoes the bound values rather than reading columns; only the row
            // count is used. Any matching row gives true and zero rows give false. IsRemoved is
            // not filtered, so a soft-removed row also counts as present.
            string query = "Select @LeftType, @LeftId, @RightType, @RightId, @Direction From ItemRelation Where @LeftType = LeftType And @LeftId = LeftId And @RightType = RightType And @RightId = RightId And @Direction = Direction";

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters).Count != 0;
        }

        /// <summary>
        /// 是否包含
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">实体名称</param>
        /// <param name="entityId">实体Id</param>
        /// <param name="itemType">项目名称</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="direction">方向</param>
        /// <param name="removed">是否删除</param>
        /// <returns>是否存在</returns>
        public static bool Contains(Access access, EntityType entityType, Guid entityId, ItemType itemType, Guid itemId, ItemDirection direction, bool removed)
        {
            Parameters parameters = new Parameters();

            parameters.Add("LeftType", entityType.ToString());
            parameters.Add("LeftId", entityId);
            parameters.Add("RightType", itemType.ToString());
            parameters.Add("RightId", itemId);
            parameters.Add("Direction", direction.ToString());
            parameters.Add("IsRemoved", removed);

            // Adds IsRemoved to the filter. With removed set to false, soft-removed rows are
            // ignored, so a relation that exists only as a removed row counts as absent.
            string query = "Select @LeftType, @LeftId, @RightType, @RightId, @Direction, @Isremoved From ItemRelation Where @LeftType = LeftType And @LeftId = LeftId And @RightType = RightType And @RightId = RightId And @Direction = Direction And @IsRemoved = IsRemoved";

            return EntityDao<ItemRelation>.LoadAll(access, query, parameters).Count != 0;
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="relation">关系</param>
        public static void Insert(Access access, ItemRelation relation)
        {
            // Guard against duplicates: if a live row with the same left type, left Id, right
            // type, right Id and direction exists, nothing is written and no message is sent. For
            // example, inserting A→B LeftToRight twice writes and notifies once. Inserting A→B
            // Bothway after A→B LeftToRight writes a second row, because direction is part of the
            // check.
            if (!Contains(access, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Direction, false))
            {
                EntityDao<ItemRelation>.Insert(access, relation);

                Core.MessageType messageType = Core.MessageType.RelationInserted;
                // The dispatcher name is read from appSettings under the key held by
                // KnownDispatcher.RelationDispatcher. A missing entry gives null.
                string dispatcher = System.Configuration.ConfigurationManager.AppSettings[Message.Topic.KnownDispatcher.RelationDispatcher];
                // The recipients are the users tied to the right item, loaded through the same
                // access after the row has been written.
                IList<Guid> toUserIds = LoadAllUserIds(access, relation.RightType, relation.RightId);
                // The sender is the current user Id taken from the context header, not a field of
                // the relation.
                Guid fromUserId = Utils.Common.ContextHeader.GetHeader<Guid>(Util.Variables.UserId);
                // The Forward message carries the left entity, the right item type and a
                // one-element list holding the right Id.
                RelationMessage message = new RelationMessage(RelationMessageType.Forward, new Entity(relation.LeftType, relation.LeftId), relation.RightType, new List<Guid> { relation.RightId }, fromUserId);
                // The topic joins two formatted parts: first the message type with the left entity
                // type, then the left Id with the right item type.
                string topic = string.Format(Resource.ItemRelationOps.TopicFormat, messageType, relation.LeftType) + string.Format(Resource.ItemRelationOps.SpecialItemTopicFormat, relation.LeftId, relation.RightType);
                Core.MessageEventArgs e = new Core.MessageEventArgs(messageType, message) { ToUserIds = toUserIds };

                // The message is reached only when the insert call above returns normally. If the
                // insert throws, no message goes out.
                Message.Delegate.ProcessMessage.SendMessage(dispatcher, topic, e);
            }
        }

        /// <summary>
        /// MoveSpecial
        /// </summary>
        /// <param name="access">数据库连接</param>
        /// <param name="newRelation">新建Relation</param>
        /// <param name="originalEntity">原始Entity</param>
        public static void MoveSpecial(Access access, ItemRelation newRelation, Entity originalEntity)
        {
            // The new relation is inserted before the old one is removed. If the new one already
            // exists as a live row, Insert skips it and sends nothing, yet the old relation is
            // still deleted.
            Insert(access, newRelation);

            // The old relation takes its left side from originalEntity and copies the right type,
            // right Id and direction from the new one. Only the old row with that same direction
            // is removed; rows in other directions stay.
            ItemRelation oldRelation = new ItemRelation(originalEntity.EntityType, originalEntity.Id, newRelation.RightType, newRelation.RightId, newRelation.Direction);

            // Delete loads the row first, so if the original entity never had this relation, the
            // call does nothing.
            Delete(access, oldRelation.LeftType, oldRelation.LeftId, oldRelation.RightType, oldRelation.RightId, oldRelation.Direction);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="relations">关系列表</param>
        public static void Insert(Access access, IList<ItemRelation> relations)
        {
            // Each relation goes through the single-relation Insert, so each one is
            // duplicate-checked and notified separately. An empty list does nothing.
            foreach (ItemRelation relation in relations)
            {
                Insert(access, relation);
            }
        }

        /// <summary>
        /// MoveSpecial
        /// </summary>
        /// <param name="access">数据库连接</param>
        /// <param name="relations">新建Relation</param>
        /// <param name="originalEntity">原始Entity</param>
        public static void MoveSpecial(Access access, IList<ItemRelation> relations, Entity originalEntity)
        {
            // Every relation in the list is moved away from the same originalEntity, one insert
            // and one delete per relation.
            foreach (ItemRelation relation in relations)
            {
                MoveSpecial(access, relation, originalEntity);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">Entity类型</param>
        /// <param name="entityId">Entity的Id</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="isRemoved">是否Remove</param>
        public static void Update(Access access, EntityType entityType, Guid entityId, ItemType itemType, bool isRemoved)
        {
            // Loads by left entity and item type, then applies the flag to each row found. An
            // empty result makes this a no-op.
            IList<ItemRelation> itemRelations = LoadAll(access, entityType, entityId, itemType);

            Update(access, itemRelations, isRemoved);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="isRemoved">是否Remove</param>
        public static void Update(Access access, ItemType itemType, Guid itemId, bool isRemoved)
        {
            // Covers every relation pointing at the item, from any left entity type and in any
            // direction.
            IList<ItemRelation> itemRelations = LoadAll(access, itemType, itemId);

            Update(access, itemRelations, isRemoved);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">Entity类型</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="isRemoved">是否Remove</param>
        public static void Update(Access access, EntityType entityType, ItemType itemType, Guid itemId, bool isRemoved)
        {
            // Flags every relation from entities of the given type to this one item, whatever
            // their left Id.
            IList<ItemRelation> itemRelations = LoadAll(access, entityType, itemType, itemId);

            Update(access, itemRelations, isRemoved);
        }

        /// <summary>
        /// 更新Relation的状态
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">Entity类型</param>
        /// <param name="entityId">Entity的Id</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="direction">方向</param>
        /// <param name="isRemoved">是否Remove</param>
        public static void Update(Access access, EntityType entityType, Guid entityId, ItemType itemType, Guid itemId, ItemDirection direction, bool isRemoved)
        {
            // Fetches the single relation that matches all five keys, direction included.
            ItemRelation itemRelation = ItemRelationBase.Load(access, entityType, entityId, itemType, itemId, direction);

            // If no such relation exists, nothing is created; the call just does nothing.
            if (itemRelation != null)
            {
                // Writes only when the flag actually changes, so a repeated call costs one lookup
                // and no update.
                if (itemRelation.IsRemoved != isRemoved)
                {
                    itemRelation.IsRemoved = isRemoved;

                    EntityDao<ItemRelation>.Update(access, itemRelation);
                }
            }
        }

        /// <summary>
        /// 更新Relation的状态
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="entityType">Entity类型</param>
        /// <param name="entityId">Entity的Id</param>
        /// <param name="itemType">项目类型</param>
        /// <param name="itemId">项目Id</param>
        /// <param name="isRemoved">是否Remove</param>
        public static void Update(Access access, EntityType entityType, Guid entityId, ItemType itemType, Guid itemId, bool isRemoved)
        {
            // Applies the flag to each of the three directions in turn. A direction with no stored
            // row is skipped by the null check in the overload above.
            Update(access, entityType, entityId, itemType, itemId, ItemDirection.LeftToRight, isRemoved);
            Update(access, entityType, entityId, itemType, itemId, ItemDirection.RightToLeft, isRemoved);
            Update(access, entityType, entityId, itemType, itemId, ItemDirection.Bothway, isRemoved);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="itemRelations">关系列表</param>
        public static void Update(Access access, IList<ItemRelation> itemRelations)
        {
            // Writes every relation exactly as given, with no change check, unlike the overload
            // that takes isRemoved.
            foreach (ItemRelation itemRelation in itemRelations)
            {
                EntityDao<ItemRelation>.Update(access, itemRelation);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="itemRelations">关系列表</param>
        /// <param name="isRemoved">是否Remove</param>
        public static void Update(Access access, IList<ItemRelation> itemRelations, bool isRemoved)
        {
            foreach (ItemRelation itemRelation in itemRelations)
            {
                // For example, with three loaded relations of which one is already removed,
                // calling with true updates the other two and leaves the third untouched.
                if (itemRelation.IsRemoved != isRemoved)
                {
                    itemRelation.IsRemoved = isRemoved;

                    EntityDao<ItemRelation>.Update(access, itemRelation);
                }
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="leftType">左边类型</param>
        /// <param name="leftId">左边id</param>
        /// <param name="rightType">右边类型</param>
        /// <param name="rightId">右边Id</param>
        public static void Delete(Access access, EntityType leftType, Guid leftId, ItemType rightType, Guid rightId)
        {
            // Removes the pair in all three directions. Each call is independent, so a direction
            // with no row simply does nothing.
            Delete(access, leftType, leftId, rightType, rightId, ItemDirection.LeftToRight);
            Delete(access, leftType, leftId, rightType, rightId, ItemDirection.RightToLeft);
            Delete(access, leftType, leftId, rightType, rightId, ItemDirection.Bothway);
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="access">数据库入口</param>
        /// <param name="leftType">左边类型</param>
        /// <param name="leftId">左边id</param>
        /// <param name="rightType">右边类型</param>
        /// <param name="rightId">右边id</param>
        /// <param name="direction">方向</param>
        public static void Delete(Access access, EntityType leftType, Guid leftId, ItemType rightType, Guid rightId, ItemDirection direction)
        {
            // The relation is loaded first and the loaded object is deleted, so a missing row is
            // silently ignored. IsRemoved is not passed to the lookup.
            ItemRelation itemRelation = ItemRelationBase.Load(access, leftType, leftId, rightType, rightId, direction);

            if (itemRelation != null)
            {
                EntityDao<ItemRelation>.Delete(access, itemRelation);
            }
        }
    }
}
