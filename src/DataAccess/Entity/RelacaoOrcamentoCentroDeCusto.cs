/*
 * Maps the RelacaoOrcamentoCentroDeCusto link row, with IdOrcamento and IdCentro, for LINQ to SQL.
 * Setters store and notify only when the new value differs. OrcamentoBOChanged has the
 * PropertyChanged handler shape. Subscribed to another object's event, it copies that object's Id
 * into IdOrcamento when "Id" is reported. The subscription has to exist before the Id changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "RelacaoOrcamentoCentroDeCusto")]
    public class RelacaoOrcamentoCentroDeCustoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idOrcamento;
        private int _idCentro;

        /// <summary>
        /// The key is DB-generated and written back through this setter after insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id; set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp; set
            {
                // Compared by reference, so equal bytes in a new array still raise a change.
                if (Equals(_timeStamp, value)) return;
                _timeStamp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TimeStamp)));
            }
        }
        [Column]
        public int IdOrcamento
        {
            get => _idOrcamento; set
            {
                if (_idOrcamento == value) return;
                _idOrcamento = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IdOrcamento)));
            }
        }

        [Column]
        public int IdCentro
        {
            get => _idCentro; set
            {
                if (_idCentro == value) return;
                _idCentro = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IdCentro)));
            }
        }

        /// <summary>
        /// Handles only the exact name "Id". If the sender reports "Id" with value 15, IdOrcamento
        /// becomes 15 and notifies, unless it was already 15.
        /// </summary>
        public void OrcamentoBOChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every exception is swallowed, leaving IdOrcamento as it was. This covers a null
            // sender, a missing public Id property, or an Id that cannot unbox to int.
            try
            {
                switch (e.PropertyName)
                {
                    case "Id":
                        IdOrcamento = (int)sender.GetType().GetProperty("Id").GetValue(sender, null);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
