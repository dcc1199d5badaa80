/*
 * Read-only LINQ to SQL mapping of view_operacaoAgricola. With no primary key declared, the
 * context can query these rows but cannot insert, update or delete them.
 */
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_operacaoAgricola")]
    public class OperacaoAgricolaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Safra { get; set; }
        
        /// <summary>
        /// IdCultura is non-nullable here, so a view row with a NULL culture cannot be loaded.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFazenda { get; set; }
        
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
        /// All four measures are non-nullable, so the view must return a number, such as 0, instead
        /// of NULL. AreaDePlantio is required here, unlike the nullable one in
        /// OperacaoPorLavouraDBView.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal AreaDePlantio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal AreaOrdenada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal AreaRealizada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal HorasTrabalhadas { get; set; }
    }
}
