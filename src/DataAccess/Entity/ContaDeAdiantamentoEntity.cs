/*
 * Maps one row of the ContaDeAdiantamento table to an object for LINQ to SQL, with a private field
 * behind each mapped column property. Every setter returns early when the new value equals the
 * stored one. Otherwise it stores the value and then calls the inherited OnPropertyChanged with
 * that property's name, so assigning the same value again produces no call. Id and TimeStamp
 * override base members and carry the key and row-version mappings.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity {
    [Table(Name = "ContaDeAdiantamento")]
    public class ContaDeAdiantamentoEntity : BasicEntity {

        #region Attributes

        /// <summary>
        /// The debugger attribute hides each backing field from debugger variable views, so only
        /// the properties appear there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private System.Nullable<int> idTitular;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string nome;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int idContaContabil;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private bool ativa;

        #endregion

        /// <summary>
        /// LINQ to SQL treats Id as the key and lets the database assign it on insert, then writes
        /// the generated number back into this property.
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

		[Column(IsVersion = true)]
		public override byte[] TimeStamp {
            get { return timeStamp; }
            set {
				// object.Equals on byte arrays compares references, so a new array holding the
				// same bytes still counts as a change and is notified.
				if (object.Equals(timeStamp, value))
					return;

                timeStamp = value;
				OnPropertyChanged(PropertyNames.TimeStamp);
            }
        }

		[Column]
		public System.Nullable<int> IdTitular {
            get { return idTitular; }
            set {
				// Lifted Nullable equality treats null against null as equal, so clearing an
				// already empty IdTitular is skipped, while null against 5 is a change.
				if (idTitular == value)
					return;

                idTitular = value;
				OnPropertyChanged(PropertyNames.IdTitular);
            }
        }

		[Column]
		public string Nome {
            get { return nome; }
            set {
				// Ordinal comparison is case-sensitive: changing "a" to "A" notifies, and null to
				// null does not.
				if (string.Equals(nome, value, StringComparison.Ordinal))
					return;

                nome = value;
				OnPropertyChanged(PropertyNames.Nome);
            }
        }

		[Column]
		public int IdEmpresa {
            get { return idEmpresa; }
            set {
				if (idEmpresa == value)
					return;

                idEmpresa = value;
				OnPropertyChanged(PropertyNames.IdEmpresa);
            }
        }

		[Column]
		public int IdContaContabil {
            get { return idContaContabil; }
            set {
				if (idContaContabil == value)
					return;

                idContaContabil = value;
				OnPropertyChanged(PropertyNames.IdContaContabil);
            }
        }

		/// <summary>
		/// The bool is stored in an int column, and LINQ to SQL converts between the two on read
		/// and write.
		/// </summary>
		[Column(DbType = "int")]
		public bool Ativa {
            get { return ativa; }
            set {
				if (ativa == value)
					return;

                ativa = value;
				OnPropertyChanged(PropertyNames.Ativa);
            }
        }
    }
}
