/*
 * Maps one payable title row for LINQ to SQL. The key and row version raise change notifications
 * through the base class's OnPropertyChanged. The other [Column] properties map to columns of the
 * same name. The four plain properties at the end live in memory only. Instances are read and
 * written through a DataContext, and nothing here computes values.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table ContaAPagar; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "ContaAPagar")]
    public class ContaAPagar : Domain.entity.BasicEntity
    {
        /// <summary>
        /// Backing fields let the two overridden properties compare before assigning, so a
        /// notification is raised only on a real change.
        /// </summary>
        private int _id;
        private byte[] _timeStamp;

        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave the key out of the insert and write the database's
        /// value back through this setter afterwards, which raises the Id notification; a new
        /// entity at 0 might become 57 after submit.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// IsVersion makes LINQ to SQL compare this value on update and delete to detect concurrent
        /// edits, and refresh it after each write. The static Equals compares byte arrays by
        /// reference, so a new array holding the same bytes still notifies.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string CodigoDeBarras { get; set; }
        [Column] public string CodigoDoTipoDeDocumento { get; set; }
        /// <summary>
        /// Only the issue date may be absent; the cash-flow and due dates are required value types
        /// that stay DateTime.MinValue if never set.
        /// </summary>
        [Column] public DateTime? DataEmissao { get; set; }
        [Column] public DateTime DataFluxoDeCaixa { get; set; }
        [Column] public DateTime DataVencimento { get; set; }
        [Column] public string FormaDeCobranca { get; set; }
        [Column] public string FormaPagamento { get; set; }
        [Column] public string HistoricoLCDPR { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public int? IdContratoDeFinanciamento { get; set; }
        [Column] public int IdEmpresa { get; set; }
        [Column] public int IdFornecedor { get; set; }
        [Column] public int IdMoeda { get; set; }
        [Column] public int? IdOrigem { get; set; }
        [Column] public int? IdUnidadeDeNegocio { get; set; }
        [Column] public string NumeroCheque { get; set; }
        [Column] public string NumeroComprovante { get; set; }
        [Column] public string NumeroDocumento { get; set; }
        [Column] public string NumeroDoPedido { get; set; }
        [Column] public string NumeroParcela { get; set; }
        [Column] public string Observacoes { get; set; }
        [Column] public string Origem { get; set; }
        [Column] public string Tag1 { get; set; }
        [Column] public string Tag2 { get; set; }
        [Column] public string Tipo { get; set; }
        [Column] public decimal Valor { get; set; }
        [Column] public decimal ValorDaMulta { get; set; }
        [Column] public decimal ValorDaVariacaoCambial { get; set; }
        [Column] public decimal ValorDeOutrosAcrescimos { get; set; }
        [Column] public decimal ValorDosDescontos { get; set; }
        [Column] public decimal ValorDosJurosPagos { get; set; }
        [Column] public decimal ValorDosJurosProvisionados { get; set; }
        [Column] public decimal ValorPrincipal { get; set; }

        /// <summary>
        /// These four have no [Column], so LINQ to SQL never loads or saves them; anything assigned
        /// here is not persisted.
        /// </summary>
        public decimal SaldoAIntegrar { get; set; }
        public decimal ValorIntegrado { get; set; }
        public decimal ValorPago { get; set; }
        public DateTime? DataDoUltimoPagamento { get; set; }
    }
}
