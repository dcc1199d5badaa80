/*
 * Maps one row of the MovimentoDeAnimal table for LINQ to SQL. It holds IdAnimal, Peso, Valor,
 * Idade and FaixaEtaria, plus the optional PesoCarcaca, RendimentoCarcaca, ValorFrete and
 * ValorComissao. Each setter stores and calls the inherited OnPropertyChanged only when the value
 * actually changes. MovimentoDeRebanhoChanged ties this row to a MovimentoDeRebanhoBO: once
 * subscribed to that object's PropertyChanged, it copies the object's Id into IdMovimento whenever
 * an Id change is reported. The handler must be attached before that Id is assigned, otherwise
 * IdMovimento keeps its old value.
 */
using System.Data.Linq.Mapping;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Domain;
using Domain.entity;
using Domain.Pecuaria;

namespace DataAccess.Entity
{
    [Table(Name = "MovimentoDeAnimal")]
    public class MovimentoDeAnimalEntity : BasicEntity
    {
        /// <summary>
        /// Hidden from the debugger, so only the mapped properties show when an instance is
        /// inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idMovimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idAnimal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal peso;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string faixaEtaria;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> pesoCarcaca;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> rendimentoCarcaca;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> valorFrete;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> valorComissao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string observacoes;

        /// <summary>
        /// Database-generated key, written back by LINQ to SQL after the insert is submitted.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => id;
            set
            {
                if((id != value))
                {
                    id = value;
                    OnPropertyChanged(PropertyNames.Id);
                }
            }
        }
        
        /// <summary>
        /// Row version used by LINQ to SQL for optimistic concurrency on update and delete, and
        /// refreshed after each submit.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => timeStamp;
            set
            {
                // Reference comparison of the arrays: equal bytes in a new array still count as a
                // change.
                if((object.Equals(timeStamp, value) != true))
                {
                    timeStamp = value;
                    OnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public int IdMovimento
        {
            get => idMovimento;
            set
            {
                if((idMovimento != value))
                {
                    idMovimento = value;
                    OnPropertyChanged(PropertyNames.IdMovimento);
                }
            }
        }

        [Column]
        public int IdAnimal
        {
            get => idAnimal;
            set
            {
                if((idAnimal != value))
                {
                    idAnimal = value;
                    OnPropertyChanged(PropertyNames.IdAnimal);
                }
            }
        }

        [Column]
        public decimal Peso
        {
            get => peso;
            set
            {
                // decimal.Equals compares numeric value, so 450.0m replacing 450m neither stores
                // nor notifies.
                if((decimal.Equals(peso, value) != true))
                {
                    peso = value;
                    OnPropertyChanged(PropertyNames.Peso);
                }
            }
        }

        [Column]
        public decimal Valor
        {
            get => valor;
            set
            {
                if((decimal.Equals(valor, value) != true))
                {
                    valor = value;
                    OnPropertyChanged(PropertyNames.Valor);
                }
            }
        }

        [Column]
        public int Idade
        {
            get => idade;
            set
            {
                if((idade != value))
                {
                    idade = value;
                    OnPropertyChanged(PropertyNames.Idade);
                }
            }
        }

        [Column]
        public string FaixaEtaria
        {
            get => faixaEtaria;
            set
            {
                // The comparison is ordinal and case-sensitive, and null matches only null.
                if((string.Equals(faixaEtaria, value) != true))
                {
                    faixaEtaria = value;
                    OnPropertyChanged(PropertyNames.FaixaEtaria);
                }
            }
        }

        /// <summary>
        /// The four nullable decimals map to columns that accept NULL. Nullable.Equals treats null
        /// and null as equal, so assigning null to an already-null value does nothing, while moving
        /// from null to 0 is a change.
        /// </summary>
        [Column]
        public System.Nullable<decimal> PesoCarcaca
        {
            get => pesoCarcaca;
            set
            {
                if((System.Nullable.Equals(pesoCarcaca, value) != true))
                {
                    pesoCarcaca = value;
                    OnPropertyChanged(PropertyNames.PesoCarcaca);
                }
            }
        }

        [Column]
        public System.Nullable<decimal> RendimentoCarcaca
        {
            get => rendimentoCarcaca;
            set
            {
                if((System.Nullable.Equals(rendimentoCarcaca, value) != true))
                {
                    rendimentoCarcaca = value;
                    OnPropertyChanged(PropertyNames.RendimentoCarcaca);
                }
            }
        }

        [Column]
        public System.Nullable<decimal> ValorFrete
        {
            get => valorFrete;
            set
            {
                if((System.Nullable.Equals(valorFrete, value) != true))
                {
                    valorFrete = value;
                    OnPropertyChanged(PropertyNames.ValorFrete);
                }
            }
        }

        [Column]
        public System.Nullable<decimal> ValorComissao
        {
            get => valorComissao;
            set
            {
                if((System.Nullable.Equals(valorComissao, value) != true))
                {
                    valorComissao = value;
                    OnPropertyChanged(PropertyNames.ValorComissao);
                }
            }
        }

        [Column]
        public string Observacoes
        {
            get => observacoes;
            set
            {
                if((string.Equals(observacoes, value) != true))
                {
                    observacoes = value;
                    OnPropertyChanged(PropertyNames.Observacoes);
                }
            }
        }

        /// <summary>
        /// Handler for a PropertyChanged event, acting only on the name "Id". Changes raised before
        /// the handler is attached are not replayed, so subscription has to come first.
        /// </summary>
        public void MovimentoDeRebanhoChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Id")
                {
                    // If the sender is not a MovimentoDeRebanhoBO, the as-cast yields null and
                    // reading Id throws. The empty catch swallows that, leaving IdMovimento
                    // unchanged. A successful read notifies this entity's listeners only if the
                    // number differs.
                    IdMovimento = ((sender as MovimentoDeRebanhoBO)as BasicBO).Id;
                }

            }
            catch
            { }
        }

    }
}
