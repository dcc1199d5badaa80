/*
 * Read-only LINQ to SQL mapping of view_datasPorAnimal. Both dates are DateTime?, so a row with no
 * entry or exit date yields null instead of failing.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_datasPorAnimal")]
    public class DatasPorAnimalDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnimal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaSaida { get; set; }
    }
}
