/*
 * Maps one row of the AnaliseDeSoloMacro table to a LINQ to SQL entity holding a key, a version
 * stamp, four int columns, two dates, one string and fifteen decimal columns. Every property
 * follows one pattern: the getter returns a private field, and the setter returns early when the
 * new value equals the stored one. Otherwise the setter stores the value and then calls the base
 * OnPropertyChanged with the matching PropertyNames constant. No value is validated or derived
 * from another, so setters can be called in any order. Id is generated by the database, and
 * TimeStamp is the version column LINQ to SQL uses for conflict checks on update.
 */
using Constants;

using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    /// <summary>
    /// Only properties marked Column are mapped. With no Name given, each maps to a column named
    /// like the property, so renaming a property changes the column LINQ to SQL expects.
    /// </summary>
    [Table(Name = "AnaliseDeSoloMacro")]
    public class AnaliseDeSoloMacroEntity : Domain.entity.BasicEntity
    {
        /// <summary>
        /// The backing fields are hidden from the debugger so watch windows list each value once,
        /// through its property. With no Storage set on the Column attributes, LINQ to SQL also
        /// reads and writes through the properties rather than these fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idTalhao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDaAmostragem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDoLaudo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idLaboratorio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDaAmostra;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int profundidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numeroDoLaboratorio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal phCaCl2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal phSmp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal hal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal al;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal c;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal n;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal mo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pMehlich;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pResina;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal k;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal ca;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal mg;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal s;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal ctc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal v;

        /// <summary>
        /// This is marked as the generated key, so on insert the database chooses the value and
        /// LINQ to SQL assigns it back through this setter. The setter notifies if that value
        /// differs from the stored one.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id == value)
                    return;

                this.id = value;

                // The field is assigned before the notification, so a handler that reads Id sees
                // the new value. Every setter below keeps the same order.
                this.OnPropertyChanged(PropertyNames.Id);
            }
        }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // Arrays are compared by reference, so assigning a fresh array with identical
                // bytes still raises a notification.
                if (object.Equals(this.timeStamp, value))
                    return;

                this.timeStamp = value;

                this.OnPropertyChanged(PropertyNames.TimeStamp);
            }
        }
        [Column]
        public int IdTalhao
        {
            get
            {
                return this.idTalhao;
            }
            set
            {
                // A new instance starts with 0 in every int field, so setting IdTalhao to 0 before
                // any other value raises nothing.
                if (this.idTalhao == value)
                    return;

                this.idTalhao = value;

                this.OnPropertyChanged(PropertyNames.IdTalhao);
            }
        }
        [Column]
        public DateTime DataDaAmostragem
        {
            get
            {
                return this.dataDaAmostragem;
            }
            set
            {
                // The static DateTime.Equals compares ticks and ignores Kind. A new instance holds
                // DateTime.MinValue, so assigning that value first raises nothing.
                if (DateTime.Equals(this.dataDaAmostragem, value))
                    return;

                this.dataDaAmostragem = value;

                this.OnPropertyChanged(PropertyNames.DataDaAmostragem);
            }
        }
        [Column]
        public DateTime DataDoLaudo
        {
            get
            {
                return this.dataDoLaudo;
            }
            set
            {
                if (DateTime.Equals(this.dataDoLaudo, value))
                    return;

                this.dataDoLaudo = value;

                this.OnPropertyChanged(PropertyNames.DataDoLaudo);
            }
        }
        [Column]
        public int IdLaboratorio
        {
            get
            {
                return this.idLaboratorio;
            }
            set
            {
                // No range check is made, so negative values are stored and notified like any
                // other change.
                if (this.idLaboratorio == value)
                    return;

                this.idLaboratorio = value;

                this.OnPropertyChanged(PropertyNames.IdLaboratorio);
            }
        }
        [Column]
        public string NumeroDaAmostra
        {
            get
            {
                return this.numeroDaAmostra;
            }
            set
            {
                // The ordinal comparison is case-sensitive and treats two nulls as equal.
                // Replacing "A1" with "a1" raises a notification, while setting null over an
                // already null value does not.
                if (string.Equals(this.numeroDaAmostra, value, StringComparison.Ordinal))
                    return;

                this.numeroDaAmostra = value;

                this.OnPropertyChanged(PropertyNames.NumeroDaAmostra);
            }
        }
        [Column]
        public int Profundidade
        {
            get
            {
                return this.profundidade;
            }
            set
            {
                // No unit or limit is enforced here, and any int the caller sets is stored as
                // given.
                if (this.profundidade == value)
                    return;

                this.profundidade = value;

                this.OnPropertyChanged(PropertyNames.Profundidade);
            }
        }
        [Column]
        public int NumeroDoLaboratorio
        {
            get
            {
                return this.numeroDoLaboratorio;
            }
            set
            {
                if (this.numeroDoLaboratorio == value)
                    return;

                this.numeroDoLaboratorio = value;

                this.OnPropertyChanged(PropertyNames.NumeroDoLaboratorio);
            }
        }
        [Column]
        public decimal PhCaCl2
        {
            get
            {
                return this.phCaCl2;
            }
            set
            {
                // decimal.Equals compares numeric value, not scale. Replacing 5.0 with 5.00
                // returns early and keeps 5.0 in the field, which is the value LINQ to SQL reads.
                if (decimal.Equals(this.phCaCl2, value))
                    return;

                this.phCaCl2 = value;

                this.OnPropertyChanged(PropertyNames.PhCaCl2);
            }
        }
        [Column]
        public decimal PhSmp
        {
            get
            {
                return this.phSmp;
            }
            set
            {
                if (decimal.Equals(this.phSmp, value))
                    return;

                this.phSmp = value;

                this.OnPropertyChanged(PropertyNames.PhSmp);
            }
        }
        [Column]
        public decimal Hal
        {
            get
            {
                return this.hal;
            }
            set
            {
                // Like every decimal setter here, the value is stored exactly as passed, with no
                // rounding or bounds applied.
                if (decimal.Equals(this.hal, value))
                    return;

                this.hal = value;

                this.OnPropertyChanged(PropertyNames.Hal);
            }
        }
        [Column]
        public decimal Al
        {
            get
            {
                return this.al;
            }
            set
            {
                if (decimal.Equals(this.al, value))
                    return;

                this.al = value;

                this.OnPropertyChanged(PropertyNames.Al);
            }
        }
        [Column]
        public decimal C
        {
            get
            {
                return this.c;
            }
            set
            {
                // A change from 0 to 0.0 raises nothing, because the two decimals compare equal.
                if (decimal.Equals(this.c, value))
                    return;

                this.c = value;

                this.OnPropertyChanged(PropertyNames.C);
            }
        }
        [Column]
        public decimal N
        {
            get
            {
                return this.n;
            }
            set
            {
                if (decimal.Equals(this.n, value))
                    return;

                this.n = value;

                this.OnPropertyChanged(PropertyNames.N);
            }
        }
        [Column]
        public decimal Mo
        {
            get
            {
                return this.mo;
            }
            set
            {
                if (decimal.Equals(this.mo, value))
                    return;

                this.mo = value;

                this.OnPropertyChanged(PropertyNames.Mo);
            }
        }
        [Column]
        public decimal PMehlich
        {
            get
            {
                return this.pMehlich;
            }
            set
            {
                // PMehlich and PResina are separate columns with independent setters, so setting
                // one never updates the other.
                if (decimal.Equals(this.pMehlich, value))
                    return;

                this.pMehlich = value;

                this.OnPropertyChanged(PropertyNames.PMehlich);
            }
        }
        [Column]
        public decimal PResina
        {
            get
            {
                return this.pResina;
            }
            set
            {
                if (decimal.Equals(this.pResina, value))
                    return;

                this.pResina = value;

                this.OnPropertyChanged(PropertyNames.PResina);
            }
        }
        [Column]
        public decimal K
        {
            get
            {
                return this.k;
            }
            set
            {
                // Assigning K its current value is a no-op, so repeated assignments of the same
                // value do not raise repeated notifications.
                if (decimal.Equals(this.k, value))
                    return;

                this.k = value;

                this.OnPropertyChanged(PropertyNames.K);
            }
        }
        [Column]
        public decimal Ca
        {
            get
            {
                return this.ca;
            }
            set
            {
                if (decimal.Equals(this.ca, value))
                    return;

                this.ca = value;

                this.OnPropertyChanged(PropertyNames.Ca);
            }
        }
        [Column]
        public decimal Mg
        {
            get
            {
                return this.mg;
            }
            set
            {
                if (decimal.Equals(this.mg, value))
                    return;

                this.mg = value;

                this.OnPropertyChanged(PropertyNames.Mg);
            }
        }
        [Column]
        public decimal S
        {
            get
            {
                return this.s;
            }
            set
            {
                if (decimal.Equals(this.s, value))
                    return;

                this.s = value;

                this.OnPropertyChanged(PropertyNames.S);
            }
        }
        [Column]
        public decimal Ctc
        {
            get
            {
                return this.ctc;
            }
            set
            {
                // Ctc is stored as given and is not computed from the other decimal properties.
                // Nothing in this class keeps it consistent with them.
                if (decimal.Equals(this.ctc, value))
                    return;

                this.ctc = value;

                this.OnPropertyChanged(PropertyNames.Ctc);
            }
        }
        [Column]
        public decimal V
        {
            get
            {
                return this.v;
            }
            set
            {
                // As with Ctc, V is an independent stored column, and nothing in this class
                // recalculates it when other values change.
                if (decimal.Equals(this.v, value))
                    return;

                this.v = value;

                this.OnPropertyChanged(PropertyNames.V);
            }
        }
    }
}
