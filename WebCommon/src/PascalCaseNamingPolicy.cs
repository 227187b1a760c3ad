/*
 * Uppercases only the first character of each JSON name, so "userName" becomes "UserName".
 */
using System.Text.Json;

namespace WebCommon;

public class PascalCaseNamingPolicy : JsonNamingPolicy
{
	public override string ConvertName(string name)
	{
		return char.ToUpper(name[0]) + name.Substring(1);
	}
}
