/*
 * Reads and writes ItemNew records through EntityDao<ItemNew>, packing arguments into named
 * Parameters for stored queries with a 120-second timeout. A record's identity is its item type,
 * item id, user id and direction. Both Insert overloads check that key through Exists before
 * writing, and Update falls back to looking up by it when no Id is set.
 */
using System;
using System.Collections.Generic;

using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Common
{
    public class ItemNewOps
    {
        public static IList<ItemNew> LoadAll(Access access, Guid itemId, ItemType itemType)
        {
            var parameters = new Parameters();
            parameters.Add("item_id", itemId);
            // Enums are sent as their names via ToString, so the query compares names, not numeric
            // values.
            parameters.Add("item_type", itemType.ToString());

            return EntityDao<ItemNew>.LoadAll(access, Queries.ItemNew.LoadAllByTypeAndId, parameters, timeout: 120);
        }

        public static IList<ItemNew> LoadAll(Access access, Guid userId, ItemType itemType, DateTime timestamp, bool isRemoved)
        {
            var parameters = new Parameters();
            parameters.Add("item_type", itemType.ToString());
            parameters.Add("user_id", userId);
            parameters.Add("timestamp", timestamp);
            parameters.Add("is_removed", isRemoved);

            return EntityDao<ItemNew>.LoadAll(access, Queries.ItemNew.LoadAllByTimestamp, parameters, timeout: 120);
        }

        public static IList<ItemNew> LoadAll(Access access, Guid userId, Guid itemId, ItemType itemType)
        {
            var parameters = new Parameters();
            parameters.Add("user_id", userId);
            parameters.Add("item_id", itemId);
            parameters.Add("item_type", itemType.ToString());

            return EntityDao<ItemNew>.LoadAll(access, Queries.ItemNew.LoadAllByUserId, parameters, timeout: 120);
        }

        public static void Insert(Access access, IList<ItemNew> itemNews)
        {
            // Null entries are skipped, and every other record costs one Exists query before any
            // insert.
            foreach (var itemNew in itemNews)
            {
                if (itemNew != null && !Exists(access, itemNew))
                {
                    EntityDao<ItemNew>.Insert(access, itemNew);
                }
            }
        }

        public static Guid Insert(Access access, ItemNew itemNew)
        {
            // Guid.Empty means nothing was written, either because the argument was null or
            // because a matching record already exists.
            if (itemNew != null && !Exists(access, itemNew))
            {
                return EntityDao<ItemNew>.Insert(access, itemNew);
            }
            else { return Guid.Empty; }
        }

        public static Boolean Exists(Access access, ItemNew itemNew)
        {
            // Matching ignores Id, so two records with the same type, item id, user id and
            // direction count as the same. itemNew must be non-null, which both Insert methods
            // check first.
            var parameters = new Parameters();
            parameters.Add("item_type", itemNew.ItemType.ToString());
            parameters.Add("item_id", itemNew.ItemId);
            parameters.Add("user_id", itemNew.UserId);
            parameters.Add("item_direction", itemNew.Direction.ToString());

            IList<ItemNew> itemNews = EntityDao<ItemNew>.LoadAll(access, Queries.ItemNew.ItemNewExistsQuery, parameters, timeout: 120);

            return itemNews.Count > 0;
        }

        public static void Update(Access access, ItemNew itemNew)
        {
            // Without an Id, the stored record is found by the four-field key. Only IsKnown,
            // IsRead and IsRemoved are copied onto it, and if no match is found nothing is
            // written.
            if (itemNew.Id != Guid.Empty)
            {
                EntityDao<ItemNew>.Update(access, itemNew);
            }
            else
            {
                var current = ItemNewBase.Load(access, itemNew.ItemType, itemNew.ItemId, itemNew.UserId, itemNew.Direction);

                if (current != null)
                {
                    current.IsKnown = itemNew.IsKnown;
                    current.IsRead = itemNew.IsRead;
                    current.IsRemoved = itemNew.IsRemoved;

                    EntityDao<ItemNew>.Update(access, current);
                }
            }
        }
    }
}
