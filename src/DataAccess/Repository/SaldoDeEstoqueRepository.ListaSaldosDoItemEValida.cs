/*
 * Computes stock balances per location, item and lot from movement records, and checks that
 * movements do not leave stock negative. ListaSaldosDoItem sums signed movements up to a date,
 * limited to locations the user has a permission row for. Each Valida overload reads the
 * ESTOQUE_NEGATIVO parameter, loads histories for the involved locations and items through
 * ListaHistoricos, and has each matching history validate every distinct reference date. All
 * failures are merged into one exception.
 */
using Domain.entity;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using Domain.interfaces;
using System.Text;
using Domain.Administracao;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public List<SaldoDeEstoqueDTO> ListaSaldosDoItem(int idItem, int idUsuario, DateTime dataReferencia)
        {
            var movimentoDeEstoque = Db.GetTable<MovimentoDeEstoque>();
            var permissoes = Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>();
            // The inner join against permissions drops every movement whose location has no
            // permission row for idUsuario, so those locations produce no balance.
            var lista = from m in movimentoDeEstoque
                        join p in permissoes on new { IdUsuario = idUsuario, IdLocalDeArmazenagem = m.IdLocal } equals new { p.IdUsuario, p.IdLocalDeArmazenagem }
                        where m.IdItem == idItem && m.DataReferencia <= dataReferencia
                        group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote } into g
                        select new SaldoDeEstoqueDTO
                        {
                            IdLocal = g.Key.IdLocal,
                            IdItem = g.Key.IdItem,
                            NumeroDoLote = g.Key.NumeroDoLote,
                            DataReferencia = g.Max(m => m.DataReferencia.Value),
                            Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                            Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                        };


            // The query runs against the database only here, when ToList enumerates it.
            return lista.ToList();
        }

        public void Valida(IEnumerable<Domain.Estoques.MovimentoDeEstoqueBO> movimentos)
        {
            var pdsBLL = new ParametroDeSistemaRepository();
            var pdsBO = pdsBLL.ConsultaParametro("ESTOQUE_NEGATIVO");
            // The value is trimmed and upper-cased, so "sim" or " SIM " enables negative stock and
            // skips all validation.
            var estoquenegativo = pdsBO.Valor.Trim().ToUpper() == "Sim".ToUpper();
            if (estoquenegativo)
                return;

            // Histories are loaded for the distinct locations and items together, so the result
            // can hold keys that no movement touches; only keys built from the grouped movements
            // are checked.
            List<int> locais = movimentos.Select(m => m.IdLocal).Distinct().ToList();
            List<int> itens = movimentos.Select(m => m.IdItem).Distinct().ToList();
            var historicos = ListaHistoricos(locais, itens);
            // Grouping by location, item, lot and date makes each history validate a given date
            // once, however many movements share it.
            var lista = (from m in movimentos
                         group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote, m.DataReferencia } into g
                         select new
                         {
                             g.Key.IdLocal,
                             g.Key.IdItem,
                             g.Key.NumeroDoLote,
                             g.Key.DataReferencia
                         }).ToList();

            StringBuilder sb = new StringBuilder();
            foreach (var item in lista)
            {
                // Each failure is caught and recorded so the loop goes on and every violation is
                // reported, not just the first.
                try
                {
                    var key = new SaldoDeEstoqueDTO.ChaveLocalItem(item.IdLocal, item.IdItem, item.NumeroDoLote);
                    // A key with no loaded history has nothing to check against and is skipped.
                    if (!historicos.ContainsKey(key)) continue;
                    var historico = historicos[key];
                    historico.Valida(item.DataReferencia);
                }
                catch (System.Exception ex)
                {
                    sb.AppendLine(ex.Message);
                }
            }

            // The collected messages, one per line, become the text of a single exception.
            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }

        public void Valida(IEnumerable<MovimentoDeEstoque> movimentos)
        {
            var pdsBLL = new ParametroDeSistemaRepository();
            var pdsBO = pdsBLL.ConsultaParametro("ESTOQUE_NEGATIVO");
            var estoquenegativo = pdsBO.Valor.Trim().ToUpper() == "Sim".ToUpper();
            if (estoquenegativo)
                return;

            List<int> locais = movimentos.Select(m => m.IdLocal).Distinct().ToList();
            List<int> itens = movimentos.Select(m => m.IdItem).Distinct().ToList();
            var historicos = ListaHistoricos(locais, itens);
            // DataReferencia.Value throws InvalidOperationException if any movement has no date,
            // before any check runs.
            var lista = (from m in movimentos
                         group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote, DataReferencia = m.DataReferencia.Value } into g
                         select new
                         {
                             g.Key.IdLocal,
                             g.Key.IdItem,
                             g.Key.NumeroDoLote,
                             g.Key.DataReferencia
                         }).ToList();

            StringBuilder sb = new StringBuilder();
            foreach (var item in lista)
            {
                try
                {
                    var key = new SaldoDeEstoqueDTO.ChaveLocalItem(item.IdLocal, item.IdItem, item.NumeroDoLote);
                    if (!historicos.ContainsKey(key)) continue;
                    var historico = historicos[key];
                    historico.Valida(item.DataReferencia);
                }
                catch (System.Exception ex)
                {
                    sb.AppendLine(ex.Message);
                }
            }

            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }

        public void Valida(MovimentoDeEstoque movimento)
        {
            // A single movement is wrapped in a list so it follows the same parameter check and
            // grouping as a batch.
            Valida(new List<MovimentoDeEstoque> { movimento });
        }
    }
}
