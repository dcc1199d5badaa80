/*
 * Maps one row of the Faturavel table to an object for LINQ to SQL, with one private backing field
 * and one column-mapped property per column. Each setter compares the new value with the stored
 * one and, only when they differ, stores it and then calls RaisePropertyChanged with the matching
 * PropertyNames entry, so assigning an equal value changes nothing and raises nothing. Id and
 * TimeStamp override members of BasicEntity and carry the key and row-version mappings. Every
 * other property is a plain column, and with no Name given on ColumnAttribute the column name is
 * taken to be the property name.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;

    /// <summary>
    /// The class name FaturavelEntity differs from the table name, so this explicit Name is what
    /// binds the class to the Faturavel table.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Faturavel")]
    public class FaturavelEntity : BasicEntity
    {
        
        /// <summary>
        /// Hiding the backing fields from debugger windows leaves only the properties visible, so a
        /// value inspected while debugging is the one the mapping exposes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdEmpresa;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdCliente;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdSacado;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Origem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdOrigem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Descricao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Quantidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _UnidadeDeMedida;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorUnitario;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorTotal;

        /// <summary>
        /// Being a non-nullable DateTime, this holds DateTime.MinValue on a fresh instance until it
        /// is set or loaded.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeVencimento;

        /// <summary>
        /// Nullable ids here and on the next field let a row carry no link at all, unlike the int
        /// ids above, which default to 0 on a new instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdItemDeNotaFiscal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdItemDeRecibo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Situacao;
        
        /// <summary>
        /// Materials and services values are nullable and kept apart from ValorTotal; nothing in
        /// this class sums or checks them against it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> _ValorMateriais;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> _ValorServicos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NumeroDaNotaDeEmpenho;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NumeroDaDotacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NomeDoDepartamento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NomeDaUnidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NomeDoCentroDeCustos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PlacaOuIdentificacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _DataDeCriacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Observacoes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _NumerosNFsCanceladas;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorAjuste;

        /// <summary>
        /// As a database-generated primary key, LINQ to SQL leaves the value to the database on
        /// insert and writes the generated key back into this property after SubmitChanges.
        /// ColumnAttribute names no Storage field, so LINQ to SQL reads and writes through this
        /// property rather than through _Id.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // The field is assigned before RaisePropertyChanged is called, so any handler
                // reading Id during the notification already sees the new value.
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.RaisePropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// As the version column, LINQ to SQL adds this value to the WHERE clause of updates and
        /// deletes; if the row changed in the database since it was read, SubmitChanges reports a
        /// change conflict instead of overwriting it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                // For byte arrays != compares references, not contents, so assigning a new array
                // holding the same bytes still counts as a change and raises the notification.
                if ((this._TimeStamp != value))
                {
                    this._TimeStamp = value;
                    this.RaisePropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }
        
        /// <summary>
        /// On a new instance this int is already 0, so assigning 0 takes the equal-value path and
        /// raises no notification; the same holds for every non-nullable int column below.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEmpresa
        {
            get
            {
                return this._IdEmpresa;
            }
            set
            {
                if ((this._IdEmpresa != value))
                {
                    this._IdEmpresa = value;
                    this.RaisePropertyChanged(PropertyNames.IdEmpresa);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdCliente
        {
            get
            {
                return this._IdCliente;
            }
            set
            {
                if ((this._IdCliente != value))
                {
                    this._IdCliente = value;
                    this.RaisePropertyChanged(PropertyNames.IdCliente);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdSacado
        {
            get
            {
                return this._IdSacado;
            }
            set
            {
                if ((this._IdSacado != value))
                {
                    this._IdSacado = value;
                    this.RaisePropertyChanged(PropertyNames.IdSacado);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Origem
        {
            get
            {
                return this._Origem;
            }
            set
            {
                // String != compares contents ordinally, so assigning another instance with the
                // same text raises nothing, while null and an empty string count as different and
                // do raise.
                if ((this._Origem != value))
                {
                    this._Origem = value;
                    this.RaisePropertyChanged(PropertyNames.Origem);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdOrigem
        {
            get
            {
                return this._IdOrigem;
            }
            set
            {
                if ((this._IdOrigem != value))
                {
                    this._IdOrigem = value;
                    this.RaisePropertyChanged(PropertyNames.IdOrigem);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if ((this._Descricao != value))
                {
                    this._Descricao = value;
                    this.RaisePropertyChanged(PropertyNames.Descricao);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Quantidade
        {
            get
            {
                return this._Quantidade;
            }
            set
            {
                // Decimal equality ignores scale: with 2.0 stored, assigning 2.00 compares equal,
                // keeps 2.0 in the field and raises nothing.
                if ((this._Quantidade != value))
                {
                    this._Quantidade = value;
                    this.RaisePropertyChanged(PropertyNames.Quantidade);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string UnidadeDeMedida
        {
            get
            {
                return this._UnidadeDeMedida;
            }
            set
            {
                if ((this._UnidadeDeMedida != value))
                {
                    this._UnidadeDeMedida = value;
                    this.RaisePropertyChanged(PropertyNames.UnidadeDeMedida);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorUnitario
        {
            get
            {
                return this._ValorUnitario;
            }
            set
            {
                if ((this._ValorUnitario != value))
                {
                    this._ValorUnitario = value;
                    this.RaisePropertyChanged(PropertyNames.ValorUnitario);
                }
            }
        }

        /// <summary>
        /// ValorTotal is stored on its own; setting Quantidade to 3 and ValorUnitario to 10 leaves
        /// ValorTotal unchanged rather than making it 30, so callers must assign it themselves.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorTotal
        {
            get
            {
                return this._ValorTotal;
            }
            set
            {
                if ((this._ValorTotal != value))
                {
                    this._ValorTotal = value;
                    this.RaisePropertyChanged(PropertyNames.ValorTotal);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDeVencimento
        {
            get
            {
                return this._DataDeVencimento;
            }
            set
            {
                // DateTime != compares ticks only, so a value with the same ticks but a different
                // Kind counts as equal and is not stored.
                if ((this._DataDeVencimento != value))
                {
                    this._DataDeVencimento = value;
                    this.RaisePropertyChanged(PropertyNames.DataDeVencimento);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdItemDeNotaFiscal
        {
            get
            {
                return this._IdItemDeNotaFiscal;
            }
            set
            {
                // The lifted comparison treats two nulls as equal and null against any number as
                // different, so clearing a set value to null stores it and raises once, while
                // clearing it again raises nothing.
                if ((this._IdItemDeNotaFiscal != value))
                {
                    this._IdItemDeNotaFiscal = value;
                    this.RaisePropertyChanged(PropertyNames.IdItemDeNotaFiscal);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdItemDeRecibo
        {
            get
            {
                return this._IdItemDeRecibo;
            }
            set
            {
                if ((this._IdItemDeRecibo != value))
                {
                    this._IdItemDeRecibo = value;
                    this.RaisePropertyChanged(PropertyNames.IdItemDeRecibo);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Situacao
        {
            get
            {
                return this._Situacao;
            }
            set
            {
                if ((this._Situacao != value))
                {
                    this._Situacao = value;
                    this.RaisePropertyChanged(PropertyNames.Situacao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<decimal> ValorMateriais
        {
            get
            {
                return this._ValorMateriais;
            }
            set
            {
                // Lifted decimal comparison: null versus 0 counts as a change, while 5.0 versus
                // 5.00 does not, since scale is ignored once both values are present.
                if ((this._ValorMateriais != value))
                {
                    this._ValorMateriais = value;
                    this.RaisePropertyChanged(PropertyNames.ValorMateriais);
                }
            }
		}
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<decimal> ValorServicos
        {
            get
            {
                return this._ValorServicos;
            }
            set
            {
                if ((this._ValorServicos != value))
                {
                    this._ValorServicos = value;
                    this.RaisePropertyChanged(PropertyNames.ValorServicos);
                }
            }
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDaNotaDeEmpenho
        {
            get
            {
                return this._NumeroDaNotaDeEmpenho;
            }
            set
            {
                // Same ordinal string comparison as the other text columns: only a change in the
                // text, or a switch between null and text, reaches the store and notify step.
                if ((this._NumeroDaNotaDeEmpenho != value))
                {
                    this._NumeroDaNotaDeEmpenho = value;
                    this.RaisePropertyChanged(PropertyNames.NumeroDaNotaDeEmpenho);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDaDotacao
        {
            get
            {
                return this._NumeroDaDotacao;
            }
            set
            {
                if ((this._NumeroDaDotacao != value))
                {
                    this._NumeroDaDotacao = value;
                    this.RaisePropertyChanged(PropertyNames.NumeroDaDotacao);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoDepartamento
        {
            get
            {
                return this._NomeDoDepartamento;
            }
            set
            {
                if ((this._NomeDoDepartamento != value))
                {
                    this._NomeDoDepartamento = value;
                    this.RaisePropertyChanged(PropertyNames.NomeDoDepartamento);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDaUnidade
        {
            get
            {
                return this._NomeDaUnidade;
            }
            set
            {
                if ((this._NomeDaUnidade != value))
                {
                    this._NomeDaUnidade = value;
                    this.RaisePropertyChanged(PropertyNames.NomeDaUnidade);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoCentroDeCustos
        {
            get
            {
                return this._NomeDoCentroDeCustos;
            }
            set
            {
                if ((this._NomeDoCentroDeCustos != value))
                {
                    this._NomeDoCentroDeCustos = value;
                    this.RaisePropertyChanged(PropertyNames.NomeDoCentroDeCustos);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string PlacaOuIdentificacao
        {
            get
            {
                return this._PlacaOuIdentificacao;
            }
            set
            {
                if ((this._PlacaOuIdentificacao != value))
                {
                    this._PlacaOuIdentificacao = value;
                    this.RaisePropertyChanged(PropertyNames.PlacaOuIdentificacao);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<System.DateTime> DataDeCriacao
        {
            get
            {
                return this._DataDeCriacao;
            }
            set
            {
                // Nullable DateTime uses the same lifted rule, so a null creation date replaced by
                // any date raises once, and repeating that date raises nothing.
                if ((this._DataDeCriacao != value))
                {
                    this._DataDeCriacao = value;
                    this.RaisePropertyChanged(PropertyNames.DataDeCriacao);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Observacoes
        {
            get
            {
                return this._Observacoes;
            }
            set
            {
                if ((this._Observacoes != value))
                {
                    this._Observacoes = value;
                    this.RaisePropertyChanged(PropertyNames.Observacoes);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumerosNFsCanceladas
        {
            get
            {
                return this._NumerosNFsCanceladas;
            }
            set
            {
                // The whole value is compared as one string; nothing here splits it or validates
                // it as a list.
                if ((this._NumerosNFsCanceladas != value))
                {
                    this._NumerosNFsCanceladas = value;
                    this.RaisePropertyChanged(PropertyNames.NumerosNFsCanceladas);
                }
            }
        }

        /// <summary>
        /// Unlike the materials and services values, this adjustment is non-nullable, so a row with
        /// no adjustment holds 0 rather than null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorAjuste
        {
            get
            {
                return this._ValorAjuste;
            }
            set
            {
                // With 0 stored by default, an adjustment of 0.00 compares equal to it and raises
                // nothing.
                if ((this._ValorAjuste != value))
                {
                    this._ValorAjuste = value;
                    this.RaisePropertyChanged(PropertyNames.ValorAjuste);
                }
            }
        }
    }
}
