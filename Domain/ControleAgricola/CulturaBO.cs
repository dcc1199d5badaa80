/*
 * Holds a crop record. Cobertura and Comercial are ints, not bools, and the three account keys are
 * optional while IdUnidadeDeMedida is required.
 */
namespace Domain.ControleAgricola
{
    public class CulturaBO : BasicBO
    {
        public bool Ativo { get; set; }
        public int Cobertura { get; set; }
        public int Comercial { get; set; }
        public decimal FatorDeConversaoBushelSaca { get; set; }
        public int? IdContaCmv { get; set; }
        public int? IdContaCulturasEmFormacao { get; set; }
        public int? IdContaDeReceita { get; set; }
        public int IdUnidadeDeMedida { get; set; }
        public string Nome { get; set; }
        public int PesoEspecifico { get; set; }
    }
}
