/*
 * Carries two settable strings, mdtrt_id and psn_no, as a plain data holder.
 */
namespace DordaVik.Entity
{
    public class DischargeCancelInput
    {
        public string mdtrt_id { get; set; }
        public string psn_no { get; set; }
    }
}
