/*
 * Maps one row of the ItemDeFatura table for LINQ to SQL: identifiers, a quantity, a unit price
 * and several money totals, each as a plain column. Each setter stores the value and calls
 * OnPropertyChanged only when the new value differs, so writing the same value back raises
 * nothing. BOChanged can be subscribed to another object's property-change event so that this
 * row's IdFatura follows that object's IdFatura.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>
    /// The table name here, not the class name, ties the class to its database table.
    /// </summary>
    [Table(Name = "ItemDeFatura")]
    public class ItemDeFaturaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idFatura;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _tipoDeOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _idContrato;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _especificacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _quantidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _unidadeDeMedida;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _precoUnitario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _valorAcrescimosEDescontos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _valorBruto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _valorLiquido;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _valorDaBaseDeCalculoDasRetencoes;

        /// <summary>
        /// The database generates the key on insert; the override only carries the mapping
        /// attributes, and the value is still stored by the base class.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        /// <summary>
        /// A version column lets LINQ to SQL detect, when it submits an update, that the row
        /// changed after it was read.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return base.TimeStamp; }
            set { base.TimeStamp = value; }
        }

        [Column]
        public int IdFatura
        {
            get => _idFatura;
            set { if (_idFatura != value) { _idFatura = value; OnPropertyChanged("IdFatura"); } }
        }

        [Column]
        public string TipoDeOrigem
        {
            get => _tipoDeOrigem;
            // Ordinal comparison is case-sensitive, so changing "a" to "A" counts as a change and
            // notifies.
            set { if (!string.Equals(_tipoDeOrigem, value, StringComparison.Ordinal)) { _tipoDeOrigem = value; OnPropertyChanged("TipoDeOrigem"); } }
        }

        [Column]
        public int IdOrigem
        {
            get => _idOrigem;
            set { if (_idOrigem != value) { _idOrigem = value; OnPropertyChanged("IdOrigem"); } }
        }

        [Column]
        public int? IdContrato
        {
            get => _idContrato;
            set { if (!Nullable.Equals(_idContrato, value)) { _idContrato = value; OnPropertyChanged("IdContrato"); } }
        }

        [Column]
        public string Especificacao
        {
            get => _especificacao;
            set { if (!string.Equals(_especificacao, value, StringComparison.Ordinal)) { _especificacao = value; OnPropertyChanged("Especificacao"); } }
        }

        [Column]
        public decimal Quantidade
        {
            get => _quantidade;
            // decimal.Equals compares numeric value, so replacing 2.0m with 2.00m does not notify
            // even though the scale differs.
            set { if (!decimal.Equals(_quantidade, value)) { _quantidade = value; OnPropertyChanged("Quantidade"); } }
        }

        [Column]
        public string UnidadeDeMedida
        {
            get => _unidadeDeMedida;
            set { if (!string.Equals(_unidadeDeMedida, value, StringComparison.Ordinal)) { _unidadeDeMedida = value; OnPropertyChanged("UnidadeDeMedida"); } }
        }

        /// <summary>
        /// decimal(17,6) keeps six decimal places and up to eleven integer digits, as in
        /// 12345678901.123456; the other decimal columns carry no explicit DbType.
        /// </summary>
        [Column(DbType = "decimal(17,6)")]
        public decimal PrecoUnitario
        {
            get => _precoUnitario;
            set { if (!decimal.Equals(_precoUnitario, value)) { _precoUnitario = value; OnPropertyChanged("PrecoUnitario"); } }
        }

        [Column]
        public decimal ValorAcrescimosEDescontos
        {
            get => _valorAcrescimosEDescontos;
            set { if (!decimal.Equals(_valorAcrescimosEDescontos, value)) { _valorAcrescimosEDescontos = value; OnPropertyChanged("ValorAcrescimosEDescontos"); } }
        }

        [Column]
        public decimal ValorBruto
        {
            get => _valorBruto;
            set { if (!decimal.Equals(_valorBruto, value)) { _valorBruto = value; OnPropertyChanged("ValorBruto"); } }
        }

        [Column]
        public decimal ValorLiquido
        {
            get => _valorLiquido;
            set { if (!decimal.Equals(_valorLiquido, value)) { _valorLiquido = value; OnPropertyChanged("ValorLiquido"); } }
        }

        [Column]
        public decimal ValorDaBaseDeCalculoDasRetencoes
        {
            get => _valorDaBaseDeCalculoDasRetencoes;
            set { if (!decimal.Equals(_valorDaBaseDeCalculoDasRetencoes, value)) { _valorDaBaseDeCalculoDasRetencoes = value; OnPropertyChanged("ValorDaBaseDeCalculoDasRetencoes"); } }
        }

        /// <summary>
        /// Has the PropertyChangedEventHandler signature. It ignores every property name except
        /// IdFatura, reads that property from sender by reflection and copies it here, which
        /// notifies again only if the value differs. For example, a sender whose IdFatura becomes
        /// 42 sets this IdFatura to 42.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdFatura") return;
            // Any exception is caught and ignored, and IdFatura keeps its previous value. This
            // covers a sender that has no IdFatura property and a value that is not an int.
            try
            {
                IdFatura = (int)sender.GetType().GetProperty("IdFatura").GetValue(sender, null);
            }
            catch { }
        }
    }
}
