/*
 * Maps each row of view_integracaoDeNotaFiscalDeFornecedor to this class for LINQ to SQL reads,
 * joining an IdNotaFiscal to a TipoDeIntegracao text, a date, an IdObjeto and decimal amounts.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_integracaoDeNotaFiscalDeFornecedor")]
    public class IntegracaoDeNotaFiscalDeFornecedorDBView
    {
        /// <summary>
        /// Id is not marked IsPrimaryKey, so LINQ to SQL still treats the type as keyless and
        /// read-only.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Id { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNotaFiscal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeIntegracao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime Data { get; set; }

        /// <summary>
        /// IdObjeto is an int, and the mapping does not say which table it refers to.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdObjeto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }

        /// <summary>
        /// DataVencimento is DateTime? and may read as null, but Data is not nullable and throws on
        /// NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataVencimento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDoObjeto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPago { get; set; }
    }
}
