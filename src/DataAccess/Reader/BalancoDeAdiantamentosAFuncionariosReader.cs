/*
 * Builds a per-employee balance for the parametrized employee-advances account, with an opening
 * balance from entries before the period plus the debits and credits inside it. Two similar
 * queries join accounting entries to ClienteFornecedorEntity rows. Each keeps only the chosen
 * companies and that account, then groups by IdClienteFornecedor, name and CPF. The
 * opening-balance items are placed in a dictionary keyed by employee id. Period movements then
 * fill in matching items or add new ones, and the items are filtered and sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class BalancoDeAdiantamentosAFuncionariosReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public BalancoDeAdiantamentosAFuncionariosDTO ConsultaBalanco(FiltroDoBalancoDeAdiantamentosAFuncionariosDTO filtro)
        {
            // When IsIncluirQualquerEmpresa is set, filtro.IdsEmpresas is ignored and the
            // repository's list of permitted companies is used instead.
            IEnumerable<int> idsEmpresas = filtro.IsIncluirQualquerEmpresa ? repositorio.Empresas.ListaIdsDasEmpresasPermitidas() : filtro.IdsEmpresas;

            // Both queries filter on this account's Id, so a missing parameter stops the method
            // with an exception before any query runs.
            var contaDeAdiantamentos = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_A_FUNCIONARIOS");
            if (contaDeAdiantamentos == null)
                throw new Exception("Conta de adiantamentos a funcionários não parametrizada!");

            #region itens
            // Opening balance is debits minus everything else for entries dated strictly before
            // DataInicial. For example, a 500 debit and a 200 credit give 300, and any Natureza
            // other than "DEBITO" is subtracted.
            var consultaDeItens = Db.GetTable<Domain.entity.PartidaContabil>()
                .Join(Db.GetTable<ClienteFornecedorEntity>(),
                        partida => partida.IdClienteFornecedor,
                        funcionario => funcionario.Id,
                        (partida, funcionario) => new { partida, funcionario })
                .Where(h => idsEmpresas.Contains(h.partida.IdEmpresa)
                              && h.partida.IdClienteFornecedor > 0
                              && h.partida.IdContaContabil == contaDeAdiantamentos.Id
                              && h.partida.DataReferencia < filtro.Periodo.DataInicial)
                .GroupBy(h => new { h.partida.IdClienteFornecedor, h.funcionario.Nome, h.funcionario.Cpf }, h => h.partida)
                .Select(grupo => new BalancoDeAdiantamentosAFuncionariosDTO.Item
                {
                    IdFuncionario = grupo.Key.IdClienteFornecedor,
                    NomeDoFuncionario = grupo.Key.Nome,
                    CpfDoFuncionario = grupo.Key.Cpf,
                    SaldoInicial = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : -p.Valor)
                });

            // Enumerating here runs the first query. ToDictionary throws if the same employee id
            // appears under two name/CPF groups.
            var dicionarioGrupos = consultaDeItens.ToDictionary(s => s.IdFuncionario);
            #endregion

            #region movimentos
            // Period entries use the inclusive range DataInicial to DataFinal, which starts where
            // the opening-balance cutoff ends, so no entry is counted in both. Only exact "DEBITO"
            // or "CREDITO" values add to the two totals.
            var movimentosDoFuncionario = Db.GetTable<Domain.entity.PartidaContabil>()
                .Join(Db.GetTable<ClienteFornecedorEntity>(),
                        partida => partida.IdClienteFornecedor,
                        funcionario => funcionario.Id,
                        (partida, funcionario) => new { partida, funcionario })
                .Where(h => idsEmpresas.Contains(h.partida.IdEmpresa)
                            && h.partida.IdClienteFornecedor > 0
                            && h.partida.IdContaContabil == contaDeAdiantamentos.Id
                            && h.partida.DataReferencia >= filtro.Periodo.DataInicial
                            && h.partida.DataReferencia <= filtro.Periodo.DataFinal)
                .GroupBy(h => new { h.partida.IdClienteFornecedor, h.funcionario.Nome, h.funcionario.Cpf }, h => h.partida)
                .Select(grupo => new Movimento
                {
                    IdFuncionario = grupo.Key.IdClienteFornecedor,
                    NomeDoFuncionario = grupo.Key.Nome,
                    CpfDoFuncionario = grupo.Key.Cpf,
                    Debitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                    Creditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0)
                });
            
            var movimentos = movimentosDoFuncionario.ToList();

            foreach (var movimento in movimentos)
            {
                // Matched items are changed in place, and these same objects are the ones returned
                // later.
                if (dicionarioGrupos.ContainsKey(movimento.IdFuncionario))
                {
                    var item = dicionarioGrupos[movimento.IdFuncionario];

                    item.Debitos = movimento.Debitos;
                    item.Creditos = movimento.Creditos;
                }
                else
                {
                    // An employee with movements in the period but no earlier entries keeps the
                    // decimal default of zero as SaldoInicial.
                    var item = new BalancoDeAdiantamentosAFuncionariosDTO.Item
                    {
                        CpfDoFuncionario = movimento.CpfDoFuncionario,
                        Debitos = movimento.Debitos,
                        Creditos = movimento.Creditos,
                        IdFuncionario = movimento.IdFuncionario,
                        NomeDoFuncionario = movimento.NomeDoFuncionario
                    };
                    dicionarioGrupos.Add(movimento.IdFuncionario, item);
                }
            }
            #endregion

            // An employee is dropped only when opening balance, debits and credits are all zero. A
            // nonzero opening balance with no movement is still listed.
            var itensDeRetorno = dicionarioGrupos.Values
                .Where(item =>
                    (item.SaldoInicial != Decimal.Zero) ||
                    (item.Debitos != Decimal.Zero) ||
                    (item.Creditos != Decimal.Zero)
                )
                .OrderBy(item => item.NomeDoFuncionario);

            var retorno = new BalancoDeAdiantamentosAFuncionariosDTO
            {
                Itens = itensDeRetorno.ToList()
            };

            return retorno;
        }

        /// <summary>
        /// Holds one grouped period result per employee until its totals are copied into a DTO
        /// item.
        /// </summary>
        private class Movimento
        {
            public int IdFuncionario { get; set; }
            public string NomeDoFuncionario { get; set; }
            public string CpfDoFuncionario { get; set; }
            public decimal Debitos { get; set; }
            public decimal Creditos { get; set; }
        }
    }
}
