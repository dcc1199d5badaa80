/*
 * Lists service orders for a client given by CNPJ within a period. It first validates and resolves
 * the client, then runs carregasOrdens and carregaNotas with its Id and returns the instance field
 * ordens. It also caches two stock item ids read lazily from system parameters through its own
 * repository.
 */
using System;
using System.Collections.Generic;
using DataAccess.Context;
using DataTransfer.DTO;
using DataTransfer.IntegracaoFrotas;
using Infra.Service;

namespace DataAccess.IntegracaoFrotasReader {
    public partial class OrdemDeServicoReader : DataAccess.Reader.BasicReader {
        private List<OrdemDeServicoDTO> ordens;
        private int idItemDeEstoquePecas;
        private int idItemDeEstoqueServicos;
        private readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// Zero marks "not loaded", so a parameter that itself yields 0 is read again on every
        /// access.
        /// </summary>
        public int IdItemDeEstoquePecas {
            get {
                if (idItemDeEstoquePecas == 0) idItemDeEstoquePecas = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS");
                return idItemDeEstoquePecas;
            }
        }

        public int IdItemDeEstoqueServicos {
            get {
                if (idItemDeEstoqueServicos == 0) idItemDeEstoqueServicos = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS");
                return idItemDeEstoqueServicos;
            }
        }

        /// <summary>
        /// The result lives in instance state, so calls on the same reader share and overwrite
        /// ordens. Any failed client check throws before anything is loaded.
        /// </summary>
        public List<OrdemDeServicoDTO> ListaOrdens(string cnpjDoCliente, PeriodoDTO periodo) {
            var cliente = recuperaCliente(cnpjDoCliente);

            carregasOrdens(cliente.Id, periodo);
            carregaNotas(cliente.Id, periodo);

            return ordens;
        }

        /// <summary>
        /// Checks run in a fixed order: CNPJ format, then registration, then the client flag, then
        /// the active flag. The first one that fails throws an Exception with its message.
        /// </summary>
        private Domain.Financeiro.ClienteFornecedorBO recuperaCliente(string cnpjDoCliente) {
            if (!ValidadorDeCnpj.Valida(cnpjDoCliente))
                throw new Exception("O cnpj informado é inválido.");
            var cliente = repositorio.ClientesFornecedores.ConsultaPeloCnpj(cnpjDoCliente);
            if (cliente == null)
                throw new Exception("Cliente não cadastrado.");
            // The reader's repository is assigned only when the client has none. The later checks
            // then run with it in place.
            cliente.Repositorio = cliente.Repositorio ?? repositorio;
            if (!cliente.IsCliente)
                throw new Exception("O cnpj informando pertence a um fornecedor.");
            if (!cliente.Ativo)
                throw new Exception("O cliente está inativo.");
            return cliente;
        }
    }
}
