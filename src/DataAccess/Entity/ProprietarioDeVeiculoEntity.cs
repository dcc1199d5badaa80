/*
 * Maps one row of table ProprietarioDeVeiculo for LINQ to SQL: a vehicle owner with a state, an
 * optional supplier link, CPF or CNPJ, RNTRC and registration data.
 */
using Domain.contracts;
using Domain.entity;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ProprietarioDeVeiculo")]
    public class ProprietarioDeVeiculoEntity : BasicEntity
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get; set; }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        [Column]
        public int IdUnidadeDaFederacao { get; set; }

        /// <summary>
        /// Null when no supplier is linked.
        /// </summary>
        [Column]
        public int? IdFornecedor { get; set; }

        /// <summary>
        /// The column is declared as smallint while the property is a bool.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsAtivo { get; set; }

        [Column]
        public string Natureza { get; set; }

        [Column]
        public string Cnpj { get; set; }

        [Column]
        public string Cpf { get; set; }

        [Column]
        public string Rntrc { get; set; }

        [Column]
        public string Nome { get; set; }

        [Column]
        public string InscricaoEstadual { get; set; }

        [Column]
        public string TipoDeProprietario { get; set; }

        public ProprietarioDeVeiculoEntity()
        {

        }

    }
}
