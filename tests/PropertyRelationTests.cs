/*
 * Checks that PropertyRelationBase picks out a relation only by all four ends together: two label
 * relations share one category, and acting on one leaves the other in place.
 */
using System;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class PropertyRelationTests
	{
		[Fact]
		public void PropertyRelationBase_ActsOnTheRelationNamedByAllFourEnds_OfTwoPropertiesOfOneType()
		{
			Access access = TestDatabase.Open();
			Guid category = Guid.NewGuid(), label1 = Guid.NewGuid(), label2 = Guid.NewGuid();
			PropertyRelationBase.Insert(access, EntityType.Category, category, PropertyType.Label, label1);
			PropertyRelationBase.Insert(access, EntityType.Category, category, PropertyType.Label, label2);

			Assert.Equal(label2, PropertyRelationBase.Load(access, EntityType.Category, category, PropertyType.Label, label2).RightId);

			PropertyRelationBase.Update(access, EntityType.Category, category, PropertyType.Label, label2, true);

			// After Update with true, the label2 relation no longer loads, while label1 still
			// does.
			Assert.Null(PropertyRelationBase.Load(access, EntityType.Category, category, PropertyType.Label, label2));
			Assert.Equal(label1, PropertyRelationBase.Load(access, EntityType.Category, category, PropertyType.Label, label1).RightId);
			// The same ends with a different property type match nothing.
			Assert.Null(PropertyRelationBase.Load(access, EntityType.Category, category, PropertyType.Status, label1));
		}
	}
}
