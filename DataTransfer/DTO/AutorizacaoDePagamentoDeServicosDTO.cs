/*
 * Holds an authorization to pay a supplier for services for a company and, optionally, a business
 * unit. It keeps the authorized amount, the number of installments and the ids of the orders it
 * pays.
 */
namespace DataTransfer.DTO
{
    public class AutorizacaoDePagamentoDeServicosDTO
    {
        public System.DateTime Data { get; set; }
        public string FormaDeCobranca { get; set; }
        public int Id { get; set; }
        /// <summary>Ids das ordens de serviço que a autorização paga.</summary>
        public System.Collections.Generic.List<int> IdsOrigens { get; set; } = new System.Collections.Generic.List<int>();
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        /// <summary>
        /// Null when the authorization is not tied to a business unit.
        /// </summary>
        public int? IdUnidadeDeNegocio { get; set; }
        public int NumeroDeParcelas { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeServico { get; set; }
        public decimal ValorAutorizado { get; set; }
    }
}
