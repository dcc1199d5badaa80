/*
 * Maps each row of the AjusteDeCompetencia table to one object for LINQ to SQL, using the Table
 * and Column attributes. Each column has a private field hidden from the debugger and a public
 * property. Each setter compares the new value with the stored one and returns early when they
 * match. Otherwise it stores the value and calls the inherited OnPropertyChanged with the matching
 * PropertyNames member. Id and TimeStamp override members of BasicEntity, so code written against
 * the base type reaches this table's key and row version through them.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "AjusteDeCompetencia")]
    public class AjusteDeCompetenciaEntity : BasicEntity
    {
        /// <summary>
        /// The backing fields are hidden from debugger variable windows so that only the properties
        /// show there. Setting a field directly skips the equality check and the change
        /// notification.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        /// <summary>
        /// IsDbGenerated lets the database assign the key on insert. LINQ to SQL writes the
        /// generated value back through this setter after SubmitChanges, so until then a new object
        /// keeps whatever Id it was given, typically 0.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this._Id; }
            set
            {
                // The early return means assigning an unchanged value raises no change
                // notification. Each setter in the class follows this rule with an equality check
                // suited to its type.
                if (this._Id == value)
                    return;
                this._Id = value;
                this.OnPropertyChanged(PropertyNames.Id);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        /// <summary>
        /// IsVersion makes this the concurrency column: LINQ to SQL includes it when matching rows
        /// for update and delete and refreshes it afterward. Callers should leave it alone.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this._TimeStamp; }
            set
            {
                // object.Equals on arrays compares references, so a different array holding the
                // same bytes still counts as a change and raises the notification.
                if (object.Equals(this._TimeStamp, value))
                    return;
                this._TimeStamp = value;
                this.OnPropertyChanged(PropertyNames.TimeStamp);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdEmpresa;
        [Column]
        public int IdEmpresa
        {
            get { return this._IdEmpresa; }
            set
            {
                if (this._IdEmpresa == value)
                    return;
                this._IdEmpresa = value;
                this.OnPropertyChanged(PropertyNames.IdEmpresa);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdContaContabil;
        [Column]
        public int IdContaContabil
        {
            get { return this._IdContaContabil; }
            set
            {
                if (this._IdContaContabil == value)
                    return;
                this._IdContaContabil = value;
                this.OnPropertyChanged(PropertyNames.IdContaContabil);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdUnidadeDeNegocio;
        [Column]
        public System.Nullable<int> IdUnidadeDeNegocio
        {
            get { return this._IdUnidadeDeNegocio; }
            set
            {
                // Nullable.Equals treats two nulls as equal and otherwise compares values, so null
                // to null is a no-op while null to 5 notifies.
                if (System.Nullable.Equals(this._IdUnidadeDeNegocio, value))
                    return;
                this._IdUnidadeDeNegocio = value;
                this.OnPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Valor;
        [Column]
        public decimal Valor
        {
            get { return this._Valor; }
            set
            {
                // decimal equality ignores scale: with 1.0m stored, assigning 1.00m returns early
                // and the stored 1.0m keeps its scale.
                if (decimal.Equals(this._Valor, value))
                    return;
                this._Valor = value;
                this.OnPropertyChanged(PropertyNames.Valor);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeReferenciaOriginal;
        [Column]
        public System.DateTime DataDeReferenciaOriginal
        {
            get { return this._DataDeReferenciaOriginal; }
            set
            {
                // DateTime.Equals compares ticks only, so assigning the same instant with a
                // different DateTimeKind counts as unchanged and keeps the old Kind.
                if (System.DateTime.Equals(this._DataDeReferenciaOriginal, value))
                    return;
                this._DataDeReferenciaOriginal = value;
                this.OnPropertyChanged(PropertyNames.DataDeReferenciaOriginal);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeReferenciaAjustada;
        [Column]
        public System.DateTime DataDeReferenciaAjustada
        {
            get { return this._DataDeReferenciaAjustada; }
            set
            {
                if (System.DateTime.Equals(this._DataDeReferenciaAjustada, value))
                    return;
                this._DataDeReferenciaAjustada = value;
                this.OnPropertyChanged(PropertyNames.DataDeReferenciaAjustada);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NumeroDocumento;
        [Column]
        public string NumeroDocumento
        {
            get { return this._NumeroDocumento; }
            set
            {
                // The comparison is ordinal and case-sensitive: "abc" to "ABC" notifies. Null and
                // empty string count as different values.
                if (string.Equals(this._NumeroDocumento, value, System.StringComparison.Ordinal))
                    return;
                this._NumeroDocumento = value;
                this.OnPropertyChanged(PropertyNames.NumeroDocumento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdLancamento;
        [Column]
        public System.Nullable<int> IdLancamento
        {
            get { return this._IdLancamento; }
            set
            {
                if (System.Nullable.Equals(this._IdLancamento, value))
                    return;
                this._IdLancamento = value;
                this.OnPropertyChanged(PropertyNames.IdLancamento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Observacoes;
        [Column]
        public string Observacoes
        {
            get { return this._Observacoes; }
            set
            {
                if (string.Equals(this._Observacoes, value, System.StringComparison.Ordinal))
                    return;
                this._Observacoes = value;
                this.OnPropertyChanged(PropertyNames.Observacoes);
            }
        }
    }

}
