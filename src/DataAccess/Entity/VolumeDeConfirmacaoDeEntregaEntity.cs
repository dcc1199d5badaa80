/*
 * Maps a row of the VolumeDeConfirmacaoDeEntrega table for LINQ to SQL. The row links
 * IdConfirmacao and IdVolumeDeNota and carries an optional count and two optional weights. Id and
 * TimeStamp live in this class's own fields. Every setter writes and calls SendPropertyChanged
 * only on a real difference. BOChanged, attached to another object's PropertyChanged, copies that
 * object's IdConfirmacao here.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.DataBaseAttribute;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "VolumeDeConfirmacaoDeEntrega")]
    public class VolumeDeConfirmacaoDeEntregaEntity : BasicEntity
    {
       
        private int _id;
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this._id; }
            set
            {
                if ((this._id != value))
                {
                    this._id = value;
                    this.SendPropertyChanged(PropertyNames.Id);
                }
            }
        }

        private byte[] _timeStamp;
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this._timeStamp; }
            set
            {
                // Reference comparison on the byte array: the same bytes in a fresh array still
                // notify.
                if ((object.Equals(this._timeStamp, value) == false))
                {
                    this._timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        private int _idConfirmacao;
        [Column()]
        public int IdConfirmacao
        {
            get { return this._idConfirmacao; }
            set
            {
                if ((this._idConfirmacao != value))
                {
                    this._idConfirmacao = value;
                    this.SendPropertyChanged(PropertyNames.IdConfirmacao);
                }
            }
        }

        private int _idVolumeDeNota;
        [Column()]
        public int IdVolumeDeNota
        {
            get { return this._idVolumeDeNota; }
            set
            {
                if ((this._idVolumeDeNota != value))
                {
                    this._idVolumeDeNota = value;
                    this.SendPropertyChanged(PropertyNames.IdVolumeDeNota);
                }
            }
        }

        private System.Nullable<int> _quantidade;
        [Column()]
        public System.Nullable<int> Quantidade
        {
            get { return this._quantidade; }
            set
            {
                // The lifted != on int? treats null and 0 as different. Clearing a stored 0 to
                // null notifies, while null replacing null does not.
                if ((this._quantidade != value))
                {
                    this._quantidade = value;
                    this.SendPropertyChanged(PropertyNames.Quantidade);
                }
            }
        }

        private System.Nullable<decimal> _pesoBruto;
        [Column()]
        public System.Nullable<decimal> PesoBruto
        {
            get { return this._pesoBruto; }
            set
            {
                // For decimal? the comparison is numeric between two values, so 2.50 replacing 2.5
                // is ignored, while null against any number is a change.
                if ((this._pesoBruto != value))
                {
                    this._pesoBruto = value;
                    this.SendPropertyChanged(PropertyNames.PesoBruto);
                }
            }
        }

        private System.Nullable<decimal> _pesoLiquido;
        [Column()]
        public System.Nullable<decimal> PesoLiquido
        {
            get { return this._pesoLiquido; }
            set
            {
                if ((this._pesoLiquido != value))
                {
                    this._pesoLiquido = value;
                    this.SendPropertyChanged(PropertyNames.PesoLiquido);
                }
            }
        }

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name check runs first: any name other than IdConfirmacao returns at once, with
            // no reflection.
            if (e.PropertyName != "IdConfirmacao") return;
            // A null sender, a missing property or a non-int value throws and is caught, leaving
            // IdConfirmacao as it was. A value equal to the current one passes through the setter
            // without notification.
            try
            { IdConfirmacao = (int)sender.GetType().GetProperty("IdConfirmacao").GetValue(sender, null);}
            catch { }
        }
    }
}
