/*
 * Maps one row of the RequisitosParaFaturamento table to an object for LINQ to SQL: a
 * database-generated key, a version stamp, a client id and four yes/no flags. Each setter compares
 * the incoming value with its backing field. Only when they differ does it store the value and
 * call SendPropertyChanged with that property's name constant, so writing the same value again
 * raises nothing. The four flags are bool in code but declared as smallint columns, so the mapper
 * converts between the two on read and write.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="RequisitosParaFaturamento")]
    public class RequisitosParaFaturamentoEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger's variable views, so only the mapped
        /// properties show there. These fields are the values the setters compare against.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idCliente;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool notaFiscalEmPdf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool notaFiscalEmXml;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool requisicaoDeServicoExterno;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool autorizacaoDeServico;

        /// <summary>
        /// The database assigns this key on insert, and LINQ to SQL copies it back after
        /// submitting, so a new object holds the int default of 0 until then.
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
        /// LINQ to SQL uses this row version for concurrency checks on update. object.Equals on
        /// arrays compares references, so assigning a new array with the same bytes still counts as
        /// a change and notifies.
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

        [Column]
        public int IdCliente
        {
            get
            {
                return this.idCliente;
            }
            set
            {
                if (this.idCliente != value)
                {
                    this.idCliente = value;
                    this.SendPropertyChanged(PropertyNames.IdCliente);
                }
            }
        }

        /// <summary>
        /// The column is declared smallint, so true and false are stored as numbers. The same
        /// conversion applies to the three flags that follow.
        /// </summary>
        [Column(DbType="smallint")]
        public bool NotaFiscalEmPdf
        {
            get
            {
                return this.notaFiscalEmPdf;
            }
            set
            {
                if (this.notaFiscalEmPdf != value)
                {
                    this.notaFiscalEmPdf = value;
                    this.SendPropertyChanged(PropertyNames.NotaFiscalEmPdf);
                }
            }
        }

        [Column(DbType="smallint")]
        public bool NotaFiscalEmXml
        {
            get
            {
                return this.notaFiscalEmXml;
            }
            set
            {
                if (this.notaFiscalEmXml != value)
                {
                    this.notaFiscalEmXml = value;
                    this.SendPropertyChanged(PropertyNames.NotaFiscalEmXml);
                }
            }
        }

        [Column(DbType="smallint")]
        public bool RequisicaoDeServicoExterno
        {
            get
            {
                return this.requisicaoDeServicoExterno;
            }
            set
            {
                if (this.requisicaoDeServicoExterno != value)
                {
                    this.requisicaoDeServicoExterno = value;
                    this.SendPropertyChanged(PropertyNames.RequisicaoDeServicoExterno);
                }
            }
        }

        [Column(DbType="smallint")]
        public bool AutorizacaoDeServico
        {
            get
            {
                return this.autorizacaoDeServico;
            }
            set
            {
                if (this.autorizacaoDeServico != value)
                {
                    this.autorizacaoDeServico = value;
                    this.SendPropertyChanged(PropertyNames.AutorizacaoDeServico);
                }
            }
        }
    }
}
