/*
 * Static helpers that read, add, change and remove relation records linking a left entity to a
 * right entity by type, id and relation type. Each read builds a Database.Parameters set, with
 * enum values as strings and Guids as they are, and runs a named query from Queries.EntityRelation
 * through EntityDao on the caller's Database.Access. The bulk delete methods first load the
 * matching relations with a query, then hand that list to Delete, which removes each one by its
 * Id. MoveLinkParticipant combines the key-based Delete with an EntityDao insert, old record
 * first.
 */
namespace PELDEBEX.ServerCluster.Common
{
    using PELDEBEX.ServerCluster.Database;
    using PELDEBEX.ServerCluster.Object;
    using PELDEBEX.ServerCluster.Relation;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    //--------------------------------------------------------------------------------//
    [SuppressMessage("Style", "IDE1006:命名样式", Justification = "<挂起>")]
    public class EntityRelationOps
    {
        //----------------------------------------------------------------------------//
        public static IList<EntityRelation> LoadAllBusinessRelations(Database.Access access, System.Guid userId)
        {
            // The user id is the only value bound here, so any narrowing to business relations
            // comes from the named query itself.
            Parameters parameters = new();
            parameters.Add("userId", userId);

            return EntityDao<EntityRelation>.LoadAll(access, Queries.EntityRelation.LoadAllBusinessRelationsByUserId, parameters, 120);
        }

        //----------------------------------------------------------------------------//
        public static IList<System.Guid> LoadAllIds(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, EntityRelationType type)
        {
            Database.Parameters parameters = new();
            // Enum values are bound by name through ToString, not by numeric value, while Guids
            // are bound directly.
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());

            // Asks EntityDao for plain Guid values rather than EntityRelation objects, so callers
            // get ids only.
            return EntityDao.LoadAll<System.Guid>(access, Queries.EntityRelation.LoadAllIds, parameters, 120);
        }

        //----------------------------------------------------------------------------//
        public static IList<Entity> LoadAllEntities(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityRelationType type)
        {
            // No right type is bound here, so the query sees only the left side and the relation
            // type.
            Database.Parameters parameters = new();
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("type", type.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("type", type.ToString());

            // Returns Entity objects rather than relation records, read through the
            // LoadAllEntities query.
            return EntityDao.LoadAll<Entity>(access, Queries.EntityRelation.LoadAllEntities, parameters, 120);
        }

        //----------------------------------------------------------------------------//
        public static IList<EntityRelation> LoadAllRelations(
            Database.Access access,
            EntityType leftType, EntityType rightType, EntityRelationType type)
        {
            // This overload binds no entity id, only the two types and the relation type, and uses
            // the LoadByType query; the overload below adds leftId and uses LoadAllRelations.
            Database.Parameters parameters = new();
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());

            // Uses the generic-class form EntityDao<EntityRelation>.LoadAll, while the next
            // overload uses the generic-method form EntityDao.LoadAll<EntityRelation>.
            return EntityDao<EntityRelation>.LoadAll(access, Queries.EntityRelation.LoadByType, parameters, 120);
        }

        //----------------------------------------------------------------------------//
        public static IList<EntityRelation> LoadAllRelations(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, EntityRelationType type)
        {
            Database.Parameters parameters = new();
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());

