namespace Domain.Pecuaria
{
    public class TransferenciaDeAnimaisBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdMovimentoDeDestino { get; set; }
        public int IdMovimentoDeOrigem { get; set; }
        public int? IdPesagemVacinacao { get; set; }
        /// <summary>Os movimentos de saída e de entrada da transferência (gravados antes dela: a transferência guarda seus Ids).</summary>
        public MovimentoDeRebanhoBO MovimentoDeOrigem { get; set; }
        public MovimentoDeRebanhoBO MovimentoDeDestino { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
