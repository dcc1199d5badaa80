/*
 * Maps one saved cash-flow filter for LINQ to SQL. It stores four flags choosing which kinds of
 * entries count, a due-date criterion held as an int, the owning user and the last change date.
 * Only the key and row version notify changes.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table FiltroDeFluxoDeCaixa: a cash-flow filter a user saved under a name (unique).</summary>
    [Table(Name = "FiltroDeFluxoDeCaixa")]
    public class FiltroDeFluxoDeCaixaEntity : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public bool ConsiderarContasAPagarVencidas { get; set; }
        [Column] public bool ConsiderarContasAReceberVencidas { get; set; }
        [Column] public bool ConsiderarOrdensDeCompra { get; set; }
        [Column] public bool ConsiderarServicosAFaturar { get; set; }
        /// <summary>
        /// Nothing here restricts the range of CriterioVencimento; any int is stored as given.
        /// </summary>
        [Column] public int CriterioVencimento { get; set; }
        [Column] public DateTime DataAlteracao { get; set; }
        [Column] public int IdUsuario { get; set; }
        /// <summary>
        /// No check in this class keeps Nome unique; it accepts any value, including null.
        /// </summary>
        [Column] public string Nome { get; set; }
    }
}
