/*
 * Livestock location of a company, with a name and an active flag. Its optional capacity has its
 * unit in a separate nullable unit-of-measure key.
 */
namespace Domain.Pecuaria
{
    public class LocalDePecuariaBO : Domain.BasicBO
    {
        public bool Ativo { get; set; }
        public int? Capacidade { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdItemDeEstoque { get; set; }
        public int? IdUnidadeDeMedidaDaCapacidade { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string Nome { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
