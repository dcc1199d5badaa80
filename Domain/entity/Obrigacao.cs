/*
 * Maps one recurring obligation definition for LINQ to SQL. It holds schedule inputs (start month
 * and year, day, business-day and weekend flags, periodicity), notice settings for user and
 * client, and descriptive fields. Only the key and row version notify changes. The class stores
 * these values and computes no dates.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table Obrigacao; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "Obrigacao")]
    public class Obrigacao : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int AnoInicial { get; set; }
        [Column] public bool AnteciparDiasNaoUteis { get; set; }
        [Column] public bool Ativo { get; set; }
        [Column] public bool AvisarCliente { get; set; }
        [Column] public bool AvisarClienteAposVencimento { get; set; }
        [Column] public bool AvisarUsuario { get; set; }
        [Column] public bool AvisarUsuarioAposVencimento { get; set; }
        /// <summary>
        /// Dia, MesInicial and AnoInicial are plain ints with no range check here, so a day of 31
        /// or a month of 13 is accepted as given.
        /// </summary>
        [Column] public int Dia { get; set; }
        /// <summary>
        /// DiasPrimeiroAviso and DiasSegundoAviso are separate counts; nothing here requires one to
        /// exceed the other or either to be positive.
        /// </summary>
        [Column] public int DiasPrimeiroAviso { get; set; }
        [Column] public int DiasSegundoAviso { get; set; }
        [Column] public bool DiaUtil { get; set; }
        [Column] public bool DocumentoObrigatorio { get; set; }
        [Column] public bool IsIncluirDomingos { get; set; }
        [Column] public bool IsIncluirSabados { get; set; }
        [Column] public int MesInicial { get; set; }
        [Column] public string Nome { get; set; }
        [Column] public string Observacao { get; set; }
        /// <summary>
        /// Periodicidade and Tipo are free strings, and this class enforces no set of values.
        /// </summary>
        [Column] public string Periodicidade { get; set; }
        [Column] public bool PrazoPorCliente { get; set; }
        [Column] public bool Recorrente { get; set; }
        [Column] public string Tipo { get; set; }
    }
}
