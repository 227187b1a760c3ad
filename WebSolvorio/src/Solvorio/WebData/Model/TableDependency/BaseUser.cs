using Solvorio.Human;
using Solvorio.Person;

namespace Solvorio.WebData.Model.TableDependency;
/// <summary>
/// Plain row shape for a user record; every text field is nullable, so consumers must handle
/// missing values.
/// </summary>
public class BaseUser
{
    public int ID { get; set; }
    public string? UserType { get; set; }
    // The table keeps the user's class in Dscrm (Solvorio.AccessControl.CAppUser); UserType is its name less the C.
    public string? Dscrm { set => UserType = value?.Split('.').Last().Substring(1); }
    public string? Name { get; set; }
    public string? LoginName { get; set; }
    public string? Tel { get; set; }
    public string? Fax { get; set; }
    public string? Mobile { get; set; }
    public string? Email { get; set; }
    public string? Description { get; set; }
}
