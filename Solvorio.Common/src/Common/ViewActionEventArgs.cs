/*
 * Event arguments carrying an action string and an untyped data list, both stored as given.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Solvorio.Common
{
	public class ViewActionEventArgs : EventArgs
	{
		public ViewActionEventArgs(string Action, IList Data)
		{
			this.Action = Action;
			this.Data = Data;
		}

		public string Action { get; set; }
		public IList Data { get; set; }
	}
}
