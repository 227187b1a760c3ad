using Solvorio.Common;

namespace Solvorio.Asset
{
    /// <summary>
    /// The parameters of a report asked for through the web: the grid's filter, one value a field.
    /// </summary>
    public class ApiParam
    {
        public ViewModel filter { get; set; }

        /// <summary>
        /// The filter's value of the field; null when the field is not filtered.
        /// </summary>
        public object FilterValue(string name) => filter?[name];
    }
}
