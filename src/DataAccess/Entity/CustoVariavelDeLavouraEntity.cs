/*
 * Maps one row of the CustoVariavelDeLavoura table to an object for LINQ to SQL, with one private
 * field behind each mapped column property. Every setter follows the same order: it compares the
 * incoming value with the stored one, and only when they differ calls SendPropertyChanging, writes
 * the field, then calls SendPropertyChanged with the property's name. The type holds no logic
 * between columns: the cost figures are stored exactly as assigned, and none is computed from
 * another here.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// The Table name binds this class to the CustoVariavelDeLavoura table; BasicEntity is the base
    /// that declares the Id and TimeStamp members overridden below and provides the two
    /// notification calls every setter makes.
    /// </summary>
    [Table(Name = "CustoVariavelDeLavoura")]
    public class CustoVariavelDeLavouraEntity : BasicEntity
    {
        #region Attributes and Properties

        /// <summary>
        /// The backing fields are hidden from the debugger so variable windows show the mapped
        /// properties; with no Storage named on the Column attributes, LINQ to SQL reads and writes
        /// the columns through those properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] bttimeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idIdVersao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idIdLavoura;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idIdContaContabil;
        /// <summary>
        /// These two ids are nullable, so their columns may hold no value; every other field is
        /// non-nullable and reads 0 on a new instance until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idIdItemDeEstoque;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idIdServico;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal idCoeficienteDeUso;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idNumeroDeAplicacoes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal idPrecoDeCompra;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal idCustoPorUnidadeDeArea;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal idCustoVariavelTotal;

        /// <summary>
        /// primary key: CustoVariavelDeLavoura.Id
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            // IsDbGenerated means the database assigns this key on insert, so a new unsaved
            // instance reads 0 here until LINQ to SQL writes the generated value back through the
            // setter.
            get
            {
                return idId;
            }
            set
            {
                // The equality guard means assigning the current value raises neither notification
                // and leaves the field untouched.
                if (idId != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idId = value;
                    // Raised only after the field is written, so a handler reading Id sees the new
                    // value, while the changing call above ran with the old value still stored.
                    SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.TimeStamp
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            // IsVersion marks this as the row-version column LINQ to SQL compares for optimistic
            // concurrency on update and delete, so its value normally comes from the database
            // rather than from callers.
            get
            {
                return bttimeStamp;
            }
            set
            {
                // object.Equals on arrays compares references, not contents: a distinct array
                // holding identical bytes counts as a change and triggers both notifications,
                // while null replacing null does not.
                if (!object.Equals(bttimeStamp, value))
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    bttimeStamp = value;
                    SendPropertyChanged("TimeStamp");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.IdVersao
        /// </summary>
        [Column]
        public int IdVersao
        {
            get
            {
                return idIdVersao;
            }
            set
            {
                if (idIdVersao != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdVersao = value;
                    SendPropertyChanged("IdVersao");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.IdLavoura
        /// </summary>
        [Column]
        public int IdLavoura
        {
            get
            {
                return idIdLavoura;
            }
            set
            {
                if (idIdLavoura != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdLavoura = value;
                    SendPropertyChanged("IdLavoura");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.IdContaContabil
        /// </summary>
        [Column]
        public int IdContaContabil
        {
            get
            {
                return idIdContaContabil;
            }
            set
            {
                // Unlike the item and service ids, the accounting account id is non-nullable, so
                // an unassigned instance carries 0 here.
                if (idIdContaContabil != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdContaContabil = value;
                    SendPropertyChanged("IdContaContabil");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.IdItemDeEstoque
        /// </summary>
        [Column]
        public int? IdItemDeEstoque
        {
            get
            {
                return idIdItemDeEstoque;
            }
            set
            {
                // Lifted comparison on int?: null over null is no change, while null over 5 or 5
                // over null is a change, so clearing the link notifies just as setting it does.
                if (idIdItemDeEstoque != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdItemDeEstoque = value;
                    SendPropertyChanged("IdItemDeEstoque");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.IdServico
        /// </summary>
        [Column]
        public int? IdServico
        {
            get
            {
                return idIdServico;
            }
            set
            {
                if (idIdServico != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idIdServico = value;
                    SendPropertyChanged("IdServico");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.CoeficienteDeUso
        /// </summary>
        [Column]
        public decimal CoeficienteDeUso
        {
            get
            {
                return idCoeficienteDeUso;
            }
            set
            {
                // Decimal equality ignores scale, so assigning 1.50m over a stored 1.5m counts as
                // no change and the stored 1.5m, scale included, is kept.
                if (idCoeficienteDeUso != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idCoeficienteDeUso = value;
                    SendPropertyChanged("CoeficienteDeUso");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.NumeroDeAplicacoes
        /// </summary>
        [Column]
        public int NumeroDeAplicacoes
        {
            get
            {
                return idNumeroDeAplicacoes;
            }
            set
            {
                // No range check is made: zero or a negative count is stored and notified like any
                // other value.
                if (idNumeroDeAplicacoes != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idNumeroDeAplicacoes = value;
                    SendPropertyChanged("NumeroDeAplicacoes");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.PrecoDeCompra
        /// </summary>
        [Column]
        public decimal PrecoDeCompra
        {
            get
            {
                return idPrecoDeCompra;
            }
            set
            {
                if (idPrecoDeCompra != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idPrecoDeCompra = value;
                    SendPropertyChanged("PrecoDeCompra");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.CustoPorUnidadeDeArea
        /// </summary>
        [Column]
        public decimal CustoPorUnidadeDeArea
        {
            get
            {
                return idCustoPorUnidadeDeArea;
            }
            set
            {
                // Stored as given; nothing here derives it from PrecoDeCompra or CoeficienteDeUso.
                if (idCustoPorUnidadeDeArea != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idCustoPorUnidadeDeArea = value;
                    SendPropertyChanged("CustoPorUnidadeDeArea");
                }
            }
        }

        /// <summary>
        /// CustoVariavelDeLavoura.CustoVariavelTotal
        /// </summary>
        [Column]
        public decimal CustoVariavelTotal
        {
            get
            {
                return idCustoVariavelTotal;
            }
            set
            {
                // This total is not recomputed from CoeficienteDeUso, NumeroDeAplicacoes,
                // PrecoDeCompra or CustoPorUnidadeDeArea when those change, so any consistency
                // between the figures rests with the code that assigns them.
                if (idCustoVariavelTotal != value)
                {
                    // advise
                    SendPropertyChanging();
                    // work
                    idCustoVariavelTotal = value;
                    SendPropertyChanged("CustoVariavelTotal");
                }
            }
        }
        #endregion
    }
}
