/*
 * Maps a row of the VisualizacaoDeBoletimDeVersao table for LINQ to SQL, holding IdBoletim and
 * IdUsuario beside its key and version stamp. Unlike entities that defer to BasicEntity, it keeps
 * Id and TimeStamp in its own fields and notifies their changes like any other column. It has no
 * handler for another object's changes.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.DataBaseAttribute;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "VisualizacaoDeBoletimDeVersao")]
    public class VisualizacaoDeBoletimDeVersaoEntity : BasicEntity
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
                // object.Equals on arrays compares references. A new array holding the same bytes
                // still counts as a change and is notified, while two nulls compare equal.
                if ((object.Equals(this._timeStamp, value) == false))
                {
                    this._timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        private int _idBoletim;
        [Column()]
        public int IdBoletim
        {
            get { return this._idBoletim; }
            set
            {
                if ((this._idBoletim != value))
                {
                    this._idBoletim = value;
                    this.SendPropertyChanged(PropertyNames.IdBoletim);
                }
            }
        }

        private int _idUsuario;
        [Column()]
        public int IdUsuario
        {
            get { return this._idUsuario; }
            set
            {
                if ((this._idUsuario != value))
                {
                    this._idUsuario = value;
                    this.SendPropertyChanged(PropertyNames.IdUsuario);
                }
            }
        }
    }
}
