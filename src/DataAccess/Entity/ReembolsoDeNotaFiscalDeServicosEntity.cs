/*
 * Maps the ReembolsoDeNotaFiscalDeServicos table through LINQ to SQL: an IdNota, a Descricao, and
 * three decimal amounts ValorDoReembolso, ValorDoDesconto and ValorLiquido, beside the key and
 * version. Setters store a value and call OnStaticPropertyChanged only when it differs.
 * NotaChanged follows another object's Id. Once attached to that object's property-change event,
 * it copies the sender's Id into IdNota whenever Id is reported. The three amounts are independent
 * fields, and no code here derives ValorLiquido from the others.
 */
using Domain.entity;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "ReembolsoDeNotaFiscalDeServicos")]
    public class ReembolsoDeNotaFiscalDeServicosEntity : BasicEntity
    {
        #region Private fields

        /// <summary>
        /// Hidden from debugger views, which show the properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdNota;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Descricao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorDoReembolso;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorDoDesconto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorLiquido;

        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL reads it back after submit.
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
        /// Version column that LINQ to SQL compares on update and delete to detect concurrent
        /// edits. The setter compares array references.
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
        public int IdNota
        {
            get
            {
                return this._IdNota;
            }
            set
            {
                if (this._IdNota != value)
                {
                    this._IdNota = value;
                    this.OnStaticPropertyChanged(nameof(IdNota));
                }
            }
        }

        [Column]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                // String != compares contents, so equal text raises no notification.
                if (this._Descricao != value)
                {
                    this._Descricao = value;
                    this.OnStaticPropertyChanged(nameof(Descricao));
                }
            }
        }

        [Column]
        public decimal ValorDoReembolso
        {
            get
            {
                return this._ValorDoReembolso;
            }
            set
            {
                if (this._ValorDoReembolso != value)
                {
                    this._ValorDoReembolso = value;
                    this.OnStaticPropertyChanged(nameof(ValorDoReembolso));
                }
            }
        }

        [Column]
        public decimal ValorDoDesconto
        {
            get
            {
                return this._ValorDoDesconto;
            }
            set
            {
                if (this._ValorDoDesconto != value)
                {
                    this._ValorDoDesconto = value;
                    this.OnStaticPropertyChanged(nameof(ValorDoDesconto));
                }
            }
        }

        /// <summary>
        /// Stored independently: changing ValorDoReembolso or ValorDoDesconto does not recompute
        /// this value.
        /// </summary>
        [Column]
        public decimal ValorLiquido
        {
            get
            {
                return this._ValorLiquido;
            }
            set
            {
                if (this._ValorLiquido != value)
                {
                    this._ValorLiquido = value;
                    this.OnStaticPropertyChanged(nameof(ValorLiquido));
                }
            }
        }

        #endregion Column mappings

        #region Referências

        /// <summary>
        /// Reacts only when the sender reports Id. The sender's Id is read by reflection and stored
        /// as IdNota, firing this entity's notification if it differs. Example: a sender whose Id
        /// becomes 120 moves IdNota from 0 to 120.
        /// </summary>
        public void NotaChanged(object sender, PropertyChangedEventArgs e)
        {
            // There is no try block here. A null argument, a sender without a public Id, or a
            // non-int Id throws back to whoever raised the event.
            switch (e.PropertyName)
            {
                case "Id":
                    this.IdNota = (int)sender.GetType().GetProperty("Id").GetValue(sender);
                    break;
            }
        }

        #endregion Referências
    }
}
