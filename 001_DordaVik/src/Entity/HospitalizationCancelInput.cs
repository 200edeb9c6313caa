/*
 * Carries the mdtrt_id and psn_no strings, the same two fields as DischargeCancelInput.
 */
namespace DordaVik.Entity
{
    public class HospitalizationCancelInput
    {
        public string mdtrt_id { get; set; }
        public string psn_no { get; set; }
    }
}
