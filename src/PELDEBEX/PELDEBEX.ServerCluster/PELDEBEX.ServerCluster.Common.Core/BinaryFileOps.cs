/*
 * Static helpers that look up, re-point and total BinaryFile records through EntityDao. Each
 * lookup builds a Parameters set keyed by a BinaryFile descriptor field, picks a named query from
 * Queries.BinaryFile and passes both to EntityDao. The update methods reuse these lookups, change
 * one field on the loaded entities and write each one back with EntityDao<BinaryFile>.Update.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Data;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Common
{
	public class BinaryFileOps
	{
		/// <summary>
		/// Binds the depot id to the same query that LoadAllByDepotId uses, but returns a single
		/// entity through Load instead of a list.
		/// </summary>
		public static BinaryFile LoadByDepotId(Access access, Guid depotId)
		{
			Parameters parameters = new Parameters();
			parameters.Add(BinaryFile.DESCRIPTOR.PContent.DepotId, depotId);
			string query = Queries.BinaryFile.LoadAllByDepotId;

			return EntityDao<BinaryFile>.Load(access, query, parameters);
		}

		public static IList<BinaryFile> LoadAllByDepotId(Access access, Guid depotId)
		{
			Parameters parameters = new Parameters();
			parameters.Add(BinaryFile.DESCRIPTOR.PContent.DepotId, depotId);
			string query = Queries.BinaryFile.LoadAllByDepotId;

			return EntityDao<BinaryFile>.LoadAll(access, query, parameters, 120);
		}

		public static BinaryFile LoadByObjectPath(Access access, string objectPath)
		{
			Parameters parameters = new Parameters();
			parameters.Add(BinaryFile.DESCRIPTOR.PContent.ObjectPath, objectPath);
			string query = Queries.BinaryFile.LoadByObjectPath;

			return EntityDao<BinaryFile>.Load(access, query, parameters);
		}

		/// <summary>
		/// Moves every file of the source depot to the destination with one Update per file; if the
		/// source depot has no files, nothing is written.
		/// </summary>
		public static void UpdateDepotId(Access access, Guid sourceDepotId, Guid destinationDepotId)
		{
			foreach(BinaryFile binaryFile in LoadAllByDepotId(access, sourceDepotId))
			{
				binaryFile.DepotId = destinationDepotId;

				EntityDao<BinaryFile>.Update(access, binaryFile);
			}
		}

		public static void UpdateObjectPath(Access access, string oldObjectPath, string newObjectPath)
		{
			BinaryFile binaryFile = LoadByObjectPath(access, oldObjectPath);
			// A missing file is skipped silently rather than treated as an error.
			if(binaryFile != null)
			{
				binaryFile.ObjectPath = newObjectPath;

				EntityDao<BinaryFile>.Update(access, binaryFile);
			}
		}

		/// <summary>
		/// Sums sizes with a scalar query, binding startTime under the Created column of ModelBase.
		/// </summary>
		public static long BinaryFilesTotalSize(
			Access access, DateTime startTime)
		{
			Parameters parameters = new Parameters();
			parameters.Add(ModelBase.DESCRIPTOR.PModel.Created.Column, startTime);
			string query = Queries.BinaryFile.CalculatePartialBinaryFilesTotalSizeQuery;

			return EntityDao.Load<long>(access, query, parameters, 600);
		}

		public static long BinaryFilesTotalSize(Access access)
		{
			string query = Queries.BinaryFile.CalculateBinaryFilesTotalSizeQuery;
			return EntityDao.Load<long>(access, query, null, 600);
		}
	}
}
