/*
 * Reads and writes an MSWordTemplate together with its Mappings list by combining the template and
 * mapping data-access classes. Every read loads the template row or rows first and then fills
 * Mappings with a separate query per template. Insert stores the template, copies the new id onto
 * every mapping and then inserts them. Update replaces the stored mappings by deleting and
 * reinserting them, and Delete removes the mappings before the template row.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
    public class MSWordTemplateOps
    {
        public static MSWordTemplate LoadByTemplateId(
            Access access,
            Guid templateId)
        {
            // The template row and its mappings are both fetched by the requested templateId.
            MSWordTemplate template = MSWordTemplateBase.Read(access, templateId);
            template.Mappings = MSWordMappingBase.LoadAllByTemplateId(access, templateId);

            return template;
        }

        public static MSWordTemplate ReadDefault(Access access, MSWordTemplateType templateType)
        {
            Parameters parameters = new Parameters();
            parameters.Add("@templateType", templateType);
            MSWordTemplate template = MSWordTemplateBase.Load(access, Queries.MSWordTemplate.ReadDefaultTemplateQuery, parameters);
            // When no default exists for the type the result is null, and the mapping query is
            // skipped.
            if (template != null)
            {
                template.Mappings = MSWordMappingBase.LoadAllByTemplateId(access, template.Id);
            }

            return template;
        }

        public static IList<MSWordTemplate> LoadByTemplateType(
            Access access,
            MSWordTemplateType templateType)
        {
            IList<MSWordTemplate> result = MSWordTemplateBase.LoadAllByTemplateType(access, templateType);
            // Each template costs one more mapping query, so N templates take N+1 queries.
            foreach (MSWordTemplate template in result)
            {
                template.Mappings = MSWordMappingBase.LoadAllByTemplateId(access, template.Id);
            }
            return result;
        }

        public static Guid Insert(
            Access access,
            MSWordTemplate template)
        {
            Guid id = MSWordTemplateBase.Insert(access, template);

            // MSWordMappingBase.Insert writes mappings as they are, so each must carry the
            // generated id before that call.
            foreach (MSWordMapping mapping in template.Mappings)
            {
                mapping.TemplateId = id;
            }
            MSWordMappingBase.Insert(access, template);

            return id;
        }

        public static void Update(
            Access access,
            MSWordTemplate template)
        {
            // Replaces the stored mappings: the current set is read from the database and deleted,
            // the template row is updated, and template.Mappings is inserted as the new set. Their
            // TemplateId values are not set here, so they must already equal template.Id.
            IList<MSWordMapping> mappings = MSWordMappingBase.LoadAllByTemplateId(access, template.Id);
            MSWordMappingBase.Delete(access, mappings);
            MSWordTemplateBase.Update(access, template);
            MSWordMappingBase.Insert(access, template);
        }

        public static void Delete(
            Access access,
            MSWordTemplate template)
        {
            // Deletes only the mappings held in template.Mappings rather than a fresh database
            // read as Update does, and mappings go before the template row.
            MSWordMappingBase.Delete(access, template.Mappings);
            MSWordTemplateBase.Delete(access, template.Id);
        }
    }
}
