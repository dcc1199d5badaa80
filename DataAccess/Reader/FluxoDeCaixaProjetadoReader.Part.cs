using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class FluxoDeCaixaProjetadoReader
    {
        /// <summary>A conta a pagar or a receber still open, as the report lists it.</summary>
        private class Titulo
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdTitular { get; set; }
            public string NomeDoTitular { get; set; }
            public string NumeroDocumento { get; set; }
            public DateTime DataVencimento { get; set; }
            public DateTime DataFluxoDeCaixa { get; set; }
            public decimal Saldo { get; set; }
            public string Chave => IdEmpresa + "-" + IdTitular;
        }

        /// <summary>One line per conta a receber in the chosen companies/units still to be received (principal less principal received),
        /// less what the client's advances cover when the system says so.</summary>
        private void montaContasAReceber(FiltroDoFluxoDeCaixaProjetadoDTO filtro, Int32 parentKey)
        {
            var titulos = from conta in Db.GetTable<ContaAReceber>()
                          join cliente in Db.GetTable<ClienteFornecedorEntity>() on conta.IdCliente equals cliente.Id
                          where filtro.IdsEmpresas.Contains(conta.IdEmpresa) &&
                              (filtro.QualquerUnidadeDeNegocio || conta.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(conta.IdUnidadeDeNegocio.Value))
                          let recebido = Db.GetTable<RecebimentoDeTitulo>().Where(r => r.IdContaAReceber == conta.Id).Sum(r => (decimal?)r.ValorPrincipal) ?? 0
                          where conta.ValorPrincipal - recebido > 0
                          select new Titulo { Id = conta.Id, IdEmpresa = conta.IdEmpresa, IdTitular = conta.IdCliente, NomeDoTitular = cliente.Nome, NumeroDocumento = conta.NumeroDocumento,
                                              DataVencimento = conta.DataVencimento, DataFluxoDeCaixa = conta.DataFluxoDeCaixa, Saldo = conta.ValorPrincipal - recebido };
            montaTitulos(filtro, titulos.ToList(), filtro.ConsiderarContasAReceberVencidas, "ContaAReceber", parentKey,
                t => saldosDeAdiantamentosDeClientes != null && saldosDeAdiantamentosDeClientes.TryGetValue(t.Chave, out var a) ? abate(t.Saldo, v => a.SaldoFluxoDeCaixa -= v, a.SaldoFluxoDeCaixa) : 0);
        }

        /// <summary>One line per conta a pagar (título or previsão) in the chosen companies/units still to be paid, less what the
        /// advances made to the supplier cover when the system says so.</summary>
        private void montaContasAPagar(FiltroDoFluxoDeCaixaProjetadoDTO filtro, Int32 parentKey)
        {
            var titulos = from conta in Db.GetTable<ContaAPagar>()
                          join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
                          where filtro.IdsEmpresas.Contains(conta.IdEmpresa) &&
                              (filtro.QualquerUnidadeDeNegocio || conta.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(conta.IdUnidadeDeNegocio.Value))
                          let pago = Db.GetTable<PagamentoDeTitulo>().Where(p => p.IdContaAPagar == conta.Id).Sum(p => (decimal?)p.ValorPrincipal) ?? 0
                          where conta.ValorPrincipal - pago > 0
                          select new Titulo { Id = conta.Id, IdEmpresa = conta.IdEmpresa, IdTitular = conta.IdFornecedor, NomeDoTitular = fornecedor.Nome, NumeroDocumento = conta.NumeroDocumento,
                                              DataVencimento = conta.DataVencimento, DataFluxoDeCaixa = conta.DataFluxoDeCaixa, Saldo = conta.ValorPrincipal - pago };
            montaTitulos(filtro, titulos.ToList(), filtro.ConsiderarContasAPagarVencidas, "ContaAPagar", parentKey, t => abateAdiantamentoAFornecedor(t.Chave, t.Saldo));
        }

        /// <summary>The instalments of the purchase orders of the chosen companies with goods still to receive: what was already received
        /// became contas a pagar, so it is taken off the first instalments; the rest, less the supplier's advances, goes in by due date.</summary>
        private void montaOrdensDeCompra(FiltroDoFluxoDeCaixaProjetadoDTO filtro, Int32 parentKey)
        {
            var ordens = Db.GetTable<ValorDeOrdemDeCompraDBView>().Where(v => v.ValorAReceber > 0)
                .Select(v => new OrdemDeCompra { IdOrdem = v.IdOrdem, ValorTotal = v.ValorTotal, ValorAReceber = v.ValorAReceber })
                .ToList().ToDictionary(o => o.IdOrdem);
            var parcelas = (from parcela in Db.GetTable<ParcelaDeOrdemDeCompraEntity>()
                            join ordem in Db.GetTable<OrdemDeCompraEntity>() on parcela.IdOrdemDeCompra equals ordem.Id
                            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on ordem.IdFornecedor equals fornecedor.Id
                            where filtro.IdsEmpresas.Contains(ordem.IdEmpresa)
                            select new ParcelaDeOrdemDeCompra { IdOrdem = ordem.Id, IdEmpresa = ordem.IdEmpresa, IdFornecedor = ordem.IdFornecedor, NomeDoFornecedor = fornecedor.Nome,
                                                                DataVencimento = parcela.DataVencimento, Valor = parcela.Valor })
                .ToList().Where(p => ordens.ContainsKey(p.IdOrdem)).OrderBy(p => p.DataVencimento).ThenBy(p => p.IdOrdem);
            var dataFinal = recuperaDataFinal();
            foreach (var parcela in parcelas)
            {
                var ordem = ordens[parcela.IdOrdem];
                var descartado = Math.Min(parcela.Valor, Math.Max(ordem.ValorADescartarDoFluxo, 0));
                ordem.ValorDescartadoDoFluxo += descartado;
                if (parcela.DataVencimento > dataFinal) continue;
                var valor = parcela.Valor - descartado;
                valor -= abateAdiantamentoAFornecedor(parcela.IdEmpresa + "-" + parcela.IdFornecedor, valor);
                if (valor <= 0) continue;
                ordem.ValorAlocadoNoFluxo += valor;
                var item = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(), ParentKey = parentKey, Nivel = 3, IdOrigem = parcela.IdOrdem, Valores = new Decimal?[fluxo.NumeroDeColunas], Tipo = "OrdemDeCompra",
                    Descricao = $"ORDEM DE COMPRA {parcela.IdOrdem} {parcela.NomeDoFornecedor?.ToUpper()} {parcela.DataVencimento:dd/MM/yy}"
                };
                aplicaValor(item, parcela.DataVencimento, valor);
                fluxo.Itens.Add(item);
            }
        }

        /// <summary>Adds the open títulos due (by due date, or by cash-flow date when the filter's criterion is not 1) up to the last column;
        /// overdue ones fall in the first column, or are left out when the filter doesn't take them.</summary>
        private void montaTitulos(FiltroDoFluxoDeCaixaProjetadoDTO filtro, List<Titulo> titulos, bool considerarVencidas, string tipo, Int32 parentKey, Func<Titulo, decimal> adiantamento)
        {
            var dataFinal = recuperaDataFinal();
            foreach (var titulo in titulos.OrderBy(t => filtro.CriterioVencimento == 1 ? t.DataVencimento : t.DataFluxoDeCaixa).ThenBy(t => t.Id))
            {
                var data = filtro.CriterioVencimento == 1 ? titulo.DataVencimento : titulo.DataFluxoDeCaixa;
                if (data > dataFinal || !considerarVencidas && data < DateTime.Today) continue;
                var valor = titulo.Saldo - (considerarAdiantamentosAFornecedores ? adiantamento(titulo) : 0);
                if (valor <= 0) continue;
                var item = new FluxoDeCaixaDTO.ItemDeFluxoDeCaixaDTO
                {
                    Key = recuperaChave(), ParentKey = parentKey, Nivel = 3, IdOrigem = titulo.Id, Valores = new Decimal?[fluxo.NumeroDeColunas], Tipo = tipo,
                    Descricao = $"{titulo.NomeDoTitular?.ToUpper()} {titulo.NumeroDocumento} {data:dd/MM/yy}"
                };
                aplicaValor(item, data, valor);
                fluxo.Itens.Add(item);
            }
        }

        private decimal abateAdiantamentoAFornecedor(string chave, decimal valor) =>
            considerarAdiantamentosAFornecedores && saldosDeAdiantamentosAFornecedores.TryGetValue(chave, out var a) ? abate(valor, v => a.SaldoFluxoDeCaixa -= v, a.SaldoFluxoDeCaixa) : 0;

        /// <summary>Takes from an advance's free balance as much of the value as it covers; returns what was taken.</summary>
        private static decimal abate(decimal valor, Action<decimal> consome, decimal disponivel)
        {
            var abatido = Math.Max(Math.Min(valor, disponivel), 0);
            consome(abatido);
            return abatido;
        }
    }
}
