/*
 * Extends InpatientPreSettlementInfoOutput with one more string, setl_id, keeping every inherited
 * member.
 */
namespace DordaVik.Entity
{
    public class InpatientSettlementInfoOutput : InpatientPreSettlementInfoOutput
    {
        public string setl_id { get; set; }
    }
}
