/*
 * Declares plain data-holding types that nest into one tree. Root carries an error code, an error
 * message and a Result. The Result's Data holds four lists: Classification, Settlement, Reginfo
 * and Patinsuinfo records. None of these types has logic, since every member is an auto-property
 * with public get and set, so the code that fills them and the code that reads them must agree on
 * formats. Almost all values, including money amounts and dates, are kept as strings and have to
 * be parsed by whoever reads them.
 */
using System.Collections.Generic;

namespace DordaVik.Forms
{
    /// <summary>
    /// Holds amounts in groups of five properties per prefix: Summat, InScope, PreSelfPay,
    /// OverLimit and FullOwnPay. The group repeats for fourteen prefixes, from cwf through qt, and
    /// then once more for total.
    /// </summary>
    public class Classification
    {
        /// <summary>
        /// Every amount here is a string, so an unset property reads as null rather than zero. A
        /// reader must null-check and parse it, for example turning "12.50" into a number, before
        /// doing arithmetic.
        /// </summary>
        public string cwfSummat { get; set; }
        public string cwfInScope { get; set; }
        public string cwfPreSelfPay { get; set; }
        public string cwfOverLimit { get; set; }
        public string cwfFullOwnPay { get; set; }
        public string zcfSummat { get; set; }
        public string zcfInScope { get; set; }
        public string zcfPreSelfPay { get; set; }
        public string zcfOverLimit { get; set; }
        public string zcfFullOwnPay { get; set; }
        public string jcfSummat { get; set; }
        public string jcfInScope { get; set; }
        public string jcfPreSelfPay { get; set; }
        public string jcfOverLimit { get; set; }
        public string jcfFullOwnPay { get; set; }
        public string hyfSummat { get; set; }
        public string hyfInScope { get; set; }
        public string hyfPreSelfPay { get; set; }
        public string hyfOverLimit { get; set; }
        public string hyfFullOwnPay { get; set; }
        public string zlfSummat { get; set; }
        public string zlfInScope { get; set; }
        public string zlfPreSelfPay { get; set; }
        public string zlfOverLimit { get; set; }
        public string zlfFullOwnPay { get; set; }
        public string ssfSummat { get; set; }
        public string ssfInScope { get; set; }
        public string ssfPreSelfPay { get; set; }
        public string ssfOverLimit { get; set; }
        public string ssfFullOwnPay { get; set; }
        public string hlfSummat { get; set; }
        public string hlfInScope { get; set; }
        public string hlfPreSelfPay { get; set; }
        public string hlfOverLimit { get; set; }
        public string hlfFullOwnPay { get; set; }
        public string wsclfSummat { get; set; }
        public string wsclfInScope { get; set; }
        public string wsclfPreSelfPay { get; set; }
        public string wsclfOverLimit { get; set; }
        public string wsclfFullOwnPay { get; set; }
        public string xyfSummat { get; set; }
        public string xyfInScope { get; set; }
        public string xyfPreSelfPay { get; set; }
        public string xyfOverLimit { get; set; }
        public string xyfFullOwnPay { get; set; }
        public string zyypfSummat { get; set; }
        public string zyypfInScope { get; set; }
        public string zyypfPreSelfPay { get; set; }
        public string zyypfOverLimit { get; set; }
        public string zyypfFullOwnPay { get; set; }
        public string zcyfSummat { get; set; }
        public string zcyfInScope { get; set; }
        public string zcyfPreSelfPay { get; set; }
        public string zcyfOverLimit { get; set; }
        public string zcyfFullOwnPay { get; set; }
        public string ybzlfSummat { get; set; }
        public string ybzlfInScope { get; set; }
        public string ybzlfPreSelfPay { get; set; }
        public string ybzlfOverLimit { get; set; }
        public string ybzlfFullOwnPay { get; set; }
        public string ghfSummat { get; set; }
        public string ghfInScope { get; set; }
        public string ghfPreSelfPay { get; set; }
        public string ghfOverLimit { get; set; }
        public string ghfFullOwnPay { get; set; }
        public string qtSummat { get; set; }
        public string qtInScope { get; set; }
        public string qtPreSelfPay { get; set; }
        public string qtOverLimit { get; set; }
        public string qtFullOwnPay { get; set; }
        /// <summary>
        /// The total group is stored like every other group and is not computed here from the
        /// fourteen groups above, so nothing in this class keeps it equal to their sum.
        /// </summary>
        public string totalSummat { get; set; }
        public string totalInScope { get; set; }
        public string totalPreSelfPay { get; set; }
        public string totalOverLimit { get; set; }
        public string totalFullOwnPay { get; set; }
    }
    /// <summary>
    /// None of the four lists has an initializer, so each stays null until assigned. Code that
    /// loops over them must handle null as well as an empty list.
    /// </summary>
    public class Data
    {
        public List<Classification> classification { get; set; }
        public List<Settlement> settlement { get; set; }
        public List<Reginfo> reginfo { get; set; }
        public List<Patinsuinfo> patinsuinfo { get; set; }
    }
    /// <summary>
    /// Holds personal and coverage details for one person. Age and Balc are strings like the rest,
    /// so any comparison or arithmetic on them needs parsing first.
    /// </summary>
    public class Patinsuinfo
    {
        public string PsnCertType { get; set; }
        public string PsnCertNO { get; set; }
        public string Gend { get; set; }
        public string Naty { get; set; }
        public string Brdy { get; set; }
        public string Age { get; set; }
        public string Balc { get; set; }
        public string PsnType { get; set; }
        public string Cvlservflag { get; set; }
        public string insuplcAdmdvs { get; set; }
        public string EmpName { get; set; }
        public string PsnIdettype { get; set; }
        public string PsnTypeLv { get; set; }
    }
    /// <summary>
    /// Holds registration details. RegDate is a plain string, and no date format is enforced by
    /// this type.
    /// </summary>
    public class Reginfo
    {
        public string AttendDoctorNO { get; set; }
        public string ChiefPhyDocName { get; set; }
        public string AdmitDepartmentCode { get; set; }
        public string AdmitDepartmentName { get; set; }
        public string AdmBed { get; set; }
        public string MainDiagCode { get; set; }
        public string MainDiagName { get; set; }
        public string RegDate { get; set; }
        public string ConerName { get; set; }
        public string Tel { get; set; }
    }
    /// <summary>
    /// The only link between Root and Data. If data is null, all four lists are unreachable, so
    /// readers check result and then data in turn before touching a list.
    /// </summary>
    public class Result
    {
        public Data data { get; set; }
    }
    /// <summary>
    /// errorCode is an int, so when it is never set it reads 0 and cannot be told apart from an
    /// explicit 0. errorMessage stays null when unset.
    /// </summary>
    public class Root
    {
        public Result result { get; set; }
        public int errorCode { get; set; }
        public string errorMessage { get; set; }
    }

