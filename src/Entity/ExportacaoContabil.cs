/*
 * Maps one row of the ExportacaoContabil table to an object for LINQ to SQL. The row holds a
 * company id, the date the export ran, the start and end of the covered period, the accounting
 * system name, the number of entries and a total amount. Each mapped property keeps its value in a
 * private field. A setter writes the field and calls the base class's SendPropertyChanged with its
 * own property name only when the new value differs from the stored one, so assigning an equal
 * value does nothing.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "ExportacaoContabil")]
    public class ExportacaoContabilEntity : Domain.entity.BasicEntity
    {
        
        /// <summary>
        /// Backing fields are hidden from the debugger, so watch windows list only the mapped
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idEmpresa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime dataDeRealizacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime dataInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime dataFinal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string sistemaDeContabilidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int numeroDeLancamentos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valorTotal;

        /// <summary>
        /// The database creates this key on insert, so a new entity keeps the int default of 0
        /// until LINQ to SQL reads the generated value back.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true )]
		public override int Id {
			get {
				return this.id;
			}
			set {
				if ((this.id != value)) {
					this.id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

        /// <summary>
        /// LINQ to SQL uses this version column for optimistic concurrency when it updates or
        /// deletes the row.
        /// </summary>
        [Column(IsVersion = true )]
		public override byte[] TimeStamp {
			get {
				return this.timeStamp;
			}
			set {
				// Object.Equals on two arrays compares references, so a new array holding the same
				// bytes still counts as a change.
				if ((Object.Equals(this.timeStamp, value) == false)) {
					this.timeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
        
		}

        [Column]
		public int IdEmpresa {
			get {
				return this.idEmpresa;
			}
			set {
				if ((this.idEmpresa != value)) {
					this.idEmpresa = value;
					this.SendPropertyChanged("IdEmpresa");
				}
			}
        
		}

        [Column]
		public System.DateTime DataDeRealizacao {
			get {
				return this.dataDeRealizacao;
			}
			set {
				if ((dataDeRealizacao != value)) {
					this.dataDeRealizacao = value;
					this.SendPropertyChanged("DataDeRealizacao");
				}
			}
        
		}

        [Column]
		public System.DateTime DataInicial {
			get {
				return this.dataInicial;
			}
			set {
				if ((dataInicial != value)) {
					this.dataInicial = value;
					this.SendPropertyChanged("DataInicial");
				}
			}
        
		}

        [Column]
		public System.DateTime DataFinal {
			get {
				return this.dataFinal;
			}
			set {
				// DateTime equality compares ticks and ignores Kind, so a Utc value and a Local
				// value with the same clock reading are equal and nothing is recorded.
				if ((DateTime.Equals(dataFinal, value) == false)) {
					this.dataFinal = value;
					this.SendPropertyChanged("DataFinal");
				}
			}
        
		}

        [Column]
		public string SistemaDeContabilidade {
			get {
				return this.sistemaDeContabilidade;
			}
			set {
				// The ordinal comparison is case-sensitive, so "abc" replacing "ABC" is a change.
				// Two nulls count as equal, but null and an empty string do not.
				if (((string.Equals(this.sistemaDeContabilidade, value, StringComparison.Ordinal)) 
							== false)) {
					this.sistemaDeContabilidade = value;
					this.SendPropertyChanged("SistemaDeContabilidade");
				}
			}
        
		}

        [Column]
		public int NumeroDeLancamentos {
			get {
				return this.numeroDeLancamentos;
			}
			set {
				if ((this.numeroDeLancamentos != value)) {
					this.numeroDeLancamentos = value;
					this.SendPropertyChanged("NumeroDeLancamentos");
				}
			}
        
		}

        [Column]
		public decimal ValorTotal {
			get {
				return this.valorTotal;
			}
			set {
				// Decimal.Equals compares numeric value and not scale, so assigning 1.00m over
				// 1.0m is no change and the stored scale stays 1.0m.
				if ((Decimal.Equals(this.valorTotal, value) == false)) {
					this.valorTotal = value;
					this.SendPropertyChanged("ValorTotal");
				}
			}
        
		}
    }
}
