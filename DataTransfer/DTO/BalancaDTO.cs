/*
 * Holds a scale's setup for reading weights over a serial port or an IP address, along with its
 * reading pattern, ticket layout, block state and the users allowed to use it.
 * IdsUsuariosAutorizados starts as an empty list, not null.
 */
namespace DataTransfer.DTO
{
    public class BalancaDTO
    {
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; } = new System.Collections.Generic.List<int>();
        public bool Ativa { get; set; }
        public string BitsDeDados { get; set; }
        public string BitsDeParada { get; set; }
        public int CoeficienteDeCorrecao { get; set; }
        public string Comunicacao { get; set; }
        public string ControleDeFluxo { get; set; }
        public System.DateTime? DataEHoraDoBloqueio { get; set; }
        public string EnderecoIP { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Null when no auxiliary scale is linked.
        /// </summary>
        public int? IdBalancaAuxiliar { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdUsuarioBloqueador { get; set; }
        public string LayoutTicket { get; set; }
        public string Nome { get; set; }
        public int? NumeroDaPorta { get; set; }
        public string PadraoDeLeitura { get; set; }
        public string Paridade { get; set; }
        public string Porta { get; set; }
        public string Prefixo { get; set; }
        public string TaxaDeTransmissao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
