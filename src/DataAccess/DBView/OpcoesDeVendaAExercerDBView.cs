/*
 * Reads rows of view_opcoesDeVendaAExercer as read-only LINQ to SQL objects, one property per
 * column of the same name.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_opcoesDeVendaAExercer")]
    public class OpcoesDeVendaAExercerDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaCultura { get; set; }

        /// <summary>
        /// IdUnidadeDeNegocio is a non-nullable int here, unlike the nullable one in other views,
        /// so the view must supply a value on every row.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        /// <summary>
        /// Quantidade is mapped as an int here, while other views map quantities as decimal.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Quantidade { get; set; }
    }
}
