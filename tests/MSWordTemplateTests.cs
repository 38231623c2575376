/*
 * Tests round-trip MSWordTemplate storage through MSWordTemplateOps against a fresh in-memory
 * SQLite database, checking that mappings follow their own template on insert, update and delete,
 * and that templates are found by type and by their default flag.
 */
using System;
using System.Linq;
using PELDEBEX.ServerCluster.Database;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class MSWordTemplateTests
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so each test gets its own empty
		/// database from TestDatabase.Open.
		/// </summary>
		private readonly Access access = TestDatabase.Open();

		[Fact]
		public void MSWordTemplateOps_StoresEachTemplateWithItsOwnMappings()
		{
			MSWordTemplate report = Template(MSWordTemplateType.Report, true, 2);
			MSWordTemplate letter = Template(MSWordTemplateType.Letter, false, 1);

			MSWordTemplate read = MSWordTemplateOps.LoadByTemplateId(access, report.Id);
			Assert.Equal(MSWordTemplateType.Report, read.TemplateType);
			Assert.Equal(2, read.Mappings.Count(mapping => mapping.TemplateId == report.Id));

			// Replacing the two mappings with one and then reloading shows that Update replaces
			// the stored set rather than adding to it.
			read.Mappings = new[] { new MSWordMapping { TemplateId = report.Id } };
			MSWordTemplateOps.Update(access, read);
			Assert.Single(MSWordTemplateOps.LoadByTemplateId(access, report.Id).Mappings);

			MSWordTemplateOps.Delete(access, MSWordTemplateOps.LoadByTemplateId(access, report.Id));
			// Base-level reads check that the template row and its mappings are both gone, while
			// the letter's single mapping must survive.
			Assert.Null(MSWordTemplateBase.Read(access, report.Id));
			Assert.Empty(MSWordMappingBase.LoadAllByTemplateId(access, report.Id));
			Assert.Single(MSWordTemplateOps.LoadByTemplateId(access, letter.Id).Mappings);
		}

		[Fact]
		public void TemplatesAreLoadedByTheirType_AndTheDefaultOfAType()
		{
			MSWordTemplate report = Template(MSWordTemplateType.Report, true, 1);
			MSWordTemplate other = Template(MSWordTemplateType.Report, false, 0);
			Template(MSWordTemplateType.Letter, false, 0);
			Template(MSWordTemplateType.Letter, false, 0);

			// Both sides are sorted because the order LoadByTemplateType returns is not part of
			// what is asserted.
			Assert.Equal(TestDatabase.Sorted(report.Id, other.Id), TestDatabase.Sorted(MSWordTemplateOps.LoadByTemplateType(access, MSWordTemplateType.Report).Select(t => t.Id).ToArray()));
			Assert.Equal(2, MSWordTemplateBase.LoadAllByTemplateType(access, MSWordTemplateType.Letter).Count);
			MSWordTemplate byDefault = MSWordTemplateOps.ReadDefault(access, MSWordTemplateType.Report);
			Assert.Equal(report.Id, byDefault.Id);
			Assert.Single(byDefault.Mappings);
			// Neither letter template is flagged as default, so ReadDefault gives null.
			Assert.Null(MSWordTemplateOps.ReadDefault(access, MSWordTemplateType.Letter));
		}

		private MSWordTemplate Template(MSWordTemplateType type, bool isDefault, int mappings)
		{
			MSWordTemplate template = new MSWordTemplate { TemplateType = type, IsDefault = isDefault };
			for(int i = 0; i < mappings; i++)
			{
				template.Mappings.Add(new MSWordMapping());
			}
			MSWordTemplateOps.Insert(access, template);
			return template;
		}
	}
}