            return EntityDao.LoadAll<EntityRelation>(access, Queries.EntityRelation.LoadAllRelations, parameters, 120);
        }

        //------------------------------------------------------------------------//
        public static bool Contains(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, System.Guid rightId, EntityRelationType type)
        {
            // All five key values are bound, so the query is given one exact left-right pair of
            // one relation type.
            Database.Parameters parameters = new();
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("rightId", rightId);
            parameters.Add("type", type.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("rightId", rightId);
            parameters.Add("type", type.ToString());

            // Existence is decided by the size of the returned list: an empty list gives false,
            // and one or more rows give true.
            return EntityDao.LoadAll<System.Guid>(access, Queries.EntityRelation.LoadIdByTypeAndId, parameters, 120).Count != 0;
        }

        //----------------------------------------------------------------------------//
        public static void Insert(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, System.Guid rightId, EntityRelationType type)
        {
            // The relation is built by NewEntityRelation and its own properties are passed on, so
            // whatever that factory sets for the five fields is what gets written, not the raw
            // arguments.
            EntityRelation relation = EntityRelationBase.NewEntityRelation(leftType, leftId, rightType, rightId, type);

            EntityRelationBase.Insert(access, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Type);
        }

        //------------------------------------------------------------------------//
        public static void Insert(Database.Access access, IList<EntityRelation> relations)
        {
            // Each relation is inserted by its own call on the same access. An empty list inserts
            // nothing, and a throw stops the loop, so later relations in the list are not
            // inserted.
            foreach (EntityRelation relation in relations)
            {
                EntityRelationBase.Insert(access, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Type);
            }
        }

        //----------------------------------------------------------------------------//
        public static void Update(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, System.Guid rightId, EntityRelationType type, bool removed)
        {
            // Unlike Insert, this builds the relation with the constructor directly and sets
            // IsRemoved from the flag before passing the fields on.
            EntityRelation relation = new(leftType, leftId, rightType, rightId, type) { IsRemoved = removed };

            EntityRelationBase.Update(access, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Type, relation.IsRemoved);
        }

        //------------------------------------------------------------------------//
        public static void Update(Database.Access access, IList<EntityRelation> relations)
        {
            // Each relation's own IsRemoved value is passed, so callers set that flag on every
            // item before calling.
            foreach (EntityRelation relation in relations)
            {
                EntityRelationBase.Update(access, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Type, relation.IsRemoved);
            }
        }

        //------------------------------------------------------------------------//
        public static void MoveLinkParticipant(Database.Access access, EntityRelation oldRelation, EntityRelation newRelation)
        {
            // The old record is deleted before the new one is inserted. Delete finds it by its
            // five key fields, not by oldRelation.Id.
            Delete(access, oldRelation.LeftType, oldRelation.LeftId, oldRelation.RightType, oldRelation.RightId, oldRelation.Type);

            // Whatever EntityDao.Insert returns is discarded, so the caller gets nothing back
            // about the new record.
            _ = EntityDao<EntityRelation>.Insert(access, newRelation);
        }

        //----------------------------------------------------------------------------//
        public static void Delete(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, System.Guid rightId, EntityRelationType type)
        {
            // The record is loaded by its key fields first, so the loaded object, not one built
            // from the arguments, is what EntityDao deletes.
            EntityRelation relation = EntityRelationBase.Load(access, leftType, leftId, rightType, rightId, type);

            _ = EntityDao<EntityRelation>.Delete(access, relation);
        }

        //------------------------------------------------------------------------//
        public static void Delete(Database.Access access, IList<EntityRelation> relations)
        {
            // This list overload deletes by each relation's Id alone, so the other fields of the
            // passed objects are not used.
            foreach (EntityRelation relation in relations)
            {
                _ = EntityDao<EntityRelation>.Delete(access, relation.Id);
            }
        }

        //------------------------------------------------------------------------//
        public static void DeleteAllEntities(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityType rightType, EntityRelationType type)
        {
            // This DeleteAllEntities overload also binds the right type and runs the
            // LoadAllEntityByRightType query; the next overload omits it.
            Parameters parameters = new();
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("rightType", rightType.ToString());
            parameters.Add("type", type.ToString());

            // The matching relations are loaded in full first and then removed one by one through
            // Delete(access, relations). An empty result deletes nothing.
            IList<EntityRelation> relations = EntityDao<EntityRelation>.LoadAll(access, Queries.EntityRelation.LoadAllEntityByRightType, parameters, 120);

            Delete(access, relations);
        }

        //----------------------------------------------------------------------------//
        public static void DeleteAllEntities(
            Database.Access access,
            EntityType leftType, System.Guid leftId, EntityRelationType type)
        {
            // Without a right type, the LoadAllEntity query runs with only the left side and the
            // relation type bound.
            Parameters parameters = new();
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("type", type.ToString());
            parameters.Add("leftType", leftType.ToString());
            parameters.Add("leftId", leftId);
            parameters.Add("type", type.ToString());

            IList<EntityRelation> relations = EntityDao<EntityRelation>.LoadAll(access, Queries.EntityRelation.LoadAllEntity, parameters, 120);

            Delete(access, relations);
        }

        //------------------------------------------------------------------------//
        public static void DeleteAllBusinessRelations(Database.Access access, EntityType type, System.Guid id)
        {
            Parameters parameters = new();
            string sql = Queries.EntityRelation.LoadAllBusinessRelationsByTypeAndId;

            // Unlike the left-right methods, these bind a single entity type and id under the
            // entityType and entityId names.
            parameters.Add("entityType", type.ToString());
            parameters.Add("entityId", id);

            // The user id is not a parameter of this method. It is read from the current context
            // header under Util.Variables.UserId, so the relations removed depend on the user in
            // that header.
            parameters.Add("userId", Utils.Common.ContextHeader.GetHeader<System.Guid>(Util.Variables.UserId));

            IList<EntityRelation> relations = EntityDao<EntityRelation>.LoadAll(access, sql, parameters, 120);

            Delete(access, relations);
        }

        //------------------------------------------------------------------------//
        public static void DeleteAllProjectRelations(Database.Access access, EntityType type, System.Guid id)
        {
            // Same load-then-delete shape as DeleteAllBusinessRelations, but with the project
            // query and no user id bound.
            Parameters parameters = new();
            string sql = Queries.EntityRelation.LoadAllProjectRelationsByTypeAndId;

            parameters.Add("entityType", type.ToString());
            parameters.Add("entityId", id);

            IList<EntityRelation> relations = EntityDao<EntityRelation>.LoadAll(access, sql, parameters, 120);

            Delete(access, relations);
        }
    }
}
