/*
 * Summary row of a service order: number and issue date, its company, agricultural year, farm,
 * crop and operation with their names, a status text and the total area.
 */
namespace DataTransfer.Proxy
{
    public class OrdemDeServicoProxy
    {
        public int Id { get; set; }
        public string Numero { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public int IdEmpresa { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public int IdFazenda { get; set; }
        public string NomeDaFazenda { get; set; }
        public int IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        public int IdOperacao { get; set; }
        public string NomeDaOperacao { get; set; }
        public string Situacao { get; set; }
        public decimal AreaTotal { get; set; }
        /// <summary>
        /// All plot codes sit in this one string, not in a list, so a row carries them in a single
        /// field.
        /// </summary>
        public string CodigosDosTalhoes { get; set; }

    }
}
