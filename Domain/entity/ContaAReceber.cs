/*
 * Maps one receivable title row for LINQ to SQL and lets it follow a source object. The key and
 * row version notify through the base class, the [Column] properties map to columns by name, and
 * NumeroDoContrato lives in memory only. Two handlers, meant for another object's PropertyChanged
 * event, forward that object's changes to PropertyCopier.Copia. They name IdOrigem as the target
 * for a CT-e key or for an origin's Id.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table ContaAReceber; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "ContaAReceber")]
    public class ContaAReceber : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        /// <summary>
        /// The database assigns the key on insert, and LINQ to SQL writes it back through this
        /// setter, raising the Id notification only when the value differs.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// LINQ to SQL uses this row version for optimistic concurrency and refreshes it after
        /// writes. Byte arrays are compared here by reference, not content.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string CodigoDoTipoDeDocumento { get; set; }
        [Column] public DateTime DataEmissao { get; set; }
        [Column] public DateTime DataFluxoDeCaixa { get; set; }
        /// <summary>
        /// DataLiquidacao and DataRecebimento are nullable, unlike the issue and due dates, so an
        /// open receivable can hold null in both.
        /// </summary>
        [Column] public DateTime? DataLiquidacao { get; set; }
        [Column] public DateTime? DataRecebimento { get; set; }
        [Column] public DateTime DataVencimento { get; set; }
        [Column] public int DiasProtesto { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public int IdCliente { get; set; }
        [Column] public int IdContaCorrente { get; set; }
        [Column] public int IdEmpresa { get; set; }
        [Column] public int? IdFatura { get; set; }
        [Column] public int IdMoeda { get; set; }
        [Column] public int? IdMovimentacaoFinanceira { get; set; }
        [Column] public int? IdNotaFiscal { get; set; }
        [Column] public int? IdOrigem { get; set; }
        [Column] public int? IdUnidadeDeNegocio { get; set; }
        /// <summary>
        /// IsProtestar and DiasProtesto are stored independently; nothing here ties the day count
        /// to the flag.
        /// </summary>
        [Column] public bool IsProtestar { get; set; }
        [Column] public string NfEntrada { get; set; }
        [Column] public string NumeroDaDotacao { get; set; }
        [Column] public string NumeroDaLiquidacao { get; set; }
        [Column] public string NumeroDocumento { get; set; }
        [Column] public string NumeroParcela { get; set; }
        [Column] public string Observacoes { get; set; }
        [Column] public string Origem { get; set; }
        [Column] public string Tipo { get; set; }
        [Column] public decimal ValorDaMultaAReceber { get; set; }
        [Column] public decimal ValorDaVariacaoCambial { get; set; }
        [Column] public decimal ValorDeOutrosAcrescimosAReceber { get; set; }
        [Column] public decimal ValorDosDescontosAAplicar { get; set; }
        [Column] public decimal ValorDosJurosAReceber { get; set; }
        [Column] public decimal ValorPrincipal { get; set; }

        /// <summary>
        /// With no [Column], LINQ to SQL neither reads nor writes this value.
        /// </summary>
        public string NumeroDoContrato { get; set; }
        /// <summary>A CT-e's duplicata (CTeBO.DuplicataBO) names its CT-e's key IdCTe: the receivable's IdOrigem.</summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this, e.PropertyName == "IdCTe" ? "IdOrigem" : null);
        /// <summary>
        /// Ignores every property change except "Id". When a source raises "Id" with a new key, say
        /// 42, this passes IdOrigem as the target name to PropertyCopier.Copia.
        /// </summary>
        public void OrigemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) { if (e.PropertyName == "Id") PropertyCopier.Copia(sender, e, this, "IdOrigem"); }
    }
}
