/*
 * Crop field record for a farm, crop and agricultural year, holding area, planting dates, seed
 * figures, expected yield and a cost center. Its four JsonIgnore properties load the related farm,
 * plot, crop and variety on each read. They use the repository held by Repositorio, and fall back
 * to a new repository object when Repositorio or that member is null. JSON serialization therefore
 * never triggers these queries.
 */
namespace Domain.PlanejamentoAgricola
{
    public class LavouraBO : Domain.BasicBO
    {
        public decimal QuantidadeTotalDeSementes { get; set; }
        public decimal QuantidadeUnitariaDeSementes { get; set; }
        public string TipoDeCultura { get; set; }
        public decimal Produtividade { get; set; }
        public decimal Populacao { get; set; }
        public decimal Pms { get; set; }
        public decimal PercentagemColhida { get; set; }
        public int? OrdemDePlantio { get; set; }
        public int? IdTalhao { get; set; }
        public int IdEmpresa { get; set; }
        public decimal Germinacao { get; set; }
        public System.DateTime? DataMedia { get; set; }
        public System.DateTime? DataDePlantioInicial { get; set; }
        public System.DateTime? DataDePlantioFinal { get; set; }
        public decimal CoeficienteDeAjuste { get; set; }
        public decimal Area { get; set; }
        public string Safra { get; set; }
        public bool Situacao { get; set; }
        public int? IdVariedade { get; set; }
        public int IdFazenda { get; set; }
        public int IdCultura { get; set; }
        public int IdAnoAgricola { get; set; }
        public int Id { get; set; }
        public int IdCentroDeCusto { get; set; }
        public decimal ProducaoEstimada { get; set; }
        public byte[] TimeStamp { get; set; }

        // the records this crop field points at, read through Repositorio (set by the reader that loaded it)
        [Newtonsoft.Json.JsonIgnore] public Domain.entity.Fazenda Fazenda => (Repositorio?.Fazendas ?? new global::DataAccess.Repository.FazendaRepository()).Consulta(IdFazenda);
        /// <summary>
        /// Returns null without a query when IdTalhao has no value; Variedade follows the same rule
        /// with IdVariedade, while Fazenda and Cultura query on every read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.entity.Talhao Talhao => IdTalhao.HasValue ? (Repositorio?.Talhoes ?? new global::DataAccess.Repository.TalhaoRepository()).Consulta(IdTalhao.Value) : null;
        [Newtonsoft.Json.JsonIgnore] public Domain.ControleAgricola.CulturaBO Cultura => (Repositorio?.Culturas ?? new global::DataAccess.Repository.CulturaRepository()).Consulta(IdCultura);
        /// <summary>
        /// Calls ConsultaVariedade rather than Consulta. Every read repeats the lookup, so a loop
        /// reading it several times gains by holding the result in a local.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public VariedadeBO Variedade => IdVariedade.HasValue ? (Repositorio?.Variedades ?? new global::DataAccess.Repository.VariedadeRepository()).ConsultaVariedade(IdVariedade.Value) : null;
    }
}
