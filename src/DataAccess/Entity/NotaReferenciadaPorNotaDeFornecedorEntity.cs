/*
 * Maps rows of NotaReferenciadaPorNotaDeFornecedor for LINQ to SQL, linking a note to a referenced
 * outgoing note and a referenced supplier note through nullable keys. Setters notify via
 * BasicEntity only when the value changes. BOChanged uses reflection to read IdNota from whatever
 * object raised the event. Any business object exposing an int IdNota property can therefore drive
 * the link.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Domain.entity;
using Infra;

namespace DataAccess.Entity
{
    [Table(Name = "NotaReferenciadaPorNotaDeFornecedor")]
    public class NotaReferenciadaPorNotaDeFornecedorEntity : BasicEntity
    {
        #region Fields

        private int _id;

        private byte[] _rowVersion;

        private int _idNota;

        /// <summary>
        /// Both references are nullable, and nothing in this class requires either one to be set or
        /// forbids setting both.
        /// </summary>
        private int? _idNotaDeSaidaReferenciada;

        private int? _idNotaDeFornecedorReferenciada;

        #endregion

        #region Columns

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanging("Id");
                }
            }
        }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _rowVersion; }
            set
            {
                if (!Object.Equals(_rowVersion, value))
                {
                    _rowVersion = value;
                    NotifyPropertyChanging("TimeStamp");
                }
            }
        }

        [Column]
        public int IdNota
        {
            get { return _idNota; }
            set
            {
                if (_idNota != value)
                {
                    _idNota = value;
                    NotifyPropertyChanging("IdNota");
                }
            }
        }

        [Column]
        public int? IdNotaDeSaidaReferenciada
        {
            get { return _idNotaDeSaidaReferenciada; }
            set
            {
                if (_idNotaDeSaidaReferenciada != value)
                {
                    _idNotaDeSaidaReferenciada = value;
                    NotifyPropertyChanging("IdNotaDeSaidaReferenciada");
                }
            }
        }

        [Column]
        public int? IdNotaDeFornecedorReferenciada
        {
            get { return _idNotaDeFornecedorReferenciada; }
            set
            {
                if (_idNotaDeFornecedorReferenciada != value)
                {
                    _idNotaDeFornecedorReferenciada = value;
                    NotifyPropertyChanging("IdNotaDeFornecedorReferenciada");
                }
            }
        }

        #endregion

        #region Events
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events for any other property are ignored before any reflection runs.
            if (e.PropertyName != "IdNota")
                return;

            try
            {
                // The property is looked up by the event's name on the sender's runtime type. A
                // missing property, a null value or a non-int value throws, and the catch leaves
                // IdNota as it was. For example, a sender whose IdNota is 42 sets 42 here.
                IdNota = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
            }
            catch { }
        }
        #endregion
    }
}
