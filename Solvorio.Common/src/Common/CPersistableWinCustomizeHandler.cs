/*
 * Forms a chain of handlers for controls: the base Handle forwards all arguments unchanged to
 * Next, so subclasses override it, and an unset Next ends the chain with null.
 */
using System.Windows.Forms;

namespace Solvorio.Common
{
	public class CPersistableWinCustomizeHandler
	{
		public CPersistableWinCustomizeHandler Next { get; set; }
		public virtual object Handle(Control view, Control customPanel = null, IBizObject bizObject = null, string action = null, object preRes = null, bool xCreateControl = true, params object[] otherParams)
		{
			return Next?.Handle(view, customPanel, bizObject, action, preRes, xCreateControl, otherParams);
		}
	}
}
