/*
 * Builds the list of purchase order items that can be linked for a supplier, optionally narrowed
 * to one stock item and one company. A system parameter decides whether other suppliers sharing
 * the supplier's CNPJ root are included. The company filter is the list of permitted company ids,
 * reduced to the requested company when one is given. Both id lists go to recuperaItens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataTransfer.Proxy;
using DataTransfer.DTO;
using DataAccess.Repository;
using Domain;
using Domain.Financeiro;
using Domain.interfaces;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class ItensDeOrdensDeCompraAVincularReader: BasicReader
    {
        /// <summary>
        /// Each reader instance creates its own repository, which is used for the parameter read
        /// and the supplier lookups.
        /// </summary>
        private readonly IRepositorio repositorio = new DataAccess.Context.Repositorio();

        public bool IsPermitirVinculacaoDeOCpelaRaizDoCnpj
        {
            get
            {
                // The parameter is read on every access rather than cached, and Lista reads it
                // once per call.
                return repositorio.ParametrosDeSistema.ValorDeParametroAsBool("PERMITIR_VINCULACAO_DE_OC_PELA_RAIZ_DO_CNPJ");
            }
        }

        public ItensDeOrdensDeCompraAVincularDTO Lista(int idFornecedor, int? idItemDeEstoque, int? idEmpresa)
        {
            ItensDeOrdensDeCompraAVincularDTO retorno = new ItensDeOrdensDeCompraAVincularDTO();

            List<int> listaDeIdFornecedorAConsiderar;

            if(IsPermitirVinculacaoDeOCpelaRaizDoCnpj)
                listaDeIdFornecedorAConsiderar = carregaListaDeFornecedoresComMesmaRaizDeCnpj(idFornecedor);
            else
                listaDeIdFornecedorAConsiderar = new List<int>() { idFornecedor };

            // If idEmpresa is not among the permitted ids, the sequence is empty.
            IEnumerable<int> listaDeIdDeEmpresasPermitidas = idEmpresa != null ? new EmpresaRepository().ListaIdsDasEmpresasPermitidas().Where(e => e == idEmpresa.Value) : new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            retorno.Itens = recuperaItens(listaDeIdDeEmpresasPermitidas, listaDeIdFornecedorAConsiderar, idItemDeEstoque).ToList();

            return retorno;
        }

        private List<int> carregaListaDeFornecedoresComMesmaRaizDeCnpj(int idFornecedor)
        {
            ClienteFornecedorBO fornecedor = repositorio.ClientesFornecedores.Consulta(idFornecedor);

            // This exception can occur only when the root-matching parameter is on, because this
            // method is called only in that case.
            if (fornecedor == null)
                throw new Exception("Fornecedor não encontrado!");

            // The supplier object is given this reader's repository when it has none.
            fornecedor.Repositorio = fornecedor.Repositorio ?? repositorio;
            
            //Retirar o CNPJ genérico "00000000000000" (empresas sem CNPJ, normalmente Transportadoras sem CNPJ)!!
            if (!fornecedor.Juridica || fornecedor.Cnpj == "00000000000000")
                return new List<int>() { fornecedor.Id } ;

            // Suppliers whose root differs are dropped. The given supplier's own id appears in the
            // result only if it is in this list.
            List<ClienteFornecedorBO> listaF = repositorio.ClientesFornecedores.ListaFornecedoresComCnpj();

            return listaF.Where(f => f.RaizDoCnpj == fornecedor.RaizDoCnpj).Select(f => f.Id).ToList();
        }
    }
}
