/*
 * A typed Word template that may be the default and holds its mappings; EntityDao maps only
 * simple-typed properties, so Mappings is not a column.
 */
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Data;

namespace PELDEBEX.ServerCluster.Common
{
    public enum MSWordTemplateType
    {
        Letter,
        Report
    }

    public class MSWordTemplate : ModelBase
    {
        public MSWordTemplateType TemplateType { get; set; }

        public bool IsDefault { get; set; }

        public IList<MSWordMapping> Mappings { get; set; } = new List<MSWordMapping>();
    }
}
