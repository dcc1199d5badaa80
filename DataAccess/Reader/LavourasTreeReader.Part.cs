/*
 * Builds two-level trees of one crop year's fields, limited to the farms of the companies the
 * current user may access. lavourasDoAno loads the rows from the database once. montaArvore then
 * groups those rows in memory, by farm then culture or by culture then farm, and puts the crop
 * fields at the leaves.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class LavourasTreeReader
    {
        /// <summary>
        /// Works in two round trips. It first lists the permitted farm ids, then narrows the shared
        /// LavourasReader query to the chosen year and those farms. The sort by plot code, then
        /// crop-field id, sets the order that the leaves keep in the tree.
        /// </summary>
        private List<LavouraDTO> lavourasDoAno(int idAnoAgricola)
        {
            // Any farm whose company is not in this list is kept out of both trees.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // ToList runs the farm query here. The next query then receives a plain list of ids
            // for its Contains.
            var idsFazendas = Db.GetTable<Domain.entity.Fazenda>().Where(f => idsEmpresas.Contains(f.IdEmpresa)).Select(f => f.Id).ToList();
            return new LavourasReader().QueryLavouras
                .Where(l => l.IdAnoAgricola == idAnoAgricola && idsFazendas.Contains(l.IdFazenda))
                .OrderBy(l => l.CodigoTalhao).ThenBy(l => l.IdLavoura)
                .ToList();
        }

        /// <summary>Farms, then the cultures of each farm, then the crop fields of each.</summary>
        private Tree consultaArvorePorFazendaECultura(int idAnoAgricola) =>
            montaArvore("Por fazenda e cultura", lavourasDoAno(idAnoAgricola),
                l => (l.IdFazenda, "Fazenda", l.NomeDaFazenda), l => (l.IdCultura, "Cultura", l.NomeDaCultura));

        /// <summary>Cultures, then the farms growing each culture, then the crop fields of each.</summary>
        private Tree consultaArvorePorCulturaEFazenda(int idAnoAgricola) =>
            montaArvore("Por cultura e fazenda", lavourasDoAno(idAnoAgricola),
                l => (l.IdCultura, "Cultura", l.NomeDaCultura), l => (l.IdFazenda, "Fazenda", l.NomeDaFazenda));

        /// <summary>
        /// Takes each level's key as an (Id, Tipo, Nome) tuple, so one method serves both tree
        /// layouts. Groups are keyed by the whole tuple, so one id that arrives with two different
        /// names would give two nodes. For example, rows for farm A with cultures Soja and Milho
        /// give node "Fazenda A" with children Milho, then Soja, and each child holds its Lavoura
        /// leaves.
        /// </summary>
        private static Tree montaArvore(string nome, List<LavouraDTO> lavouras,
            System.Func<LavouraDTO, (int Id, string Tipo, string Nome)> primeiroNivel,
            System.Func<LavouraDTO, (int Id, string Tipo, string Nome)> segundoNivel)
        {
            // nivel groups the items and sorts the groups by name. The filhos function then builds
            // each group's children. In-memory GroupBy keeps the original order of the rows inside
            // each group, so the leaves stay in plot-code order.
            List<Tree.Node> nivel(IEnumerable<LavouraDTO> itens, System.Func<LavouraDTO, (int Id, string Tipo, string Nome)> chave,
                                  System.Func<IEnumerable<LavouraDTO>, List<Tree.Node>> filhos) =>
                itens.GroupBy(chave).OrderBy(g => g.Key.Nome)
                     .Select(g => new Tree.Node { Id = g.Key.Id, Tipo = g.Key.Tipo, Nome = g.Key.Nome, Nodes = filhos(g) })
                     .ToList();

            // Each leaf is labelled with the plot code, or else the plot name, or else the harvest
            // (Safra), so fields without a plot still get a label. Only leaves carry Area.
            return new Tree
            {
                Nome = nome,
                Nodes = nivel(lavouras, primeiroNivel, f => nivel(f, segundoNivel, c => c
                    .Select(l => new Tree.Node { Id = l.IdLavoura, Tipo = "Lavoura", Nome = l.CodigoTalhao ?? l.NomeDoTalhao ?? l.Safra, Area = l.Area })
                    .ToList()))
            };
        }
    }
}
