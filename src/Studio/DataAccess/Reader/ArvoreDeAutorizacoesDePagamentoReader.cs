/*
 * Builds a year, month and day tree of the dates on which payment authorizations exist, for
 * browsing by date. The distinct dates are grouped and sorted, then walked once, opening a new
 * year or month node whenever that value changes from the previous date.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer;
using DataTransfer.DTO;
using Domain.entity;
using Domain.NotaFiscal.Entities;
using Domain.NotaFiscal.Specifications;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using Infra.ExceptionExtension;
using Domain.NotaFiscal.Enum;

namespace DataAccess.Reader
{
    public class ArvoreDeAutorizacoesDePagamentoReader : BasicReader
    {
        public ArvoreDeAutorizacoesDePagamentoDTO Consulta()
        {
            var arvore = new ArvoreDeAutorizacoesDePagamentoDTO();

            arvore.RootNode = new ArvoreDeAutorizacoesDePagamentoDTO.Node();

            var autorizacoes = Db.GetTable<AutorizacaoDePagamentoEntity>();

            // Grouping by the date parts keeps one entry per calendar day, however many
            // authorizations share it.
            var idsDesdobraveis = from autorizacao in autorizacoes
                                  group autorizacao by new { Ano = autorizacao.DataDeReferencia.Year, Mes = autorizacao.DataDeReferencia.Month, Dia = autorizacao.DataDeReferencia.Day } into grupo
                                  select new { grupo.Key.Ano, grupo.Key.Mes, grupo.Key.Dia };

            var datas = idsDesdobraveis.OrderBy(d => d.Ano).ThenBy(d => d.Mes).ThenBy(d => d.Dia).ToList();

            arvore.RootNode.Nodes = new List<ArvoreDeAutorizacoesDePagamentoDTO.Node>();

            ArvoreDeAutorizacoesDePagamentoDTO.Node ano = null, mes = null;

            foreach (var dia in datas)
            {
                // Since dates arrive sorted, a changed year always starts a new node; month is
                // cleared so the same month number in the next year, as with month 3 in two
                // consecutive years, gets its own node.
                if (ano == null || dia.Ano != ano.Id)
                {
                    ano = new ArvoreDeAutorizacoesDePagamentoDTO.Node(dia.Ano);

                    arvore.RootNode.Nodes.Add(ano);

                    mes = null;
                }

                if (mes == null || dia.Mes != mes.Id)
                {
                    mes = new ArvoreDeAutorizacoesDePagamentoDTO.Node(dia.Mes);

                    ano.Nodes.Add(mes);
                }

                var node = new ArvoreDeAutorizacoesDePagamentoDTO.Node(dia.Dia);

                mes.Nodes.Add(node);
            }

            return arvore;
        }
    }
}
