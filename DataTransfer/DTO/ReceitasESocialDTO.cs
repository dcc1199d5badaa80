/*
 * Holds a list of eSocial revenues; each may point to a debit account with its budget group and
 * income statement group. Normaliza removes revenues with a repeated trimmed code and sorts the
 * rest by that code. It then trims each code and description in place.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ReceitasESocialDTO
    {
        public List<Receita> Receitas { get; set; }

        /// <summary>Receitas por código, sem repetir um código, com código e descrição aparados.</summary>
        public void Normaliza()
        {
            // Only the first revenue per trimmed code is kept, in input order, so " 01" and "01"
            // collapse to one. A null Codigo forms its own group and sorts before every other
            // code.
            Receitas = (Receitas ?? new List<Receita>()).GroupBy(r => r.Codigo?.Trim()).Select(g => g.First()).OrderBy(r => r.Codigo?.Trim()).ToList();
            foreach (var r in Receitas)
            {
                r.Codigo = r.Codigo?.Trim();
                r.Descricao = r.Descricao?.Trim();
            }
        }

        public class Receita
        {
            public int Id { get; set; }
            public string Codigo { get; set; }
            public string Descricao { get; set; }
            public int? IdContaDebito { get; set; }
            public ContaContabil ContaDebito { get; set; }
        }

        public class ContaContabil
        {
            public int Id { get; set; }
            public string Classificacao { get; set; }
            public int CodigoReduzido { get; set; }
            public string Nome { get; set; }
            public string GrupoDeOrcamentoAgricola { get; set; }
            public string GrupoDoDRE { get; set; }
        }
    }
}
