/*
 * Holds the same six string properties as AdmissionRegistrationExtensionInput, each null until
 * set, with no logic of its own.
 */
namespace DordaVik.Entity
{
    public class ExtensionParameterInput
    {
        public string birth_no { get; set; }

        public string birth_patn_rlts { get; set; }

        public string nwb_name { get; set; }

        public string jhp_certno { get; set; }

        public string trum_flag { get; set; }
        public string rel_ttp_flag { get; set; }
    }
}
