/*
 * Builds, looks up and stores EntityRelation records, each linking a left entity (type and id) to
 * a right one under a relation kind. NewEntityRelation routes by kind to one of four factories,
 * and each factory allows only certain type pairs and throws ApplicationException for any other.
 * The business factory accepts either argument order and normalizes it through PutOnLeft or
 * PutOnRight, while the other factories accept one order only. Load, Insert and Update work on
 * stored rows matched by all five key values. Insert and Update call Load first, so they neither
 * duplicate a row nor write an unchanged one.
 */
using System;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Common
{
	public class EntityRelationBase : EntityDao<EntityRelation>
	{
		public static EntityRelation NewEntityRelation(EntityType leftType, Guid leftId,
			EntityType rightType, Guid rightId, EntityRelationType type)
		{
			if(type == EntityRelationType.Administrative)
			{
				return NewAdminRelation(leftType, leftId, rightType, rightId);
			}
			else if(type == EntityRelationType.Business)
			{
				return NewBusinessRelation(leftType, leftId, rightType, rightId);
			}
			else if(type == EntityRelationType.Membership)
			{
				return NewMemberRelation(leftType, leftId, rightType, rightId);
			}
			else if(type == EntityRelationType.Logical)// Не делаем тут else, может быть добавлен новый тип 
			{
				return NewLinkRelation(leftType, leftId, rightType, rightId);
			}
			// Reached for any kind not matched above, so an unhandled enum value throws here until
			// it gets its own branch.
			throw new ApplicationException(string.Format("{0} relation isn't processed", type));
		}

		/// <summary>
		/// Keeps the caller's order: the first entity becomes the left side.
		/// </summary>
		private static void PutOnLeft(EntityRelation entityRelation, EntityType entityType, Guid entityId, EntityType rightType, Guid rightId)
		{
			entityRelation.LeftType = entityType;
			entityRelation.LeftId = entityId;
			entityRelation.RightType = rightType;
			entityRelation.RightId = rightId;
		}

		/// <summary>
		/// Swaps sides: the entity passed first becomes the right side and the other becomes the
		/// left. Example: (Category c, TreeNode t) gives Left = TreeNode t, Right = Category c.
		/// </summary>
		private static void PutOnRight(EntityRelation entityRelation, EntityType entityType, Guid entityId, EntityType leftType, Guid leftId)
		{
			entityRelation.LeftType = leftType;
			entityRelation.LeftId = leftId;
			entityRelation.RightType = entityType;
			entityRelation.RightId = entityId;
		}

		public static EntityRelation NewAdminRelation(
			EntityType type1, Guid id1,
			EntityType type2, Guid id2)
		{
			EntityRelation entityRelation = new EntityRelation()
			{
				Type = EntityRelationType.Administrative
			};
			// Only Category->Administrator and File->Administrator are allowed, in that order;
			// passing Administrator first throws.
			if((type1 == EntityType.Category && type2 == EntityType.Administrator) || (type1 == EntityType.File && type2 == EntityType.Administrator))
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else
			{
				throw new ApplicationException(string.Format("can't make administrative relation [{0} -> {1}]", type1, type2));
			}
			return entityRelation;
		}

		public static EntityRelation NewBusinessRelation(EntityType type1, Guid id1, EntityType type2, Guid id2)
		{
			EntityRelation entityRelation = new EntityRelation
			{
				Type = EntityRelationType.Business
			};
			// Each pair is tested in both orders so the result is the same either way: TreeNode
			// always ends up left of Category, File and Tags, Category left of File, and Tags left
			// of File and Category.
			if(type1 == EntityType.TreeNode && type2 == EntityType.Category)
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else if(type2 == EntityType.TreeNode && type1 == EntityType.Category)
			{
				PutOnRight(entityRelation, type1, id1, type2, id2);
			}
			else if(type1 == EntityType.TreeNode && type2 == EntityType.File)
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else if(type2 == EntityType.TreeNode && type1 == EntityType.File)
			{
				PutOnRight(entityRelation, type1, id1, type2, id2);
			}
			else if(type1 == EntityType.TreeNode && type2 == EntityType.Tags)
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else if(type2 == EntityType.TreeNode && type1 == EntityType.Tags)
			{
				PutOnRight(entityRelation, type1, id1, type2, id2);
			}
			else if(type1 == EntityType.Category && type2 == EntityType.File)
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else if(type2 == EntityType.Category && type1 == EntityType.File)
			{
				PutOnRight(entityRelation, type1, id1, type2, id2);
			}
			else if(type1 == EntityType.Tags && type2 == EntityType.File)
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else if(type2 == EntityType.Tags && type1 == EntityType.File)
			{
				PutOnRight(entityRelation, type1, id1, type2, id2);
			}
			else if(type1 == EntityType.Tags && type2 == EntityType.Category)
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else if(type2 == EntityType.Tags && type1 == EntityType.Category)
			{
				PutOnRight(entityRelation, type1, id1, type2, id2);
			}
			else
			{
				throw new ApplicationException(string.Format("can't make business relation [{0} -> {1}]", type1, type2));
			}
			return entityRelation;
		}

		public static EntityRelation NewMemberRelation(
			EntityType type1, Guid id1,
			EntityType type2, Guid id2)
		{
			EntityRelation entityRelation = new EntityRelation()
			{
				Type = EntityRelationType.Membership
			};
			// Tags must come first; File->Tags or Category->Tags throws.
			if((type1 == EntityType.Tags && type2 == EntityType.File) || (type1 == EntityType.Tags && type2 == EntityType.Category))
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else
			{
				throw new ApplicationException(string.Format("can't make member relation [{0} -> {1}]", type1, type2));
			}
			return entityRelation;
		}

		public static EntityRelation NewLinkRelation(
			EntityType type1, Guid id1,
			EntityType type2, Guid id2)
		{
			EntityRelation entityRelation = new EntityRelation
			{
				Type = EntityRelationType.Logical
			};
			// Links join only like types, Category to Category or File to File; mixed pairs throw.
			if((type1 == EntityType.Category && type2 == EntityType.Category) || (type1 == EntityType.File && type2 == EntityType.File))
			{
				PutOnLeft(entityRelation, type1, id1, type2, id2);
			}
			else
			{
				throw new ApplicationException(string.Format("can't make link relation [{0} -> {1}]", type1, type2));
			}
			return entityRelation;
		}

		public static EntityRelation Load(Access access,
			EntityType leftType, Guid leftId,
			EntityType rightType, Guid rightId,
			EntityRelationType type)
		{
			string query = Queries.EntityRelation.LoadByTypeAndId;

			Parameters parameters = new Parameters();
			// Enum values are bound as their names via ToString, so the query compares the stored
			// columns against those names.
			parameters.Add(EntityRelation.DESCRIPTOR_BASE.PContent.LeftType, leftType.ToString());
			parameters.Add(EntityRelation.DESCRIPTOR_BASE.PContent.LeftId, leftId);
			parameters.Add(EntityRelation.DESCRIPTOR_BASE.PContent.RightType, rightType.ToString());
			parameters.Add(EntityRelation.DESCRIPTOR_BASE.PContent.RightId, rightId);
			parameters.Add(EntityRelation.DESCRIPTOR_BASE.PContent.Type, type.ToString());

			return EntityDao<EntityRelation>.Load(access, query, parameters);
		}

		public static void Insert(Access access,
			EntityType leftType, Guid leftId,
			EntityType rightType, Guid rightId,
			EntityRelationType type)
		{
			// Looks up the exact five-value key first, so repeated calls add no duplicate row. The
			// new row uses the arguments as given, without the pair checks or side swap of the
			// New*Relation factories.
			EntityRelation entityRelation = Load(access, leftType, leftId, rightType, rightId, type);
			if(entityRelation == null)
			{
				entityRelation = new EntityRelation(leftType, leftId, rightType, rightId, type);
				Insert(access, entityRelation);
			}
		}

		public static void Update(Access access,
			EntityType leftType, Guid leftId,
			EntityType rightType, Guid rightId,
			EntityRelationType type,
			bool isRemoved)
		{
			// Writes only when the row exists and its IsRemoved flag differs; a missing relation
			// is not created.
			EntityRelation entityRelation = Load(access, leftType, leftId, rightType, rightId, type);
			if(entityRelation != null && entityRelation.IsRemoved != isRemoved)
			{
				entityRelation.IsRemoved = isRemoved;
				Update(access, entityRelation);
			}
		}
	}
}
