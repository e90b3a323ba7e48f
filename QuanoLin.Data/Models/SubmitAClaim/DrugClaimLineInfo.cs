/*
 * Holds the prescription details for one drug line: supply days, fees, drug identifier, quantity
 * and RxNumber.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class DrugClaimLineInfo
    {
        public int DaysOfSupply { get; set; }
        public decimal DispenseFee { get; set; }
        public decimal DrugCost { get; set; }
        public string DrugIdentificationNumber { get; set; }
        public int DrugQuantity { get; set; }
        /// <summary>
        /// Defaults to 0, which is not a DrugQty member, until it is set to TAB or PKG.
        /// </summary>
        public DrugQty DrugQuantityType { get; set; }
        public string RxNumber { get; set; }
    }
}
