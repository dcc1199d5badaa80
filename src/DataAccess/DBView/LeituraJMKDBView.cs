/*
 * Reads rows of view_LeituraDORNEVO as read-only LINQ to SQL objects; the view is named by the
 * Table attribute, not the class name, and the properties match its column names. Each count
 * column is a non-nullable int, so the view must yield a value for every one or reading the row
 * fails.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_LeituraDORNEVO")]
    public class LeituraJMKDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Id { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataEHora { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeOrdensDeServico { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeOrcamentos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeTaxasDeManutencao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeExcecoes { get; set; }
    }
}
