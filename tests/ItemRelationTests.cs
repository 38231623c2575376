/*
 * Tests ItemRelationOps on relations from an entity to an item. It checks which live relations
 * each LoadAll overload returns, that Insert stores a relation once and sends one RelationInserted
 * message to the users flagged on the item, and how Contains, Update, Delete and MoveSpecial pick
 * rows by ends and direction. Store inserts through the list overload of Insert, and Ids sorts
 * relation ids so that comparisons ignore row order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Core;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Message.Delegate;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.ServerCluster.Util;
using PELDEBEX.Utils.Common;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class ItemRelationTests
	{
		private readonly Access access = TestDatabase.Open();
		private readonly Guid category1 = Guid.NewGuid(), category2 = Guid.NewGuid(), company = Guid.NewGuid();
		private readonly Guid document = Guid.NewGuid(), task = Guid.NewGuid(), user = Guid.NewGuid();

		[Fact]
		public void LoadAll_GivesTheLiveRelationsItsParametersName()
		{
			ItemRelation r1 = Store(EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight);
			ItemRelation r2 = Store(EntityType.Category, category2, ItemType.Document, document, ItemDirection.RightToLeft);
			ItemRelation r3 = Store(EntityType.Company, company, ItemType.Document, document, ItemDirection.LeftToRight);
			ItemRelation r4 = Store(EntityType.Category, category1, ItemType.Task, task, ItemDirection.LeftToRight);
			// The relation is stored and then flagged removed, so no load below returns it, even
			// though its item is document.
			ItemRelation removed = Store(EntityType.Category, Guid.NewGuid(), ItemType.Document, document, ItemDirection.LeftToRight);
			ItemRelationOps.Update(access, new List<ItemRelation> { removed }, true);
			// category2 is shared with user, and company is shared with another user.
			TestDatabase.Row(access, "SharedEntity", ("EntityType", "Category"), ("EntityId", category2), ("UserId", user));
			TestDatabase.Row(access, "SharedEntity", ("EntityType", "Company"), ("EntityId", company), ("UserId", Guid.NewGuid()));

			// Only category1 to document matches, since r4 has category1 but a Task item.
			Assert.Equal(Ids(r1), Ids(ItemRelationOps.LoadAll(access, EntityType.Category, category1, ItemType.Document)));
			// Category relations to document in both directions match. r3 is left out because its
			// entity is a Company.
			Assert.Equal(Ids(r1, r2), Ids(ItemRelationOps.LoadAll(access, EntityType.Category, ItemType.Document, document)));
			Assert.Equal(Ids(r2), Ids(ItemRelationOps.LoadAll(access, EntityType.Category, ItemType.Document, document, ItemDirection.RightToLeft)));
			Assert.Equal(Ids(r1), Ids(ItemRelationOps.LoadAll(access, EntityType.Category, category1, ItemType.Document, document)));
			// Every live relation to document matches, whatever the entity type.
			Assert.Equal(Ids(r1, r2, r3), Ids(ItemRelationOps.LoadAll(access, ItemType.Document, document)));
			Assert.Equal(Ids(r1, r4), Ids(ItemRelationOps.LoadAll(access, EntityType.Category, category1)));
			// Given a user, this overload still returns r1 and r3, which are not shared with the
			// user. LoadAllShared returns only r2, whose category2 is shared.
			Assert.Equal(Ids(r1, r2, r3), Ids(ItemRelationOps.LoadAll(access, user, ItemType.Document, document)));
			Assert.Equal(Ids(r2), Ids(ItemRelationOps.LoadAllShared(access, user, ItemType.Document, document)));
			Assert.Equal(Ids(r1, r3), Ids(ItemRelationOps.LoadAll(access, ItemType.Document, document, ItemDirection.LeftToRight)));
			// Insert set r1's Id, since it matches the loaded row.
			Assert.Equal(r1.Id, ItemRelationBase.Load(access, EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight).Id);
		}

		[Fact]
		public void Insert_StoresTheRelation_AndSendsItsMessageToTheItemsUsers()
		{
			Guid reader1 = Guid.NewGuid(), reader2 = Guid.NewGuid();
			// Two users are flagged on document, and they become the message's ToUserIds.
			ItemNewOps.Insert(access, new List<ItemNew>
			{
				new ItemNew { ItemType = ItemType.Document, ItemId = document, UserId = reader1 },
				new ItemNew { ItemType = ItemType.Document, ItemId = document, UserId = reader2 }
			});
			ContextHeader.SetHeader(Variables.UserId, user);
			List<(string Dispatcher, string Topic, MessageEventArgs E)> sent = new List<(string, string, MessageEventArgs)>();
			MessageHandler handler = (dispatcher, topic, e) =>
			{
				// The event is static, so only messages for category1 are kept, which keeps
				// messages from other tests out.
				if(topic.Contains(category1.ToString()))
				{
					sent.Add((dispatcher, topic, e));
				}
			};
			// The handler is removed in finally so that the static event keeps nothing from this
			// test.
			ProcessMessage.MessageSent += handler;
			try
			{
				ItemRelationOps.Insert(access, new ItemRelation(EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight));
				// The same relation inserted twice is stored once and sends one message, as the
				// Single checks show.
				ItemRelationOps.Insert(access, new ItemRelation(EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight));
			}
			finally
			{
				ProcessMessage.MessageSent -= handler;
			}

			Assert.Single(ItemRelationOps.LoadAll(access, ItemType.Document, document));
			(string dispatcherName, string topicText, MessageEventArgs args) = Assert.Single(sent);
			RelationMessage message = Assert.IsType<RelationMessage>(args.Message);
			// The dispatcher is 'relation', and the topic joins the message type, the entity type,
			// the entity id and the item type with '/'.
			Assert.Equal("relation", dispatcherName);
			Assert.Equal("RelationInserted/Category/" + category1 + "/Document", topicText);
			Assert.Equal(MessageType.RelationInserted, args.Type);
			Assert.Equal(TestDatabase.Sorted(reader1, reader2), TestDatabase.Sorted(args.ToUserIds.ToArray()));
			// FromUserId comes from the UserId header set above. The message's entity is the left
			// end, and ItemIds holds only the document.
			Assert.Equal((RelationMessageType.Forward, user, category1, ItemType.Document, document),
				(message.Type, message.FromUserId, message.Entity.Id, message.ItemType, message.ItemIds.Single()));
		}

		[Fact]
		public void Contains_Update_Delete_AndMoveSpecial_ActOnTheRelationWithThoseEndsAndDirection()
		{
			Store(EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight);
			Assert.True(ItemRelationOps.Contains(access, EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight));
			Assert.False(ItemRelationOps.Contains(access, EntityType.Category, category1, ItemType.Document, document, ItemDirection.RightToLeft));

			// Update with true flags the relation removed, and with false brings it back.
			ItemRelationOps.Update(access, EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight, true);
			Assert.Empty(ItemRelationOps.LoadAll(access, ItemType.Document, document));
			ItemRelationOps.Update(access, EntityType.Category, category1, ItemType.Document, document, ItemDirection.LeftToRight, false);
			Assert.Single(ItemRelationOps.LoadAll(access, ItemType.Document, document));

			Store(EntityType.Category, category1, ItemType.Document, document, ItemDirection.RightToLeft);
			Store(EntityType.Category, category1, ItemType.Document, document, ItemDirection.Bothway);
			Store(EntityType.Category, category2, ItemType.Document, document, ItemDirection.Bothway);
			// Delete without a direction removes all three category1 relations and leaves only the
			// category2 one.
			ItemRelationOps.Delete(access, EntityType.Category, category1, ItemType.Document, document);
			Assert.Equal(new[] { category2 }, ItemRelationOps.LoadAll(access, ItemType.Document, document).Select(r => r.LeftId));
			// This Update overload has no direction and flags every category2 to document relation
			// removed.
			ItemRelationOps.Update(access, EntityType.Category, category2, ItemType.Document, document, true);
			Assert.Empty(ItemRelationOps.LoadAll(access, ItemType.Document, document));
			// Storing the same relation again after it was flagged removed gives exactly one live
			// relation.
			Store(EntityType.Category, category2, ItemType.Document, document, ItemDirection.Bothway);
			Assert.Single(ItemRelationOps.LoadAll(access, ItemType.Document, document));

			// The new relation, with company on the left, is given first and the old entity,
			// category2, second. Afterwards only company is related to document.
			ItemRelationOps.MoveSpecial(access, new ItemRelation(EntityType.Company, company, ItemType.Document, document, ItemDirection.Bothway), new Entity(EntityType.Category, category2));
			Assert.Equal(new[] { company }, ItemRelationOps.LoadAll(access, ItemType.Document, document).Select(r => r.LeftId));
		}

		private ItemRelation Store(EntityType entityType, Guid entityId, ItemType itemType, Guid itemId, ItemDirection direction)
		{
			ItemRelation relation = new ItemRelation(entityType, entityId, itemType, itemId, direction);
			ItemRelationOps.Insert(access, new List<ItemRelation> { relation });
			return relation;
		}

		/// <summary>
		/// Sorted ids let relations be compared without regard to load order.
		/// </summary>
		private static Guid[] Ids(params ItemRelation[] relations)
		{
			return TestDatabase.Sorted(relations.Select(relation => relation.Id).ToArray());
		}

		private static Guid[] Ids(IList<ItemRelation> relations)
		{
			return Ids(relations.ToArray());
		}
	}
}
