/*
 * Maps one row of the TransferenciaDeAnimais table linking IdMovimentoDeOrigem,
 * IdMovimentoDeDestino and an optional IdPesagemVacinacao. These three columns use change-checked
 * setters that call SendPropertyChanged only on a real difference.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="TransferenciaDeAnimais")]
    public class TransferenciaDeAnimaisEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idMovimentoDeOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idMovimentoDeDestino;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idPesagemVacinacao;

        /// <summary>
        /// Id and TimeStamp keep no fields here. They forward to the base members and only add the
        /// mapping attributes, so the generated-key and version mapping come from this declaration
        /// while storage and notification come from BasicEntity.
        /// </summary>
        [Column(IsDbGenerated=true, IsPrimaryKey=true)]
        public override int Id { get => base.Id; set => base.Id = value; }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp { get => base.TimeStamp; set => base.TimeStamp = value; }

        [Column]
        public int IdMovimentoDeOrigem
        {
            get
            {
                return this.idMovimentoDeOrigem;
            }
            set
            {
                if (this.idMovimentoDeOrigem != value)
                {
                    this.idMovimentoDeOrigem = value;
                    this.SendPropertyChanged(PropertyNames.IdMovimentoDeOrigem);
                }
            }
        }

        [Column]
        public int IdMovimentoDeDestino
        {
            get
            {
                return this.idMovimentoDeDestino;
            }
            set
            {
                if (this.idMovimentoDeDestino != value)
                {
                    this.idMovimentoDeDestino = value;
                    this.SendPropertyChanged(PropertyNames.IdMovimentoDeDestino);
                }
            }
        }

        [Column]
        public int? IdPesagemVacinacao
        {
            get
            {
                return this.idPesagemVacinacao;
            }
            set
            {
                // Both the value and HasValue are compared, so null and 0 count as different.
                // Going from null to 0 notifies, and so does going from 0 to null.
                int? nullable = this.idPesagemVacinacao;
                int? nullable2 = value;
                if (!((nullable.GetValueOrDefault() == nullable2.GetValueOrDefault()) && (nullable.HasValue == nullable2.HasValue)))
                {
                    this.idPesagemVacinacao = value;
                    this.SendPropertyChanged(PropertyNames.IdPesagemVacinacao);
                }
            }
        }
    }
}
