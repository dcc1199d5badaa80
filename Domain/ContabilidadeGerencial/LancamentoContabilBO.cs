/*
 * Holds an accounting entry with its debit and credit lines (Partida), kept in a private list that
 * only AdicionaPartida grows. AdicionaPartida stamps each line with the entry's current Id.
 * Debitos and Creditos filter the lines by which value is set, and AsLancamentoContabilDTO copies
 * the entry and its lines into a DTO with a new BindingList on each read. The agricultural year
 * and each line's account are read on demand from the object's Repositorio, or from a new
 * repository when that is null.
 */
namespace Domain.ContabilidadeGerencial
{
    public class LancamentoContabilBO : Domain.BasicBO
    {
        public string Historico { get; set; }
        /// <summary>
        /// A null date reaches the DTO as default(DateTime), that is DateTime.MinValue.
        /// </summary>
        public System.DateTime? DataReferencia { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdAnoAgricolaOriginal { get; set; }
        public int IdEmpresa { get; set; }
        public int IdOrigem { get; set; }
        public bool IsPrevisao { get; set; }
        public bool IsTransferenciaDeSaldo { get; set; }
        public string NumeroDocumento { get; set; }
        public string Origem { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// Nullable here; the DTO receives 0 when it is null.
        /// </summary>
        public decimal? Valor { get; set; }
        /// <summary>
        /// Looked up again on every read. JsonIgnore keeps Newtonsoft.Json from serializing it, so
        /// serialization does not trigger the lookup.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public AnoAgricolaBO AnoAgricola => (Repositorio?.AnosAgricolas ?? new global::DataAccess.Repository.AnoAgricolaRepository()).ConsultaAno(IdAnoAgricola);
        /// <summary>The entry with its partidas as the readers hand it out.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataTransfer.DTO.LancamentoContabilDTO AsLancamentoContabilDTO => new DataTransfer.DTO.LancamentoContabilDTO
        {
            Id = Id, TimeStamp = TimeStamp, Historico = Historico, DataReferencia = DataReferencia ?? default(System.DateTime), IdAnoAgricola = IdAnoAgricola, IdAnoAgricolaOriginal = IdAnoAgricolaOriginal,
            IdEmpresa = IdEmpresa, IdOrigem = IdOrigem, Origem = Origem, IsPrevisao = IsPrevisao, IsTransferenciaDeSaldo = IsTransferenciaDeSaldo, NumeroDocumento = NumeroDocumento, Valor = Valor ?? 0,
            Partidas = new System.ComponentModel.BindingList<DataTransfer.DTO.LancamentoContabilDTO.Partida>(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(partidas, p => new DataTransfer.DTO.LancamentoContabilDTO.Partida
            {
                Id = p.Id, TimeStamp = p.TimeStamp, IdLancamento = p.IdLancamento, Historico = p.Historico, IdContaContabil = p.IdContaContabil, IdCentroDeCustos = p.IdCentroDeCustos,
                IdUnidadeDeNegocios = p.IdUnidadeDeNegocios, IdClienteFornecedor = p.IdClienteFornecedor, IdImovelRural = p.IdImovelRural, IdVinculo = p.IdVinculo, TipoDeVinculo = p.TipoDeVinculo,
                IsPrevisao = p.IsPrevisao, Quantidade = p.Quantidade, ValorDebito = p.ValorDebito, ValorCredito = p.ValorCredito
            })))
        };

        /// <summary>
        /// Readonly and exposed only as IEnumerable through Partidas, so callers add lines through
        /// AdicionaPartida.
        /// </summary>
        private readonly System.Collections.Generic.List<Partida> partidas = new System.Collections.Generic.List<Partida>();

        /// <summary>The entry's debits and credits, in the order they were added.</summary>
        public System.Collections.Generic.IEnumerable<Partida> Partidas => partidas;

        /// <summary>The entry's debits (the partidas with a debit value).</summary>
        public System.Collections.Generic.List<Partida> Debitos => partidas.FindAll(p => p.IsDebito);

        /// <summary>The entry's credits (the partidas with a credit value).</summary>
        public System.Collections.Generic.List<Partida> Creditos => partidas.FindAll(p => p.IsCredito);

        /// <summary>Adds a debit or credit to the entry, tied to it by IdLancamento.</summary>
        public void AdicionaPartida(Partida partida)
        {
            // Copies Id as it is at the time of the call, and nothing updates the lines if Id
            // changes later. Example: an entry with Id 0 gets a line, then Id becomes 42; that
            // line still has IdLancamento 0.
            partida.IdLancamento = Id;
            // No check that debits and credits balance or that the same line is not added twice.
            partidas.Add(partida);
        }

        /// <summary>
        /// One debit or credit line. Its side follows from which of ValorDebito and ValorCredito is
        /// set; there is no separate flag.
        /// </summary>
        public class Partida : Domain.BasicBO
        {
            public string Historico { get; set; }
            public int Id { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public int IdContaContabil { get; set; }
            public int? IdImovelRural { get; set; }
            /// <summary>
            /// Set by AdicionaPartida from the entry's Id.
            /// </summary>
            public int IdLancamento { get; set; }
            public int? IdUnidadeDeNegocios { get; set; }
            public int? IdVinculo { get; set; }
            public bool IsPrevisao { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
            public string TipoDeVinculo { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            /// <summary>
            /// Only HasValue is checked, so a debit of 0 still counts as a debit. A line with both
            /// values set is in both Debitos and Creditos, and one with neither is in neither.
            /// </summary>
            public bool IsDebito => ValorDebito.HasValue;
            public bool IsCredito => ValorCredito.HasValue;
            /// <summary>
            /// Looks the account up on every read, through Repositorio when set or a new
            /// ContaContabilRepository otherwise. JsonIgnore leaves it out of JSON.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public ContaContabilBO ContaContabil => (Repositorio?.ContasContabeis ?? new global::DataAccess.Repository.ContaContabilRepository()).ConsultaConta(IdContaContabil);
        }
    }
}
