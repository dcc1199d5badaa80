/*
 * Maps one row of table Veiculo for LINQ to SQL: a vehicle with plate, Renavam, tare, optional
 * capacities in kg and m3, TipoDeRodado and TipoDeCarroceria, a state and an optional owner row.
 */
using Domain.contracts;
using Domain.entity;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "Veiculo")]
    public class VeiculoEntity : BasicEntity
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get; set; }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        /// <summary>
        /// Nullable, so a vehicle can be stored without an owner.
        /// </summary>
        [Column]
        public int? IdProprietario { get; set; }

        [Column]
        public int IdUnidadeDaFederacao { get; set; }

        /// <summary>
        /// Both flags are declared as smallint columns behind bool properties.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsVeiculoDeTracao { get; set; }

        [Column(DbType = "smallint")]
        public bool IsAtivo { get; set; }

        [Column]
        public string Placa { get; set; }

        [Column]
        public string Renavam { get; set; }

        [Column]
        public int Tara { get; set; }

        [Column]
        public int? CapacidadeKg { get; set; }

        [Column]
        public int? CapacidadeM3 { get; set; }

        [Column]
        public string TipoDeRodado { get; set; }

        [Column]
        public string TipoDeCarroceria { get; set; }

        public VeiculoEntity()
        {

        }
    }
}
