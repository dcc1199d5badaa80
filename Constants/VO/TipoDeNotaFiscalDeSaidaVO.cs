using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>The types of outgoing invoice (NotaFiscalDeSaida.IdTipo): a plain note, billed through faturas (items of fatura
    /// whose origin is "NF DE SAÍDA"), or a note-fatura that carries its own duplicatas (contas a receber of origin "NF Saída").</summary>
    public class TipoDeNotaFiscalDeSaidaVO
    {
        public static readonly TipoDeNotaFiscalDeSaidaVO NotaFiscal = new TipoDeNotaFiscalDeSaidaVO { Id = 1, Nome = "Nota fiscal" };
        public static readonly TipoDeNotaFiscalDeSaidaVO NotaFiscalFatura = new TipoDeNotaFiscalDeSaidaVO { Id = 2, Nome = "Nota fiscal fatura" };

        public static readonly List<TipoDeNotaFiscalDeSaidaVO> Tipos = new List<TipoDeNotaFiscalDeSaidaVO> { NotaFiscal, NotaFiscalFatura };

        public int Id { get; set; }
        public string Nome { get; set; }

        public static TipoDeNotaFiscalDeSaidaVO Tipo(int id) => Tipos.FirstOrDefault(t => t.Id == id);

        public override string ToString() => Nome;
    }
}
