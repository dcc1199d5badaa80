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
    public class LancamentoContabil1Factory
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
            var ficha = db.GetTable<FichaDeAplicacaoDeInsumosEntity>().FirstOrDefault(f => f.Id == dto.Id);
            if (ficha == null) throw new Exception("Ficha de aplicação de insumos não encontrada!");

            var aplicacoes = (from aplicacao in db.GetTable<AplicacaoDeInsumoEntity>()
                              join movimento in db.GetTable<MovimentoDeEstoque>()
                                  on new { Origem = "AplicacaoDeInsumos", IdOrigem = aplicacao.Id } equals new { movimento.Origem, movimento.IdOrigem }
                              join item in db.GetTable<ItemDeEstoqueEntity>() on aplicacao.IdItemDeEstoque equals item.Id
                              join grupo in db.GetTable<GrupoDeEstoqueEntity>() on item.IdGrupo equals grupo.Id
                              join lavoura in db.GetTable<Lavoura>() on aplicacao.IdLavoura equals lavoura.Id
                              where aplicacao.IdFicha == ficha.Id
                              orderby aplicacao.Id
                              select new { movimento.Valor, movimento.Quantidade, Grupo = grupo.Nome, grupo.IdContaContabil, grupo.IdCustoDespesa, lavoura.IdCentroDeCusto, lavoura.IdUnidadeDeNegocio })
                             .ToList().Where(a => a.Valor != 0).ToList();
            if (!aplicacoes.Any()) return new List<LancamentoContabilBO>();

            var semConta = aplicacoes.FirstOrDefault(a => a.IdCustoDespesa == null);
            if (semConta != null) throw new Exception(string.Format("O grupo de estoque {0} não tem conta de custo!", semConta.Grupo));

            var historico = string.Format("Aplicação de insumos - ficha {0}", ficha.Id);
            var anterior = db.GetTable<LancamentoContabilEntity>().FirstOrDefault(l => l.Origem == Origem && l.IdOrigem == ficha.Id);
            var lancamento = new LancamentoContabilBO
            {
                Id = anterior?.Id ?? 0,
                TimeStamp = anterior?.TimeStamp,
                DataReferencia = ficha.DataDaAplicacao,
                IdAnoAgricola = ficha.IdAnoAgricola,
                IdAnoAgricolaOriginal = ficha.IdAnoAgricola,
                IdEmpresa = db.GetTable<Fazenda>().Where(f => f.Id == ficha.IdFazenda).Select(f => f.IdEmpresa).First(),
                Historico = historico,
                Origem = Origem,
                IdOrigem = ficha.Id,
                NumeroDocumento = ficha.Id.ToString(),
                Valor = aplicacoes.Sum(a => a.Valor)
            };
            foreach (var a in aplicacoes)
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida
                {
                    IdContaContabil = a.IdCustoDespesa.Value, IdCentroDeCustos = a.IdCentroDeCusto, IdUnidadeDeNegocios = a.IdUnidadeDeNegocio,
                    Quantidade = a.Quantidade, ValorDebito = a.Valor, Historico = historico
                });
            foreach (var credito in aplicacoes.GroupBy(a => a.IdContaContabil))
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida
                {
                    IdContaContabil = credito.Key, Quantidade = credito.Sum(a => a.Quantidade), ValorCredito = credito.Sum(a => a.Valor), Historico = historico
                });
            return new List<LancamentoContabilBO> { lancamento };
        }
    }
}
