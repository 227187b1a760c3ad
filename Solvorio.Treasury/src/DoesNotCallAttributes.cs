using System;

namespace Solvorio.Treasury
{
	/// <summary>
	/// Marks a property that is worked out from other members: a binder or copier reads it and never
	/// sets it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DoesNotCallSetterAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a property whose value is not looked up through a factory (an ID read off a reference).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DoesNotCallFactoryAttribute : Attribute
	{
	}
}
