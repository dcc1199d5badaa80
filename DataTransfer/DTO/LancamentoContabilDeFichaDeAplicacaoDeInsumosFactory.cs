using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.entity;

namespace DataTransfer.DTO
{
    /// <summary>Builds the accounting entry of an application sheet of inputs (FichaDeAplicacaoDeInsumos).</summary>
    public class LancamentoContabilDeFichaDeAplicacaoDeInsumosFactory
    {
        public const string Origem = "FichaDeAplicacaoDeInsumos";

        /// <summary>
        /// One entry per sheet, dated on the application day: each application debits the cost account (IdCustoDespesa) of its
        /// input's stock group, on the crop's cost centre and business unit, and credits the group's stock account, at the value
        /// its stock issue took. An entry already posted for the sheet is replaced (its Id is kept).
        /// </summary>
        public List<LancamentoContabilBO> Cria(FichaDeAplicacaoDeInsumosDTO dto)
        {
            var db = WorkingUnit.GetDb();
            var ficha = db.GetTable<FichaDeAplicacaoDeInsumosEntity>().Cast<FichaDeAplicacaoDeInsumosEntity>().Where(f => f.Id == dto.Id).FirstOrDefault();
            // A missing sheet is an error, not an empty result.
            if (ficha == null) throw new Exception("Ficha de aplicação de insumos não encontrada!");
            int idFicha = ficha.Id, idFazenda = ficha.IdFazenda; // plain values: an entity's members inside a query are taken for columns

            // read table by table (LINQ to SQL here cannot translate an entity's Id inside a join key)
            var lidas = db.GetTable<AplicacaoDeInsumoEntity>().Where(a => a.IdFicha == idFicha).ToList();
            var idsAplicacoes = lidas.Select(a => a.Id).ToList();
            // A lookup returns an empty sequence for a missing key. An application with no stock
            // movement therefore adds no line, and one with several movements adds one line each.
            var movimentos = db.GetTable<MovimentoDeEstoque>().Where(m => m.Origem == "AplicacaoDeInsumos" && idsAplicacoes.Contains(m.IdOrigem)).ToList().ToLookup(m => m.IdOrigem);
            var idsItens = lidas.Select(a => a.IdItemDeEstoque).Distinct().ToList();
            var itens = db.GetTable<ItemDeEstoqueEntity>().Where(i => idsItens.Contains(i.Id)).ToDictionary(i => i.Id);
            var idsGrupos = itens.Values.Select(i => i.IdGrupo).Distinct().ToList();
            var grupos = db.GetTable<GrupoDeEstoqueEntity>().Where(g => idsGrupos.Contains(g.Id)).ToDictionary(g => g.Id);
            var idsLavouras = lidas.Select(a => a.IdLavoura).Distinct().ToList();
            var lavouras = db.GetTable<Lavoura>().Where(l => idsLavouras.Contains(l.Id)).ToDictionary(l => l.Id);
            // The indexers below throw KeyNotFoundException if an application's item, that item's
            // group or the crop is missing. Ordering by Id keeps the debit lines in application
            // order.
            var aplicacoes = (from aplicacao in lidas.OrderBy(a => a.Id)
                              from movimento in movimentos[aplicacao.Id]
                              let grupo = grupos[itens[aplicacao.IdItemDeEstoque].IdGrupo]
                              let lavoura = lavouras[aplicacao.IdLavoura]
                              where movimento.Valor != 0
                              select new { movimento.Valor, movimento.Quantidade, Grupo = grupo.Nome, grupo.IdContaContabil, grupo.IdCustoDespesa, lavoura.IdCentroDeCusto, lavoura.IdUnidadeDeNegocio })
                             .ToList();
            // When nothing has value (no applications, or only zero movements), no entry is built.
            if (!aplicacoes.Any()) return new List<LancamentoContabilBO>();

            // Checked before any line is built, so IdCustoDespesa.Value below cannot throw.
            var semConta = aplicacoes.FirstOrDefault(a => a.IdCustoDespesa == null);
            if (semConta != null) throw new Exception(string.Format("O grupo de estoque {0} não tem conta de custo!", semConta.Grupo));

            var historico = string.Format("Aplicação de insumos - ficha {0}", ficha.Id);
            // Origem plus IdOrigem identify the sheet's entry. Reusing its Id and TimeStamp makes
            // the save replace that row instead of adding a second entry.
            var anterior = db.GetTable<LancamentoContabilEntity>().Where(l => l.Origem == Origem && l.IdOrigem == idFicha).FirstOrDefault();
            // Valor equals the sum of the debits and of the credits, so the entry balances. For
            // example, movements of 300 and 200 from groups sharing one stock account give debits
            // of 300 and 200, one credit of 500, and Valor 500. IdEmpresa uses First, which throws
            // if the farm row is missing.
            var lancamento = new LancamentoContabilBO
            {
                Id = anterior?.Id ?? 0,
                TimeStamp = anterior?.TimeStamp,
                DataReferencia = ficha.DataDaAplicacao,
                IdAnoAgricola = ficha.IdAnoAgricola,
                IdAnoAgricolaOriginal = ficha.IdAnoAgricola,
                IdEmpresa = db.GetTable<Fazenda>().Where(f => f.Id == idFazenda).Select(f => f.IdEmpresa).First(),
                Historico = historico,
                Origem = Origem,
                IdOrigem = ficha.Id,
                NumeroDocumento = ficha.Id.ToString(),
                Valor = aplicacoes.Sum(a => a.Valor)
            };
            // One debit per movement, never merged, so each keeps its own crop's cost centre and
            // business unit.
            foreach (var a in aplicacoes)
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida
                {
                    IdContaContabil = a.IdCustoDespesa.Value, IdCentroDeCustos = a.IdCentroDeCusto, IdUnidadeDeNegocios = a.IdUnidadeDeNegocio,
                    Quantidade = a.Quantidade, ValorDebito = a.Valor, Historico = historico
                });
            // Credits are merged per stock account and carry no cost centre or business unit.
            foreach (var credito in aplicacoes.GroupBy(a => a.IdContaContabil))
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida
                {
                    IdContaContabil = credito.Key, Quantidade = credito.Sum(a => a.Quantidade), ValorCredito = credito.Sum(a => a.Valor), Historico = historico
                });
            return new List<LancamentoContabilBO> { lancamento };
        }
    }
}
