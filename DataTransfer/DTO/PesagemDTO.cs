/*
 * A scale weighing record: its ticket, plates, driver, entry and exit times and weights, net
 * weight, and the ticket's issue and cancellation times. Every time and weight is nullable, so a
 * record can lack any of them. PesoLiquido is stored, not computed from the two weights.
 */
namespace DataTransfer.DTO
{
    public class PesagemDTO
    {
        public int Id { get; set; }
        public int IdBalanca { get; set; }
        public int NumeroDoTicket { get; set; }
        public string TipoDeMovimentacao { get; set; }
        public string NomeDoMotorista { get; set; }
        public string PrimeiraPlaca { get; set; }
        public string SegundaPlaca { get; set; }
        public System.DateTime? DataEHoraDaEntrada { get; set; }
        public System.DateTime? DataEHoraDaSaida { get; set; }
        public int? PesoNaEntrada { get; set; }
        public int? PesoNaSaida { get; set; }
        public int? PesoLiquido { get; set; }
        public System.DateTime? DataEHoraDaEmissaoDoTicket { get; set; }
        public System.DateTime? DataEHoraDoCancelamento { get; set; }
        public int? IdItemDeEstoque { get; set; }
        public int? IdLavoura { get; set; }
        public string Observacoes { get; set; }

    }
}
