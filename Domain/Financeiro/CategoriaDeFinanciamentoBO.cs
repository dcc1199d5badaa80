/*
 * A financing category that adds only a name to what BasicBO provides.
 */
namespace Domain.Financeiro
{
    public class CategoriaDeFinanciamentoBO : BasicBO
    {
        public string Nome { get; set; }
    }
}
