/*
 * Computes balance-sheet indicators for one period and a set of companies. The company ids are cut
 * down to the ones the user is allowed to see. Ebitda is summed straight from ledger entries. The
 * other figures come from a balancete built by BalanceteReader, read off named lines and combined
 * into ratios. Each ratio falls back to zero when its denominator is zero.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public class IndicadoresDeBalancoReader : BasicReader
    {
        readonly IRepositorio repositorio = new Repositorio();

        public IndicadoresDeBalancoDTO ConsultaIndicadores(FiltroDosIndicadoresDeBalancoDTO filtro)
        {
            var dto = new IndicadoresDeBalancoDTO();

            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // When IsIncluirQualquerEmpresa is set, every allowed company is used; otherwise only
            // the requested ids that are also allowed are kept.
            var idsEmpresas = filtro.IsIncluirQualquerEmpresa ? idsEmpresasPermitidas : filtro.IdsEmpresas.Where(id => idsEmpresasPermitidas.Contains(id)).ToList();

            Table<PartidaContabil> lancamentos = Db.GetTable<PartidaContabil>();
            var contasContabeis = Db.GetTable<ContaContabilEntity>();

            // Pairs every entry with every account, then keeps pairs whose account id matches the
            // entry's account. Only revenue, revenue-deduction or Ebitda-flagged accounts pass.
            var partidas = lancamentos.SelectMany(partida => contasContabeis, (partida, conta) => new { partida, conta })
                .Where(l => idsEmpresas.Contains(l.partida.IdEmpresa) && l.partida.DataReferencia >= filtro.Periodo.DataInicial && l.partida.DataReferencia <= filtro.Periodo.DataFinal && l.conta.Id == l.partida.IdContaContabil && (l.conta.GrupoDoDRE == "RECEITA BRUTA" || l.conta.GrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA" || l.conta.IsEbitda));

            // Credits count as positive and debits as negative: a credit of 100 and a debit of 40
            // give 60.
            var valores = partidas.Select(p => p.partida.Natureza == "CREDITO" ? p.partida.Valor : -p.partida.Valor);

            // If summing throws, Ebitda keeps the value the new DTO started with.
            try { dto.Ebitda = valores.Sum(); } catch { }

            // Uses the grau with the highest Id; First throws if no graus exist.
            var balanceteDoTrimestre = new FiltroDoBalanceteDTO
            {
                CriterioDeApuracaoDoResultado = "Custos de Produção",
                DataFinal = filtro.Periodo.DataFinal,
                DataInicial = filtro.Periodo.DataInicial,
                IdGrau = repositorio.GrausDeContasContabeis.ListaGraus().OrderByDescending(g => g.Id).First().Id,
                IdsEmpresas = idsEmpresas
            };

            var balanceteReader = new BalanceteReader();
            var balancete = balanceteReader.ConsultaBalancete(balanceteDoTrimestre);

            // Names are matched trimmed and upper-cased. Abs drops the sign, and a missing line
            // yields zero.
            dto.AtivoCirculante = Math.Abs(balancete.Detalhes.FirstOrDefault(d => d.NomeConta.Trim().ToUpper() == "ATIVO CIRCULANTE")?.SaldoAtual ?? decimal.Zero);
            var passivo = Math.Abs(balancete.Detalhes.FirstOrDefault(d => d.NomeConta.Trim().ToUpper() == "PASSIVO")?.SaldoAtual ?? decimal.Zero);
            var patrimonioLiquido = Math.Abs(balancete.Detalhes.FirstOrDefault(d => d.NomeConta.Trim().ToUpper() == "PATRIMONIO LIQUIDO")?.SaldoAtual ?? decimal.Zero);
            // Liabilities net of equity: 1000 - 400 gives 600.
            dto.PassivoTotal = passivo - patrimonioLiquido;
            // Unlike the other lines, Receitas keeps its sign.
            dto.Receitas = balancete.Detalhes.FirstOrDefault(d => d.NomeConta.Trim().ToUpper() == "RECEITAS")?.SaldoAtual ?? decimal.Zero;
            dto.PercEbitdaSobreReceitas = (dto.Receitas == decimal.Zero ? decimal.Zero : dto.Ebitda / dto.Receitas);
            // With PassivoTotal 600 and AtivoCirculante 250, DividaLiquida is 350; with Ebitda 70,
            // leverage below is 5.
            dto.DividaLiquida = dto.PassivoTotal - dto.AtivoCirculante;

            dto.AlavancagemOperacional = (dto.Ebitda == decimal.Zero ? decimal.Zero : dto.DividaLiquida / dto.Ebitda);

            dto.PassivoCirculante = Math.Abs(balancete.Detalhes.FirstOrDefault(d => d.NomeConta.Trim().ToUpper() == "PASSIVO CIRCULANTE")?.SaldoAtual ?? decimal.Zero);

            dto.Liquidez = (dto.PassivoCirculante == decimal.Zero ? decimal.Zero : dto.AtivoCirculante / dto.PassivoCirculante);

            var contasDeServicoDaDivida = repositorio.ParametrosDeSistema.ValorDeParametroAsIntList("CONTAS_CONTABEIS_SERVICO_DA_DIVIDA");
            // A missing or empty parameter leaves ServicoDaDivida unset here.
            if (contasDeServicoDaDivida != null && contasDeServicoDaDivida.Any())
            {
                // Balancete lines are matched by CodigoReduzidoConta against the parameter's ids.
                var contasDeServicoDaDividaDoTrimestre = balancete.Detalhes.Where(d => contasDeServicoDaDivida.Contains(d.CodigoReduzidoConta));

                dto.ServicoDaDivida = contasDeServicoDaDividaDoTrimestre.Select(d => d.SaldoAtual).Sum();
            }

            dto.IndiceDeCoberturaDoServicoDaDivida = dto.ServicoDaDivida == decimal.Zero ? decimal.Zero : dto.Ebitda / dto.ServicoDaDivida;

            return dto;
        }

    }
}
