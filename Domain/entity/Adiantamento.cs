/*
 * Maps one Adiantamento row for LINQ to SQL with a database-generated key, a version column for
 * optimistic concurrency, and plain mapped columns. Id and TimeStamp are hand-written so their
 * setters can raise change notifications.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table Adiantamento; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "Adiantamento")]
    public class Adiantamento : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        /// <summary>
        /// LINQ to SQL writes the generated key back into Id after an insert. The setter only
        /// notifies when the value actually changes, so assigning the same key twice raises one
        /// event.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Equals on two arrays compares references, so a new array with the same bytes still
        /// counts as a change and notifies.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public decimal? CustoMedio { get; set; }
        [Column] public DateTime Data { get; set; }
        [Column] public DateTime DataEHora { get; set; }
        [Column] public string Historico { get; set; }
        [Column] public int? IdAnoAgricola { get; set; }
        [Column] public int? IdContaCorrente { get; set; }
        [Column] public int IdContaDeAdiantamento { get; set; }
        [Column] public int? IdImovelRural { get; set; }
        [Column] public int? IdItemDeEstoque { get; set; }
        [Column] public int? IdLocalArmazenagem { get; set; }
        [Column] public int? IdMovimentacaoFinanceira { get; set; }
        [Column] public int? IdOrigemDaBaixa { get; set; }
        [Column] public int? IdUnidadeDeNegocio { get; set; }
        [Column] public int IdUsuario { get; set; }
        [Column] public string Natureza { get; set; }
        [Column] public string NumeroDocumento { get; set; }
        [Column] public string OrigemDaBaixa { get; set; }
        [Column] public decimal? PrecoUnitario { get; set; }
        [Column] public decimal? Quantidade { get; set; }
        [Column] public decimal Saldo { get; set; }
        [Column] public string Tipo { get; set; }
        [Column] public decimal Valor { get; set; }

        /// <summary>
        /// This property is not mapped, so LINQ to SQL neither loads nor saves it.
        /// </summary>
        public int IdEmpresa { get; set; }
    }
}
