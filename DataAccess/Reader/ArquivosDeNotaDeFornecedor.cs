using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    /// <summary>A supplier invoice's PDF, XML and RSE files and the count of the justifications for a missing one (shared by the
    /// billing queue and the billable's check).</summary>
    internal class ArquivosDeNotaDeFornecedor
    {
        public int? IdArquivoPdf, IdArquivoXml, IdArquivoRse;
        public int JustificativasPdf, JustificativasXml, JustificativasRse, JustificativasAutorizacao;

        /// <summary>The files and justification counts of each invoice of the list, by the invoice's id.</summary>
        public static Dictionary<int, ArquivosDeNotaDeFornecedor> Carrega(AppDataContext db, IEnumerable<int> idsNotas)
        {
            var ids = idsNotas.Distinct().ToList();
            var pdfs = db.GetTable<PDFDeNFDeFornecedorDBView>().Where(a => ids.Contains(a.IdNota)).ToLookup(a => a.IdNota, a => (int?)a.IdArquivo);
            var xmls = db.GetTable<XMLDeNFDeFornecedorDBView>().Where(a => ids.Contains(a.IdNota)).ToLookup(a => a.IdNota, a => (int?)a.IdArquivo);
            var rses = db.GetTable<RSEDeNFDeFornecedorDBView>().Where(a => ids.Contains(a.IdNota)).ToLookup(a => a.IdNota, a => (int?)a.IdArquivo);
            var justificativas = db.GetTable<ContagemDeJustificativasPorNFDeFornecedorDBView>().Where(j => ids.Contains(j.IdNota)).ToLookup(j => j.IdNota);
            return ids.ToDictionary(id => id, id => new ArquivosDeNotaDeFornecedor
            {
                IdArquivoPdf = pdfs[id].FirstOrDefault(), IdArquivoXml = xmls[id].FirstOrDefault(), IdArquivoRse = rses[id].FirstOrDefault(),
                JustificativasPdf = justificativas[id].Sum(j => j.NfPdf), JustificativasXml = justificativas[id].Sum(j => j.NfXml),
                JustificativasRse = justificativas[id].Sum(j => j.Rse), JustificativasAutorizacao = justificativas[id].Sum(j => j.AutorizacaoDeServico)
            });
        }
    }
}
