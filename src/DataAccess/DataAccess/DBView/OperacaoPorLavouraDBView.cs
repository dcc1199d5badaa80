/*
 * Read-only LINQ to SQL mapping of view_operacaoPorLavoura. Its columns combine ids and names for
 * company, agricultural year, culture, farm, order, operation, supplier, operator, machine,
 * implements, talhao, lavoura and variety. No column is declared as primary key, so rows can be
 * queried but not changed through the context. UpdateCheck.Never leaves every column out of
 * concurrency checks. Non-nullable value properties require the view never to return NULL for
 * them, while nullable ones allow missing links.
 */
using System;
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_operacaoPorLavoura")]
    public class OperacaoPorLavouraDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Safra { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFazenda { get; set; }
        
        /// <summary>
        /// IdOrdem is required while DataDaRealizacao is nullable, so a row can exist for an order
        /// that has no DataDaRealizacao.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }
        
        /// <summary>
        /// This column is copied as a raw byte array. It is not marked IsVersion and has
        /// UpdateCheck.Never, so the context never uses it for concurrency.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public byte[] TimeStampDaOrdem { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Situacao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaRealizacao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOperacaoAgricola { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoAnoAgricola { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaCultura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaFazenda { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaOperacao { get; set; }
        
        /// <summary>
        /// These ids are nullable, so a row still loads when a link is absent. The matching text
        /// columns are strings and take null the same way.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdFornecedor { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdOperador { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdMaquina { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdImplemento1 { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdImplemento2 { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoOperador { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CodigoDeFrotaDaMaquina { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DescricaoDaMaquina { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DescricaoDoImplemento1 { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DescricaoDoImplemento2 { get; set; }
        
        /// <summary>
        /// AreaRealizada and HorasTrabalhadas are non-nullable, so the view must supply a number,
        /// such as 0, rather than NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal AreaRealizada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal HorasTrabalhadas { get; set; }
        
        /// <summary>
        /// With lifted arithmetic, HorimetroFinal minus HorimetroInicial is null whenever either
        /// one is null. For example, 1250 and null give null.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? HorimetroInicial { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? HorimetroFinal { get; set; }
        
        /// <summary>
        /// IdTalhao and IdLavoura are nullable, so rows without these links still load.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdTalhao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdLavoura { get; set; }
        
        /// <summary>
        /// AreaDePlantio is nullable here, unlike the required AreaDePlantio of
        /// OperacaoAgricolaDBView, so moving a value between them needs a default such as
        /// AreaDePlantio ?? 0.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? AreaDePlantio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CodigoDoTalhao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdVariedade { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaVariedade { get; set; }
    }
}
