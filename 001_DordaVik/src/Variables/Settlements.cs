/*
 * Holds one settlement record as a mutable value type made only of public fields, so assigning or
 * passing it copies every field. Money amounts and the ratio are decimal, so they keep exact
 * base-10 values. The hospitalization days and times and the HIS admission and discharge times
 * stay strings, so nothing here parses or checks them.
 */
using System;

namespace DordaVik.Variables
{
    /// <summary>
    /// 结算信息
    /// </summary>
    public struct Settlements
    {
        public string settlID;
        public string payOrdId;
        public string ordStas;
        public string medinsSetlId;
        public string clearingOrgan;
        public string clearingType;
        public string clearingWay;
        public string onlineYBFalg;
        /// <summary>
        /// Nothing enforces a range for confirmFlag. In a default instance it is 0, like every
        /// other numeric field, settlTime is DateTime.MinValue and the string fields are null.
        /// </summary>
        public int confirmFlag;
        public DateTime settlTime;
        public decimal sumamt;
        public decimal personCashPay;
        public decimal accountPaySumamt;
        public decimal fundPaySumamt;
        public decimal deposit;
        public decimal civilserviceAllowancePay;
        public decimal ownPayAmount;
        public decimal overLimitAmountmt;
        public decimal preSelfPayAmount;
        public decimal inPolicyRangeAmount;
        public decimal actualPayDeductible;
        public decimal healthInsurancePay;
        public decimal healthInsuranceRatio;
        public decimal enterpriseSupplementPay;
        public decimal seriousIllnessPay;
        public decimal largeExpensesSupplementPay;
        public decimal medicalAssistPay;
        public decimal hospitalPartAmount;
        public decimal otherPay;
        public decimal personPaySumamt;
        public decimal balance;
        public decimal accountMutualAidAmount;
        public string hospitalizationsDays;
        public string hospitalizationsTimes;
        public string hisAdmTime;
        public string hisDischargeTime;
    }
}
