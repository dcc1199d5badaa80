/*
 * Loads fleet service orders from QueryOrdem and completes each one with its notes and pending
 * descriptions through the nested Builder, which writes into the DTO it wraps. Orders can be
 * fetched in bulk by an id list, or singly by numeric id or by uid string. The bulk path reads the
 * notes and the pendings for all requested ids in one query each and groups them by order id, so
 * the per-order loop only looks them up in memory.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrdemDeServicoFrotasReader : BasicReader
    {
        private IQueryable<PendenciaDeOrdemDeServicoJMKDBView> QueryPendencias
        {
            get
            {
                // The identity Select keeps the table as an IQueryable, so each caller's Where is
                // composed into the database query.
                var pendencias = Db.GetTable<PendenciaDeOrdemDeServicoJMKDBView>().Select(pendencia => pendencia);
                return pendencias;
            }
        }

        public List<OrdemDeServicoFrotasDTO> ListaOrdens(IEnumerable<int> idsOrdens)
        {
            var ordens = QueryOrdem.Where(o => idsOrdens.Contains(o.DetalhesDaOrdem.Id)).ToList();
            var notasPorOrdem = QueryNotas.Where(n => idsOrdens.Contains(n.IdOrdem)).ToLookup(n => n.IdOrdem);
            var pendenciasPorOrdem = QueryPendencias.Where(p => idsOrdens.Contains(p.IdOrdem)).ToLookup(p => p.IdOrdem);

            foreach (var ordem in ordens)
            {
                var builder = new Builder(ordem);

                // Indexing a lookup with an absent key yields an empty sequence, so an order
                // without notes gets an empty Notes list; notes are sorted by entry date, and note
                // id breaks ties.
                var notas = notasPorOrdem[ordem.DetalhesDaOrdem.Id].OrderBy(n => n.DataDeEntrada).ThenBy(n => n.IdNota).AsQueryable();
                builder.CarregaNotas(notas);

                var pendencias = pendenciasPorOrdem[ordem.DetalhesDaOrdem.Id].AsQueryable();
                builder.CarregaPendencias(pendencias);
            }

            // Builder mutates the DTO instances held in ordens, so this list already carries the
            // loaded notes and pendings.
            return ordens;
        }

        public OrdemDeServicoFrotasDTO ConsultaOrdem(int idOrdemDeServico)
        {
            var ordem = QueryOrdem.FirstOrDefault(o => o.DetalhesDaOrdem.Id == idOrdemDeServico);
            // An unknown id gives null rather than an exception.
            if (ordem == null)
                return null;

            var builder = new Builder(ordem);

            var notas = QueryNotas.Where(n => n.IdOrdem == idOrdemDeServico).OrderBy(n => n.DataDeEntrada).ThenBy(n => n.IdNota);
            builder.CarregaNotas(notas);

            var pendencias = QueryPendencias.Where(a => a.IdOrdem == idOrdemDeServico);
            builder.CarregaPendencias(pendencias);

            return ordem;
        }

        public OrdemDeServicoFrotasDTO ConsultaOrdem(string uidOrdemDeServico)
        {
            // The argument is compared with the string form of Uid, so it must match that format
            // exactly.
            var ordem = QueryOrdem.FirstOrDefault(o => o.DetalhesDaOrdem.Uid.ToString() == uidOrdemDeServico);
            if (ordem == null)
                return null;

            var builder = new Builder(ordem);

            var notas = QueryNotas.Where(n => n.IdOrdem == ordem.DetalhesDaOrdem.Id).OrderBy(n => n.DataDeEntrada).ThenBy(n => n.IdNota);
            builder.CarregaNotas(notas);

            var pendencias = QueryPendencias.Where(a => a.IdOrdem == ordem.DetalhesDaOrdem.Id);
            builder.CarregaPendencias(pendencias);

            return ordem;
        }

        private class Builder
        {
            private readonly OrdemDeServicoFrotasDTO ordem;

            public Builder(OrdemDeServicoFrotasDTO ordem)
            {
                this.ordem = ordem;
            }

            public void CarregaNotas(IQueryable<OrdemDeServicoFrotasDTO.Nota> queryNotas)
            {
                ordem.Notas = queryNotas.ToList();
            }

            public void CarregaPendencias(IQueryable<PendenciaDeOrdemDeServicoJMKDBView> queryPendencias)
            {
                ordem.Pendencias = queryPendencias.Select(p => p.Descricao).ToList();
            }
        }
    }
}
