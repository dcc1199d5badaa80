/*
 * Builds the accounts-payable report. ListaContasAPagar stores the filter, loads the report items,
 * then enriches each item with its supplier's advance balance, category ids, latest bank account
 * and, when needed, the payroll check status, before normalizing the report. Every enrichment step
 * reads and writes the shared relatorio field, so the steps must run after Itens is assigned.
 */
namespace DataAccess.Reader
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Context;
    using DataTransfer.DTO;
    using Domain.entity;
    using Domain.Financeiro;
    using Domain.interfaces;
    using Infra.TypeExtension;

    public partial class ContasAPagarReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// One report object is created per reader, so each call to ListaContasAPagar replaces
        /// Itens on it and returns that same instance.
        /// </summary>
        private readonly ContasAPagarDTO relatorio = new ContasAPagarDTO();
        private FiltroContasAPagarDTO filtro;

        public bool DispensarConfFolha
        {
            // The parameter is read from the repository on every access and is not cached.
            get { return repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DISPENSAR_CONF_FOLHA"); }
        }

        public ContasAPagarDTO ListaContasAPagar(FiltroContasAPagarDTO filtro)
        {
            this.filtro = filtro;
            relatorio.Itens = recuperaContasAPagar();

            carregaAdiantamentos(recuperaAdiantamentos());
            carregaCategorias();
            carregaContasCorrentes(recuperaContaCorrentes());
            // The payroll status query runs only when the check is not waived and at least one
            // item comes from payroll. Otherwise IsOrigemConferida is left as loaded.
            if (DispensarConfFolha == false && relatorio.Itens.Any(c => c.Origem == "Folha Pgto"))
                carregaSituacaoDeConferenciaDasFolhasDePagamento(recuperaSituacaoDeConferenciaDasFolhasDePagamento());

            // Normalization runs last, so it sees the values filled in by the steps above.
            relatorio.Normaliza(filtro.ObservacoesVisiveis);

            return relatorio;
        }

        private class SaldoDeAdiantamento
        {
            private string cnpj;
            private string raizDoCnpj;
            public int IdFornecedor { get; set; }
            public string Cnpj { get { return cnpj; } set { cnpj = value; raizDoCnpj = null; } }
            public decimal Valor { get; set; }

            /// <summary>
            /// Takes the first 8 characters of the CNPJ, the part shared by all branches of a
            /// company. The value is cached until Cnpj is set again. An empty CNPJ or an all-zero
            /// root gives null, so that advance is matched only by supplier id.
            /// </summary>
            public string RaizDoCnpj
            {
                get
                {
                    if (raizDoCnpj != null)
                        return raizDoCnpj;

                    if (string.IsNullOrEmpty(Cnpj))
                        return null;

                    if (Cnpj.Left(8) == "00000000")
                        return null;

                    raizDoCnpj = Cnpj.Left(8);
                    return raizDoCnpj;
                }
            }
        }

        private class ContaCorrente
        {
            public int IdConta { get; set; }
            public int IdFornecedor { get; set; }
            public int IdBanco { get; set; }
            public string CodigoBanco { get; set; }
            public string NomeBanco { get; set; }
        }

        private class SituacaoDeConferenciaDeFolhaDePagamento
        {
            public int IdContaAPagar { get; set; }
            public int IdFolha { get; set; }
            public bool IsConferida { get; set; }
        }

        private List<ContaCorrente> recuperaContaCorrentes()
        {
            // An inner join, so an account whose bank id has no Banco row is left out.
            return
                  (from conta in Db.GetTable<DataAccess.Entity.ContaCorrenteDeClienteFornecedorEntity>()
                   join banco in Db.GetTable<Banco>() on conta.IdBanco equals banco.Id
                   select new ContaCorrente
                   {
                       IdConta = conta.Id,
                       IdFornecedor = conta.IdClienteFornecedor,
                       IdBanco = conta.IdBanco,
                       CodigoBanco = banco.Codigo,
                       NomeBanco = banco.Nome
                   }).ToList();
        }

        private void carregaAdiantamentos(IEnumerable<SaldoDeAdiantamento> adiantamentos)
        {
            var porFornecedor = from a in adiantamentos
                                group a by a.IdFornecedor into grupo
                                select new
                                {
                                    IdFornecedor = grupo.Key,
                                    Valor = grupo.Sum(a => a.Valor)
                                };

            // Advances without a usable CNPJ root are excluded here but still count in the
            // per-supplier totals above.
            var porCnpj = from a in adiantamentos
                          where a.RaizDoCnpj != null
                          group a by a.RaizDoCnpj into grupo
                          select new
                          {
                              RaizDoCnpj = grupo.Key,
                              Valor = grupo.Sum(a => a.Valor)
                          };

            var verificaFornecedor = porFornecedor.ToDictionary(a => a.IdFornecedor);
            var verificaCnpj = porCnpj.ToDictionary(a => a.RaizDoCnpj);

            foreach (var conta in relatorio.Itens)
            {
                // A CNPJ-root match wins over a supplier-id match. For example, advances of 100
                // for supplier 1 and 50 for supplier 2 that share a root give 150 to items of
                // either supplier. Items that match neither keep their current value.
                if (conta.RaizDoCnpjDoFornecedor != null && verificaCnpj.ContainsKey(conta.RaizDoCnpjDoFornecedor))
                    conta.SaldoDeAdiantamentos = verificaCnpj[conta.RaizDoCnpjDoFornecedor].Valor;
                else if (verificaFornecedor.ContainsKey(conta.IdFornecedor))
                    conta.SaldoDeAdiantamentos = verificaFornecedor[conta.IdFornecedor].Valor;
            }
        }

        private void carregaCategorias()
        {
            foreach (var conta in relatorio.Itens)
            {
                // The supplier is looked up once per item, so repeated suppliers are queried
                // repeatedly.
                var clienteFornecedor = repositorio.ClientesFornecedores.Consulta(conta.IdFornecedor);

                if (clienteFornecedor == null || clienteFornecedor.Categorias == null)
                    continue;

                // Gives the entity this reader's repository when it has none of its own.
                clienteFornecedor.Repositorio = clienteFornecedor.Repositorio ?? repositorio;
                // Category ids become one comma-separated string.
                conta.IdsCategorias = clienteFornecedor.Categorias.Select(c => c.IdCategoria).ToSeparatedString(",");
            }
        }

        private void carregaContasCorrentes(IEnumerable<ContaCorrente> contasCorrentes)
        {
            var verifica = contasCorrentes.ToLookup(c => c.IdFornecedor);

            foreach (var conta in relatorio.Itens)
            {
                // A lookup returns an empty sequence for an unknown key, so FirstOrDefault gives
                // null. When a supplier has several accounts, the one with the highest IdConta is
                // used.
                var contaCorrente = verifica[conta.IdFornecedor].OrderByDescending(c => c.IdConta).FirstOrDefault();

                if (contaCorrente == null)
                    continue;

                conta.IdBanco = contaCorrente.IdBanco;
                conta.CodigoDoBanco = contaCorrente.CodigoBanco;
                conta.NomeDoBanco = contaCorrente.NomeBanco;
            }
        }

        private void carregaSituacaoDeConferenciaDasFolhasDePagamento(IEnumerable<SituacaoDeConferenciaDeFolhaDePagamento> situacoes)
        {
            var verifica = situacoes.ToLookup(s => s.IdContaAPagar);

            foreach (var conta in relatorio.Itens)
            {
                if (conta.Origem != "Folha Pgto")
                    continue;

                if (!verifica.Contains(conta.Id))
                    continue;

                // The item counts as checked only if every payroll record linked to it is checked.
                // Items with no records keep their earlier value.
                conta.IsOrigemConferida = verifica[conta.Id].All(c => c.IsConferida);
            }
        }
    }
}
