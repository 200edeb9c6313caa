/*
 * Holds six string properties, each settable and null until assigned, as a plain data carrier with
 * no logic.
 */
namespace DordaVik.Entity
{
    public class AdmissionRegistrationExtensionInput
    {
        public string birth_no { get; set; }

        public string birth_patn_rlts { get; set; }

        public string nwb_name { get; set; }

        public string jhp_certno { get; set; }

        public string trum_flag { get; set; }
        public string rel_ttp_flag { get; set; }
    }
}
