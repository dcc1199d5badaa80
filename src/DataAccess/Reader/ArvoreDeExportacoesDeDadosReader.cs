/*
 * Builds a four-level tree of data exports, ordered type, then year, then month, then business
 * unit. A LINQ query joins export records to their business units and groups them by type, year
 * and month of DataEHora, unit id and unit name, so each distinct combination comes back as one
 * row with no counts. The rows are grouped again in memory, sorted and walked once. Three cursor
 * variables hold the current type, year and month nodes, and a change at any level opens new nodes
 * from that level down to the unit.
 */
using Constants;
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class ArvoreDeExportacoesDeDadosReader : BasicReader
    {
        public ArvoreDeExportacoesDeDadosDTO ListaExportacoes()
        {
            // The join is an inner join, so an export whose IdUnidadeDeNegocio matches no unit is
            // left out of the tree. Grouping collapses every export of the same type, month and
            // unit into a single row.
            var query = from exportacao_ in Db.GetTable<ExportacaoDeDadosEntity>()
                        join unidade_ in Db.GetTable<UnidadeDeNegocioEntity>() on exportacao_.IdUnidadeDeNegocio equals unidade_.Id
                        group exportacao_ by new
                        {
                            exportacao_.Tipo,
                            Ano = exportacao_.DataEHora.Year,
                            Mes = exportacao_.DataEHora.Month,
                            IdUnidade = exportacao_.IdUnidadeDeNegocio,
                            NomeDaUnidade = unidade_.Nome
                        } into exportacoesDasUnidades
                        select new
                        {
                            exportacoesDasUnidades.Key.Tipo,
                            exportacoesDasUnidades.Key.Ano,
                            exportacoesDasUnidades.Key.Mes,
                            exportacoesDasUnidades.Key.IdUnidade,
                            exportacoesDasUnidades.Key.NomeDaUnidade
                        };

            // ToLookup runs the database query at this point and regroups the rows in memory by
            // the same five fields, and the loop below reads only each group's Key.
            var lookup = query.ToLookup(i => new { i.Tipo, i.Ano, i.Mes, i.IdUnidade, i.NomeDaUnidade });
            // This sort is what lets one pass build the tree: all rows of one type, then of one
            // year within it, then of one month, arrive next to each other, and units within a
            // month arrive in ascending id order.
            var query2 = lookup.OrderBy(g => g.Key.Tipo).ThenBy(g => g.Key.Ano).ThenBy(g => g.Key.Mes).ThenBy(g => g.Key.IdUnidade);

            var tree = new ArvoreDeExportacoesDeDadosDTO
            {
                Tipos = new List<ArvoreDeExportacoesDeDadosDTO.NodeTipo>()
            };

            // These cursors stay null until the first group is seen, and each one points at a node
            // that is already attached to the tree, so appending to them grows the tree.
            ArvoreDeExportacoesDeDadosDTO.NodeTipo atualTipo = null;
            ArvoreDeExportacoesDeDadosDTO.NodeAno atualAno = null;
            ArvoreDeExportacoesDeDadosDTO.NodeMes atualMes = null;

            // Example with keys (T1,Y,3,5), (T1,Y,3,7), (T1,Y,4,5), (T2,Y,4,5): the first opens
            // T1, Y, month 3 and unit 5; the second only adds unit 7 to month 3; the third opens
            // month 4 under Y; the fourth opens a new T2 with its own Y, month 4 and unit 5.
            foreach (var grupo in query2)
            {
                ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio unidade = null;

                // The null test only matters on the first group. On a type change every lower
                // cursor is replaced even if year and month match, because the old nodes belong to
                // the previous type.
                if (atualTipo == null || atualTipo.Tipo != grupo.Key.Tipo)
                {
                    atualTipo = new ArvoreDeExportacoesDeDadosDTO.NodeTipo
                    {
                        Tipo = grupo.Key.Tipo,
                        Anos = new List<ArvoreDeExportacoesDeDadosDTO.NodeAno>()
                    };
                    atualAno = new ArvoreDeExportacoesDeDadosDTO.NodeAno
                    {
                        Ano = grupo.Key.Ano,
                        Meses = new List<ArvoreDeExportacoesDeDadosDTO.NodeMes>()
                    };
                    atualMes = new ArvoreDeExportacoesDeDadosDTO.NodeMes
                    {
                        Mes = grupo.Key.Mes,
                        Unidades = new List<ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio>()
                    };
                    unidade = new ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio
                    {
                        Id = grupo.Key.IdUnidade,
                        Nome = grupo.Key.NomeDaUnidade
                    };
                    // The four nodes are linked top down here, and later groups reach them through
                    // the cursors.
                    tree.Tipos.Add(atualTipo);
                    atualTipo.Anos.Add(atualAno);
                    atualAno.Meses.Add(atualMes);
                    atualMes.Unidades.Add(unidade);
                }
                else if (atualAno.Ano != grupo.Key.Ano)
                {
                    // Same type but a new year, so the year, month and unit nodes are all new.
                    // atualAno is never null here because the first branch ran on the first group.
                    atualAno = new ArvoreDeExportacoesDeDadosDTO.NodeAno
                    {
                        Ano = grupo.Key.Ano,
                        Meses = new List<ArvoreDeExportacoesDeDadosDTO.NodeMes>()
                    };
                    atualMes = new ArvoreDeExportacoesDeDadosDTO.NodeMes
                    {
                        Mes = grupo.Key.Mes,
                        Unidades = new List<ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio>()
                    };
                    unidade = new ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio
                    {
                        Id = grupo.Key.IdUnidade,
                        Nome = grupo.Key.NomeDaUnidade
                    };
                    atualTipo.Anos.Add(atualAno);
                    atualAno.Meses.Add(atualMes);
                    atualMes.Unidades.Add(unidade);
                }
                else if (atualMes.Mes != grupo.Key.Mes)
                {
                    // Same type and year but a new month, so only the month and unit nodes are
                    // new.
                    atualMes = new ArvoreDeExportacoesDeDadosDTO.NodeMes
                    {
                        Mes = grupo.Key.Mes,
                        Unidades = new List<ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio>()
                    };
                    unidade = new ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio
                    {
                        Id = grupo.Key.IdUnidade,
                        Nome = grupo.Key.NomeDaUnidade
                    };
                    atualAno.Meses.Add(atualMes);
                    atualMes.Unidades.Add(unidade);
                }
                else
                {
                    // Type, year and month are all unchanged, so the group only adds another unit
                    // to the current month.
                    unidade = new ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio
                    {
                        Id = grupo.Key.IdUnidade,
                        Nome = grupo.Key.NomeDaUnidade
                    };
                    atualMes.Unidades.Add(unidade);
                }
            }

            // With no exports the loop never runs, and the caller gets a tree whose Tipos list is
            // empty rather than null.
            return tree;
        }
    }
}
