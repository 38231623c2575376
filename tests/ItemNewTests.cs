/*
 * Tests the per-user item flags through ItemNewOps and ItemNewBase. It covers loading by item, by
 * user since a time, and by user and item, plus matching by item, user and direction in Exists,
 * Insert, Update and Delete. Flag builds a Document flag with a LeftToRight direction unless given
 * another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class ItemNewTests
	{
		private readonly Access access = TestDatabase.Open();
		private readonly Guid document = Guid.NewGuid(), user1 = Guid.NewGuid(), user2 = Guid.NewGuid();

		[Fact]
		public void ItemNewOps_StoresAndLoadsTheFlags()
		{
			DateTime since = DateTime.Now.AddHours(-1);
			ItemNew old = Flag(user1, document, since.AddMinutes(-1));
			ItemNew earlier = Flag(user1, Guid.NewGuid(), since.AddMinutes(1));
			ItemNew later = Flag(user1, document, since.AddMinutes(2), ItemDirection.RightToLeft);
			// There are four flags. user1 has one on document before since, one on another item
			// after since, and a RightToLeft one on document after since. user2 has one on
			// document at since.
			ItemNewOps.Insert(access, new List<ItemNew> { old, earlier, later, Flag(user2, document, since) });

			// Three of the four flags are on document; the other user1 flag is on another item.
			Assert.Equal(3, ItemNewOps.LoadAll(access, document, ItemType.Document).Count);
			// Only flags after since come back, newest first: later at +2 minutes before earlier
			// at +1 minute. old, at -1 minute, is left out.
			Assert.Equal(new[] { later.Id, earlier.Id }, ItemNewOps.LoadAll(access, user1, ItemType.Document, since, false).Select(f => f.Id));
			// user1 has two flags on document, one for each direction.
			Assert.Equal(2, ItemNewOps.LoadAll(access, user1, document, ItemType.Document).Count);
			// Exists ignores the timestamp: a new Flag with another time finds the stored one.
			// user2 with Bothway matches nothing, since user2's flag is LeftToRight.
			Assert.True(ItemNewOps.Exists(access, Flag(user1, document, since)));
			Assert.False(ItemNewOps.Exists(access, Flag(user2, document, since, ItemDirection.Bothway)));

			// Delete names the direction, so the RightToLeft flag, later, is the one removed.
			ItemNewBase.Delete(access, ItemType.Document, document, user1, ItemDirection.RightToLeft);
			Assert.Null(ItemNewBase.Read(access, later.Id));
		}

		[Fact]
		public void Insert_AddsNoTwin_AndUpdateFindsTheFlagByIdOrByItemUserAndDirection()
		{
			Guid id = ItemNewOps.Insert(access, Flag(user1, document, DateTime.Now));
			ItemNewOps.Insert(access, Flag(user2, document, DateTime.Now));

			// A second flag with the same item, user and direction is not stored, and Insert gives
			// Guid.Empty.
			Assert.Equal(Guid.Empty, ItemNewOps.Insert(access, Flag(user1, document, DateTime.Now)));
			Assert.Equal(id, ItemNewBase.Load(access, ItemType.Document, document, user1, ItemDirection.LeftToRight).Id);

			ItemNew byItem = Flag(user1, document, DateTime.Now);
			byItem.IsKnown = true;
			byItem.IsRead = true;
			// byItem has no stored id. Update still finds user1's flag by item, user and direction
			// and stores both flags, while user2's flag is untouched.
			ItemNewOps.Update(access, byItem);
			ItemNew stored = ItemNewBase.Read(access, id);
			Assert.Equal((true, true), (stored.IsKnown, stored.IsRead));
			Assert.False(ItemNewBase.Load(access, ItemType.Document, document, user2, ItemDirection.LeftToRight).IsRead);

			stored.IsRemoved = true;
			// Once IsRemoved is stored, Load skips user1's flag, and user2's flag is still found.
			ItemNewOps.Update(access, stored);
			Assert.Null(ItemNewBase.Load(access, ItemType.Document, document, user1, ItemDirection.LeftToRight));
			Assert.NotNull(ItemNewBase.Load(access, ItemType.Document, document, user2, ItemDirection.LeftToRight));
		}

		private static ItemNew Flag(Guid userId, Guid itemId, DateTime timestamp, ItemDirection direction = ItemDirection.LeftToRight)
		{
			return new ItemNew { ItemType = ItemType.Document, ItemId = itemId, UserId = userId, Direction = direction, Timestamp = timestamp };
		}
	}
}
