/*
 * Declares the only known fixed-asset movement kind, depreciation with id 1; there is no list and
 * no lookup by id.
 */
namespace Constants.VO
{
    /// <summary>The kinds of fixed-asset movement (MovimentoDeImobilizado.IdTipo).</summary>
    public class TipoDeMovimentoDeImobilizadoVO
    {
        public static readonly TipoDeMovimentoDeImobilizadoVO Depreciacao = new TipoDeMovimentoDeImobilizadoVO { Id = 1, Nome = "Depreciação" };

        public int Id { get; set; }
        public string Nome { get; set; }

        public override string ToString() => Nome;
    }
}
