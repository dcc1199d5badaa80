/*
 * Maps one row of the table named in the Table attribute, which differs from the class name. The
 * row holds Sequencia, SequenciaRegistro, two CNPJ strings, NomeDoCentroDeCustos,
 * NumeroDaNotaDeEmpenho, NumeroDaDotacao, MesDeReferencia as text, DataDeFaturamento, two vehicle
 * counts and ValorTotal. Every setter stores a value and calls SendPropertyChanged with the
 * property's name constant only when the value differs from the backing field. Strings are
 * compared ordinally, dates by ticks and the total as a decimal value, so each type has its own
 * meaning of "unchanged".
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    /// <summary>
    /// LINQ to SQL reads and writes this class against the table named here rather than one named
    /// after the class, so every query and update for it goes to that table.
    /// </summary>
    [Table(Name="TaxaDeAdministracaoDORNEVO")]
    public class TaxaDeAdministracaoFrotasEntity : BasicEntity
    {
        /// <summary>
        /// These backing fields are hidden from debugger views. The setters compare each new value
        /// against them before storing and notifying.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sequencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cnpjDoCliente;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cnpjDoOrgaoDoEmpenho;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeDoCentroDeCustos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDaNotaDeEmpenho;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDaDotacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mesDeReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeFaturamento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numeroDeVeiculosAtivos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numeroDeVeiculosEmManutencao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTotal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sequenciaRegistro;

        /// <summary>
        /// The database generates this key on insert and LINQ to SQL copies it back afterwards. A
        /// new, unsubmitted object holds 0.
        /// </summary>
        [Column(IsDbGenerated=true, IsPrimaryKey=true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.SendPropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// This is the row version for concurrency checks. object.Equals compares array references,
        /// so a new array with the same bytes still counts as a change.
        /// </summary>
        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        /// <summary>
        /// Sequencia and SequenciaRegistro are two independent plain columns. Neither setter
        /// derives one from the other or checks them against each other, and unlike Id neither is
        /// generated by the database.
        /// </summary>
        [Column]
        public int Sequencia
        {
            get
            {
                return this.sequencia;
            }
            set
            {
                if (this.sequencia != value)
                {
                    this.sequencia = value;
                    this.SendPropertyChanged(PropertyNames.Sequencia);
                }
            }
        }

        [Column]
        public string CnpjDoCliente
        {
            get
            {
                return this.cnpjDoCliente;
            }
            // The ordinal comparison is exact and case-sensitive: "ab" to "AB" is a change, null
            // to null is not, and null to an empty string is. On a match the setter returns early;
            // otherwise the braced block that follows runs unconditionally.
            set
            {
                if (string.Equals(this.cnpjDoCliente, value, StringComparison.Ordinal))
                    return;
                {
                    this.cnpjDoCliente = value;
                    this.SendPropertyChanged(PropertyNames.CnpjDoCliente);
                }
            }
        }

        [Column]
        public string CnpjDoOrgaoDoEmpenho
        {
            get
            {
                return this.cnpjDoOrgaoDoEmpenho;
            }
            // Follows the same ordinal early-return rule as CnpjDoCliente. No format, length or
            // digit check is applied before the value is stored.
            set
            {
                if (string.Equals(this.cnpjDoOrgaoDoEmpenho, value, StringComparison.Ordinal))
                    return;
                {
                    this.cnpjDoOrgaoDoEmpenho = value;
                    this.SendPropertyChanged(PropertyNames.CnpjDoOrgaoDoEmpenho);
                }
            }
        }

        [Column]
        public string NomeDoCentroDeCustos
        {
            get
            {
                return this.nomeDoCentroDeCustos;
            }
            set
            {
                if (string.Equals(this.nomeDoCentroDeCustos, value, StringComparison.Ordinal))
                    return;
                {
                    this.nomeDoCentroDeCustos = value;
                    this.SendPropertyChanged(PropertyNames.NomeDoCentroDeCustos);
                }
            }
        }

        [Column]
        public string NumeroDaNotaDeEmpenho
        {
            get
            {
                return this.numeroDaNotaDeEmpenho;
            }
            // Stored as given. Leading zeros or spaces make a different string under ordinal
            // comparison, so "007" replacing "7" notifies.
            set
            {
                if (string.Equals(this.numeroDaNotaDeEmpenho, value, StringComparison.Ordinal))
                    return;
                {
                    this.numeroDaNotaDeEmpenho = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDaNotaDeEmpenho);
                }
            }
        }

        [Column]
        public string NumeroDaDotacao
        {
            get
            {
                return this.numeroDaDotacao;
            }
            set
            {
                if (string.Equals(this.numeroDaDotacao, value, StringComparison.Ordinal))
                    return;
                {
                    this.numeroDaDotacao = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDaDotacao);
                }
            }
        }

        [Column]
        public string MesDeReferencia
        {
            get
            {
                return this.mesDeReferencia;
            }
            // Held as free text rather than a date, so nothing here validates its form or keeps it
            // consistent with DataDeFaturamento.
            set
            {
                if (string.Equals(this.mesDeReferencia, value, StringComparison.Ordinal))
                    return;
                {
                    this.mesDeReferencia = value;
                    this.SendPropertyChanged(PropertyNames.MesDeReferencia);
                }
            }
        }

        [Column]
        public DateTime DataDeFaturamento
        {
            get
            {
                return this.dataDeFaturamento;
            }
            // DateTime.Equals compares ticks and ignores Kind. Setting the same instant with a
            // different Kind is treated as no change and keeps the old Kind.
            set
            {
                if (!DateTime.Equals(this.dataDeFaturamento, value))
                {
                    this.dataDeFaturamento = value;
                    this.SendPropertyChanged(PropertyNames.DataDeFaturamento);
                }
            }
        }

        [Column]
        public int NumeroDeVeiculosAtivos
        {
            get
            {
                return this.numeroDeVeiculosAtivos;
            }
            // Any int is accepted, including negative values. The setter only checks whether the
            // count differs from the stored one, and the same holds for
            // NumeroDeVeiculosEmManutencao.
            set
            {
                if (this.numeroDeVeiculosAtivos != value)
                {
                    this.numeroDeVeiculosAtivos = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDeVeiculosAtivos);
                }
            }
        }

        [Column]
        public int NumeroDeVeiculosEmManutencao
        {
            get
            {
                return this.numeroDeVeiculosEmManutencao;
            }
            set
            {
                if (this.numeroDeVeiculosEmManutencao != value)
                {
                    this.numeroDeVeiculosEmManutencao = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDeVeiculosEmManutencao);
                }
            }
        }

        [Column]
        public decimal ValorTotal
        {
            get
            {
                return this.valorTotal;
            }
            // decimal.Equals compares numeric value, not scale. Replacing 10.5 with 10.50 raises
            // nothing, and the field keeps the earlier scale.
            set
            {
                if (!decimal.Equals(this.valorTotal, value))
                {
                    this.valorTotal = value;
                    this.SendPropertyChanged(PropertyNames.ValorTotal);
                }
            }
        }

        [Column]
        public int SequenciaRegistro
        {
            get
            {
                return this.sequenciaRegistro;
            }
            set
            {
                if (this.sequenciaRegistro != value)
                {
                    this.sequenciaRegistro = value;
                    this.SendPropertyChanged(PropertyNames.SequenciaRegistro);
                }
            }
        }
    }
}
