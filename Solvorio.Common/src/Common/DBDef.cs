/*
 * Describes SQL Server schema pieces in memory: indexes, columns and foreign keys. FieldDef fixes
 * its storage size from its type when built, supplies a fallback default value per type, and
 * renders its column definition as T-SQL text through GetDef. SFKey holds one foreign key and
 * detects the tree-table pattern.
 */
using System;
using System.Collections.Generic;

namespace Solvorio.Common
{
	public class IndexDef
	{
		public String name;
		public Boolean unique;
		public String keys;
		public Boolean clustered;
	}
	public class FieldDef
	{
		public string name;
		public FieldType type;
		public int size;
		public int scale;
		public bool nullable;
		public bool identity;

		/// <summary>
		/// Explicit default set through the Default property; when CalrenorOther.Empty reports it
		/// empty, the getter falls back to a type-based value.
		/// </summary>
		string @default = null;
		public FieldDef() { }

		public FieldDef(string name, FieldType type, int size, int scale, string defaultoncreateonly)
		{
			this.name = name;
			this.type = type;
			// Fixed-width types get their byte size whatever the size argument is, and decimal
			// always gets 19. Numeric uses 18 when size is 0, so FieldDef("x", numeric, 0, 2,
			// null) gets size 18 and scale 2. Other types, such as nvarchar, keep the given size.
			switch (this.type)
			{
				case FieldType.bit: { this.size = 1; } break;
				case FieldType.tinyint: { this.size = 1; } break;
				case FieldType.smallint: { this.size = 2; } break;
				case FieldType.@int: { this.size = 4; } break;
				case FieldType.bigint: { this.size = 8; } break;
				case FieldType.numeric: { this.size = size == 0?18:size; } break;
				case FieldType.datetime: { this.size = 8; } break;
				case FieldType.smalldatetime: { this.size = 4; } break;
				case FieldType.@float: { this.size = 8; } break;
				case FieldType.@decimal: { this.size = 19; } break;
				case FieldType.real: { this.size = 4; } break;
				case FieldType.uniqueidentifier: { this.size = 16; } break;
				default: { this.size = size; } break;
			}
			this.scale = scale;
		}

		/// <summary>
		///   For non-null types returns either one of 0 or '' or GETDATE() or NEWID() or overriden default.
		/// </summary>
		public string Default
		{
			get
			{
				if (!CalrenorOther.Empty(@default)) return @default;
				// The binary, varbinary and image types have no case here and yield an empty
				// string.
				switch (type)
				{
					case FieldType.@int:
					case FieldType.numeric:
					case FieldType.bit:
					case FieldType.@float:
					case FieldType.smallint:
					case FieldType.bigint:
					case FieldType.tinyint:
					case FieldType.real:
					case FieldType.@decimal:
						return "0";
					case FieldType.nchar:
					case FieldType.nvarchar:
					case FieldType.ntext:
					case FieldType.varchar:
						return "''";
					case FieldType.datetime:
					case FieldType.smalldatetime:
						return "GETDATE()";
					case FieldType.uniqueidentifier:
						return "NEWID()";
				}
				return "";
			}
			set { @default = value; }
		}

		public string GetDef(Boolean WithNULL, bool WithIdentity = true)
		{
			// Produces "[Qty] numeric (18,2) NOT NULL" for a non-nullable numeric with size 18 and
			// scale 2 when WithNULL is true and identity is false; the name is trimmed inside the
			// brackets.
			string x = "[" + name.Trim() + "] ";
			switch (type)
			{
				case FieldType.nvarchar:
					{
						x += "nvarchar(" + size.ToString() + ") COLLATE DATABASE_DEFAULT";
					}; break;
				case FieldType.varchar:
					{
						x += "varchar(" + size.ToString() + ") COLLATE DATABASE_DEFAULT";
					}; break;
				case FieldType.nchar:
					{
						x += "nchar(" + size.ToString() + ") COLLATE DATABASE_DEFAULT";
					}; break;
				// When HBFactory.Instance() returns null or UseSqlUTF8 is false, the ?? yields
				// false and plain ntext is emitted.
				case FieldType.ntext:
					{
						// Make nvarchar(max) to acquire UTF-8!
						x += HBFactory.Instance()?.UseSqlUTF8 ?? false ?
							"nvarchar(max) COLLATE DATABASE_DEFAULT" : "ntext COLLATE DATABASE_DEFAULT";
					}
					; break;
				case FieldType.@int:
					{
						x += "int";
					}; break;
				case FieldType.bigint:
					{
						x += "bigint";
					}; break;
				case FieldType.tinyint:
					{
						x += "tinyint";
					}; break;
				case FieldType.smallint:
					{
						x += "smallint";
					}; break;
				case FieldType.@float:
					{
						x += "float";
					}; break;
				case FieldType.real:
					{
						x += "real";
					}; break;
				case FieldType.@decimal:
					{
						x += "decimal (" + this.size.ToString() + "," + this.scale.ToString() + ")";
					}; break;
				case FieldType.numeric:
					{
						x += "numeric (" + this.size.ToString() + "," + this.scale.ToString() + ")";
					}; break;
				case FieldType.binary:
					{
						x += "binary (" + this.size.ToString() + ")";
					}; break;
				case FieldType.varbinary:
					{
						x += "varbinary (" + this.size.ToString() + ")";
					}; break;
				case FieldType.bit:
					{
						x += "bit";
					}; break;
				case FieldType.datetime:
					{
						x += "datetime";
					}; break;
				case FieldType.smalldatetime:
					{
						x += "smalldatetime";
					}; break;
				case FieldType.image:
					{
						x += "image";
					}; break;
				case FieldType.uniqueidentifier:
					{
						x += "uniqueidentifier";
					}; break;
			} // switch(type)
			// Identity and nullability suffixes are appended in that order, each only when its
			// flag parameter is true.
			if (WithIdentity)
				x += this.identity ? " IDENTITY" : "";
			if (WithNULL)
				x += this.nullable ? " NULL" : " NOT NULL";
			return x;
		}
	}

	public struct SFKey
	{
		public string field;
		public string reference;
		public string table;
		public string fk_name;
		public short delete_rule;
		/// <summary>
		/// True when table is reference followed by "tree" (case-insensitive) and field is childid,
		/// for example table "NodeTree", reference "Node", field "ChildID". Remove cuts
		/// reference.Length characters from the original-case table, which relies on StartsWith
		/// having matched first.
		/// </summary>
		public bool IsTree
		{
			get
			{
				return table.ToLower().StartsWith(reference.ToLower()) &&
					((table.Remove(0, reference.Length)).ToLower() == "tree") &&
					(this.field.ToLower() == "childid");
			}
		}
	}
}
