/*
 * Holds the current patient's identity, insurance status, visit, diagnosis, settlement and payment
 * fields as a struct kept in Global.pat, with card data nested in Card. Because it is a value
 * type, changes must be written through Global.pat itself; editing a copy leaves the global
 * unchanged.
 */
namespace DordaVik.Variables
{
    /// <summary>
    /// 患者信息
    /// </summary>
    public struct Patients
    {
        /// <summary>
        /// adm_Dr and admType are the only integer fields; in a default Patients they are 0, both
        /// flags are false and every string is null.
        /// </summary>
        public int adm_Dr;
        public int admType;
        public bool bPresCirul;
        public bool isWorkInjury;
        /// <summary>
        /// Card is a struct too, so Global.pat.card.NO can be assigned in place, while copying pat
        /// also copies the card.
        /// </summary>
        public Card card;
        public string recordID;
        public string billID;
        public string name;
        public string IDNO;
        public string certNO;
        public string certType;
        public string gend;
        public string brdy;
        public string naty;
        public string age;
        public string balc;
        public string emp_name;
        public string psn_no;
        public string psn_type;
        public string psn_insu_date;
        public string psn_insu_stas;
        public string paus_insu_date;
        public string cvlserv_flag;
        public string insuType;
        public string insuplc_admdvs;
        public string mdtrtarea_admvs;
        public string mdtrtID;
        public string mdtrtcertNO;
        public string mdtrtcertType;
        public string medType;
        public string settlID;
        public string SettID_YBJSB;
        public string SettID_HISJSB;
        public string disCode;
        public string disName;
        public string DiseasecCode;
        public string DiseasecName;
        public string ExpContent;
        public string RYorCY;
        public string hisDischargeTime;
        public string ecToken;
        public string token;
        public string payAuthNo;
        public string payOrdId;
        public string payToken;
        public string uldLatlnt;
        public string admAttendDoctorNO;
        public string admDiagCode;
        public string admDiagName;
        public string AdmInDepCode;
    }

    /// <summary>
    /// 医保卡信息
    /// </summary>
    public struct Card
    {
        /// <summary>
        /// All three card fields are null until assigned.
        /// </summary>
        public string ecBizType;
        public string NO;
        public string SN;
    }
}
