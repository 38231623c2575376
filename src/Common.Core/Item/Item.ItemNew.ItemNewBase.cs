/*
 * Loads and deletes the ItemNew record keyed by item type, item id, user id and direction, using
 * the inherited EntityDao<ItemNew> methods. Delete looks the record up first and removes it by its
 * Id only when one was found.
 */
namespace PELDEBEX.ServerCluster.Common
{
    using PELDEBEX.ServerCluster.Database;
    using PELDEBEX.ServerCluster.Object;
    using PELDEBEX.ServerCluster.Relation;
    using System.Diagnostics.CodeAnalysis;

    //------------------------------------------------------------------------//
    [SuppressMessage("Style", "IDE1006:命名样式", Justification = "<挂起>")]
    public class ItemNewBase : EntityDao<ItemNew>
    {
        //------------------------------------------------------------------------//
        public static ItemNew? Load(Database.Access access, ItemType itemType, System.Guid itemId, System.Guid userId, ItemDirection direction)
        {
            string sql = Queries.ItemNew.Load;

            Parameters parameters = new();
            parameters.Add("itemType", itemType.ToString());
            parameters.Add("itemId", itemId);
            // The user id is bound as a string, while the item id is bound as a Guid.
            parameters.Add("userId", userId.ToString());
            parameters.Add("direction", direction.ToString());

            // Calls the inherited Load with the query and parameters. The nullable ItemNew? return
            // means callers must handle null.
            return Load(access, sql, parameters);
        }

        //------------------------------------------------------------------------//
        public static void Delete(Database.Access access, ItemType itemType, System.Guid itemId, System.Guid userId, ItemDirection direction)
        {
            ItemNew? itemNew = Load(access, itemType, itemId, userId, direction);

            // A missing record is not an error; Delete then does nothing.
            if (itemNew != null)
            {
                _ = Delete(access, itemNew.Id);
            }
        }
    }
}
