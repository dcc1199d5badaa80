using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>The kinds of entry of a supplier invoice (NotaFiscalDeFornecedor.IdTipoDeEntrada). For a bonus (Bonificacao) the
    /// note's credit is classified too; the kinds with an automatic debit (returns, transfers) carry no debit classification per item.</summary>
    public class TipoDeEntradaVO
    {
        public static readonly TipoDeEntradaVO Compra = new TipoDeEntradaVO { Id = 1, Nome = "Compra" };
        public static readonly TipoDeEntradaVO Bonificacao = new TipoDeEntradaVO { Id = 2, Nome = "Bonificação" };
        public static readonly TipoDeEntradaVO Devolucao = new TipoDeEntradaVO { Id = 3, Nome = "Devolução", IsDebitoAutomatico = true };
        public static readonly TipoDeEntradaVO Transferencia = new TipoDeEntradaVO { Id = 4, Nome = "Transferência", IsDebitoAutomatico = true };

        public static readonly List<TipoDeEntradaVO> Tipos = new List<TipoDeEntradaVO> { Compra, Bonificacao, Devolucao, Transferencia };

        public int Id { get; set; }
        public string Nome { get; set; }
        public bool IsDebitoAutomatico { get; set; }

        /// <summary>The kind of the given id; an unknown id is read as a purchase.</summary>
        public static TipoDeEntradaVO Tipo(int id) => Tipos.FirstOrDefault(t => t.Id == id) ?? Compra;

        public override string ToString() => Nome;
    }
}
