/*
 * Maps one row of TributoSobreFolha for LINQ to SQL: a company id, a competence year and month,
 * posting and due dates, and an amount. Each setter stores the incoming value only when it differs
 * from the current one, then calls OnPropertyChanged with the matching NomesDePropriedades name,
 * so equal assignments raise nothing. ItemDeTributoSobreFolhaEntity carries an IdTributoSobreFolha
 * column that links to rows here.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.Entity
{
    [Table(Name = "TributoSobreFolha")]
    public class TributoSobreFolhaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int anoDeCompetencia;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int mesDeCompetencia;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeLancamento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeVencimento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;

        #region Base Atributes
        /// <summary>
        /// The database generates this key on insert and LINQ to SQL writes it back.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(NomesDePropriedades.Id);
                }
            }
        }

        /// <summary>
        /// LINQ to SQL includes this version column in update and delete checks. It is compared by
        /// array reference, so any new array raises a notification.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this.timeStamp; }
            set
            {
                if (Object.Equals(this.timeStamp, value) == false)
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(NomesDePropriedades.TimeStamp);
                }
            }
        }
        #endregion

        [Column]
        public int IdEmpresa
        {
            get { return this.idEmpresa; }
            set
            {
                if (this.idEmpresa != value)
                {
                    this.idEmpresa = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdEmpresa);
                }
            }
        }

        /// <summary>
        /// Year and month are stored as separate ints, and these setters check no range, so a month
        /// of 13 is kept as given.
        /// </summary>
        [Column]
        public int AnoDeCompetencia
        {
            get { return this.anoDeCompetencia; }
            set
            {
                if (this.anoDeCompetencia != value)
                {
                    this.anoDeCompetencia = value;
                    this.OnPropertyChanged(NomesDePropriedades.AnoDeCompetencia);
                }
            }
        }

        [Column]
        public int MesDeCompetencia
        {
            get { return this.mesDeCompetencia; }
            set
            {
                if (this.mesDeCompetencia != value)
                {
                    this.mesDeCompetencia = value;
                    this.OnPropertyChanged(NomesDePropriedades.MesDeCompetencia);
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only and ignores Kind. A UTC value and a local value with
        /// the same ticks count as equal and raise nothing, while a time of day that differs by one
        /// tick is a change.
        /// </summary>
        [Column]
        public DateTime DataDeLancamento
        {
            get { return this.dataDeLancamento; }
            set
            {
                if (DateTime.Equals(this.dataDeLancamento, value) == false)
                {
                    this.dataDeLancamento = value;
                    this.OnPropertyChanged(NomesDePropriedades.DataDeLancamento);
                }
            }
        }

        /// <summary>
        /// This uses the same ticks-only comparison as DataDeLancamento, and no ordering against
        /// the posting date is enforced here.
        /// </summary>
        [Column]
        public DateTime DataDeVencimento
        {
            get { return this.dataDeVencimento; }
            set
            {
                if (DateTime.Equals(this.dataDeVencimento, value) == false)
                {
                    this.dataDeVencimento = value;
                    this.OnPropertyChanged(NomesDePropriedades.DataDeVencimento);
                }
            }
        }

        /// <summary>
        /// decimal.Equals compares value, not scale, so changing 100 to 100.00 is not a change.
        /// </summary>
        [Column]
        public Decimal Valor
        {
            get { return this.valor; }
            set
            {
                if (decimal.Equals(this.valor, value) == false)
                {
                    this.valor = value;
                    this.OnPropertyChanged(NomesDePropriedades.Valor);
                }
            }
        }
    }
}
