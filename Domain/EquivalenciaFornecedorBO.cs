/*
 * Holds one supplier equivalence as a class name, a value string and two keys.
 */
namespace Domain
{
    public class EquivalenciaFornecedorBO : BasicBO
    {
        public string Classe { get; set; }
        public int IdEquivalente { get; set; }
        public int IdFornecedor { get; set; }
        public string Valor { get; set; }
    }
}
