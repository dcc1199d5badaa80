/*
 * Maps one row of the OperadorDeOrdemDeServico table through LINQ to SQL, linking an
 * IdOrdemDeServico to an IdOperador. Setters store a value only when it differs, then call the
 * inherited SendPropertyChanging with the property's key. BOChanged copies IdOrdemDeServico from
 * another object's PropertyChanged event.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "OperadorDeOrdemDeServico")]
    public class OperadorDeOrdemDeServicoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _id;

        /// <summary>
        /// Generated by the database, so a new instance reads 0 until it is inserted and the key is
        /// fetched back.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return _id;
            }

            set
            {
                if (this._id != value)
                {
                    this._id = value;
                    this.SendPropertyChanging(BasicEntity.Fields.Id);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        byte[] _timeStamp;

        /// <summary>
        /// The version column checked by LINQ to SQL on update, so a stale row makes the update
        /// conflict.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._timeStamp;
            }

            set
            {
                // Reference comparison: replacing the array with an equal copy still writes the
                // field and makes the call.
                if (!Object.Equals(this._timeStamp, value))
                {
                    this._timeStamp = value;
                    this.SendPropertyChanging(BasicEntity.Fields.TimeStamp);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _idOrdemDeServico;

        [Column]
        public int IdOrdemDeServico
        {
            get
            {
                return _idOrdemDeServico;
            }
            set
            {
                if (_idOrdemDeServico != value)
                {
                    _idOrdemDeServico = value;
                    this.SendPropertyChanging(OperadorDeOrdemDeServicoEntity.Fields.IdOrdemDeServico);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _idOperador;

        [Column]
        public int IdOperador
        {
            get
            {
                return _idOperador;
            }
            set
            {
                if (_idOperador != value)
                {
                    _idOperador = value;
                    this.SendPropertyChanging(OperadorDeOrdemDeServicoEntity.Fields.IdOperador);
                }
            }
        }

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Ignores every other property name, so unrelated changes on the sender leave this
                // row alone.
                if (e.PropertyName != "IdOrdemDeServico") return;
                // Reads the sender's IdOrdemDeServico by reflection; if this throws because the
                // property is absent, null or not an int, the empty catch keeps the old value and
                // the error goes unreported.
                IdOrdemDeServico = (int)sender.GetType().GetProperty("IdOrdemDeServico").GetValue(sender, null);
            }
            catch { }
        }
    }
}
