/*
 * Declares a delegate that computes a value from a sender and a parameter, and an interface that
 * exposes a list of condition fields alongside a condition list that can be replaced.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using NHibernate;
using NHibernate.Classic;
using NHibernate.Criterion;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Linq.Expressions;

namespace Solvorio.Report 
{
	public delegate object GetValueDelegate<in TSender, in TParam>(TSender sender, TParam param);
    public interface ICustomCondition
	{
		DoubleList<ConditionField> ConditionFields { get; }
		ConditionList Conditions { get; set; }
	}
}