    /// <summary>
    /// Almost every field is a string. ActualPayDeductible and CivilserviceAllowancePay are double
    /// and BillType is int, so those three never hold null.
    /// </summary>
    public class Settlement
    {
        public string AdmID { get; set; }
        public string MdtrtID { get; set; }
        public string SettlementID { get; set; }
        public string PersonnelNO { get; set; }
        public string PatientName { get; set; }
        public string birth { get; set; }
        public string CertificateNO { get; set; }
        public string Gender { get; set; }
        public string InsuranceType { get; set; }
        public string PersonType { get; set; }
        public string CivilserviceFlag { get; set; }
        public string SettlementTime { get; set; }
        public string MedicalType { get; set; }
        public string Sumamt { get; set; }
        public string OwnPayAmount { get; set; }
        public string OverLimitAmount { get; set; }
        public string PreSelfPayAmount { get; set; }
        public string InPolicyRangeAmount { get; set; }
        /// <summary>
        /// As a double, this reads 0 when unset, the same as a real zero deduction. Adding it to
        /// parsed amounts in double shows binary rounding, for example 0.1 + 0.2 gives
        /// 0.30000000000000004, whereas the neighbouring string fields hold exact decimal text.
        /// </summary>
        public double ActualPayDeductible { get; set; }
        public string HealthInsurancePay { get; set; }
        public string HealthInsuranceRatio { get; set; }
        /// <summary>
        /// Shares the double behaviour noted for ActualPayDeductible: it defaults to 0 rather than
        /// null, and sums in double may carry small rounding differences.
        /// </summary>
        public double CivilserviceAllowancePay { get; set; }
        public string EnterpriseSupplementPay { get; set; }
        public string SeriousIllnessPay { get; set; }
        public string LargeExpensesSupplementPay { get; set; }
        public string MedicalAssistPay { get; set; }
        public string HospitalPartAmount { get; set; }
        public string OtherPay { get; set; }
        public string FundPaySumamt { get; set; }
        public string PersonPaySumamt { get; set; }
        public string AccountPaySumamt { get; set; }
        public string PersonCashPay { get; set; }
        public string Balance { get; set; }
        public string AccountMutualAidAmount { get; set; }
        public string OrganSettlementID { get; set; }
        public string ClearingOrgan { get; set; }
        public string ClearingWay { get; set; }
        public string ClearingType { get; set; }
        public string ValidFlag { get; set; }
        public string msgid { get; set; }
        public string HospitalizationsTimes { get; set; }
        public string HospitalizationsDays { get; set; }
        public string HISAdmTime { get; set; }
        public string HISDischargeTime { get; set; }
        /// <summary>
        /// The only int in this type. An unset value reads 0, so 0 cannot mark "missing" if 0 is
        /// also a meaningful bill type.
        /// </summary>
        public int BillType { get; set; }
        public string BillID { get; set; }
        public string admType { get; set; }
        public string RecordID { get; set; }
        /// <summary>
        /// Uses an underscore spelling, while Patinsuinfo names a similar property insuplcAdmdvs.
        /// Code that maps one to the other has to name each spelling as it stands.
        /// </summary>
        public string insuplc_admdvs { get; set; }
    }



}
