/*
 * Maps one row of table NotaFiscalDeMDFe for LINQ to SQL. Each row is an invoice tied to a record
 * through IdMDFe, with its key, number, dates, amounts, predominant product and postal codes.
 * BOChanged keeps IdMDFe in step with any sender that raises PropertyChanged for that name.
 */
using Domain.contracts;
using Domain.entity;
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "NotaFiscalDeMDFe")]
    public class NotaFiscalDeMDFeEntity : BasicEntity
    {
        #region Propriedades

        /// <summary>
        /// The database assigns the key on insert, and this override only forwards to BasicEntity
        /// so the attribute can be placed here.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => base.Id; set => base.Id = value; }

        /// <summary>
        /// LINQ to SQL checks this version column on update and delete to detect concurrent
        /// changes.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        [Column]
        public int IdMDFe { get; set; }

        [Column]
        public int? IdNotaFiscalDeSaida { get; set; }

        [Column]
        public int? IdNotaFiscalDeEntrada { get; set; }

        [Column]
        public string CodigoDoMunicipioDescarga { get; set; }

        [Column]
        public string NomeDoMunicipioDescarga { get; set; }

        [Column]
        public string ChaveDeAcesso { get; set; }

        [Column]
        public string NumeroNotaFiscal { get; set; }

        [Column]
        public string SerieNotaFiscal { get; set; }

        [Column]
        public DateTime DataDeEmissao { get; set; }

        [Column]
        public decimal Quantidade { get; set; }

        [Column]
        public decimal Valor { get; set; }

        [Column]
        public string DescricaoProdutoPredominante { get; set; }

        [Column]
        public decimal QuantidadeProdutoPredominante { get; set; }

        [Column]
        public string GtinProdutoPredominante { get; set; }

        [Column]
        public string NcmProdutoPredominante { get; set; }

        [Column]
        public string CepCarregamento { get; set; }

        [Column]
        public string CepDescarregamento { get; set; }

        #endregion Propriedades

        #region Método Auxiliar

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdMDFe")
                return;

            try
            {
                // If the sender has no IdMDFe, or its value is null or not an int, the exception
                // is swallowed and IdMDFe keeps its old value.
                IdMDFe = (int)sender.GetType().GetProperty("IdMDFe").GetValue(sender, null);
            }
            catch
            {
                return;
            }
        }

        #endregion Método Auxiliar

        public NotaFiscalDeMDFeEntity()
        {

        }
    }
}
