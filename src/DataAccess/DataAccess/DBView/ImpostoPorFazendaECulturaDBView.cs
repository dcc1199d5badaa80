/*
 * Maps view_ImpostoPorFazendaECultura as a read-only LINQ to SQL row type. No property is declared
 * as primary key, so the context can query rows but cannot insert, update or delete them.
 * UpdateCheck.Never keeps every column out of concurrency checks.
 */
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_ImpostoPorFazendaECultura")]
    public class ImpostoPorFazendaECulturaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdVersao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Safra { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFazenda { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaFazenda { get; set; }
        
        /// <summary>
        /// IdCultura is nullable, so a row can carry no culture. Every other int and decimal column
        /// must never be NULL in the view, or loading the row fails.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdCultura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaCultura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Aliquota { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal PercBaseDeCalculo { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal PercDasVendas { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ReceitaBruta { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDoImposto { get; set; }
    }
}
