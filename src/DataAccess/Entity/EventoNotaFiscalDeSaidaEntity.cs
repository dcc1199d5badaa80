/*
 * Maps one row of the EventoNotaFiscalDeSaida table to a LINQ to SQL entity. Each column is
 * exposed through a property that stores a backing field and calls the base OnPropertyChanged only
 * when the new value differs from the stored one. Id is assigned by the database, and TimeStamp is
 * the version column LINQ to SQL checks on update. BOChanged lets the entity listen to another
 * object's change events and copy that object's IdNota into its own.
 */
using Constants;

using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "EventoNotaFiscalDeSaida")]
    public class EventoNotaFiscalDeSaidaEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idNota;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoSituacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeEvento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroProtocolo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataEHora;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string arquivoXml;

        /// <summary>
        /// Because IsDbGenerated is set, the database supplies this value on insert and LINQ to SQL
        /// writes it back through this setter. With no Storage named on any Column, loads also go
        /// through the setters.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id == value)
                    return;

                this.id = value;

                this.OnPropertyChanged(PropertyNames.Id);
            }
        }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // object.Equals compares the two arrays by reference, so a new array holding the
                // same bytes still counts as a change and raises the notification. Two nulls count
                // as equal.
                if (object.Equals(this.timeStamp, value))
                    return;

                this.timeStamp = value;

                this.OnPropertyChanged(PropertyNames.TimeStamp);
            }
        }
        [Column]
        public int IdNota
        {
            get
            {
                return this.idNota;
            }
            set
            {
                if (this.idNota == value)
                    return;

                this.idNota = value;

                this.OnPropertyChanged(PropertyNames.IdNota);
            }
        }
        [Column]
        public string CodigoSituacao
        {
            get
            {
                return this.codigoSituacao;
            }
            set
            {
                // The ordinal comparison is case-sensitive, so "ab" replacing "AB" raises a
                // notification. Null replacing null does not, but null replacing a non-null string
                // does.
                if (string.Equals(this.codigoSituacao, value, StringComparison.Ordinal))
                    return;

                this.codigoSituacao = value;

                this.OnPropertyChanged(PropertyNames.CodigoSituacao);
            }
        }
        [Column]
        public string NomeEvento
        {
            get
            {
                return this.nomeEvento;
            }
            set
            {
                if (string.Equals(this.nomeEvento, value, StringComparison.Ordinal))
                    return;

                this.nomeEvento = value;

                this.OnPropertyChanged(PropertyNames.NomeEvento);
            }
        }
        [Column]
        public string NumeroProtocolo
        {
            get
            {
                return this.numeroProtocolo;
            }
            set
            {
                if (string.Equals(this.numeroProtocolo, value, StringComparison.Ordinal))
                    return;

                this.numeroProtocolo = value;

                this.OnPropertyChanged(PropertyNames.NumeroProtocolo);
            }
        }
        [Column]
        public DateTime DataEHora
        {
            get
            {
                return this.dataEHora;
            }
            set
            {
                // The static DateTime.Equals compares ticks only, so two values with the same
                // ticks but different Kind count as equal and raise nothing.
                if (DateTime.Equals(this.dataEHora, value))
                    return;

                this.dataEHora = value;

                this.OnPropertyChanged(PropertyNames.DataEHora);
            }
        }
        [Column]
        public string ArquivoXml
        {
            get
            {
                return this.arquivoXml;
            }
            set
            {
                if (string.Equals(this.arquivoXml, value, StringComparison.Ordinal))
                    return;

                this.arquivoXml = value;

                this.OnPropertyChanged(PropertyNames.ArquivoXml);
            }
        }

        /// <summary>
        /// Works as a PropertyChanged handler. It reacts only when the reported property is IdNota,
        /// reads the property of that name from the sender by reflection and assigns it here. The
        /// IdNota setter then notifies only if the value changed.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // A null sender or e, a sender with no public IdNota property, or a value that is
                // not an int throws inside the try. The catch ignores it, leaving IdNota
                // unchanged.
                if (e.PropertyName == "IdNota")
                    this.IdNota = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
            }
            catch
            {
            }
        }
    }
}
