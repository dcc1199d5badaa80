/*
 * Describes a sale option between a seller and a buyer for a product, crop year, currency and
 * business unit, with price, quantity, discount rate and a TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class OpcaoDeVendaDTO
    {
        /// <summary>
        /// AExercer, Cancelada and Exercida are separate flags, and their matching dates are
        /// nullable; nothing here keeps the flags and dates in step.
        /// </summary>
        public bool AExercer { get; set; }
        public bool Cancelada { get; set; }
        public System.DateTime DataDaOpcao { get; set; }
        public System.DateTime? DataDoCancelamento { get; set; }
        public System.DateTime? DataDoExercicio { get; set; }
        public bool Exercida { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdComprador { get; set; }
        public int IdMoeda { get; set; }
        public int IdProduto { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public int IdVendedor { get; set; }
        public decimal Preco { get; set; }
        public decimal Quantidade { get; set; }
        public decimal TaxaDeDescontos { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
