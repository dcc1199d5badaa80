/*
 * Maps one row of the ApontamentoDeOrdemDeServico table to an object for LINQ to SQL. Each private
 * field backs one [Column] property. Each setter stores the new value and calls OnPropertyChanged
 * with the matching zaldelin member only when the value actually differs. Id and TimeStamp
 * override members of BasicEntity and carry the key and row-version mappings. BOChanged has the
 * PropertyChangedEventHandler signature and copies IdOrdemDeServico from the object that raised a
 * change, so this record picks up that value whenever the sender reports it.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="ApontamentoDeOrdemDeServico")]
    public class ApontamentoDeOrdemDeServicoEntity : BasicEntity
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable views, so
        /// only the mapped properties appear there; the same attribute is on every field below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idOrdemDeServico;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idLavoura;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idOperador;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idMaquina;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idImplemento1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idImplemento2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataEHoraInicio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataEHoraTermino;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? horimetroInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? horimetroFinal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? horasTrabalhadas;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? areaRealizada;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? percentagemRealizada;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string observacoes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idCombustivel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idLocalDeAbastecimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? quantidadeDeCombustivel;

        /// <summary>
        /// IsDbGenerated means the database assigns the key on insert and LINQ to SQL writes it
        /// back after SubmitChanges, so a new object keeps 0 here until it is submitted. No Storage
        /// is named, so LINQ to SQL reads and writes each column through its property, and loads
        /// and write-backs also pass through the setters.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                // Skipping equal values keeps OnPropertyChanged from firing on no-op assignments;
                // for example, setting 7 when the id is already 7 does nothing.
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(zaldelin.Id);
                }
            }
        }

        /// <summary>
        /// IsVersion marks the row-version column that LINQ to SQL checks on update for optimistic
        /// concurrency and refreshes after a successful submit.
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
                // object.Equals on two arrays compares references, so a different array holding
                // the same bytes still counts as a change and notifies; null to null does not.
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(zaldelin.TimeStamp);
                }
            }
        }

        /// <summary>
        /// Apart from the key, IdOrdemDeServico is the only non-nullable id column, and BOChanged
        /// below is the one place this class sets it on its own.
        /// </summary>
        [Column]
        public int IdOrdemDeServico
        {
            get
            {
                return this.idOrdemDeServico;
            }
            set
            {
                if (this.idOrdemDeServico != value)
                {
                    this.idOrdemDeServico = value;
                    this.OnPropertyChanged(zaldelin.IdOrdemDeServico);
                }
            }
        }

        [Column]
        public int? IdLavoura
        {
            get
            {
                return this.idLavoura;
            }
            set
            {
                // Nullable Equals treats null and null as equal and null versus any value as
                // different: null to null is silent, while null to 5 and 5 to null both notify.
                if (!this.idLavoura.Equals(value))
                {
                    this.idLavoura = value;
                    this.OnPropertyChanged(zaldelin.IdLavoura);
                }
            }
        }

        [Column]
        public int? IdOperador
        {
            get
            {
                return this.idOperador;
            }
            set
            {
                if (!this.idOperador.Equals(value))
                {
                    this.idOperador = value;
                    this.OnPropertyChanged(zaldelin.IdOperador);
                }
            }
        }

        [Column]
        public int? IdMaquina
        {
            get
            {
                return this.idMaquina;
            }
            set
            {
                if (!this.idMaquina.Equals(value))
                {
                    this.idMaquina = value;
                    this.OnPropertyChanged(zaldelin.IdMaquina);
                }
            }
        }

        [Column]
        public int? IdImplemento1
        {
            get
            {
                return this.idImplemento1;
            }
            set
            {
                if (!this.idImplemento1.Equals(value))
                {
                    this.idImplemento1 = value;
                    this.OnPropertyChanged(zaldelin.IdImplemento1);
                }
            }
        }

        [Column]
        public int? IdImplemento2
        {
            get
            {
                return this.idImplemento2;
            }
            set
            {
                if (!this.idImplemento2.Equals(value))
                {
                    this.idImplemento2 = value;
                    this.OnPropertyChanged(zaldelin.IdImplemento2);
                }
            }
        }

        [Column]
        public DateTime? DataEHoraInicio
        {
            get
            {
                return this.dataEHoraInicio;
            }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind, Local versus Utc, counts as unchanged and is not stored.
                if (!this.dataEHoraInicio.Equals(value))
                {
                    this.dataEHoraInicio = value;
                    this.OnPropertyChanged(zaldelin.DataEHoraInicio);
                }
            }
        }

        [Column]
        public DateTime? DataEHoraTermino
        {
            get
            {
                return this.dataEHoraTermino;
            }
            set
            {
                if (!this.dataEHoraTermino.Equals(value))
                {
                    this.dataEHoraTermino = value;
                    this.OnPropertyChanged(zaldelin.DataEHoraTermino);
                }
            }
        }

        [Column]
        public decimal? HorimetroInicial
        {
            get
            {
                return this.horimetroInicial;
            }
            set
            {
                // Decimal equality compares numeric value, not scale. Changing 10.5 to 10.50 is
                // seen as equal, so the stored scale stays as it was and no notification fires.
                if (!this.horimetroInicial.Equals(value))
                {
                    this.horimetroInicial = value;
                    this.OnPropertyChanged(zaldelin.HorimetroInicial);
                }
            }
        }

        [Column]
        public decimal? HorimetroFinal
        {
            get
            {
                return this.horimetroFinal;
            }
            set
            {
                if (!this.horimetroFinal.Equals(value))
                {
                    this.horimetroFinal = value;
                    this.OnPropertyChanged(zaldelin.HorimetroFinal);
                }
            }
        }

        [Column]
        public decimal? HorasTrabalhadas
        {
            get
            {
                return this.horasTrabalhadas;
            }
            set
            {
                if (!this.horasTrabalhadas.Equals(value))
                {
                    this.horasTrabalhadas = value;
                    this.OnPropertyChanged(zaldelin.HorasTrabalhadas);
                }
            }
        }

        [Column]
        public decimal? AreaRealizada
        {
            get
            {
                return this.areaRealizada;
            }
            set
            {
                if (!this.areaRealizada.Equals(value))
                {
                    this.areaRealizada = value;
                    this.OnPropertyChanged(zaldelin.AreaRealizada);
                }
            }
        }

        [Column]
        public decimal? PercentagemRealizada
        {
            get
            {
                return this.percentagemRealizada;
            }
            set
            {
                if (!this.percentagemRealizada.Equals(value))
                {
                    this.percentagemRealizada = value;
                    this.OnPropertyChanged(zaldelin.PercentagemRealizada);
                }
            }
        }

        [Column]
        public string Observacoes
        {
            get
            {
                return this.observacoes;
            }
            set
            {
                // Ordinal comparison is case-sensitive and culture-free: "Ok" to "OK" notifies,
                // null to null does not, and an empty string differs from null.
                if (!string.Equals(this.observacoes, value, StringComparison.Ordinal))
                {
                    this.observacoes = value;
                    this.OnPropertyChanged(zaldelin.Observacoes);
                }
            }
        }

        [Column]
        public int? IdCombustivel
        {
            get
            {
                return this.idCombustivel;
            }
            set
            {
                if (!this.idCombustivel.Equals(value))
                {
                    this.idCombustivel = value;
                    this.OnPropertyChanged(zaldelin.IdCombustivel);
                }
            }
        }

        [Column]
        public int? IdLocalDeAbastecimento
        {
            get
            {
                return this.idLocalDeAbastecimento;
            }
            set
            {
                if (!this.idLocalDeAbastecimento.Equals(value))
                {
                    this.idLocalDeAbastecimento = value;
                    this.OnPropertyChanged(zaldelin.IdLocalDeAbastecimento);
                }
            }
        }

        [Column]
        public decimal? QuantidadeDeCombustivel
        {
            get
            {
                return this.quantidadeDeCombustivel;
            }
            set
            {
                // The decimal rule above applies here too; for example, 40 to 40.000 is not a
                // change.
                if (!this.quantidadeDeCombustivel.Equals(value))
                {
                    this.quantidadeDeCombustivel = value;
                    this.OnPropertyChanged(zaldelin.QuantidadeDeCombustivel);
                }
            }
        }

        /// <summary>
        /// It reacts only to a change named IdOrdemDeServico and ignores every other property name.
        /// Assigning through the property reuses the setter's change check and notification.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any failure is swallowed and leaves IdOrdemDeServico as it was. A sender without
            // that property makes GetProperty return null, a null value cannot be unboxed to int,
            // and a value of another type fails the cast.
            try
            {
                if (e.PropertyName == "IdOrdemDeServico")
                {
                    // Reflection reads the sender's own IdOrdemDeServico property, so any sender
                    // type that exposes an int property of that name works here.
                    this.IdOrdemDeServico = (int) sender.GetType().GetProperty("IdOrdemDeServico").GetValue(sender, null);
                }
            }
            catch
            {
            }
        }
    }
}
