using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeResultadoPorUnidadeReader
    {
        /// <summary>Regime de competência: the realised entries (no forecasts) on accounts of a DRE group, in the period, companies and units
        /// of the filter, each valued in its group's own direction (revenues: credits less debits; the rest: debits less credits), with
        /// the invoice its posting came from.</summary>
        private List<Partida> carregaPartidasDeFaturas()
        {
            var query = from partida in Db.GetTable<PartidaContabil>()
                        join conta in Db.GetTable<ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                        join lancamento in Db.GetTable<LancamentoContabilEntity>() on partida.IdLancamento equals lancamento.Id
                        where partida.DataReferencia >= filtro.DataInicial && partida.DataReferencia <= filtro.DataFinal
                           && !partida.IsPrevisao && conta.GrupoDoDRE != null
                           && filtro.IdsEmpresas.Contains(partida.IdEmpresa)
                           && partida.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(partida.IdUnidadeDeNegocio.Value)
                        select new Partida
                        {
                            IdConta = partida.IdContaContabil,
                            ClassificacaoDaConta = conta.Classificacao,
                            CodigoReduzidoDaConta = conta.CodigoReduzido,
                            DataReferencia = partida.DataReferencia,
                            GrupoDoDRE = conta.GrupoDoDRE,
                            IdAnoAgricola = lancamento.IdAnoAgricola,
                            IdEmpresa = partida.IdEmpresa,
                            IdFatura = lancamento.Origem == "Fatura" ? (int?)lancamento.IdOrigem : null,
                            IdUnidadeDeNegocio = partida.IdUnidadeDeNegocio.Value,
                            Natureza = partida.Natureza,
                            NomeDaConta = conta.Nome,
                            Valor = partida.Valor
                        };
            var partidas = query.ToList();
            foreach (var partida in partidas)
            {
                var credora = Constants.Constants.GruposDoDRE.GruposDeNaturezaCredora.Contains(partida.GrupoDoDRE);
                if (credora != (partida.Natureza == "CREDITO"))
                    partida.Valor = -partida.Valor;
            }
            return partidas;
        }

        /// <summary>The date of the grain sale contract each invoice of the filter's companies bills (the rate of that day converts its entries).</summary>
        private ILookup<int, Fatura> carregaFatura()
        {
            var query = from fatura in Db.GetTable<FaturaEntity>()
                        join item in Db.GetTable<ItemDeFaturaEntity>() on fatura.Id equals item.IdFatura
                        join contrato in Db.GetTable<ContratoDeVendaDeGraosEntity>() on item.IdContrato equals (int?)contrato.Id
                        where filtro.IdsEmpresas.Contains(fatura.IdEmpresa)
                        select new Fatura { IdFatura = fatura.Id, DataDoContrato = contrato.DataDoContrato };
            return query.ToList().ToLookup(f => f.IdFatura);
        }

        /// <summary>Regime de caixa, when the system includes advances in the result: what clients paid in advance (revenue on the day received).</summary>
        private List<Partida> carregaPartidasDosAdiantamentosRecebidos() => carregaPartidasDeAdiantamentos("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES", "CREDITO");

        /// <summary>Regime de caixa, when the system includes advances in the result: what was paid to suppliers in advance (an expense on the day paid).</summary>
        private List<Partida> carregaPartidasDosAdiantamentosPagos() => carregaPartidasDeAdiantamentos("CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES", "DEBITO");

        /// <summary>The advances (not their settlements) of the advance accounts tied to the ledger account the parameter names, in the period,
        /// companies and units of the filter.</summary>
        private List<Partida> carregaPartidasDeAdiantamentos(string parametroDaConta, string natureza)
        {
            var codigo = repositorio.ParametrosDeSistema.ValorDeParametroAsInt(parametroDaConta);
            if (!IsIncluirAdiantamentos || codigo == 0)
                return new List<Partida>();

            var query = from adiantamento in Db.GetTable<Adiantamento>()
                        join contaDeAdiantamento in Db.GetTable<ContaDeAdiantamentoEntity>() on adiantamento.IdContaDeAdiantamento equals contaDeAdiantamento.Id
                        join conta in Db.GetTable<ContaContabilEntity>() on contaDeAdiantamento.IdContaContabil equals conta.Id
                        where conta.CodigoReduzido == codigo && adiantamento.Tipo != "Baixa"
                           && adiantamento.Data >= filtro.DataInicial && adiantamento.Data <= filtro.DataFinal
                           && filtro.IdsEmpresas.Contains(contaDeAdiantamento.IdEmpresa)
                           && adiantamento.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(adiantamento.IdUnidadeDeNegocio.Value)
                        select new Partida
                        {
                            IdConta = conta.Id,
                            ClassificacaoDaConta = conta.Classificacao,
                            CodigoReduzidoDaConta = conta.CodigoReduzido,
                            DataReferencia = adiantamento.Data,
                            GrupoDoDRE = conta.GrupoDoDRE,
                            IdAnoAgricola = adiantamento.IdAnoAgricola ?? 0,
                            IdEmpresa = contaDeAdiantamento.IdEmpresa,
                            IdUnidadeDeNegocio = adiantamento.IdUnidadeDeNegocio.Value,
                            Natureza = natureza,
                            NomeDaConta = conta.Nome,
                            Valor = adiantamento.Valor
                        };
            return query.ToList();
        }
    }
}
