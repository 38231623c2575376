/*
 * Adds to the generic EntityDao operations on MSWordTemplate a listing of the live templates of
 * one type.
 */
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common
{
    public class MSWordTemplateBase : EntityDao<MSWordTemplate>
    {
        public static IList<MSWordTemplate> LoadAllByTemplateType(
            Access access,
            MSWordTemplateType templateType)
        {
            Parameters parameters = new Parameters();
            // The type is bound as its ToString() name.
            parameters.Add("@templateType", templateType.ToString());
            return LoadAll(access, Queries.MSWordTemplate.LoadAllByTemplateType, parameters, 120);
        }
    }
}
