namespace DataTransfer.DTO
{
    public class TransacoesRealizadasDTO
    {
        public System.Collections.Generic.List<TransacaoDTO> Transacoes { get; set; }

        /// <summary>One transaction done on a screen (Tela) over a record (IdOrigem), by whom and when.</summary>
        public class TransacaoDTO
        {
            public int Id { get; set; }
            public System.DateTime DataEHora { get; set; }
            public int? IdOrigem { get; set; }
            public string NomeDoUsuario { get; set; }
            public string Tela { get; set; }
            public string Transacao { get; set; }
        }
    }
}
