/*
 * Maps the LavouraDeOrigemDeNotaFiscalDeSaida table through LINQ to SQL, tying an IdItemDeNota to
 * an IdLavoura with a Quantidade and a Percentagem. Setters store a new value and call
 * OnStaticPropertyChanged only when it differs from the current one. BOChanged keeps IdItemDeNota
 * in step with another object. Once attached to that object's property-change event, it copies the
 * sender's IdItemDeNota whenever the sender reports that name.
 */
using Domain.entity;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "LavouraDeOrigemDeNotaFiscalDeSaida")]
    public class LavouraDeOrigemDeNotaFiscalDeSaidaEntity : BasicEntity
    {
        #region Private fields

        /// <summary>
        /// Hidden from the debugger so watch windows show the properties instead of the fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeNota;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdLavoura;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Quantidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Percentagem;

        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// Database-generated key that LINQ to SQL fills in after insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                    this.OnStaticPropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        /// Version column for optimistic concurrency, compared by array reference in the setter.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if ((this._TimeStamp != value))
                {
                    this._TimeStamp = value;
                    this.OnStaticPropertyChanged(nameof(TimeStamp));
                }
            }
        }

        [Column]
        public int IdItemDeNota
        {
            get
            {
                return this._IdItemDeNota;
            }
            set
            {
                if (this._IdItemDeNota != value)
                {
                    this._IdItemDeNota = value;
                    this.OnStaticPropertyChanged(nameof(IdItemDeNota));
                }
            }
        }

        [Column]
        public int IdLavoura
        {
            get
            {
                return this._IdLavoura;
            }
            set
            {
                if (this._IdLavoura != value)
                {
                    this._IdLavoura = value;
                    this.OnStaticPropertyChanged(nameof(IdLavoura));
                }
            }
        }

        /// <summary>
        /// No DbType is declared here, unlike the decimal(17,4) and decimal(17,8) columns of
        /// ApropriacaoDeEntregaAContratoDeVendaEntity.
        /// </summary>
        [Column]
        public decimal Quantidade
        {
            get
            {
                return this._Quantidade;
            }
            set
            {
                if (this._Quantidade != value)
                {
                    this._Quantidade = value;
                    this.OnStaticPropertyChanged(nameof(Quantidade));
                }
            }
        }

        [Column]
        public decimal Percentagem
        {
            get
            {
                return this._Percentagem;
            }
            set
            {
                if (this._Percentagem != value)
                {
                    this._Percentagem = value;
                    this.OnStaticPropertyChanged(nameof(Percentagem));
                }
            }
        }

        #endregion Column mappings

        #region Referências

        /// <summary>
        /// Reacts only to IdItemDeNota. The value is fetched by reflection using the event's
        /// property name, so the sender needs a public int property named IdItemDeNota. Example:
        /// the sender raises IdItemDeNota with the property at 7, and this IdItemDeNota becomes 7
        /// and notifies. If it was already 7, nothing is raised.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null event argument, a missing property or a non-int value is caught and
            // discarded, leaving IdItemDeNota as it was.
            try
            {
                switch (e.PropertyName)
                {
                    case "IdItemDeNota":
                        this.IdItemDeNota = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender);
                        break;
                }
            }
            catch
            {
            }

        }

        #endregion Referências
    }
}
