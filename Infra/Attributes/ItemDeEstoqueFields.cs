/*
 * A static class of field-name constants for stock items, each value repeating its name letter for
 * letter, so code can pass these names as text with spelling checked by the compiler. Id, Nome,
 * Ativo and TimeStamp share their text with constants in other classes and compare equal to them.
 */
namespace Infra.Attributes
{
    public static class ItemDeEstoqueFields
    {
        /// <summary>
        /// AliquotaIcms and AliquotaIcmsAdRem are separate texts, so a lookup with one never finds
        /// the other.
        /// </summary>
        public const string AliquotaIcms = "AliquotaIcms";
        public const string AliquotaIcmsAdRem = "AliquotaIcmsAdRem";
        public const string Aplicacao = "Aplicacao";
        public const string Ativo = "Ativo";
        public const string Cest = "Cest";
        public const string Codigo = "Codigo";
        public const string CodigoAnp = "CodigoAnp";
        public const string CodigoExcecaoIpi = "CodigoExcecaoIpi";
        public const string CodigoNcm = "CodigoNcm";
        public const string CodigoSped = "CodigoSped";
        public const string ControlarEstoquePorLote = "ControlarEstoquePorLote";
        public const string DeduzirDescontos = "DeduzirDescontos";
        public const string ExigeRequisicao = "ExigeRequisicao";
        public const string GTIN = "GTIN";
        public const string Id = "Id";
        public const string IdCultura = "IdCultura";
        public const string IdGrupo = "IdGrupo";
        public const string IdServicoISS = "IdServicoISS";
        public const string IdTipo = "IdTipo";
        public const string IdUnidade = "IdUnidade";
        public const string IdUnidadeDeMedidaTributavel = "IdUnidadeDeMedidaTributavel";
        public const string Nome = "Nome";
        public const string NomeAnp = "NomeAnp";
        public const string OrigemMercadoria = "OrigemMercadoria";
        /// <summary>
        /// PesagemHabilitada and PesagemObrigatoria are separate names, and each matches only its
        /// own field.
        /// </summary>
        public const string PesagemHabilitada = "PesagemHabilitada";
        public const string PesagemObrigatoria = "PesagemObrigatoria";
        public const string PrecoReferenciaDescontoFrete = "PrecoReferenciaDescontoFrete";
        public const string ReferenciaAlternativa = "ReferenciaAlternativa";
        public const string TimeStamp = "TimeStamp";
    }
}
