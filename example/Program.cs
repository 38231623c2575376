using System;
using System.IO;
using Microsoft.Data.Sqlite;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Message.Delegate;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.ServerCluster.Util;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.ServerCluster.Example
{
	/// <summary>
	/// The library's example: a SQLite database file made from Schema.sql, and a few jobs on it.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "example.db");
			File.Delete(path);
			using SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
			connection.Open();
			Access access = new Access(connection);
			access.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), null);

			// What the hosting program does: set the current user, attach a message handler.
			Guid userId = Guid.NewGuid();
			ContextHeader.SetHeader(Variables.UserId, userId);
			ProcessMessage.MessageSent += (dispatcher, topic, e) =>
			{
				RelationMessage message = (RelationMessage)e.Message;
				Console.WriteLine("message {0} through '{1}': topic {2}, from {3}, to {4}",
					e.Type, dispatcher, topic, message.FromUserId, string.Join(", ", e.ToUserIds));
			};

			// An entity relation, put on its sides by the rules.
			Guid categoryId = Guid.NewGuid(), fileId = Guid.NewGuid();
			EntityRelationOps.Insert(access, EntityType.File, fileId, EntityType.Category, categoryId, EntityRelationType.Business);
			foreach(EntityRelation relation in EntityRelationOps.LoadAllRelations(access, EntityType.File, fileId, EntityType.Category, EntityRelationType.Business))
			{
				Console.WriteLine("entity relation {0}: {1} {2} -> {3} {4}", relation.Type, relation.LeftType, relation.LeftId, relation.RightType, relation.RightId);
			}

			// An item relation: stored, and its message sent to the users who hold the item.
			Guid documentId = Guid.NewGuid(), readerId = Guid.NewGuid();
			ItemNewOps.Insert(access, new ItemNew { ItemType = ItemType.Document, ItemId = documentId, UserId = readerId });
			ItemRelationOps.Insert(access, new ItemRelation(EntityType.Category, categoryId, ItemType.Document, documentId, ItemDirection.LeftToRight));
			foreach(ItemRelation relation in ItemRelationOps.LoadAll(access, ItemType.Document, documentId))
			{
				Console.WriteLine("item relation {0} {1} -> {2} {3} ({4})", relation.LeftType, relation.LeftId, relation.RightType, relation.RightId, relation.Direction);
			}

			// A Word template with its mappings.
			MSWordTemplate template = new MSWordTemplate { TemplateType = MSWordTemplateType.Report, IsDefault = true };
			template.Mappings.Add(new MSWordMapping());
			template.Mappings.Add(new MSWordMapping());
			MSWordTemplateOps.Insert(access, template);
			MSWordTemplate stored = MSWordTemplateOps.ReadDefault(access, MSWordTemplateType.Report);
			Console.WriteLine("default {0} template {1} with {2} mappings", stored.TemplateType, stored.Id, stored.Mappings.Count);
		}
	}
}
