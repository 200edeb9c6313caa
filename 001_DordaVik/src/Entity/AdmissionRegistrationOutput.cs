/*
 * Carries a single string value, mdtrt_id, with no behaviour of its own.
 */
namespace DordaVik.Entity
{
    public class AdmissionRegistrationOutput
    {
        public string mdtrt_id { get; set; }
    }
}
