/*
 * Turns a HIS visit ID into an admission number by returning it unchanged.
 */
namespace DordaVik.Common
{
    public static class Utils
    {
        /// <summary>
        /// 就诊ID转住院/门诊号：HIS的就诊ID即为住院/门诊号
        /// </summary>
        public static string convertAdmDr(string admDr)
        {
            return admDr;
        }
    }
}
