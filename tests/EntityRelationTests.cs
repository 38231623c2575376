/*
 * Tests entity relations in five areas. These are the side rules of
 * EntityRelationBase.NewEntityRelation, storing and loading through EntityRelationOps, Update that
 * flags a relation removed, moving one end of a relation, and the deletes scoped by relation type
 * or by what a user owns or shares. xUnit builds a new instance for each test, so the access and
 * the category, file and tags ids come fresh from the field initialisers each time. A relation
 * named from either side is stored once, with the sides in the order the rules give, and loads and
 * contains checks find it from either side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.ServerCluster.Util;
using PELDEBEX.Utils.Common;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class EntityRelationTests
	{
		private readonly Access access = TestDatabase.Open();
		private readonly Guid category = Guid.NewGuid(), file1 = Guid.NewGuid(), file2 = Guid.NewGuid(), tags = Guid.NewGuid();

		[Fact]
		public void NewEntityRelation_PutsTheSidesAsTheRulesSay()
		{
			// File given first and Category second comes back with Category on the left and File
			// on the right: this pair is swapped into the order the rules allow.
			EntityRelation relation = EntityRelationBase.NewEntityRelation(EntityType.File, file1, EntityType.Category, category, EntityRelationType.Business);

			Assert.Equal((EntityType.Category, category, EntityType.File, file1, EntityRelationType.Business),
				(relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Type));
		}

		/// <summary>
		/// Each row gives two types in a fixed order and says whether that order is kept for the
		/// relation type. An allowed pair keeps its order. A refused pair throws
		/// ApplicationException instead of being swapped, as Administrator then Category does for
		/// Administrative and Company then Contact does for Business. The same file ids stand in
		/// for every type, so only the types decide the result.
		/// </summary>
		[Theory]
		[InlineData(EntityType.Category, EntityType.Administrator, EntityRelationType.Administrative, true)]
		[InlineData(EntityType.Administrator, EntityType.Category, EntityRelationType.Administrative, false)]
		[InlineData(EntityType.Tags, EntityType.File, EntityRelationType.Membership, true)]
		[InlineData(EntityType.File, EntityType.Tags, EntityRelationType.Membership, false)]
		[InlineData(EntityType.File, EntityType.File, EntityRelationType.Logical, true)]
		[InlineData(EntityType.Category, EntityType.File, EntityRelationType.Logical, false)]
		[InlineData(EntityType.TreeNode, EntityType.Tags, EntityRelationType.Business, true)]
		[InlineData(EntityType.Company, EntityType.Contact, EntityRelationType.Business, false)]
		public void NewEntityRelation_KeepsAnAllowedPairInOrder_AndRefusesAnyOther(EntityType type1, EntityType type2, EntityRelationType type, bool allowed)
		{
			if(allowed)
			{
				EntityRelation relation = EntityRelationBase.NewEntityRelation(type1, file1, type2, file2, type);
				Assert.Equal((type1, file1, type2, file2, type), (relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Type));
			}
			else
			{
				Assert.Throws<ApplicationException>(() => EntityRelationBase.NewEntityRelation(type1, file1, type2, file2, type));
			}
		}

		[Fact]
		public void EntityRelationOps_StoresAndLoadsRelations()
		{
			// The single-relation Insert gets File first, but Contains from the Category side
			// finds it, since the stored row has Category on the left.
			EntityRelationOps.Insert(access, EntityType.File, file1, EntityType.Category, category, EntityRelationType.Business);
			// The list Insert takes relations already built in the allowed order.
			EntityRelationOps.Insert(access, new List<EntityRelation>
			{
				new EntityRelation(EntityType.Category, category, EntityType.File, file2, EntityRelationType.Business),
				new EntityRelation(EntityType.Tags, tags, EntityType.Category, category, EntityRelationType.Membership)
			});

			Assert.True(EntityRelationOps.Contains(access, EntityType.Category, category, EntityType.File, file1, EntityRelationType.Business));
			// A relation to the tags id as a File was never stored, so Contains is false.
			Assert.False(EntityRelationOps.Contains(access, EntityType.Category, category, EntityType.File, tags, EntityRelationType.Business));
			// LoadAllIds gives the ids at the other end for one category, right type and relation
			// type. Sorted makes the comparison independent of row order.
			Assert.Equal(TestDatabase.Sorted(file1, file2), TestDatabase.Sorted(EntityRelationOps.LoadAllIds(access, EntityType.Category, category, EntityType.File, EntityRelationType.Business).ToArray()));
			// LoadAllEntities has no right type, yet it still gives only the two files, because
			// the Tags relation is of the Membership type.
			Assert.Equal(TestDatabase.Sorted(file1, file2), TestDatabase.Sorted(EntityRelationOps.LoadAllEntities(access, EntityType.Category, category, EntityRelationType.Business).Select(e => e.Id).ToArray()));
			// One overload takes every Category to File pair of the relation type, the other only
			// those of one category. Both see the same two rows here.
			Assert.Equal(2, EntityRelationOps.LoadAllRelations(access, EntityType.Category, EntityType.File, EntityRelationType.Business).Count);
			Assert.Equal(2, EntityRelationOps.LoadAllRelations(access, EntityType.Category, category, EntityType.File, EntityRelationType.Business).Count);
			// Tags on the left stays there for Membership, so Load with the same order finds the
			// row.
			Assert.Equal(tags, EntityRelationBase.Load(access, EntityType.Tags, tags, EntityType.Category, category, EntityRelationType.Membership).LeftId);
		}

		[Fact]
		public void EntityRelationOps_UpdatesMovesAndDeletesRelations()
		{
			Guid file3 = Guid.NewGuid();
			EntityRelation relation1 = new EntityRelation(EntityType.Category, category, EntityType.File, file1, EntityRelationType.Business);
			EntityRelationOps.Insert(access, new List<EntityRelation>
			{
				relation1,
				new EntityRelation(EntityType.Category, category, EntityType.File, file2, EntityRelationType.Business),
				new EntityRelation(EntityType.Tags, tags, EntityType.Category, category, EntityRelationType.Membership),
				new EntityRelation(EntityType.Tags, tags, EntityType.File, file1, EntityRelationType.Membership)
			});

			// Update with true flags the file2 relation removed. It stays stored, but LoadAllIds
			// no longer gives it.
			EntityRelationOps.Update(access, EntityType.Category, category, EntityType.File, file2, EntityRelationType.Business, true);
			Assert.Equal(new[] { file1 }, EntityRelationOps.LoadAllIds(access, EntityType.Category, category, EntityType.File, EntityRelationType.Business));

			// MoveLinkParticipant replaces relation1's right end, file1, with file3, so the one
			// live Business relation now points to file3.
			EntityRelationOps.MoveLinkParticipant(access, relation1, new EntityRelation(EntityType.Category, category, EntityType.File, file3, EntityRelationType.Business));
			Assert.Equal(new[] { file3 }, EntityRelationOps.LoadAllIds(access, EntityType.Category, category, EntityType.File, EntityRelationType.Business));

			// Only the Tags to File Membership relation goes, and Tags to Category stays. The next
			// call names the category, the right end of that remaining relation, and it still
			// removes it.
			EntityRelationOps.DeleteAllEntities(access, EntityType.Tags, tags, EntityType.File, EntityRelationType.Membership);
			Assert.Single(EntityRelationOps.LoadAllEntities(access, EntityType.Tags, tags, EntityRelationType.Membership));
			EntityRelationOps.DeleteAllEntities(access, EntityType.Category, category, EntityRelationType.Membership);
			Assert.Empty(EntityRelationOps.LoadAllEntities(access, EntityType.Tags, tags, EntityRelationType.Membership));

			// Delete named with the sides reversed still finds and removes the Category to file3
			// row.
			EntityRelationOps.Delete(access, EntityType.File, file3, EntityType.Category, category, EntityRelationType.Business);
			Assert.False(EntityRelationOps.Contains(access, EntityType.Category, category, EntityType.File, file3, EntityRelationType.Business));
			// Only live relations are loaded here, so the removed file2 relation is not passed to
			// Delete.
			EntityRelationOps.Delete(access, EntityRelationOps.LoadAllRelations(access, EntityType.Category, EntityType.File, EntityRelationType.Business));
			// The deletes above take their rows out of the table, so only the flagged row is
			// counted.
			Assert.Equal(1, (int)(long)access.Query("SELECT COUNT(*) FROM EntityRelation", null).Rows[0][0]); // the removed one stays stored
		}

		[Fact]
		public void ARelation_IsFoundFromItsOtherSide_HasNoTwin_AndIsGoneOnceRemoved()
		{
			// The second insert names the same relation from the File side. It adds no twin, as
			// the single entity loaded below and the empty load after one Update show.
			EntityRelationBase.Insert(access, EntityType.Category, category, EntityType.File, file1, EntityRelationType.Business);
			EntityRelationBase.Insert(access, EntityType.File, file1, EntityType.Category, category, EntityRelationType.Business);

			// Load finds the stored Category-left row even when asked from the File side.
			Assert.NotNull(EntityRelationBase.Load(access, EntityType.File, file1, EntityType.Category, category, EntityRelationType.Business));
			Assert.True(EntityRelationOps.Contains(access, EntityType.File, file1, EntityType.Category, category, EntityRelationType.Business));
			Assert.Equal(new[] { category }, EntityRelationOps.LoadAllIds(access, EntityType.File, file1, EntityType.Category, EntityRelationType.Business));
			// LoadAllEntities from the file side gives the category as the other end.
			Entity other = Assert.Single(EntityRelationOps.LoadAllEntities(access, EntityType.File, file1, EntityRelationType.Business));
			Assert.Equal((EntityType.Category, category), (other.EntityType, other.Id));
			// No relation to file2 was stored, so Load gives null.
			Assert.Null(EntityRelationBase.Load(access, EntityType.Category, category, EntityType.File, file2, EntityRelationType.Business));

			// Update named from the File side flags the Category-left row removed. Loads
			// afterwards give null or nothing from either side.
			EntityRelationBase.Update(access, EntityType.File, file1, EntityType.Category, category, EntityRelationType.Business, true);

			Assert.Null(EntityRelationBase.Load(access, EntityType.Category, category, EntityType.File, file1, EntityRelationType.Business));
			Assert.Empty(EntityRelationOps.LoadAllRelations(access, EntityType.Category, EntityType.File, EntityRelationType.Business));
		}

		[Fact]
		public void BusinessAndProjectRelations_OfTheEntitiesAUserOwnsOrShares()
		{
			// The user owns category and has file1 shared with them. category2 belongs to another
			// owner.
			Guid user = Guid.NewGuid(), category2 = Guid.NewGuid();
			TestDatabase.Row(access, "Category", ("Id", category), ("OwnerId", user));
			TestDatabase.Row(access, "Category", ("Id", category2), ("OwnerId", Guid.NewGuid()));
			TestDatabase.Row(access, "SharedEntity", ("EntityType", "File"), ("EntityId", file1), ("UserId", user));
			EntityRelationOps.Insert(access, EntityType.Category, category, EntityType.File, file1, EntityRelationType.Business);
			EntityRelationOps.Insert(access, EntityType.Category, category, EntityType.File, file2, EntityRelationType.Business);
			EntityRelationOps.Insert(access, EntityType.Category, category2, EntityType.File, file1, EntityRelationType.Business);

			// Only category to file1 comes back. category to file2 has the owned category, but
			// file2 is not shared. category2 to file1 has the shared file, but its category is not
			// the user's.
			EntityRelation business = Assert.Single(EntityRelationOps.LoadAllBusinessRelations(access, user));
			Assert.Equal((category, file1), (business.LeftId, business.RightId));

			// The deletes below run with this user in the context header.
			ContextHeader.SetHeader(Variables.UserId, user);
			// category2 is not the user's, so its relation survives, and file1 named as a Category
			// matches no relation. Only the owned category then loses its Business relations.
			EntityRelationOps.DeleteAllBusinessRelations(access, EntityType.Category, category2);
			EntityRelationOps.DeleteAllBusinessRelations(access, EntityType.Category, file1);
			Assert.True(EntityRelationOps.Contains(access, EntityType.Category, category2, EntityType.File, file1, EntityRelationType.Business));
			EntityRelationOps.DeleteAllBusinessRelations(access, EntityType.Category, category);
			Assert.Empty(EntityRelationOps.LoadAllIds(access, EntityType.Category, category, EntityType.File, EntityRelationType.Business));

			// DeleteAllProjectRelations on category2 removes the Business relation that
			// DeleteAllBusinessRelations left, so no Category to File Business relation remains.
			EntityRelationOps.DeleteAllProjectRelations(access, EntityType.Category, category2);
			Assert.Empty(EntityRelationOps.LoadAllRelations(access, EntityType.Category, EntityType.File, EntityRelationType.Business));
		}
	}
}
