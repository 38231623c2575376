/*
 * Tests the data layer below the Ops classes. It covers how Parameters names bind into an
 * Access.Query, how a record class maps Guid, enum, bool and DateTime columns and back, and the
 * insert, read, update and delete cycle of plain records. Each test opens its own Access.
 */
using System;
using System.Data;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class DataLayerTests
	{
		[Fact]
		public void Parameters_BindIgnoringCaseAndAt_NumberANameAddedTwice_GuidAndEnumAsText()
		{
			Access access = TestDatabase.Open();
			Guid id = Guid.NewGuid();
			Parameters parameters = new Parameters();
			// '@First' is bound by '@first': the '@' is trimmed and the match ignores case.
			// 'twice' and 'TWICE' count as one name added twice, so they bind as twice1 and
			// twice2, and the plain name is no longer there.
			parameters.Add("@First", "a");
			parameters.Add("twice", 1L);
			parameters.Add("TWICE", 2L);
			parameters.Add("id", id);
			parameters.Add("direction", ItemDirection.Bothway);

			DataTable table = access.Query("SELECT @first, @twice1, @twice2, @ID, @Direction", parameters);

			// Long values come back as long, but the Guid and the enum come back as their text.
			Assert.Equal(new object[] { "a", 1L, 2L, id.ToString(), "Bothway" }, table.Rows[0].ItemArray);
		}

		[Fact]
		public void EntityDao_MapsGuidEnumBoolAndDateTimeBack_AndInsertGivesTheId()
		{
			Access access = TestDatabase.Open();
			ItemNew stored = new ItemNew
			{
				ItemType = ItemType.Task, ItemId = Guid.NewGuid(), UserId = Guid.NewGuid(), Direction = ItemDirection.RightToLeft,
				Timestamp = new DateTime(2026, 1, 2, 3, 4, 5, 600), IsKnown = true
			};
			// Insert gives a new non-empty id when the record has none, and it returns an id that
			// was set beforehand, as the givenId insert shows.
			Guid id = ItemNewBase.Insert(access, stored);
			Guid givenId = Guid.NewGuid();

			ItemNew read = ItemNewBase.Read(access, id);

			Assert.NotEqual(Guid.Empty, id);
			Assert.Equal(givenId, ItemNewBase.Insert(access, new ItemNew { Id = givenId }));
			// IsRead was never set and reads back false. Timestamp has 600 milliseconds and still
			// compares equal, so the stored date keeps that precision.
			Assert.Equal((stored.ItemType, stored.ItemId, stored.UserId, stored.Direction, stored.Timestamp, true, false, stored.Created),
				(read.ItemType, read.ItemId, read.UserId, read.Direction, read.Timestamp, read.IsKnown, read.IsRead, read.Created));
			// The enum column holds the name 'Task', not a number.
			Assert.Equal("Task", access.Query("SELECT ItemType FROM ItemNew WHERE Id=@id", Id(id)).Rows[0][0]);
		}

		[Fact]
		public void PlainRecords_AreInsertedReadUpdatedAndDeleted()
		{
			Access access = TestDatabase.Open();
			BinaryFile file = new BinaryFile { DepotId = Guid.NewGuid(), ObjectPath = "/a.txt", Size = 3, IsCurrent = true };
			SystemAlert alert = new SystemAlert();
			MSWordField field = new MSWordField();
			// Three record kinds are checked. Later on, BinaryFile is deleted by id and the other
			// two by object.
			Guid fileId = BinaryFileBase.Insert(access, file);
			SystemAlertBase.Insert(access, alert);
			MSWordFieldBase.Insert(access, field);

			file.Size = 5;
			alert.IsRemoved = true;
			BinaryFileBase.Update(access, file);
			SystemAlertBase.Update(access, alert);

			BinaryFile read = BinaryFileBase.Read(access, fileId);
			Assert.Equal((5L, "/a.txt", file.DepotId), (read.Size, read.ObjectPath, read.DepotId));
			Assert.True(SystemAlertBase.Read(access, alert.Id).IsRemoved);
			// The field was never updated, so it reads back with IsRemoved false, while the
			// alert's flag was stored by Update.
			Assert.False(MSWordFieldBase.Read(access, field.Id).IsRemoved);
			// Each Delete returns the number of rows it removed, 1 here.
			Assert.Equal(1, BinaryFileBase.Delete(access, fileId));
			Assert.Equal(1, SystemAlertBase.Delete(access, alert));
			Assert.Equal(1, MSWordFieldBase.Delete(access, field));
			// After a Delete, Read gives null, so these deletes remove the row rather than flag
			// it.
			Assert.Null(BinaryFileBase.Read(access, fileId));
			Assert.Null(SystemAlertBase.Read(access, alert.Id));
			Assert.Null(MSWordFieldBase.Read(access, field.Id));
		}

		/// <summary>
		/// Builds the single 'id' parameter used by the raw queries.
		/// </summary>
		private static Parameters Id(Guid id)
		{
			Parameters parameters = new Parameters();
			parameters.Add("id", id);
			return parameters;
		}
	}
}
