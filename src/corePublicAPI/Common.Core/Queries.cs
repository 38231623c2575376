/*
 * Holds the SQL text for the data-access layer, grouped in nested classes by the table each query
 * reads. A caller passes a string together with a Parameters set whose names must match its @
 * placeholders exactly, as MSWordTemplateBase and MSWordMappingBase do. Most queries hide
 * soft-deleted rows with IsRemoved=0. Relation tables are searched in both stored orientations by
 * joining a left-side match and a right-side match with UNION or UNION ALL.
 */
using System;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Common
{
    public class Queries
    {
        /// <summary>
        /// Queries over BinaryFile, where one ObjectPath can have several rows told apart by
        /// TimeStamp.
        /// </summary>
        public class BinaryFile
        {
            /// <summary>
            /// Returns every row of one depot, all versions included, grouped by path and oldest
            /// first within a path.
            /// </summary>
            public static readonly string LoadAllByDepotId = @"
                SELECT *
                FROM BinaryFile
                WHERE DepotId=@depotId
                ORDER BY ObjectPath, Timestamp";

            /// <summary>
            /// Keeps only rows with IsCurrent=1 for the path. The IsRemoved test follows a -- and
            /// is SQL comment, so removed rows still come back.
            /// </summary>
            public static readonly string LoadByObjectPath = @"
                SELECT *
                FROM BinaryFile
                WHERE ObjectPath=@objectPath AND IsCurrent=1
                        --AND IsRemoved=0 
                ORDER BY TimeStamp
            ";

            /// <summary>
            /// Sums Size over the newest row of every path: the inner query finds each path's
            /// MAX(TimeStamp), and the join keeps the rows with exactly that stamp. Example: path A
            /// with size 10 at t1 and 15 at t2, plus path B with 7 at t1, gives 15+7 = 22. Rows
            /// tied on the latest stamp are all counted, and an empty table yields NULL rather than
            /// 0.
            /// </summary>
            public static readonly string CalculateBinaryFilesTotalSizeQuery = @"
                SELECT	SUM(bf.Size)
                FROM	BinaryFile bf INNER JOIN
                        (SELECT ObjectPath, MAX(TimeStamp) as MaxTimeStamp
                            FROM BinaryFile
                            GROUP BY ObjectPath
                         ) bfMax ON 
                         bf.ObjectPath = bfMax.ObjectPath AND bf.TimeStamp=bfMax.MaxTimeStamp";

            public static readonly string CalculatePartialBinaryFilesTotalSizeQuery = @"
                SELECT SUM(BinaryFile.Size) AS TotalSize 
                    FROM BinaryFile 
                    INNER JOIN 
                        (SELECT ObjectPath, MAX(TimeStamp) AS MaxTimeStamp 
                            FROM BinaryFile WHERE Created >= @created GROUP BY ObjectPath) BinaryFileMax 
                    ON 
                        BinaryFile.ObjectPath = BinaryFileMax.ObjectPath 
                    AND 
                        BinaryFile.TimeStamp = BinaryFileMax.MaxTimeStamp 
            ";
        }

        /// <summary>
        /// Queries over EntityRelation, where a row links a Left (type, id) to a Right (type, id)
        /// under a Type and may be stored in either orientation.
        /// </summary>
        public class EntityRelation
        {
            /// <summary>
            /// Finds one relation whatever its stored orientation, because the second SELECT swaps
            /// Left and Right. Example: a row stored as Left=Project P, Right=Company C is found
            /// when asking with left Company C and right Project P. UNION ALL keeps duplicates, so
            /// a row whose two ends are equal comes back twice.
            /// </summary>
            public static string LoadByTypeAndId = @"
                SELECT *
                FROM EntityRelation
                WHERE LeftType=@leftType AND LeftId=@leftId AND RightType=@rightType AND RightId=@rightId AND
                       Type=@type AND IsRemoved=0
                UNION ALL
                SELECT *
                FROM EntityRelation
                WHERE RightType=@leftType AND RightId=@leftId AND LeftType=@rightType AND LeftId=@rightId AND
                      Type=@type AND IsRemoved=0
            ";

            public const string LoadByType = @"
                SELECT *
                FROM EntityRelation
                WHERE LeftType=@leftType1 AND RightType=@rightType1 AND
                       Type=@type AND IsRemoved=0
                UNION ALL
                SELECT *
                FROM EntityRelation
                WHERE RightType=@leftType2 AND LeftType=@rightType2 AND
                      Type=@type AND IsRemoved=0
            ";

            /// <summary>
            /// Returns every live relation of a Type touching one entity on either side. The first
            /// half matches the entity as Left and the second as Right, so leftType2/leftId2 name
            /// that same entity again.
            /// </summary>
            public const string LoadAllEntity = @"
                SELECT * FROM EntityRelation
                WHERE IsRemoved=0 AND LeftType=@leftType1 AND LeftId=@leftId1 AND Type=@type1
                UNION ALL
                SELECT * FROM EntityRelation
                WHERE IsRemoved=0 AND RightType=@leftType2 AND RightId=@leftId2 AND Type=@type2
            ";

            /// <summary>
            /// Works as LoadAllEntity, but the far end must be of rightType1 when the entity is
            /// Left, or of rightType2 when it is Right.
            /// </summary>
            public const string LoadAllEntityByRightType = @"
                SELECT * FROM EntityRelation
                WHERE IsRemoved=0 AND LeftType=@leftType1 AND LeftId=@leftId1 AND RightType=@rightType1 AND Type=@type1
                UNION ALL
                SELECT * FROM EntityRelation
                WHERE IsRemoved=0 AND RightType=@leftType2 AND RightId=@leftId2 AND LeftType=@rightType2 AND Type=@type2
            ";

            /// <summary>
            /// Selects the far end's id for an exact pair, and in both halves that column equals
            /// the requested right id. UNION removes duplicates, so with matching 1 and 2
            /// parameters the result is either empty or that single id, which makes it an existence
            /// check.
            /// </summary>
            public const string LoadIdByTypeAndId = @"
                SELECT	RightId
                FROM		EntityRelation
                WHERE	LeftType=@leftType1 AND LeftId=@leftId1 AND 
                            RightType=@rightType1 AND RightId=@rightId1 AND
                            Type=@type1 AND IsRemoved=0
                UNION
                SELECT	LeftId
                FROM		EntityRelation
                WHERE	RightType=@leftType2 AND RightId=@leftId2 AND 
                            LeftType=@rightType2 AND LeftId=@rightId2 AND
                            Type=@type2 AND IsRemoved=0
            ";

            /// <summary>
            /// Lists each entity related to one entity under a Type as (Id, EntityType), taking the
            /// opposite column in each half. UNION folds an entity linked several times or in both
            /// orientations into one row.
            /// </summary>
            public const string LoadAllEntities = @"
                SELECT	RightId Id, RightType EntityType
                FROM		EntityRelation
                WHERE	LeftType=@leftType1 AND LeftId=@leftId1 AND 
                            Type=@type1 AND IsRemoved=0
                UNION
                SELECT	LeftId Id, LeftType EntityType
                FROM		EntityRelation
                WHERE	RightType=@leftType2 AND RightId=@leftId2 AND 
                            Type=@type2 AND IsRemoved=0
            ";

            /// <summary>
            /// Returns only the ids of related entities of one type; UNION drops repeated ids.
            /// </summary>
            public const string LoadAllIds = @"
                SELECT	RightId
                FROM		EntityRelation
                WHERE	LeftType=@leftType1 AND LeftId=@leftId1 AND RightType=@rightType1 AND 
                            Type=@type1 AND IsRemoved=0
                UNION
                SELECT	LeftId
                FROM		EntityRelation
                WHERE	RightType=@leftType2 AND RightId=@leftId2 AND LeftType=@rightType2 AND 
                            Type=@type2 AND IsRemoved=0
            ";

            /// <summary>
            /// Returns whole relation rows between one entity and any entity of rightType; UNION
            /// drops only rows identical in every column.
            /// </summary>
            public const string LoadAllRelations = @"
                SELECT *
                FROM EntityRelation
                WHERE LeftType=@leftType1 AND LeftId=@leftId1 AND RightType=@rightType1 AND 
                    Type=@type1 AND IsRemoved=0
                UNION
                SELECT *
                FROM EntityRelation
                WHERE RightType=@leftType2 AND RightId=@leftId2 AND LeftType=@rightType2 AND 
                    Type=@type2 AND IsRemoved=0
            ";

            public const string LoadAllBusinessRelationsByUserId = @"SELECT BusinessER.* FROM EntityRelation BusinessER
                Inner Join 
                (
                     --All the owned category
                    SELECT 'Category' EntityType, Id EntityId FROM Category C
                    WHERE C.OwnerId=@userId AND C.IsRemoved = 0
                    UNION
                    --All the owned company
                    SELECT 'Company' EntityType, Id EntityId FROM Company C
                    WHERE C.OwnerId=@userId AND C.IsRemoved = 0
                    UNION
                    --All the owned contact
                    SELECT 'Contact' EntityType, Id EntityId FROM Contact C
                    WHERE C.OwnerId=@userId AND C.IsRemoved = 0
                    UNION
                    --All the owned project
                    SELECT 'Project' EntityType, Id EntityId FROM Project P
                    WHERE P.OwnerId=@userId AND P.IsRemoved = 0
                    UNION
                    --All the category, contact, company share with current user
                    SELECT EntityType, EntityId FROM SharedEntity SE
                    WHERE UserId=@userId AND IsRemoved=0
                ) LeftE
                ON BusinessER.LeftType = LeftE.EntityType AND BusinessER.LeftId = LeftE.EntityId
                Inner Join
                (
                    --All the owned category
                    SELECT 'Category' EntityType, Id EntityId FROM Category C
                    WHERE C.OwnerId=@userId AND C.IsRemoved = 0
                    UNION
                    --All the owned company
                    SELECT 'Company' EntityType, Id EntityId FROM Company C
                    WHERE C.OwnerId=@userId AND C.IsRemoved = 0
                    UNION
                    --All the owned contact
                    SELECT 'Contact' EntityType, Id EntityId FROM Contact C
                    WHERE C.OwnerId=@userId AND C.IsRemoved = 0
                    UNION
                    --All the owned project
                    SELECT 'Project' EntityType, Id EntityId FROM Project P
                    WHERE P.OwnerId=@userId AND P.IsRemoved = 0
                    UNION
                    --All the category, contact, company share with current user
                    SELECT EntityType, EntityId FROM SharedEntity SE
                    WHERE UserId=@userId AND IsRemoved=0
                ) RightE
                ON BusinessER.RightType = RightE.EntityType AND BusinessER.RightId = RightE.EntityId
                WHERE
                BusinessER.Type='Business' And BusinessER.IsRemoved = 0";
            public static readonly string LoadAllBusinessRelationsByTypeAndId = @"
                
                Select BusinessER.* from EntityRelation BusinessER
                Inner Join 
                (
                SELECT 'Article' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Article C
                WHERE C.OwnerId=@userId AND C.IsRemoved = 0 And C.Id=@entityId
                UNION
                SELECT 'Category' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Category C
                WHERE C.OwnerId=@userId AND C.IsRemoved = 0 And C.Id=@entityId
                UNION
                SELECT 'Company' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2  FROM Company C 
                WHERE C.OwnerId=@userId AND C.IsRemoved = 0 And C.Id=@entityId
                UNION
                SELECT 'Contact' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Contact C
                WHERE C.OwnerId=@userId AND C.IsRemoved = 0 And C.Id=@entityId
                UNION
                SELECT 'Project' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Project P
                WHERE P.OwnerId=@userId And P.IsRemoved = 0 And P.Id=@entityId
                UNION
                SELECT 'Product' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Product P
                WHERE P.OwnerId=@userId And P.IsRemoved = 0 And P.Id=@entityId
                UNION
                SELECT EntityType, EntityType EntityType2, EntityId, EntityId EntityId2 FROM SharedEntity SE
                WHERE UserId=@userId AND IsRemoved=0 And SE.EntityId=@entityId And SE.EntityType=@entityType
                ) Entity
                ON 
                (
                    (BusinessER.LeftType = Entity.EntityType AND BusinessER.LeftId = Entity.EntityId)
                    or (BusinessER.RightType = Entity.EntityType AND BusinessER.RightId = Entity.EntityId)
                )
                and 
                (
                    (BusinessER.LeftType = Entity.EntityType2 AND BusinessER.LeftId = Entity.EntityId2) 
                    or (BusinessER.RightType = Entity.EntityType2 AND BusinessER.RightId = Entity.EntityId2)
                )
                WHERE BusinessER.IsRemoved = 0
            ";

            /// <summary>
            /// Works like LoadAllBusinessRelationsByTypeAndId, but Category, Company, Contact and
            /// Product rows are matched on Id alone, with no owner, share or IsRemoved check, and
            /// Project and Article are not searched. Text after -- on each WHERE line is SQL
            /// comment and does not run; only ER.IsRemoved filters the result.
            /// </summary>
            public static string LoadAllProjectRelationsByTypeAndId = @"

                Select ER.* from EntityRelation ER
                Inner Join 
                (
                    SELECT 'Category' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Category
                    WHERE Id=@entityId --removed by yyh 2015-7-13 helf project share by public  AND a.Id IN
                        --(
                        --    select Id from [Category] where ID = @entityId
                        --    union
                        --    SELECT EntityId FROM EntityRelation b 
                        --    join SharedEntity c on c.UserId = @ownerId and c.EntityType='Category'
                        --    where b.RightType='Category' and b.LeftType='Project'
                        --)
                    UNION
                    SELECT 'Company' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2  FROM Company 
                    WHERE Id=@entityId --removed by yyh 2015-7-13 helf project share by public AND a.Id IN
                        --(
                        --    select Id from [Company] where ID = @entityId
                        --    union
                        --    SELECT EntityId FROM EntityRelation b 
                        --    join SharedEntity c on c.UserId = @ownerId and c.EntityType='Company'
                        --    where b.RightType='Company' and b.LeftType='Project'
                        --)
                    UNION
                    SELECT 'Contact' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Contact 
                    WHERE Id=@entityId --removed by yyh 2015-7-13 helf project share by public AND Id IN
                        --(
                        --    select Id from [Contact] where ID = @entityId
                        --    union
                        --    SELECT EntityId FROM EntityRelation b 
                        --    join SharedEntity c on c.UserId = @ownerId and c.EntityType='Contact'
                        --    where b.RightType='Contact' and b.LeftType='Project'
                        --)
                    UNION
                    SELECT 'Product' EntityType, @entityType EntityType2, Id EntityId, @entityId EntityId2 FROM Product a
                    WHERE Id=@entityId --removed by yyh 2015-7-13 helf project share by public AND Id IN
                        --(
                        --    select Id from [Product] where ID = @entityId
                        --    union
                        --    SELECT EntityId FROM EntityRelation b 
                        --    join SharedEntity c on c.UserId = @ownerId and c.EntityType='Product'
                        --    where b.RightType='Product' and b.LeftType='Project'
                        --)
                ) Entity
                ON 
                (
                    (ER.LeftType = Entity.EntityType AND ER.LeftId = Entity.EntityId)
                    or (ER.RightType = Entity.EntityType AND ER.RightId = Entity.EntityId)
                )
                and 
                (
                    (ER.LeftType = Entity.EntityType2 AND ER.LeftId = Entity.EntityId2) 
                    or (ER.RightType = Entity.EntityType2 AND ER.RightId = Entity.EntityId2)
                )
                WHERE ER.IsRemoved = 0
            ";
        }

        /// <summary>
        /// Queries over ItemNew rows, which tie an item to a user and a direction and are
        /// soft-deleted through IsRemoved.
        /// </summary>
        public class ItemNew
        {
            /// <summary>
            /// Returns the live row for one item, one user and one direction.
            /// </summary>
            public static string Load = @"
                SELECT  * 
                FROM    ItemNew
                WHERE   ItemId=@itemId AND ItemType=@itemType AND UserId=@userId AND Direction=@direction AND IsRemoved=0 --modified by yyh only read the notremoved - 2017-09-14
            ";

            /// <summary>
            /// Returns live rows for one item across all users. The parameter names use
            /// underscores, unlike Load, and the caller must bind them exactly.
            /// </summary>
            public const string LoadAllByTypeAndId = @"
                SELECT  * 
                FROM    ItemNew
                WHERE   ItemId=@item_id AND ItemType=@item_type AND IsRemoved=0
            ";

            public const string LoadAllByTimestamp = @"
                SELECT * FROM ItemNew WHERE ItemType = @item_type AND 
                            UserId = @user_id AND Timestamp > @timestamp AND IsRemoved=@is_removed
                            ORDER BY Timestamp DESC
            ";

            /// <summary>
            /// Returns live rows matching item type, user and item id, in any direction.
            /// </summary>
            public const string LoadAllByUserId = @"
                SELECT * FROM ItemNew 
                WHERE ItemType = @item_type AND UserId = @user_id AND ItemId = @item_id AND IsRemoved=0
            ";

            /// <summary>
            /// Selects only Id; any returned row means a live entry exists for that item, user and
            /// direction.
            /// </summary>
            public const string ItemNewExistsQuery = @"SELECT Id FROM ItemNew 
                        WHERE ItemType = @item_type AND ItemId=@item_id AND UserId = @user_id
                              AND Direction=@item_direction AND IsRemoved=0";
        }

        /// <summary>
        /// Queries over ItemRelation, which links an entity on the Left to an item on the Right
        /// with a Direction.
        /// </summary>
        public class ItemRelation
        {
            /// <summary>
            /// Has no IsRemoved filter: ORDER BY IsRemoved puts live rows (0) before removed ones
            /// (1), so a caller reading the first row gets a live relation when one exists.
            /// </summary>
            public static string Load = @"
                SELECT	*
                FROM		ItemRelation
                WHERE	LeftType=@left_type AND LeftId=@left_id AND
                            RightType=@right_type AND RightId=@right_id AND
                            Direction=@item_direction
                ORDER BY IsRemoved
            ";

            /// <summary>
            /// Selects whole live rows for an exact entity, item and direction, so the caller
            /// receives rows rather than a number.
            /// </summary>
            public const string Count = @"
                SELECT	*
                FROM		ItemRelation
                WHERE	LeftType=@entityType AND LeftId=@entityId AND
                            RightType=@itemType AND RightId=@itemId AND
                            Direction=@direction AND IsRemoved=0
            ";

            public const string Count2 = @"
                SELECT	*
                FROM		ItemRelation
                WHERE	LeftType=@entityType AND LeftId=@entityId AND
                            RightType=@itemType AND RightId=@itemId AND
                            Direction=@direction AND IsRemoved=@removed
            ";

            /// <summary>
            /// Returns all live items of type rightType linked to one entity, in any direction.
            /// </summary>
            public static readonly string LoadAllByEntityTypeEntityIdItemType = @"
                SELECT * FROM ItemRelation
                WHERE RightType=@rightType AND IsRemoved=0 AND 
                       LeftType=@leftType AND LeftId=@leftId";
            
            /// <summary>
            /// Reads ItemNew, not ItemRelation, and returns the distinct (Id, Type) pairs of live
            /// items of one type recorded against the entity.
            /// </summary>
            public static readonly string LoadAllByItem2 = @"
                SELECT DISTINCT ItemId Id, ItemType Type FROM ItemNew
                WHERE EntityType=@entityType AND EntityId=@entityId AND IsRemoved=0
                    AND ItemType=@itemType
            ";

            public static readonly string LoadAllByItem4 = @"
                SELECT	*
                FROM		ItemRelation
                WHERE	LeftType=@entityType AND LeftId=@entityId AND
                            RightType=@itemType AND RightId=@itemId AND                          
                            IsRemoved=@isRemoved
            ";

            /// <summary>
            /// Returns every live relation of one item, whatever entity holds it.
            /// </summary>
            public static readonly string LoadAllByItemTypeItemId = @"
                SELECT * FROM ItemRelation
                WHERE RightType = @rightType AND RightId=@rightId 
                        AND IsRemoved=0
            ";

            public static readonly string LoadAllSharedEntity = @"
                SELECT	IR.*
                FROM		ItemRelation IR INNER JOIN SharedEntity SE ON SE.EntityType=IR.LeftType AND SE.EntityId=IR.LeftId
                WHERE	IR.RightType=@rightType AND IR.RightId=@rightId AND IR.IsRemoved=0
                        AND SE.UserId=@userId AND SE.IsRemoved=0
            ";
            /// <summary>
            /// Returns live relations of one item to any entity of leftType.
            /// </summary>
            public static readonly string LoadAllByEntityTypeItemTypeItemId = @"
                SELECT * FROM ItemRelation
                WHERE LeftType=@leftType AND RightType=@rightType AND RightId=@rightId AND IsRemoved=0
            ";

            /// <summary>
            /// Works as the query above, restricted to one Direction.
            /// </summary>
            public static readonly string LoadAllByTypeAndIdAndDirection = @"
                SELECT * FROM ItemRelation
                WHERE LeftType=@leftType AND RightType=@rightType AND RightId=@rightId AND IsRemoved=0 AND
                       Direction=@direction
            ";

            /// <summary>
            /// Returns live relations for an exact entity–item pair across all directions.
            /// </summary>
            public static readonly string LoadAllByEntityTypeEntityIdItemTypeItemId = @"
                SELECT * FROM ItemRelation
                WHERE IsRemoved=0 AND 
                       LeftType=@leftType AND LeftId=@leftId AND 
                       RightType=@rightType AND RightId=@rightId
            ";

            /// <summary>
            /// Returns live relations of one item in one Direction, from any entity type.
            /// </summary>
            public static readonly string LoadAllByTypeAndId = @"
                SELECT * FROM ItemRelation
                WHERE RightType=@rightType AND RightId=@rightId AND IsRemoved=0 AND 
                       Direction=@direction
            ";

            /// <summary>
            /// Reads ItemNew, and DISTINCT lists each user with a live entry for the item once.
            /// </summary>
            public static string LoadAllUserIdsByItem = @"
                SELECT DISTINCT UserId FROM ItemNew
                WHERE ItemType = @itemType AND ItemId=@itemId 
                        AND IsRemoved=0
            ";

            /// <summary>
            /// Returns all live relations held by one entity, for any item type or direction.
            /// </summary>
            public static string LoadAllByEntity = @"
                SELECT * FROM ItemRelation
                WHERE LeftType = @leftType AND LeftId=@leftId 
                        AND IsRemoved=0
            ";
        }

        /// <summary>
        /// Query over PropertyRelation.
        /// </summary>
        public class PropertyRelation
        {
            /// <summary>
            /// Returns the live relation for one exact pair, matched only in the given orientation,
            /// unlike the EntityRelation lookups.
            /// </summary>
            public static string Load = @"
                SELECT * FROM PropertyRelation 
                WHERE  LeftType = @leftType AND LeftId =@leftId AND RightType = @rightType 
                        AND RightId = @rightId AND IsRemoved=0
            ";
        }

        /// <summary>
        /// Template queries used by MSWordTemplateBase and MSWordTemplateOps.
        /// </summary>
        public class MSWordTemplate
        {
            public const string LoadAllByTemplateType = @"SELECT * FROM MSWordTemplate WHERE TemplateType=@templateType AND IsRemoved=0";
            /// <summary>
            /// Matches any live template of the type with IsDefault=1, and nothing here limits that
            /// to one row. MSWordTemplateOps.ReadDefault binds the enum value itself.
            /// </summary>
            public const string ReadDefaultTemplateQuery = @"SELECT * FROM MSWordTemplate WHERE IsDefault=1 AND TemplateType=@templateType AND IsRemoved=0";
        }

        public class MSWordMapping
        {
            /// <summary>
            /// Returns live mappings of one template; there is no ORDER BY, so row order is not
            /// fixed.
            /// </summary>
            public const string LoadAllByTemplateId = @"
                SELECT  *
                FROM    MSWordMapping 
                WHERE   TemplateId=@templateId AND IsRemoved=0";
        }

        /// <summary>
        /// Queries over ItemLink, which joins a Primary (type, id) to a Secondary (type, id).
        /// </summary>
        public class ItemLink
        {
            /// <summary>
            /// Returns the live link for one exact primary–secondary pair, in that orientation
            /// only.
            /// </summary>
            public const string Load = @"SELECT * FROM ItemLink 
                    WHERE PrimaryType = @primaryType AND PrimaryId=@primaryId
                    AND SecondaryType=@secondaryType AND SecondaryId=@secondaryId 
                    AND IsRemoved=0";

            /// <summary>
            /// Returns every live link from one primary.
            /// </summary>
            public const string LoadAllByPrimary = @"SELECT * FROM ItemLink 
                    WHERE PrimaryType = @primaryType AND PrimaryId=@primaryId
                    AND IsRemoved=0";

            /// <summary>
            /// Returns live links from one primary to secondaries of one type.
            /// </summary>
            public const string LoadAllByPrimaryBySecondaryType = @"SELECT * FROM ItemLink 
                    WHERE PrimaryType = @primaryType AND PrimaryId=@primaryId
                    AND SecondaryType=@secondaryType 
                    AND IsRemoved=0";
        }
        
    }
}
