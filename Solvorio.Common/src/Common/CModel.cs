/*
 * Holds class-level metadata that describes how existing records are matched by index fields and
 * how conflicting fields are handled. It also holds an event-args type that carries a sequence of
 * items.
 */
using NHibernate;
using System;

namespace Solvorio.Common
{
	/// <summary>
	/// Inherited is true, so subclasses of a marked class carry the same settings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class GetOrNewAttribute : Attribute, ICloneable
	{
		private string[] indexFieldArray;
		private string indexFields;
		private string[] conflictFieldArray;
		private string conflictFields;

		/// <summary>
		/// Starts with empty field arrays and warn-on-conflict. MatchOptions stays at the enum
		/// default unless a constructor that takes index fields sets it.
		/// </summary>
		public GetOrNewAttribute()
		{
			IndexFields = null;
			ConflictFields = null;
			ConflictOptions = EGetOrNewConflictOptions.WarningOnConflicts;
		}

		public GetOrNewAttribute(string indexFields,
			EGetOrNewMatchOptions matchOptions = EGetOrNewMatchOptions.NewIfNotMatch) : this()
		{
			IndexFields = indexFields;
			MatchOptions = matchOptions;
		}

		public GetOrNewAttribute(string indexFields, string conflictFields,
			EGetOrNewConflictOptions conflictOptions = EGetOrNewConflictOptions.WarningOnConflicts,
			EGetOrNewMatchOptions matchOptions = EGetOrNewMatchOptions.NewIfNotMatch)
			: this(indexFields, matchOptions)
		{
			ConflictFields = conflictFields;
			ConflictOptions = conflictOptions;
		}

		public string[] IndexFieldArray => indexFieldArray;

		/// <summary>
		/// The setter keeps the array in step with the text by removing spaces and splitting on
		/// commas, so "Code, Name" becomes ["Code","Name"] and null or "" becomes an empty array.
		/// ConflictFields works the same way.
		/// </summary>
		public string IndexFields
		{
			get => indexFields;
			set
			{
				indexFields = value;
				indexFieldArray = !string.IsNullOrEmpty(IndexFields)
					? IndexFields.Replace(" ", "").Split(',')
					: new string[0];
			}
		}

		public string[] ConflictFieldArray => conflictFieldArray;

		public string ConflictFields
		{
			get => conflictFields;
			set
			{
				conflictFields = value;
				conflictFieldArray = !string.IsNullOrEmpty(ConflictFields)
					? ConflictFields.Replace(" ", "").Split(',')
					: new string[0];
			}
		}

		public EGetOrNewMatchOptions MatchOptions { get; set; }
		public EGetOrNewConflictOptions ConflictOptions { get; set; }
		public string CheckByClass { get; set; }
		public string CheckByID { get; set; }
		public string CheckByProperty { get; set; }

		object ICloneable.Clone() => Clone();

		/// <summary>
		/// The clone assigns the text properties through their setters, so it rebuilds its own
		/// field arrays instead of sharing the original's.
		/// </summary>
		public GetOrNewAttribute Clone() => new GetOrNewAttribute
		{
			CheckByClass = CheckByClass,
			CheckByID = CheckByID,
			CheckByProperty = CheckByProperty,
			ConflictFields = ConflictFields,
			ConflictOptions = ConflictOptions,
			IndexFields = IndexFields,
			MatchOptions = MatchOptions
		};
	}

	public class ItemsEventArgs : EventArgs
	{
		/// <summary>
		/// Stores the sequence exactly as given, without enumerating or copying it.
		/// </summary>
		public ItemsEventArgs(System.Collections.Generic.IEnumerable<object> items)
		{
			Items = items;
		}

		public System.Collections.Generic.IEnumerable<object> Items { get; }
	}
}
