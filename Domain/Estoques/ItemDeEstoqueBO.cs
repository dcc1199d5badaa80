/*
 * Holds a stock item's data: its codes, tax fields, group, unit, flags and optional fuel data in
 * the nested InfoCombustivelBO. GrupoDeEstoque and Unidade are computed on every read by looking
 * up IdGrupo and IdUnidade in a repository. Both carry JsonIgnore, so serializing an item with
 * Newtonsoft never runs those lookups.
 */
namespace Domain.Estoques
{
    public class ItemDeEstoqueBO : Domain.BasicBO
    {
        public decimal? AliquotaIcms { get; set; }
        public string Aplicacao { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// Cest, CodigoExcecaoIpi, CodigoNcm, GTIN and OrigemMercadoria each have an Original twin
        /// stored beside them, and nothing in this class copies values between the two.
        /// </summary>
        public string Cest { get; set; }
        public string CestOriginal { get; set; }
        public string Codigo { get; set; }
        public string CodigoExcecaoIpi { get; set; }
        public string CodigoExcecaoIpiOriginal { get; set; }
        public string CodigoNcm { get; set; }
        public string CodigoNcmOriginal { get; set; }
        public string CodigoSped { get; set; }
        public bool ControlarEstoquePorLote { get; set; }
        public bool DeduzirDescontos { get; set; }
        public bool ExigeRequisicao { get; set; }
        public string GTIN { get; set; }
        public string GTINOriginal { get; set; }
        public int Id { get; set; }
        public int? IdCultura { get; set; }
        public int IdGrupo { get; set; }
        public int? IdServicoISS { get; set; }
        public int IdTipo { get; set; }
        public int IdUnidade { get; set; }
        public int? IdUnidadeDeMedidaTributavel { get; set; }
        /// <summary>
        /// Null unless assigned, since no initializer or constructor creates it, so code must check
        /// it before reading any fuel field.
        /// </summary>
        public Domain.Estoques.ItemDeEstoqueBO.InfoCombustivelBO InfoCombustivel { get; set; }
        public string Nome { get; set; }
        public string OrigemMercadoria { get; set; }
        public string OrigemMercadoriaOriginal { get; set; }
        public bool PesagemHabilitada { get; set; }
        public bool PesagemObrigatoria { get; set; }
        public decimal PrecoReferenciaDescontoFrete { get; set; }
        public string ReferenciaAlternativa { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>The item's group and unit, read through the repositories the item was associated with (or new ones).</summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.Estoques.GrupoDeEstoqueBO GrupoDeEstoque => (Repositorio?.GruposDeEstoque ?? new global::DataAccess.Repository.GrupoDeEstoqueRepository()).ConsultaGrupo(IdGrupo);
        /// <summary>
        /// Works the same way as GrupoDeEstoque. When Repositorio is null, each read builds a new
        /// UnidadeDeMedidaRepository and calls ConsultaUnidade again, because the result is never
        /// cached here.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.Estoques.UnidadeDeMedidaBO Unidade => (Repositorio?.UnidadesDeMedida ?? new global::DataAccess.Repository.UnidadeDeMedidaRepository()).ConsultaUnidade(IdUnidade);

        public class InfoCombustivelBO
        {
            public decimal AliquotaIcmsAdRem { get; set; }
            public string CodigoAnp { get; set; }
            public string NomeAnp { get; set; }
        }
    }
}
