/*
 * Holds an obligation together with its due-date rule: day, business-day and weekend handling,
 * periodicity, and starting month and year. It also holds reminder settings for the user and for
 * the client, and the clients bound to the obligation. Each bound client carries its own day,
 * starting month and year, e-mail and optional user, and points back through IdObrigacao.
 */
namespace Domain
{
    public class ObrigacaoBO : Domain.BasicBO
    {
        public string Tipo { get; set; }
        /// <summary>
        /// Stored as given; no logic in this class switches between the obligation's Dia and the
        /// clients' Dia.
        /// </summary>
        public bool PrazoPorCliente { get; set; }
        public string Periodicidade { get; set; }
        public string Observacao { get; set; }
        public string Nome { get; set; }
        public int MesInicial { get; set; }
        public bool IsIncluirSabados { get; set; }
        public bool IsIncluirDomingos { get; set; }
        public bool DocumentoObrigatorio { get; set; }
        /// <summary>
        /// Both reminder offsets are plain ints. Their sign and their order relative to each other
        /// are not checked here.
        /// </summary>
        public int DiasSegundoAviso { get; set; }
        public int DiasPrimeiroAviso { get; set; }
        public bool DiaUtil { get; set; }
        public int Dia { get; set; }
        public bool AvisarUsuarioAposVencimento { get; set; }
        public bool AvisarUsuario { get; set; }
        public bool AvisarClienteAposVencimento { get; set; }
        public bool AvisarCliente { get; set; }
        public bool AnteciparDiasNaoUteis { get; set; }
        public int AnoInicial { get; set; }
        public System.Collections.Generic.List<Domain.ObrigacaoBO.ClienteVinculado> ClientesVinculados { get; set; } = new System.Collections.Generic.List<Domain.ObrigacaoBO.ClienteVinculado>();
        public bool Ativo { get; set; }
        public int Id { get; set; }
        public bool Recorrente { get; set; }
        public byte[] TimeStamp { get; set; }

        /// <summary>
        /// Holds a client bound to the obligation, with its own due day, starting period, e-mail
        /// and optional responsible user.
        /// </summary>
        public class ClienteVinculado : Domain.BasicBO
        {
            public int MesInicial { get; set; }
            public int? IdUsuario { get; set; }
            public int IdCliente { get; set; }
            public string Email { get; set; }
            public int Dia { get; set; }
            public int AnoInicial { get; set; }
            public int Id { get; set; }
            public int IdObrigacao { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    
        /// <summary>
        /// Recreates the list if it was set to null, then appends. The added clients' IdObrigacao
        /// is left as given, and duplicates are not checked.
        /// </summary>
        public void AdicionaClientesVinculados(System.Collections.Generic.IEnumerable<Domain.ObrigacaoBO.ClienteVinculado> itens)
        {
            (ClientesVinculados ?? (ClientesVinculados = new System.Collections.Generic.List<Domain.ObrigacaoBO.ClienteVinculado>())).AddRange(itens);
        }
    }
}
