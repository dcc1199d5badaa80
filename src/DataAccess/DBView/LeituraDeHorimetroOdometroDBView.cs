/*
 * Reads rows of view_leiturasDeHorimetroOdometro through LINQ to SQL, with one property per column
 * of the same name; no member is marked IsPrimaryKey, so the type is read-only.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;

namespace DataAccess.DBView
{
    [Table(Name = "view_leiturasDeHorimetroOdometro")]
    public class LeituraDeHorimetroOdometroDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeImobilizado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeReferencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrigem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Detalhes { get; set; }

        /// <summary>
        /// Valor is non-nullable, so a NULL Valor in the view makes loading the row fail.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }
}
