/*
 * Maps one row of the ApropriacaoDeEntregaAContratoDeVenda table through LINQ to SQL attributes,
 * pairing an IdItemDeConfirmacaoDeEntrega with an IdContrato, a Quantidade and a Percentagem. Each
 * setter stores its backing field and calls OnStaticPropertyChanged from BasicEntity only when the
 * value differs, so assigning the current value does nothing. BOChanged matches the
 * PropertyChangedEventHandler signature. Once attached to another object's event, it copies that
 * object's IdItemDeConfirmacaoDeEntrega into this entity whenever the sender reports that
 * property.
 */
using Domain.entity;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "ApropriacaoDeEntregaAContratoDeVenda")]
    public class ApropriacaoDeEntregaAContratoDeVendaEntity : BasicEntity
    {
        #region Private fields

        /// <summary>
        /// Backing fields are hidden from debugger variable windows, so only the mapped properties
        /// show there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeConfirmacaoDeEntrega;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdContrato;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Quantidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Percentagem;

        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL reads it back after
        /// submitting.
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
        /// Version column that LINQ to SQL checks on update and delete for optimistic concurrency.
        /// The != below compares array references, so a new array with equal bytes still notifies.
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
        public int IdItemDeConfirmacaoDeEntrega
        {
            get
            {
                return this._IdItemDeConfirmacaoDeEntrega;
            }
            set
            {
                if (this._IdItemDeConfirmacaoDeEntrega != value)
                {
                    this._IdItemDeConfirmacaoDeEntrega = value;
                    this.OnStaticPropertyChanged(nameof(IdItemDeConfirmacaoDeEntrega));
                }
            }
        }

        [Column]
        public int IdContrato
        {
            get
            {
                return this._IdContrato;
            }
            set
            {
                if (this._IdContrato != value)
                {
                    this._IdContrato = value;
                    this.OnStaticPropertyChanged(nameof(IdContrato));
                }
            }
        }

        /// <summary>
        /// decimal(17,4) keeps 4 places after the point, which leaves at most 13 digits before it.
        /// </summary>
        [Column(DbType = "decimal(17,4)")]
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

        /// <summary>
        /// decimal(17,8) keeps 8 places after the point, which leaves 9 before it, so 33.33333333
        /// fits exactly.
        /// </summary>
        [Column(DbType = "decimal(17,8)")]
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
        /// Only the IdItemDeConfirmacaoDeEntrega name is acted on, and other names fall through the
        /// switch. Example: the sender reports that name while its property holds 42 and this
        /// entity holds 5. The field here becomes 42 and raises its own notification.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any exception is caught and discarded, leaving the field unchanged. Examples are a
            // sender without a public property of that name or one holding a non-int.
            try
            {
                switch (e.PropertyName)
                {
                    case "IdItemDeConfirmacaoDeEntrega":
                        this.IdItemDeConfirmacaoDeEntrega = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender);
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
