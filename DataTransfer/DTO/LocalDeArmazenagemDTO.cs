/*
 * Describes a company's storage place: its name, optional business unit, state registration and a
 * list of authorized user ids. Separate flags record which kinds of goods it stores and whether
 * storage costs are calculated.
 */
namespace DataTransfer.DTO
{
    public class LocalDeArmazenagemDTO
    {
        public int Id { get; set; }
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string Nome { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        /// <summary>
        /// The four storage flags are independent, so one place can store several kinds of goods.
        /// </summary>
        public bool ArmazenaGraos { get; set; }
        public bool ArmazenaInsumos { get; set; }
        public bool ArmazenaCombustivel { get; set; }
        public bool ArmazenaRacoes { get; set; }
        public bool CalculaCustosDeArmazenagem { get; set; }
        public string InscricaoEstadual { get; set; }
    }
}
