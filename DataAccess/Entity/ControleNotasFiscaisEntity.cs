/*
 * Maps ControleNotasFiscais rows for LINQ to SQL with notifying properties built on BasicEntity.
 * The entity only stores the counters; nothing here increments them or keeps NumeroDoUltimoRPS and
 * NumeroDoUltimoLoteDeRPS in step.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ControleNotasFiscais: a company's last numbers of invoices, RPS and RPS batches.</summary>
    [Table(Name = "ControleNotasFiscais")]
    public class ControleNotasFiscaisEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idEmpresa;
        private int _numeroDaUltimaNota;
        private int _numeroDoUltimoLoteDeRPS;
        private int _numeroDoUltimoRPS;
        private string _serie;
        private string _tipoDeNota;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Suppose two users load the same row and both save new counter values. The version column
        /// then makes the second SubmitChanges fail with a ChangeConflictException instead of
        /// silently overwriting the first.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int IdEmpresa { get => _idEmpresa; set { if (!Equals(_idEmpresa, value)) { SendPropertyChanging(); _idEmpresa = value; OnPropertyChanged(nameof(IdEmpresa)); } } }
        /// <summary>
        /// Setting the same number again, for example 120 over 120, returns before
        /// SendPropertyChanging, so no event fires.
        /// </summary>
        [Column] public int NumeroDaUltimaNota { get => _numeroDaUltimaNota; set { if (!Equals(_numeroDaUltimaNota, value)) { SendPropertyChanging(); _numeroDaUltimaNota = value; OnPropertyChanged(nameof(NumeroDaUltimaNota)); } } }
        [Column] public int NumeroDoUltimoLoteDeRPS { get => _numeroDoUltimoLoteDeRPS; set { if (!Equals(_numeroDoUltimoLoteDeRPS, value)) { SendPropertyChanging(); _numeroDoUltimoLoteDeRPS = value; OnPropertyChanged(nameof(NumeroDoUltimoLoteDeRPS)); } } }
        [Column] public int NumeroDoUltimoRPS { get => _numeroDoUltimoRPS; set { if (!Equals(_numeroDoUltimoRPS, value)) { SendPropertyChanging(); _numeroDoUltimoRPS = value; OnPropertyChanged(nameof(NumeroDoUltimoRPS)); } } }
        /// <summary>
        /// Serie and TipoDeNota are compared by string content, so null and an empty string are
        /// different values and switching between them raises both events.
        /// </summary>
        [Column] public string Serie { get => _serie; set { if (!Equals(_serie, value)) { SendPropertyChanging(); _serie = value; OnPropertyChanged(nameof(Serie)); } } }
        [Column] public string TipoDeNota { get => _tipoDeNota; set { if (!Equals(_tipoDeNota, value)) { SendPropertyChanging(); _tipoDeNota = value; OnPropertyChanged(nameof(TipoDeNota)); } } }
    }
}
