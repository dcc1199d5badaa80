/*
 * One variable-cost line of a crop field plan under an accounting account, with nullable
 * stock-item and service keys.
 */
namespace Domain.PlanejamentoAgricola
{
    public class CustoVariavelDeLavouraBO : BasicBO
    {
        public decimal CoeficienteDeUso { get; set; }
        public decimal CustoPorUnidadeDeArea { get; set; }
        /// <summary>
        /// CustoPorUnidadeDeArea and CustoVariavelTotal are stored values; nothing here derives
        /// them from price, coefficient or number of applications.
        /// </summary>
        public decimal CustoVariavelTotal { get; set; }
        public int IdContaContabil { get; set; }
        public int? IdItemDeEstoque { get; set; }
        public int IdLavoura { get; set; }
        public int? IdServico { get; set; }
        public int IdVersao { get; set; }
        public int NumeroDeAplicacoes { get; set; }
        public decimal PrecoDeCompra { get; set; }
    }
}
