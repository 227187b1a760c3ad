/*
 * Declares the enums that classify report values, conditions and field kinds. EValueType packs a
 * count kind from EValueCount into bit 4 and above and a field kind from EFieldType into the low
 * bits, so each combination is a distinct number. EConditionType and EFieldType also define alias
 * names that reuse the numbers of existing members.
 */
using System;
using Solvorio.Common;


namespace Solvorio.Report
{
	public enum EValueType
	{
		/// <summary>
		/// None is 0, and every other member is at least 16, so it cannot collide with any of them.
		/// </summary>
		None=0,
		/// <summary>
		/// Each member is the count flag plus the field number. For example, SingleText is 16 + 2 =
		/// 18, DoubleDate is 32 + 3 = 35, and MultipleTreeBiz is 64 + 7 = 71.
		/// </summary>
		SingleNumeric = (int)EValueCount.Single + (int)EFieldType.Numeric,
		SingleCurrency = (int)EValueCount.Single + (int)EFieldType.Currency,
		SingleText = (int)EValueCount.Single + (int)EFieldType.Text,
		SingleDate = (int)EValueCount.Single + (int)EFieldType.Date,
		SingleBoolean = (int)EValueCount.Single + (int)EFieldType.Boolean,
		SingleEnum = (int)EValueCount.Single + (int)EFieldType.Enum,
		SingleObject = (int)EValueCount.Single + (int)EFieldType.Object,
		SingleTreeNode = (int)EValueCount.Single + (int)EFieldType.TreeNode,
		SingleTreeLeaf = (int)EValueCount.Single + (int)EFieldType.TreeLeaf,
		SingleTreeBoth = (int)EValueCount.Single + (int)EFieldType.TreeBoth,
		SingleTreeBiz = (int)EValueCount.Single + (int)EFieldType.TreeBiz,
		/// <summary>
		/// The Double group defines no Boolean or tree members.
		/// </summary>
		DoubleNumeric = (int)EValueCount.Double + (int)EFieldType.Numeric,
		DoubleCurrency = (int)EValueCount.Double + (int)EFieldType.Currency,
		DoubleText = (int)EValueCount.Double + (int)EFieldType.Text,
		DoubleDate = (int)EValueCount.Double + (int)EFieldType.Date,
		DoubleEnum = (int)EValueCount.Double + (int)EFieldType.Enum,
		DoubleObject = (int)EValueCount.Double + (int)EFieldType.Object,
		MultipleNumeric = (int)EValueCount.Multiple + (int)EFieldType.Numeric,
		MultipleCurrency = (int)EValueCount.Multiple + (int)EFieldType.Currency,
		MultipleText = (int)EValueCount.Multiple + (int)EFieldType.Text,
		MultipleDate = (int)EValueCount.Multiple + (int)EFieldType.Date,
		MultipleEnum = (int)EValueCount.Multiple + (int)EFieldType.Enum,
		MultipleObject = (int)EValueCount.Multiple + (int)EFieldType.Object,
        MultipleTreeNode = (int)EValueCount.Multiple + (int)EFieldType.TreeNode,
		MultipleTreeLeaf = (int)EValueCount.Multiple + (int)EFieldType.TreeLeaf,
		MultipleTreeBoth = (int)EValueCount.Multiple + (int)EFieldType.TreeBoth,
		MultipleTreeBiz = (int)EValueCount.Multiple + (int)EFieldType.TreeBiz
	}

	public enum EValueCount
	{
		/// <summary>
		/// The values 16, 32 and 64 are single bits above the low four, so field numbers up to 15
		/// fit below them without overlap.
		/// </summary>
		Single=1 << 4,
		Double=2 << 4,
		Multiple=4 << 4
	}

	public enum EConditionType
	{
		Equals, NotEquals, GreaterThan, LessThan, GreaterThanOrEqual, LessThanOrEqual,
		In, ClusterOf, InClusterOf, Between, Includes, StartsWith, EndsWith,
		/// <summary>
		/// Aliases share their targets' numbers, so converting a value back to a name may return
		/// either alias.
		/// </summary>
		Range = Between,
		List = In,
		Like = Includes,
		// Names the treasury part uses
		EqualNumeric = In, PartialString = Includes, BetweenDate = Between, Custom = In,
		// Names the sale part uses
		Equal = In, InIncludes = In
	}

	public enum EFieldType
	{
		Numeric=0, Currency, Text, Date, Boolean, Enum, Object,
		/// <summary>
		/// Custom, at 11, is the highest distinct value, and EValueType does not combine it with
		/// any count.
		/// </summary>
		TreeBiz, TreeNode, TreeLeaf, TreeBoth, Custom,
		/// <summary>
		/// Everything from this member on is an alias of an earlier member and adds no new value.
		/// </summary>
		Integer = Numeric,
		Real = Numeric,
		Lookup = Enum,
		ITreeable = TreeBiz,
		Num = Numeric,
		Str = Text,
		// Names the treasury part uses
		TEXT = Text, NUMERIC = Numeric, NUMBER = Numeric, DATE = Date, LOOKUP = Enum, INDICATOR = TreeBiz,
		// Names the inventory's report views use
		Float = Numeric, String = Text, IKeyedEntity = TreeBiz, Subsidiary = TreeBiz,
		// Names the sale part uses
		GregorianDate = Date, List = TreeBiz
	}
}
