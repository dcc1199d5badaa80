using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FluxoDeCaixaRealizadoReader
    {
        /// <summary>
        /// Puts the cash entries of the period (view_LancamentoCaixa: receipts and payments of the chosen companies' current accounts, each
        /// with the account it is classified in) into the interval's cell and the total of that account under RECEBIMENTOS or PAGAMENTOS.
        /// </summary>
        private void carregaValores(Movimento hierarquia, FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            var lancamentos = (from l in Db.GetTable<LancamentoCaixaDBView>()
                               where filtro.IdsEmpresas.Contains(l.IdEmpresa) && filtro.IdsContasCorrentes.Contains(l.IdContaCorrente)
                                     && l.DataReferencia >= filtro.DataInicial && l.DataReferencia <= filtro.DataFinal
                               select new { l.IdContaContabil, l.DataReferencia, l.ValorEntrada, l.ValorSaida }).ToList();
            foreach (var familia in hierarquia.Movimentos.Where(m => m.Nome == Recebimentos || m.Nome == Pagamentos))
            {
                var contas = familia.Movimentos.SelectMany(pai => pai.Movimentos).ToLookup(c => c.IdConta);
                foreach (var l in lancamentos)
                {
                    var valor = familia.Nome == Recebimentos ? l.ValorEntrada : l.ValorSaida;
                    var celula = fluxo.Intervalos.FindIndex(i => l.DataReferencia.Date >= i.DataInicial && l.DataReferencia.Date <= i.DataFinal);
                    if (valor == null || valor == 0 || celula < 0) continue;
                    foreach (var conta in contas[l.IdContaContabil])
                    {
                        conta.Valores[celula] += valor.Value;
                        conta.ValorTotal += valor.Value;
                    }
                }
            }
        }

        /// <summary>The balance of each chosen current account at the end of the period.</summary>
        private List<FluxoDeCaixaRealizadoDTO.ComponenteDoSaldoFinal> carregaComponentesDoSaldoFinal(FiltroDoFluxoDeCaixaRealizadoDTO filtro)
        {
            return (from c in Db.GetTable<ContaCorrenteEntity>()
                    join m in Db.GetTable<MovimentacaoFinanceiraEntity>() on c.Id equals m.IdContaCorrente
                    where m.DataVencimento <= filtro.DataFinal && filtro.IdsEmpresas.Contains(c.IdEmpresa) && filtro.IdsContasCorrentes.Contains(c.Id)
                    group m by new { c.Id, c.Nome } into g
                    orderby g.Key.Nome
                    select new FluxoDeCaixaRealizadoDTO.ComponenteDoSaldoFinal
                    {
                        IdContaCorrente = g.Key.Id, NomeDaContaCorrente = g.Key.Nome, Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                    }).ToList();
        }
    }
}
