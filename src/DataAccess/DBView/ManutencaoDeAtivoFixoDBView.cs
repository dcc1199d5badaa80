/*
 * Maps rows of view_ManutencaoDeAtivoFixo to flat objects that LINQ to SQL fills by property name.
 * Each row carries ids alongside their display texts for category, year, business unit, farm and
 * supplier. No member is a primary key, so instances can be queried but not inserted, updated or
 * deleted through the DataContext.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_ManutencaoDeAtivoFixo")]
    public class ManutencaoDeAtivoFixoDBView
    {

        /// <summary>
        /// IdItemDeImobilizado is nullable, so rows without a linked item still materialize, and
        /// filters on it must allow for null.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdItemDeImobilizado { get; set; }

        /// <summary>
        /// IdCategoria, IdAnoAgricola, Data and NumeroDoDocumento are non-nullable, so a NULL from
        /// the view in any of them throws during materialization.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCategoria { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Categoria { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Descricao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CodigoDeFrota { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? AnoDeFabricacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AnoFormatado { get; set; }

        /// <summary>
        /// The business unit and farm ids are int? and their names are strings, so a row can carry
        /// null for both the id and the name.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string UnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdFazenda { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Fazenda { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime Data { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Documento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDoDocumento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeManutencao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Especialidade { get; set; }

        /// <summary>
        /// LeituraHorimetro, Quantidade and ValorLiquido are decimal?, so missing values come
        /// through as null rather than zero.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? LeituraHorimetro { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Especificacoes { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AbreviaturaDaUnidadeDeMedida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? Quantidade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorLiquido { get; set; }
    }
}
