/*
 * Sums a supplier's advance balances for one company and sorts them into three buckets. It first
 * loads the supplier, failing if it is missing, and then its advance account. If there is no
 * advance account, it falls back to a parametrized ledger account whose id is cached on the
 * instance. It then reads nonzero balances from a view, limited to permitted companies, for either
 * the supplier's id or its RaizDoCnpj. The buckets are: this supplier in this company, other
 * holders with the same root in this company, and everything else.
 */
namespace DataAccess.Reader
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using DataAccess.Context;
    using DataAccess.DBView;
    using Domain.ContabilidadeGerencial;
    using Domain.Financeiro;
    using DataTransfer.DTO;

    public class SumarioDeAdiantamentosAFornecedorReader : BasicReader
    {
        /// <summary>
        /// Null until IdContaContabilDeAdiantamentos is first read, then reused for the lifetime of
        /// this reader instance.
        /// </summary>
        private int? idContaContabilDeAdiantamentos;
        private readonly Repositorio repositorio = new Repositorio();

        private int IdContaContabilDeAdiantamentos
        {
            get
            {
                if(this.idContaContabilDeAdiantamentos != null)
                    return this.idContaContabilDeAdiantamentos.Value;
                
                // Reached only while the cache is empty. If the parameter is missing, this throws,
                // so a supplier without an advance account fails here.
                var contaContabilDeAdiantamentos = this.repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES");
                if(contaContabilDeAdiantamentos == null)
                    throw new Exception("Conta contábil de adiantamentos não encontrada!");
                
                this.idContaContabilDeAdiantamentos = contaContabilDeAdiantamentos.Id;
                return this.idContaContabilDeAdiantamentos.Value;
            }
        }
        
        public SumarioDeAdiantamentosAFornecedorDTO ConsultaSumario(int idEmpresa, int idFornecedor)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var fornecedor = this.repositorio.ClientesFornecedores.Consulta(idFornecedor);
            if (fornecedor == null)
                throw new Exception("Fornecedor não encontrado!");
            fornecedor.Repositorio = fornecedor.Repositorio ?? this.repositorio;
	        var contaDeAdiantamento = this.repositorio.ContasDeAdiantamento.Consulta(idEmpresa, idFornecedor);

            var dto = new SumarioDeAdiantamentosAFornecedorDTO
                      {
                          IdContaContabil = contaDeAdiantamento == null ? this.IdContaContabilDeAdiantamentos : contaDeAdiantamento.IdContaContabil,
                          IdContaDeAdiantamento = contaDeAdiantamento == null ? 0 : contaDeAdiantamento.Id,
                          IdEmpresa = idEmpresa,
                          IdFornecedor = idFornecedor,
                          AdiantamentosAOutrosCnpjs = new List<SumarioDeAdiantamentosAFornecedorDTO.Item>(),
                          AdiantamentosDeOutrasEmpresas = new List<SumarioDeAdiantamentosAFornecedorDTO.Item>()
                      };

		    var adiantamentos = this.Db.GetTable<SaldoDeAdiantamentosPorFornecedorDBView>()
								       .Where(adiantamento => 
								       		idsEmpresas.Contains(adiantamento.IdEmpresa)
								       		&& (adiantamento.IdTitular == idFornecedor || adiantamento.RaizDoCnpj == fornecedor.RaizDoCnpj)
								       		&& adiantamento.Valor != 0
								       )
			                           .Select(
			                                   adiantamento => new SumarioDeAdiantamentosAFornecedorDTO.Item
			                                   				{
				                                                  IdContaDeAdiantamento = adiantamento.IdContaDeAdiantamento, 
				                                                  IdEmpresa = adiantamento.IdEmpresa, 
				                                                  IdFornecedor = adiantamento.IdTitular,
				                                                  RaizDoCnpj = adiantamento.RaizDoCnpj,
				                                                  Valor = -1 * adiantamento.Valor
			                                   				}
		                                   	);

            var listaAdiantamentos = adiantamentos.ToList();

		    foreach (var adiantamento in listaAdiantamentos)
		    {
			    // The order of the checks decides the bucket. This supplier in this company adds
			    // to the direct total only, with no list entry, even though it shares the root.
			    // Every row from another company goes to the last bucket, including this
			    // supplier's own rows.
			    if(adiantamento.IdEmpresa == dto.IdEmpresa && adiantamento.IdFornecedor == dto.IdFornecedor)
				    dto.ValorAdiantamentosAoFornecedor += adiantamento.Valor;
			    else if(adiantamento.IdEmpresa == dto.IdEmpresa && adiantamento.RaizDoCnpj == fornecedor.RaizDoCnpj)
			    {
				    dto.ValorAdiantamentosAOutrosCnpjs += adiantamento.Valor;
				    dto.AdiantamentosAOutrosCnpjs.Add(adiantamento);
			    }
			    else
			    {
				    dto.ValorAdiantamentosDeOutrasEmpresas += adiantamento.Valor;
				    dto.AdiantamentosDeOutrasEmpresas.Add(adiantamento);
			    }
		    }
		    
            return dto;
        }
    }
}
