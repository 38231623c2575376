-- The tables that the queries in Queries.cs and the models use, with the columns they read or write.
-- Guids, enum names and times are stored as text; bools as 0 or 1.

CREATE TABLE EntityRelation (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0,
    LeftType TEXT, LeftId TEXT, RightType TEXT, RightId TEXT, Type TEXT);

CREATE TABLE ItemRelation (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0,
    LeftType TEXT, LeftId TEXT, RightType TEXT, RightId TEXT, Direction TEXT);

CREATE TABLE PropertyRelation (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0,
    LeftType TEXT, LeftId TEXT, RightType TEXT, RightId TEXT);

CREATE TABLE ItemNew (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0,
    ItemType TEXT, ItemId TEXT, UserId TEXT, Direction TEXT, Timestamp TEXT,
    IsKnown INTEGER NOT NULL DEFAULT 0, IsRead INTEGER NOT NULL DEFAULT 0);

CREATE TABLE BinaryFile (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0,
    DepotId TEXT, ObjectPath TEXT, Size INTEGER, TimeStamp TEXT, IsCurrent INTEGER NOT NULL DEFAULT 0);

CREATE TABLE MSWordTemplate (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0,
    TemplateType TEXT, IsDefault INTEGER NOT NULL DEFAULT 0);

CREATE TABLE MSWordMapping (
    Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0, TemplateId TEXT);

CREATE TABLE MSWordField (Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);

CREATE TABLE SystemAlert (Id TEXT PRIMARY KEY, Created TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);

-- The entities a user owns, and those shared with a user.
CREATE TABLE Article (Id TEXT PRIMARY KEY, OwnerId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Category (Id TEXT PRIMARY KEY, OwnerId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Company (Id TEXT PRIMARY KEY, OwnerId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Contact (Id TEXT PRIMARY KEY, OwnerId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Project (Id TEXT PRIMARY KEY, OwnerId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Product (Id TEXT PRIMARY KEY, OwnerId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
CREATE TABLE SharedEntity (EntityType TEXT, EntityId TEXT, UserId TEXT, IsRemoved INTEGER NOT NULL DEFAULT 0);
