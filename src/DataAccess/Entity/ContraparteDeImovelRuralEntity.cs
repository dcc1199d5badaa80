/*
 * Maps one row of the ContraparteDeImovelRural table for LINQ to SQL, with each column property
 * backed by a private field. Each setter skips values equal to the stored one; otherwise it stores
 * the value and passes the property name to the inherited OnPropertyChanged. BOChanged has the
 * shape of a PropertyChanged handler. When another object reports a change to its IdImovel,
 * BOChanged copies that value into this entity's IdImovel, which goes through the same setter and
 * notification.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.ComponentModel;
using Domain.entity;

namespace DataAccess.Entity {
    [Table(Name = "ContraparteDeImovelRural")]
    public class ContraparteDeImovelRuralEntity : BasicEntity {

        #region Attributes

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idImovel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int codigoDoTipo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private System.Nullable<int> idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string nome;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string natureza;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string cnpj;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string cpf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private decimal percentagemDeParticipacao;

        #endregion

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
		/// As the version column, TimeStamp is what LINQ to SQL compares on update and delete to
		/// detect that the row changed after it was read.
		/// </summary>
		[Column(IsVersion = true)]
		public override byte[] TimeStamp {
            get { return timeStamp; }
            set {
				if (object.Equals(timeStamp, value))
					return;

                timeStamp = value;
				OnPropertyChanged(PropertyNames.TimeStamp);
            }
        }

		[Column]
		public int IdImovel {
            get { return idImovel; }
            set {
				if (idImovel == value)
					return;

                idImovel = value;
				OnPropertyChanged(PropertyNames.IdImovel);
            }
        }

		/// <summary>
		/// The int is mapped to a smallint column, so values outside -32768 to 32767 cannot be
		/// stored in it.
		/// </summary>
		[Column(DbType = "smallint")]
		public int CodigoDoTipo {
            get { return codigoDoTipo; }
            set {
				if (codigoDoTipo == value)
					return;

                codigoDoTipo = value;
				OnPropertyChanged(PropertyNames.CodigoDoTipo);
            }
        }

		/// <summary>
		/// A null IdEmpresa is a valid state here, unlike the non-nullable IdImovel.
		/// </summary>
		[Column]
		public System.Nullable<int> IdEmpresa {
            get { return idEmpresa; }
            set {
				if (idEmpresa == value)
					return;

                idEmpresa = value;
				OnPropertyChanged(PropertyNames.IdEmpresa);
            }
        }

		[Column]
		public string Nome {
            get { return nome; }
            set {
				if (string.Equals(nome, value, StringComparison.Ordinal))
					return;

                nome = value;
				OnPropertyChanged(PropertyNames.Nome);
            }
        }

		[Column]
		public string Natureza {
            get { return natureza; }
            set {
				if (string.Equals(natureza, value, StringComparison.Ordinal))
					return;

                natureza = value;
				OnPropertyChanged(PropertyNames.Natureza);
            }
        }

		[Column]
		public string Cnpj {
            get { return cnpj; }
            set {
				if (string.Equals(cnpj, value, StringComparison.Ordinal))
					return;

                cnpj = value;
				OnPropertyChanged(PropertyNames.Cnpj);
            }
        }

		[Column]
		public string Cpf {
            get { return cpf; }
            set {
				if (string.Equals(cpf, value, StringComparison.Ordinal))
					return;

                cpf = value;
				OnPropertyChanged(PropertyNames.Cpf);
            }
        }

		[Column]
		public decimal PercentagemDeParticipacao {
            get { return percentagemDeParticipacao; }
            set {
				// Decimal equality ignores scale, so assigning 10.0 while 10.00 is stored counts
				// as equal: the old scale is kept and nothing is notified.
				if (percentagemDeParticipacao == value)
					return;

                percentagemDeParticipacao = value;
				OnPropertyChanged(PropertyNames.PercentagemDeParticipacao);
            }
        }

        /// <summary>
        /// Mirrors the sender's IdImovel into this entity whenever the sender raises a change for
        /// that property.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e) {
            // Only IdImovel changes are handled. Because e is read before the try block, a null e
            // throws to the caller.
            if (e.PropertyName != "IdImovel") return;
            // Reflection reads the public IdImovel from whatever type sender is. A null sender, a
            // missing property, a null value or a non-int value each throws and is swallowed by
            // the empty catch, which leaves IdImovel unchanged. Example: a sender whose IdImovel
            // is 42 sets this entity to 42 and notifies once, and a second event carrying 42
            // changes nothing.
            try {
                this.IdImovel = (int)sender.GetType().GetProperty("IdImovel").GetValue(sender, null);
            } catch {
            }
        }
    }
}
