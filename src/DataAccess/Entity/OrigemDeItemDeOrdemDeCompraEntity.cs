/*
 * Maps the OrigemDeItemDeOrdemDeCompra table through LINQ to SQL, pairing an IdItemDeOrdem with an
 * IdItemDeRequisicao and a Quantidade. Setters update their field and call OnStaticPropertyChanged
 * only on a real change. BOChanged lets this entity follow another object. When that object
 * reports IdItemDeOrdem changed, the handler reads the sender's IdItemDeOrdem by reflection and
 * assigns it here, which raises this entity's own notification.
 */
using Domain.entity;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "OrigemDeItemDeOrdemDeCompra")]
    public class OrigemDeItemDeOrdemDeCompraEntity : BasicEntity
    {
        #region Private fields

        /// <summary>
        /// Backing fields are hidden from the debugger's variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeOrdem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeRequisicao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Quantidade;

        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// Database-generated key, populated by LINQ to SQL after insert.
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
        /// Optimistic-concurrency version column, compared by array reference in the setter.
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

        /// <summary>
        /// Set either directly or by BOChanged from the sender's property of the same name.
        /// </summary>
        [Column]
        public int IdItemDeOrdem
        {
            get
            {
                return this._IdItemDeOrdem;
            }
            set
            {
                if (this._IdItemDeOrdem != value)
                {
                    this._IdItemDeOrdem = value;
                    this.OnStaticPropertyChanged(nameof(IdItemDeOrdem));
                }
            }
        }

        /// <summary>
        /// Nothing in this class updates this value automatically; only direct assignment changes
        /// it.
        /// </summary>
        [Column]
        public int IdItemDeRequisicao
        {
            get
            {
                return this._IdItemDeRequisicao;
            }
            set
            {
                if (this._IdItemDeRequisicao != value)
                {
                    this._IdItemDeRequisicao = value;
                    this.OnStaticPropertyChanged(nameof(IdItemDeRequisicao));
                }
            }
        }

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

        #endregion Column mappings
        #region Referências


        /// <summary>
        /// Only the IdItemDeOrdem name is acted on, and the reflected property name is a literal
        /// matching the case label. Example: the sender raises IdItemDeOrdem with value 15 while
        /// this holds 3, so this becomes 15 and notifies. A second identical event changes nothing.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any exception is caught and ignored, leaving the field as it was. Examples are a
            // sender without that property or with a non-int one.
            try
            {
                switch (e.PropertyName)
                {
                    case "IdItemDeOrdem":
                        this.IdItemDeOrdem = (int)sender.GetType().GetProperty("IdItemDeOrdem").GetValue(sender);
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
