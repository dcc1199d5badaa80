/*
 * Describes a company's storage location: the kinds of goods it stores, whether storage costs are
 * calculated, its state registration, an optional business unit and the ids of authorized users.
 */
namespace Domain.Estoques
{
    public class LocalDeArmazenagemBO : Domain.BasicBO
    {
        public bool ArmazenaCombustivel { get; set; }
        public bool ArmazenaGraos { get; set; }
        public bool ArmazenaInsumos { get; set; }
        public bool ArmazenaRacoes { get; set; }
        public bool CalculaCustosDeArmazenagem { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Has no initializer, unlike the same list in ContaCorrenteBO, so it is null until
        /// assigned.
        /// </summary>
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
