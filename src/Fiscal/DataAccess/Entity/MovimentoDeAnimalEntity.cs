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

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => id;
            set
            {
                if((id != value))
                {
                    id = value;
                    __n07f2e0d28ba9804aacadc75f(fnw.Id);
                }
            }
        }
        
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => timeStamp;
            set
            {
                if((object.Equals(timeStamp, value) != true))
                {
                    timeStamp = value;
                    __n07f2e0d28ba9804aacadc75f(fnw.TimeStamp);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.IdMovimento);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.IdAnimal);
                }
            }
        }

        [Column]
        public decimal Peso
        {
            get => peso;
            set
            {
                if((decimal.Equals(peso, value) != true))
                {
                    peso = value;
                    __n07f2e0d28ba9804aacadc75f(fnw.Peso);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.Valor);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.Idade);
                }
            }
        }

        [Column]
        public string FaixaEtaria
        {
            get => faixaEtaria;
            set
            {
                if((string.Equals(faixaEtaria, value) != true))
                {
                    faixaEtaria = value;
                    __n07f2e0d28ba9804aacadc75f(fnw.FaixaEtaria);
                }
            }
        }

        [Column]
        public System.Nullable<decimal> PesoCarcaca
        {
            get => pesoCarcaca;
            set
            {
                if((System.Nullable.Equals(pesoCarcaca, value) != true))
                {
                    pesoCarcaca = value;
                    __n07f2e0d28ba9804aacadc75f(fnw.PesoCarcaca);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.RendimentoCarcaca);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.ValorFrete);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.ValorComissao);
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
                    __n07f2e0d28ba9804aacadc75f(fnw.Observacoes);
                }
            }
        }

        public void MovimentoDeRebanhoChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Id")
                {
                    IdMovimento = ((sender as MovimentoDeRebanhoBO)as BasicBO).Id;
                }

            }
            catch
            { }
        }

    }
}
