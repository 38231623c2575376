/*
 * Reads and writes MSWordMapping rows on top of EntityDao. One query loads the live mappings of a
 * template, and the other two methods insert or delete a set of mappings one row at a time.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
    public class MSWordMappingBase : EntityDao<MSWordMapping>
    {
        public static IList<MSWordMapping> LoadAllByTemplateId(
            Access access,
            Guid templateId)
        {
            Parameters parameters = new Parameters();
            parameters.Add("@templateId", templateId);
            // Binds @templateId to the Queries.MSWordMapping text and passes 120 as the timeout
            // argument to LoadAll.
            return LoadAll(access, Queries.MSWordMapping.LoadAllByTemplateId, parameters, 120);
        }

        /// <summary>
        /// Writes each of template.Mappings as it stands and never sets TemplateId here, so every
        /// mapping must already carry its template's id; MSWordTemplateOps.Insert assigns it first.
        /// </summary>
        public static void Insert(Access access, MSWordTemplate template)
        {
            foreach (MSWordMapping mapping in template.Mappings)
            {
                Insert(access, mapping);
            }
        }

        /// <summary>
        /// Deletes the given mappings one by one; MSWordTemplateOps.Update and Delete are its
        /// callers.
        /// </summary>
        internal static void Delete(Access access, IList<MSWordMapping> mappings)
        {
            foreach (MSWordMapping mapping in mappings)
            {
                Delete(access, mapping);
            }
        }
    }
}
