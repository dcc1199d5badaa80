/*
 * Maps each row of the ConhecimentoDeTransporte table to one object for LINQ to SQL. Each column
 * is a public property over a private field hidden from the debugger. Every setter returns early
 * when the new value equals the stored one, and otherwise stores it and calls the inherited
 * OnPropertyChanged with the matching PropertyNames member. Id and TimeStamp override BasicEntity
 * members, giving base-type code access to the key and row version. The class stores values only:
 * it does not compute, validate or cross-check the weight, price and total columns, so whatever
 * fills this object must keep them consistent.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System;

namespace DataAccess.Entity
{
    [Table(Name = "ConhecimentoDeTransporte")]
    public class ConhecimentoDeTransporteEntity : BasicEntity
    {
        /// <summary>
        /// The fields are hidden from debugger windows. Code that writes a field directly bypasses
        /// the equality check and the notification that the property setters provide.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL assigns it back through this
        /// setter after SubmitChanges. A new object therefore has no meaningful Id before its first
        /// save.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this._Id; }
            set
            {
                // Returning before the assignment keeps repeated assignments of the same key from
                // raising a change notification.
                if (this._Id == value)
                    return;
                this._Id = value;
                this.OnPropertyChanged(PropertyNames.Id);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        /// <summary>
        /// IsVersion marks the row-version column, which LINQ to SQL compares on update and delete
        /// and refreshes after each write. It is not meant to be set by callers.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this._TimeStamp; }
            set
            {
                // object.Equals on byte arrays is reference equality, so a fresh array with
                // identical bytes is treated as a change and notifies.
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
        private int _IdAnoAgricola;
        [Column]
        public int IdAnoAgricola
        {
            get { return this._IdAnoAgricola; }
            set
            {
                if (this._IdAnoAgricola == value)
                    return;
                this._IdAnoAgricola = value;
                this.OnPropertyChanged(PropertyNames.IdAnoAgricola);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeEmissao;
        [Column]
        public System.DateTime DataDeEmissao
        {
            get { return this._DataDeEmissao; }
            set
            {
                // DateTime.Equals compares ticks and ignores Kind, so the same instant marked Utc
                // instead of Local is seen as unchanged. The old Kind is kept.
                if (System.DateTime.Equals(this._DataDeEmissao, value))
                    return;
                this._DataDeEmissao = value;
                this.OnPropertyChanged(PropertyNames.DataDeEmissao);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeEntrada;
        [Column]
        public System.DateTime DataDeEntrada
        {
            get { return this._DataDeEntrada; }
            set
            {
                if (System.DateTime.Equals(this._DataDeEntrada, value))
                    return;
                this._DataDeEntrada = value;
                this.OnPropertyChanged(PropertyNames.DataDeEntrada);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _Numero;
        [Column]
        public System.Nullable<int> Numero
        {
            get { return this._Numero; }
            set
            {
                // Nullable.Equals returns true for two nulls or two equal values, so only a real
                // change, including to or from null, reaches the notification.
                if (System.Nullable.Equals(this._Numero, value))
                    return;
                this._Numero = value;
                this.OnPropertyChanged(PropertyNames.Numero);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Serie;
        [Column]
        public string Serie
        {
            get { return this._Serie; }
            set
            {
                // Ordinal, case-sensitive comparison: changing only letter case counts as a
                // change, and null versus empty string also differs.
                if (string.Equals(this._Serie, value, System.StringComparison.Ordinal))
                    return;
                this._Serie = value;
                this.OnPropertyChanged(PropertyNames.Serie);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdTransportadora;
        [Column]
        public System.Nullable<int> IdTransportadora
        {
            get { return this._IdTransportadora; }
            set
            {
                if (System.Nullable.Equals(this._IdTransportadora, value))
                    return;
                this._IdTransportadora = value;
                this.OnPropertyChanged(PropertyNames.IdTransportadora);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NomeDoMotorista;
        [Column]
        public string NomeDoMotorista
        {
            get { return this._NomeDoMotorista; }
            set
            {
                if (string.Equals(this._NomeDoMotorista, value, System.StringComparison.Ordinal))
                    return;
                this._NomeDoMotorista = value;
                this.OnPropertyChanged(PropertyNames.NomeDoMotorista);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PlacaDoVeiculo1;
        [Column]
        public string PlacaDoVeiculo1
        {
            get { return this._PlacaDoVeiculo1; }
            set
            {
                if (string.Equals(this._PlacaDoVeiculo1, value, System.StringComparison.Ordinal))
                    return;
                this._PlacaDoVeiculo1 = value;
                this.OnPropertyChanged(PropertyNames.PlacaDoVeiculo1);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PlacaDoVeiculo2;
        [Column]
        public string PlacaDoVeiculo2
        {
            get { return this._PlacaDoVeiculo2; }
            set
            {
                if (string.Equals(this._PlacaDoVeiculo2, value, System.StringComparison.Ordinal))
                    return;
                this._PlacaDoVeiculo2 = value;
                this.OnPropertyChanged(PropertyNames.PlacaDoVeiculo2);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PesoBruto;
        /// <summary>
        /// The three weight columns are plain ints set independently. Nothing here derives one from
        /// the others, so updating one leaves the rest as they were.
        /// </summary>
        [Column]
        public int PesoBruto
        {
            get { return this._PesoBruto; }
            set
            {
                if (this._PesoBruto == value)
                    return;
                this._PesoBruto = value;
                this.OnPropertyChanged(PropertyNames.PesoBruto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Tara;
        [Column]
        public int Tara
        {
            get { return this._Tara; }
            set
            {
                if (this._Tara == value)
                    return;
                this._Tara = value;
                this.OnPropertyChanged(PropertyNames.Tara);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PesoLiquido;
        [Column]
        public int PesoLiquido
        {
            get { return this._PesoLiquido; }
            set
            {
                if (this._PesoLiquido == value)
                    return;
                this._PesoLiquido = value;
                this.OnPropertyChanged(PropertyNames.PesoLiquido);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorPorTonelada;
        /// <summary>
        /// The price, discount and total columns are independent decimals. Assigning one
        /// recalculates nothing, so callers must set each value they need.
        /// </summary>
        [Column]
        public decimal ValorPorTonelada
        {
            get { return this._ValorPorTonelada; }
            set
            {
                // decimal equality ignores trailing zeros: with 10.5m stored, assigning 10.50m
                // returns early and the stored value keeps scale 1.
                if (decimal.Equals(this._ValorPorTonelada, value))
                    return;
                this._ValorPorTonelada = value;
                this.OnPropertyChanged(PropertyNames.ValorPorTonelada);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorTotalBruto;
        [Column]
        public decimal ValorTotalBruto
        {
            get { return this._ValorTotalBruto; }
            set
            {
                if (decimal.Equals(this._ValorTotalBruto, value))
                    return;
                this._ValorTotalBruto = value;
                this.OnPropertyChanged(PropertyNames.ValorTotalBruto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _PesoBaseDesconto;
        [Column]
        public decimal PesoBaseDesconto
        {
            get { return this._PesoBaseDesconto; }
            set
            {
                if (decimal.Equals(this._PesoBaseDesconto, value))
                    return;
                this._PesoBaseDesconto = value;
                this.OnPropertyChanged(PropertyNames.PesoBaseDesconto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _PrecoDesconto;
        [Column]
        public decimal PrecoDesconto
        {
            get { return this._PrecoDesconto; }
            set
            {
                if (decimal.Equals(this._PrecoDesconto, value))
                    return;
                this._PrecoDesconto = value;
                this.OnPropertyChanged(PropertyNames.PrecoDesconto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorDesconto;
        [Column]
        public decimal ValorDesconto
        {
            get { return this._ValorDesconto; }
            set
            {
                if (decimal.Equals(this._ValorDesconto, value))
                    return;
                this._ValorDesconto = value;
                this.OnPropertyChanged(PropertyNames.ValorDesconto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorTotalLiquido;
        [Column]
        public decimal ValorTotalLiquido
        {
            get { return this._ValorTotalLiquido; }
            set
            {
                if (decimal.Equals(this._ValorTotalLiquido, value))
                    return;
                this._ValorTotalLiquido = value;
                this.OnPropertyChanged(PropertyNames.ValorTotalLiquido);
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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _DataDeFechamento;
        /// <summary>
        /// Null is a valid state for this column. Nullable.Equals treats null against null as
        /// equal, so clearing an already empty date raises no notification.
        /// </summary>
        [Column]
        public System.Nullable<System.DateTime> DataDeFechamento
        {
            get { return this._DataDeFechamento; }
            set
            {
                if (System.Nullable.Equals(this._DataDeFechamento, value))
                    return;
                this._DataDeFechamento = value;
                this.OnPropertyChanged(PropertyNames.DataDeFechamento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdAutorizacaoDePagamento;
        /// <summary>
        /// Holds a nullable id of another record. This class neither loads nor checks that record,
        /// so a dangling value would only be caught by the database, if at all.
        /// </summary>
        [Column]
        public System.Nullable<int> IdAutorizacaoDePagamento
        {
            get { return this._IdAutorizacaoDePagamento; }
            set
            {
                if (System.Nullable.Equals(this._IdAutorizacaoDePagamento, value))
                    return;
                this._IdAutorizacaoDePagamento = value;
                this.OnPropertyChanged(PropertyNames.IdAutorizacaoDePagamento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Origem;
        /// <summary>
        /// Origem and IdOrigem are separate columns with independent setters. Nothing here keeps
        /// them in step, so changing one leaves the other as it was.
        /// </summary>
        [Column]
        public string Origem
        {
            get { return this._Origem; }
            set
            {
                if (string.Equals(this._Origem, value, System.StringComparison.Ordinal))
                    return;
                this._Origem = value;
                this.OnPropertyChanged(PropertyNames.Origem);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdOrigem;
        [Column]
        public System.Nullable<int> IdOrigem
        {
            get { return this._IdOrigem; }
            set
            {
                if (System.Nullable.Equals(this._IdOrigem, value))
                    return;
                this._IdOrigem = value;
                this.OnPropertyChanged(PropertyNames.IdOrigem);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _TipoDeSincronizacaoDePesos;
        /// <summary>
        /// DbType maps this int property to a smallint column, which only holds values from -32768
        /// to 32767. A larger int is accepted by the setter but does not fit the column.
        /// </summary>
        [Column(DbType = "smallint")]
        public System.Nullable<int> TipoDeSincronizacaoDePesos
        {
            get { return this._TipoDeSincronizacaoDePesos; }
            set
            {
                // Same null-aware comparison as the other nullable columns: assigning 3 over a
                // stored 3, or null over null, is a no-op.
                if (System.Nullable.Equals(this._TipoDeSincronizacaoDePesos, value))
                    return;
                this._TipoDeSincronizacaoDePesos = value;
                this.OnPropertyChanged(PropertyNames.TipoDeSincronizacaoDePesos);
            }
        }
    }

}
