/*
 * Maps one row of the ContratoDeVendaDeGraos table for LINQ to SQL, holding its columns in private
 * fields exposed through mapped properties. Each setter compares the new value with the stored
 * one, using a comparison suited to the type, and returns without side effects when they match.
 * Otherwise it stores the value and passes the property name to the inherited OnPropertyChanged,
 * so observers see only real changes. Id is generated by the database and TimeStamp serves as the
 * row version, both overriding base members. IdCorretor is the only nullable field, and
 * DispensaFatura is a bool kept in a smallint column.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity {
    [Table(Name = "ContratoDeVendaDeGraos")]
    public class ContratoDeVendaDeGraosEntity : BasicEntity {

        #region Attributes

        /// <summary>
        /// The debugger attribute hides each backing field from debugger views, leaving only the
        /// mapped properties visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private byte[] timeStamp;
        /// <summary>
        /// The int fields start at 0, so a new entity carries 0 in these columns unless each one is
        /// assigned before the insert.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idAnoAgricola;
        /// <summary>
        /// dataDoContrato starts as DateTime.MinValue until a value is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private System.DateTime dataDoContrato;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string tipo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string criterio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string responsabilidadeDoFrete;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string numero;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idCliente;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idItemDeEstoque;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string localDeEntrega;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int volumeNegociado;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private decimal precoDeVenda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private decimal custos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string observacoes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string numeroDoContratoDoCliente;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string situacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idUnidadeDeNegocio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private bool dispensaFatura;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private System.Nullable<int> idCorretor;

        #endregion

        /// <summary>
        /// Id is the key and is filled by the database on insert, after which LINQ to SQL writes
        /// the generated value back through this setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id {
            get { return id; }
            set {
				if (id == value)
					return;

                id = value;
				OnPropertyChanged(PropertyNames.Id);
            }
        }

		/// <summary>
		/// LINQ to SQL uses this version column for optimistic concurrency, comparing it on update
		/// and delete against the value read.
		/// </summary>
		[Column(IsVersion = true)]
		public override byte[] TimeStamp {
            get { return timeStamp; }
            set {
				// byte arrays are compared by reference here, so a fresh array with identical
				// bytes is still stored and notified.
				if (object.Equals(timeStamp, value))
					return;

                timeStamp = value;
				OnPropertyChanged(PropertyNames.TimeStamp);
            }
        }

		[Column]
		public int IdAnoAgricola {
            get { return idAnoAgricola; }
            set {
				if (idAnoAgricola == value)
					return;

                idAnoAgricola = value;
				OnPropertyChanged(PropertyNames.IdAnoAgricola);
            }
        }

		[Column]
		public System.DateTime DataDoContrato {
            get { return dataDoContrato; }
            set {
				// DateTime equality compares ticks only and ignores Kind. Two values with equal
				// ticks but different Kind count as equal, so the old Kind is kept and no
				// notification is sent.
				if (dataDoContrato == value)
					return;

                dataDoContrato = value;
				OnPropertyChanged(PropertyNames.DataDoContrato);
            }
        }

		[Column]
		public string Tipo {
            get { return tipo; }
            set {
				// Ordinal comparison makes the check case-sensitive and exact: "Fixo" to "fixo"
				// notifies, and null to null does not.
				if (string.Equals(tipo, value, StringComparison.Ordinal))
					return;

                tipo = value;
				OnPropertyChanged(PropertyNames.Tipo);
            }
        }

		[Column]
		public string Criterio {
            get { return criterio; }
            set {
				if (string.Equals(criterio, value, StringComparison.Ordinal))
					return;

                criterio = value;
				OnPropertyChanged(PropertyNames.Criterio);
            }
        }

		[Column]
		public string ResponsabilidadeDoFrete {
            get { return responsabilidadeDoFrete; }
            set {
				if (string.Equals(responsabilidadeDoFrete, value, StringComparison.Ordinal))
					return;

                responsabilidadeDoFrete = value;
				OnPropertyChanged(PropertyNames.ResponsabilidadeDoFrete);
            }
        }

		[Column]
		public string Numero {
            get { return numero; }
            set {
				if (string.Equals(numero, value, StringComparison.Ordinal))
					return;

                numero = value;
				OnPropertyChanged(PropertyNames.Numero);
            }
        }

		[Column]
		public int IdEmpresa {
            get { return idEmpresa; }
            set {
				// Plain int equality is used for the foreign-key style ids, so reassigning the
				// current id is a no-op.
				if (idEmpresa == value)
					return;

                idEmpresa = value;
				OnPropertyChanged(PropertyNames.IdEmpresa);
            }
        }

		[Column]
		public int IdCliente {
            get { return idCliente; }
            set {
				if (idCliente == value)
					return;

                idCliente = value;
				OnPropertyChanged(PropertyNames.IdCliente);
            }
        }

		[Column]
		public int IdItemDeEstoque {
            get { return idItemDeEstoque; }
            set {
				if (idItemDeEstoque == value)
					return;

                idItemDeEstoque = value;
				OnPropertyChanged(PropertyNames.IdItemDeEstoque);
            }
        }

		[Column]
		public string LocalDeEntrega {
            get { return localDeEntrega; }
            set {
				if (string.Equals(localDeEntrega, value, StringComparison.Ordinal))
					return;

                localDeEntrega = value;
				OnPropertyChanged(PropertyNames.LocalDeEntrega);
            }
        }

		[Column]
		public int VolumeNegociado {
            get { return volumeNegociado; }
            set {
				if (volumeNegociado == value)
					return;

                volumeNegociado = value;
				OnPropertyChanged(PropertyNames.VolumeNegociado);
            }
        }

		[Column]
		public decimal PrecoDeVenda {
            get { return precoDeVenda; }
            set {
				// Decimal equality ignores trailing zeros, so 5.50 replacing 5.5 is treated as
				// unchanged and keeps the old scale.
				if (precoDeVenda == value)
					return;

                precoDeVenda = value;
				OnPropertyChanged(PropertyNames.PrecoDeVenda);
            }
        }

		[Column]
		public decimal Custos {
            get { return custos; }
            set {
				// Custos follows the same decimal rule as PrecoDeVenda, so a scale-only change is
				// not stored.
				if (custos == value)
					return;

                custos = value;
				OnPropertyChanged(PropertyNames.Custos);
            }
        }

		[Column]
		public string Observacoes {
            get { return observacoes; }
            set {
				if (string.Equals(observacoes, value, StringComparison.Ordinal))
					return;

                observacoes = value;
				OnPropertyChanged(PropertyNames.Observacoes);
            }
        }

		[Column]
		public string NumeroDoContratoDoCliente {
            get { return numeroDoContratoDoCliente; }
            set {
				if (string.Equals(numeroDoContratoDoCliente, value, StringComparison.Ordinal))
					return;

                numeroDoContratoDoCliente = value;
				OnPropertyChanged(PropertyNames.NumeroDoContratoDoCliente);
            }
        }

		[Column]
		public string Situacao {
            get { return situacao; }
            set {
				// An empty string and null are different under ordinal comparison, so switching
				// between them notifies.
				if (string.Equals(situacao, value, StringComparison.Ordinal))
					return;

                situacao = value;
				OnPropertyChanged(PropertyNames.Situacao);
            }
        }

		[Column]
		public int IdUnidadeDeNegocio {
            get { return idUnidadeDeNegocio; }
            set {
				if (idUnidadeDeNegocio == value)
					return;

                idUnidadeDeNegocio = value;
				OnPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
            }
        }

		/// <summary>
		/// The bool is mapped to a smallint column, and LINQ to SQL converts it on read and write.
		/// </summary>
		[Column(DbType = "smallint")]
		public bool DispensaFatura {
            get { return dispensaFatura; }
            set {
				if (dispensaFatura == value)
					return;

                dispensaFatura = value;
				OnPropertyChanged(PropertyNames.DispensaFatura);
            }
        }

		[Column]
		public System.Nullable<int> IdCorretor {
            get { return idCorretor; }
            set {
				// Lifted Nullable equality treats two nulls as equal and null against any number
				// as different, so clearing an already empty IdCorretor sends nothing.
				if (idCorretor == value)
					return;

                idCorretor = value;
				OnPropertyChanged(PropertyNames.IdCorretor);
            }
        }
    }
}
