/*
 * Forms a chain of handlers: the base Handle passes every argument unchanged to Next, and returns
 * null when no Next is set.
 */
using NHibernate;

namespace Solvorio.Common
{
	public class CPersistableBizCustomizeHandler
	{
		public CPersistableBizCustomizeHandler Next { get; set; }
		public virtual object Handle(CPersistable biz, string action = null, object preRes = null, ISession s = null, params object[] otherParams)
		{
			return Next?.Handle(biz, action, preRes, s, otherParams);
		}
	}
}
