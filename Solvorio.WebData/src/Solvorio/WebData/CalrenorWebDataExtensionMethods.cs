// Small helpers of the web data layer.
namespace Solvorio.WebData
{
    public static class CalrenorWebDataExtensionMethods
    {
        /// <summary>
        /// Runs the action on the object and hands the object on, so a value can be filled where it is built.
        /// </summary>
        public static T Let<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        /// <summary>
        /// The array's item at the index as a number (0 for none).
        /// </summary>
        public static int GetIntArrayValue(Array arr, int index)
            => arr == null || index >= arr.Length || arr.GetValue(index) is null or DBNull ? 0 : Convert.ToInt32(arr.GetValue(index));

        /// <summary>
        /// The array's item at the index as text (null for none).
        /// </summary>
        public static string GetStringArrayValue(Array arr, int index)
            => arr == null || index >= arr.Length || arr.GetValue(index) is null or DBNull ? null : Convert.ToString(arr.GetValue(index));
    }
}
