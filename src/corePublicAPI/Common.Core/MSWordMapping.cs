/*
 * One mapping of a Word template, holding its template's Id.
 */
using System;
using PELDEBEX.ServerCluster.Data;

namespace PELDEBEX.ServerCluster.Common
{
    public class MSWordMapping : ModelBase
    {
        public Guid TemplateId { get; set; }
    }
}
