namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    
    
    [Table(Name="view_balancoDeFaturamentoAntecipado")]
    public class BalancoDeFaturamentoAntecipadoDBView : INotifyPropertyChanged
    {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idCliente;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeDaEmpresa;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeDoCliente;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeFantasiaDoCliente;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorCreditos;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorDebitos;

		[NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler current = this.propertyChanged;
                PropertyChangedEventHandler original;
                do
                {
                    original = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)global::System.Delegate.Combine(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, combined, original);
                }
                while (current != original);
            }
            remove
            {
                PropertyChangedEventHandler current = this.propertyChanged;
                PropertyChangedEventHandler original;
                do
                {
                    original = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)global::System.Delegate.Remove(original, value);
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, combined, original);
                }
                while (current != original);
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public int IdEmpresa
        {
            get
            {
                return this.idEmpresa;
            }
            set
            {
                if ((idEmpresa != value))
                {
                    this.idEmpresa = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.IdEmpresa);
                }
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public int IdCliente
        {
            get
            {
                return this.idCliente;
            }
            set
            {
                if ((idCliente != value))
                {
                    this.idCliente = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.IdCliente);
                }
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public string NomeDaEmpresa
        {
            get
            {
                return this.nomeDaEmpresa;
            }
            set
            {
                if ((string.Equals(nomeDaEmpresa, value, StringComparison.Ordinal) == false))
                {
                    this.nomeDaEmpresa = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.NomeDaEmpresa);
                }
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public string NomeDoCliente
        {
            get
            {
                return this.nomeDoCliente;
            }
            set
            {
                if ((string.Equals(nomeDoCliente, value, StringComparison.Ordinal) == false))
                {
                    this.nomeDoCliente = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.NomeDoCliente);
                }
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public string NomeFantasiaDoCliente
        {
            get
            {
                return this.nomeFantasiaDoCliente;
            }
            set
            {
                if ((string.Equals(nomeFantasiaDoCliente, value, StringComparison.Ordinal) == false))
                {
                    this.nomeFantasiaDoCliente = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.NomeFantasiaDoCliente);
                }
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public decimal ValorCreditos
        {
            get
            {
                return this.valorCreditos;
            }
            set
            {
                if ((valorCreditos != value))
                {
                    this.valorCreditos = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.ValorCreditos);
                }
            }
        }
        
        [Column(UpdateCheck=UpdateCheck.Never)]
        public decimal ValorDebitos
        {
            get
            {
                return this.valorDebitos;
            }
            set
            {
                if ((valorDebitos != value))
                {
                    this.valorDebitos = value;
                    this.OnPropertyChanged(PropertyChangedEventArgsCache.ValorDebitos);
                }
            }
        }

		[System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "3.0.1.0")]
		[DebuggerNonUserCode]
		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			var handler = this.propertyChanged;
			if (handler != null)
			{
				handler.Invoke(this, eventArgs);
			}
		}
    }
}
