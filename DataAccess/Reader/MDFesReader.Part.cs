/*
 * Fills the detail lists of the manifests already held in mdfes.MDFes, so that list must be
 * populated before any loader runs. Each loader runs one query for all manifest ids, groups the
 * results into a lookup keyed by IdMDFe, and assigns every manifest its list.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MDFesReader
    {
        /// <summary>
        /// Builds a new list on each read, so each loader copies it into a local variable once.
        /// </summary>
        private System.Collections.Generic.List<int> IdsMDFes => mdfes.MDFes.Select(m => m.IdMDFe).ToList();

        /// <summary>The notes each manifest carries.</summary>
        private void carregaNotasFiscais()
        {
            var ids = IdsMDFes;
            // Sorting by Id keeps each manifest's notes in record order inside the lookup.
            var notas = Db.GetTable<NotaFiscalDeMDFeEntity>().Where(n => ids.Contains(n.IdMDFe)).OrderBy(n => n.Id)
                .Select(n => new MDFesDTO.NotaFiscal { IdMDFe = n.IdMDFe, ChaveDeAcesso = n.ChaveDeAcesso, NumeroNotaFiscal = n.NumeroNotaFiscal, SerieNotaFiscal = n.SerieNotaFiscal, Quantidade = n.Quantidade, Valor = n.Valor })
                .ToLookup(n => n.IdMDFe);
            // A lookup returns an empty sequence for a missing key, so a manifest with no notes
            // gets an empty list, not null.
            foreach (var mdfe in mdfes.MDFes) mdfe.NotasFiscais = notas[mdfe.IdMDFe].ToList();
        }

        /// <summary>The names of each manifest's drivers.</summary>
        private void carregaCondutores()
        {
            var ids = IdsMDFes;
            // Inner join on the driver register: a link to a missing driver adds no name.
            var condutores = (from c in Db.GetTable<CondutorDeMDFeEntity>()
                              join condutor in Db.GetTable<CondutorEntity>() on c.IdCondutor equals condutor.Id
                              where ids.Contains(c.IdMDFe)
                              select new { c.IdMDFe, condutor.Nome }).ToLookup(c => c.IdMDFe, c => c.Nome);
            // Manifests without drivers end up with an empty list.
            foreach (var mdfe in mdfes.MDFes) mdfe.Condutores = condutores[mdfe.IdMDFe].ToList();
        }

        /// <summary>The plates of each manifest's tractor vehicles (the trailers are left out).</summary>
        private void carregaVeiculosDeTracao()
        {
            var ids = IdsMDFes;
            // The IsVeiculoDeTracao condition keeps trailers out, so only the plates of powered
            // vehicles are collected.
            var veiculos = (from v in Db.GetTable<VeiculoDeMDFeEntity>()
                            join veiculo in Db.GetTable<VeiculoEntity>() on v.IdVeiculo equals veiculo.Id
                            where ids.Contains(v.IdMDFe) && veiculo.IsVeiculoDeTracao
                            select new { v.IdMDFe, veiculo.Placa }).ToLookup(v => v.IdMDFe, v => v.Placa);
            // A manifest with only trailers, or with no vehicles at all, gets an empty plate list.
            foreach (var mdfe in mdfes.MDFes) mdfe.VeiculosDeTracao = veiculos[mdfe.IdMDFe].ToList();
        }
    }
}
