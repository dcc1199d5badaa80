/*
 * Checks that a batch of stock movements would not drive any stock balance negative, unless the
 * system parameter ESTOQUE_NEGATIVO allows it. The list overload loads balance histories for every
 * location and item in the batch. It validates each distinct location, item, lot and
 * reference-date combination against its history. All failures are gathered into one exception.
 * The single-movement overloads wrap their argument in a list and delegate.
 */
using DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Domain.entity;
using Domain.Estoques;
using DataTransfer.DTO;
using DataTransfer.DTO.Estoques;
using System.Transactions;
using DataAccess.mytable;
using System.Linq.Dynamic;
using MySql.Data.MySqlClient;
using System.Data.Linq;
using DataAccess.udf;
using DataTransfer;
using DataTransfer.DTO.Producao;
using System.Text;
using Infra.Constantes;
using Infra.Configuracoes;
using DataTransfer.MobileContract;
using Domain.Administracao;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, Domain.interfaces.ISaldoDeEstoqueRepository
    {
        public void Valida(IEnumerable<MovimentoDeEstoqueDTO> movimentos)
        {
            // The check is skipped only when the parameter's value, trimmed and compared
            // case-insensitively, is "Sim". Any other value enforces validation.
            var parametroNegativo = new ParametroDeSistemaRepository().ConsultaParametro("ESTOQUE_NEGATIVO");
            var permiteNegativo = parametroNegativo.Valor.Trim().ToUpper() == "Sim".ToUpper();
            if (permiteNegativo)
                return;

            var idsDosLocais = movimentos.Select(m => m.IdLocal).Distinct().ToList();
            var idsDosItens = movimentos.Select(m => m.IdItem).Distinct().ToList();
            var históricos = ListaHistoricos(idsDosLocais, idsDosItens);

            // Duplicate movements collapse into one check per key and date. Every movement must
            // have a DataReferencia, because its Value is read here.
            var agrupamento = movimentos.GroupBy(m => new { m.IdLocal, m.IdItem, m.NumeroDoLote, DataReferencia = m.DataReferencia.Value })
                .Select(g => new { g.Key.IdLocal, g.Key.IdItem, g.Key.NumeroDoLote, g.Key.DataReferencia })
                .ToList();

            var erros = new StringBuilder();
            foreach (var grupo in agrupamento)
            {
                try
                {
                    var chave = new SaldoDeEstoqueDTO.ChaveLocalItem(grupo.IdLocal, grupo.IdItem, grupo.NumeroDoLote);
                    // A combination with no stored history is not validated at all.
                    if(!históricos.ContainsKey(chave))
                        continue;
                    var historico = históricos[chave];
                    historico.Valida(grupo.DataReferencia);
                }
                catch (Exception e)
                {
                    // Errors are collected rather than thrown at once, so a single exception
                    // reports every failing combination, one message per line.
                    erros.AppendLine(e.Message);
                }
            }

            if (erros.Length == 0)
                return;
        
            throw new Exception(erros.ToString());
        }

        public void Valida(MovimentoDeEstoqueDTO movimento)
        {
            Valida(new List<MovimentoDeEstoqueDTO> { movimento });
        }

        public void Valida(MovimentoDeEstoqueBO movimento)
        {
            Valida(new List<MovimentoDeEstoqueBO> { movimento });
        }
    }
}
