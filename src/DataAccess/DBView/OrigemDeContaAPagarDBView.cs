/*
 * Reads rows of view_origemDeContaAPagar as LINQ to SQL objects, one property per column of the
 * same name. No member is marked IsPrimaryKey, so the type is query-only.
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
    [Table(Name = "view_origemDeContaAPagar")]
    public class OrigemDeContaAPagarDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// NumeroParcela is a string, not a number, so it is read exactly as the view returns it.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroParcela { get; set; }

        /// <summary>
        /// ValorPrincipal, Valor and ValorDaOrigem are three separate non-nullable decimals. The
        /// mapping neither derives one from another nor checks that they agree.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrincipal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// DataEntrada, NumeroDaOS and IdCliente are nullable, so a row may leave them NULL. The
        /// string columns can also be null.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Descricao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDaOS { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoDepartamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaUnidade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCentroDeCustos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string PlacaOuIdentificacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDaOrigem { get; set; }
    }
}
