/*
 * Tests BinaryFileOps lookups, renames and size totals on depot file versions. xUnit builds a new
 * instance for each test, so each test gets its own access from TestDatabase.Open and its own pair
 * of depot ids. Rows are stored through the Store helper, which inserts with BinaryFileBase. The
 * first assertion of the size test expects a total of 0 before anything is stored.
 */
using System;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class BinaryFileTests
	{
		private readonly Access access = TestDatabase.Open();
		private readonly Guid depot1 = Guid.NewGuid(), depot2 = Guid.NewGuid();
		private readonly DateTime start = new DateTime(2026, 6, 1);

		[Fact]
		public void BinaryFileOps_LoadsAndChangesTheFilesOfADepotOrPath()
		{
			BinaryFile first = Store(depot1, "/a", 10, start.AddDays(1), false);
			BinaryFile current = Store(depot1, "/a", 20, start.AddDays(2), true);
			Store(depot1, "/b", 5, start.AddDays(1), true);
			Store(depot2, "/c", 7, start.AddDays(1), true);

			// The two single-row lookups pick different rows: by depot the non-current size-10
			// version comes back, by path the current size-20 one.
			Assert.Equal(first.Id, BinaryFileOps.LoadByDepotId(access, depot1).Id);
			Assert.Equal(3, BinaryFileOps.LoadAllByDepotId(access, depot1).Count);
			Assert.Equal(current.Id, BinaryFileOps.LoadByObjectPath(access, "/a").Id);

			// Every depot2 row moves to depot1, so depot1 then holds 4 rows and depot2 none. After
			// '/a' is renamed to '/d', the current version is found under '/d' and the lookup by
			// '/a' finds nothing.
			BinaryFileOps.UpdateDepotId(access, depot2, depot1);
			BinaryFileOps.UpdateObjectPath(access, "/a", "/d");

			Assert.Equal(4, BinaryFileOps.LoadAllByDepotId(access, depot1).Count);
			Assert.Empty(BinaryFileOps.LoadAllByDepotId(access, depot2));
			Assert.Equal(current.Id, BinaryFileOps.LoadByObjectPath(access, "/d").Id);
			Assert.Null(BinaryFileOps.LoadByObjectPath(access, "/a"));
		}

		[Fact]
		public void BinaryFilesTotalSize_CountsTheLatestVersionOfEachPath_CreatedSinceTheStart()
		{
			Assert.Equal(0, BinaryFileOps.BinaryFilesTotalSize(access));
			Store(depot1, "/a", 10, start.AddDays(1), false);
			Store(depot1, "/a", 20, start.AddDays(2), true);
			Store(depot2, "/b", 5, start.AddDays(1), true);
			Store(depot2, "/c", 7, start.AddDays(-1), true);

			// 32 = 20 + 5 + 7, because only the latest '/a' version counts and its size-10 version
			// is left out. From start, the '/c' row created a day earlier drops out, giving 25.
			// From three days after start, no row qualifies, giving 0.
			Assert.Equal(32, BinaryFileOps.BinaryFilesTotalSize(access));
			Assert.Equal(25, BinaryFileOps.BinaryFilesTotalSize(access, start));
			Assert.Equal(0, BinaryFileOps.BinaryFilesTotalSize(access, start.AddDays(3)));
		}

		/// <summary>
		/// Created and TimeStamp get the same value, so a since-filter on either field matches the
		/// given day.
		/// </summary>
		private BinaryFile Store(Guid depotId, string path, long size, DateTime created, bool isCurrent)
		{
			BinaryFile file = new BinaryFile { DepotId = depotId, ObjectPath = path, Size = size, Created = created, TimeStamp = created, IsCurrent = isCurrent };
			BinaryFileBase.Insert(access, file);
			return file;
		}
	}
}
