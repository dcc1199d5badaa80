/*
 * Maps the view view_servicoAFaturar to a LINQ to SQL row class that has no key, so it can be
 * queried but not written through. Both dates and all numeric columns are non-nullable, so the
 * view must supply a value for each, including DataDeVencimento, or the row fails to load.
 */
using DataTransfer;
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_servicoAFaturar")]
    public class ServicoAFaturarDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrigem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeEmissao { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeVencimento { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDoDocumento { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCliente { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAFaturar { get; set; }
    }
}
