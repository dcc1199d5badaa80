/*
 * Maps one payment against a payable for LINQ to SQL. It links by IdContaAPagar and optionally to
 * a bank account, advance, financial movement and notification. Its amounts are split into
 * principal, interest, fine, discounts, other additions and exchange variation. NumeroDocumento
 * and NumeroParcela live in memory only, and only the key and row version notify changes.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table PagamentoDeTitulo; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "PagamentoDeTitulo")]
    public class PagamentoDeTitulo : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public DateTime DataPagamento { get; set; }
        [Column] public string FormaPagamento { get; set; }
        /// <summary>
        /// IdContaAPagar is a required int, while the links below are nullable, so a payment always
        /// carries a payable id but may have no account or advance.
        /// </summary>
        [Column] public int IdContaAPagar { get; set; }
        [Column] public int? IdContaCorrente { get; set; }
        [Column] public int? IdAdiantamento { get; set; }
        [Column] public int? IdMovimentacaoFinanceira { get; set; }
        [Column] public int? IdNotificacao { get; set; }
        [Column] public string NumeroCheque { get; set; }
        [Column] public string NumeroComprovante { get; set; }
        [Column] public decimal ValorBaixaProvisaoJuros { get; set; }
        [Column] public decimal ValorDaMulta { get; set; }
        [Column] public decimal ValorDaVariacaoCambial { get; set; }
        [Column] public decimal ValorDeOutrosAcrescimos { get; set; }
        [Column] public decimal ValorDosDescontos { get; set; }
        [Column] public decimal ValorDosJuros { get; set; }
        /// <summary>
        /// ValorPago and the component values are stored independently; nothing here checks that
        /// they add up.
        /// </summary>
        [Column] public decimal ValorPago { get; set; }
        [Column] public decimal ValorPrincipal { get; set; }

        /// <summary>
        /// These two have no [Column], so LINQ to SQL never loads or saves them.
        /// </summary>
        public string NumeroDocumento { get; set; }
        public string NumeroParcela { get; set; }
    }
}
