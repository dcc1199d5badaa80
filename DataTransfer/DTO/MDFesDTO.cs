/*
 * Holds a list of manifests and, after Normaliza runs, the report totals. Normaliza sorts the
 * manifests, fills each one's load figures and display texts from its notes, drivers and tractors,
 * and then adds the per-manifest figures into QuantidadeTotal and ValorTotal. These derived fields
 * hold what the last call computed, so Normaliza must run after the lists are filled and again
 * after any change to them.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class MDFesDTO
    {
        /// <summary>
        /// Starts as an empty list, so Normaliza works on a fresh object; if it is set to null, the
        /// OrderBy call throws.
        /// </summary>
        public List<MDFe> MDFes { get; set; } = new List<MDFe>();
        /// <summary>
        /// Set only by Normaliza, as the sum of every manifest's QuantidadeDaCarga.
        /// </summary>
        public decimal QuantidadeTotal { get; set; }
        public decimal ValorTotal { get; set; }

        /// <summary>Puts the manifests in order of issue and sums up, for each one and for the report, the notes it carries;
        /// the drivers, tractors and notes become the texts the listing shows.</summary>
        public void Normaliza()
        {
            // Ties on date are broken by series and then by number, both compared as strings, so
            // number "10" sorts before "9".
            MDFes = MDFes.OrderBy(m => m.DataDeEmissao).ThenBy(m => m.SerieDoManifesto).ThenBy(m => m.NumeroDoManifesto).ToList();
            foreach (var mdfe in MDFes)
            {
                // The lists start empty, so a manifest with no notes gets zero quantity, zero
                // value and an empty text.
                mdfe.QuantidadeDaCarga = mdfe.NotasFiscais.Sum(n => n.Quantidade);
                mdfe.ValorDaCarga = mdfe.NotasFiscais.Sum(n => n.Valor);
                // A note numbered "123" with series "1" shows as "123-1", and one with a null or
                // empty series shows as "123"; the entries are joined with ", ".
                mdfe.NumerosDasNotasFiscais = string.Join(", ", mdfe.NotasFiscais.Select(n => string.IsNullOrEmpty(n.SerieNotaFiscal) ? n.NumeroNotaFiscal : $"{n.NumeroNotaFiscal}-{n.SerieNotaFiscal}"));
                mdfe.NomesDosCondutores = string.Join(", ", mdfe.Condutores.OrderBy(c => c));
                mdfe.PlacasDosVeiculosDeTracao = string.Join(", ", mdfe.VeiculosDeTracao.OrderBy(v => v));
            }
            // The totals come after the loop because they read the per-manifest sums that the loop
            // just wrote.
            QuantidadeTotal = MDFes.Sum(m => m.QuantidadeDaCarga);
            ValorTotal = MDFes.Sum(m => m.ValorDaCarga);
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class MDFe
        {
            public DataTransfer.DTO.MDFesDTO.Empresa InfoEmpresa { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public int IdEmpresa { get; set; }
            public int IdMDFe { get; set; }
            public string NumeroDoManifesto { get; set; }
            public string SerieDoManifesto { get; set; }
            public string SiglaDaUFFim { get; set; }
            public string SiglaDaUFInicio { get; set; }
            public string SituacaoMDFe { get; set; }
            public List<NotaFiscal> NotasFiscais { get; set; } = new List<NotaFiscal>();
            public List<string> Condutores { get; set; } = new List<string>();
            public List<string> VeiculosDeTracao { get; set; } = new List<string>();
            public decimal QuantidadeDaCarga { get; set; }
            public decimal ValorDaCarga { get; set; }
            public string NumerosDasNotasFiscais { get; set; }
            public string NomesDosCondutores { get; set; }
            public string PlacasDosVeiculosDeTracao { get; set; }
        }

        public class NotaFiscal
        {
            public int IdMDFe { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
