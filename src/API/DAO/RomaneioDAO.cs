/*
 * Queries Romaneio rows by a set of ids, by linked freight payment authorization or by a single
 * id. Each query is passed to montaRomaneios, which builds the returned list. It also lists
 * destination names that were typed in rather than linked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class RomaneioDAO : DAO<Romaneio>
    {
        public List<Romaneio> Lista(IEnumerable<int> idsRomaneios)
        {
            // An empty id list matches no romaneio.
            var romaneios = db.GetTable<Romaneio>().Where(romaneio => idsRomaneios.Contains(romaneio.Id));

            return this.montaRomaneios(romaneios);
        }

        public List<Romaneio> ListaRomaneiosVinculadosAAutorizacaoDePagamentoDeServicos(int idAutorizacao)
        {
            var romaneios = db.GetTable<Romaneio>().Where(romaneio => romaneio.IdAutorizacaoDePagamentoDoFrete == idAutorizacao);

            return this.montaRomaneios(romaneios);
        }

        public Romaneio Consulta(int id)
        {
            var romaneios = db.GetTable<Romaneio>().Cast<Romaneio>().Where(romaneio => romaneio.Id == id);

            var romaneiosCarregados = this.montaRomaneios(romaneios);

            // Returns null when no romaneio has this id.
            return romaneiosCarregados.FirstOrDefault();
        }

        public List<string> ListaLocaisDeDestino()
        {
            // Keeps only romaneios with no IdLocalDestino but a non-null typed name. Distinct then
            // returns each name once.
            var romaneios = db.GetTable<Romaneio>().Where(romaneio => romaneio.IdLocalDestino == null && romaneio.NomeDoLocalDeDestino != null).OrderBy(romaneio => romaneio.NomeDoLocalDeDestino).Select(romaneio => romaneio.NomeDoLocalDeDestino);

            return romaneios.Distinct().ToList();
        }
    }
}
