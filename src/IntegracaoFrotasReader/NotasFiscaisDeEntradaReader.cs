/*
 * Builds an incoming-invoice report for one customer, identified by CNPJ, over a given period.
 * ListaNotas validates the customer first. It then fills the shared relatorio field step by step:
 * notes, then supplier details, tax retentions and payments, and finally the success message. The
 * supplier and retention steps only walk relatorio.Itens, so they depend on the notes already
 * being loaded. A failed validation throws a plain Exception with a Portuguese message before any
 * report is returned.
 */
using DataAccess.Context;
using DataTransfer.IntegracaoFrotas;
using Domain;
using Domain.Financeiro;
using Infra.Service;
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using DataTransfer.DTO;

namespace DataAccess.IntegracaoFrotasReader
{
    public partial class NotasFiscaisDeEntradaReader : BasicReader
    {
        /// <summary>
        /// Cached parameter values, where zero means the value has not been read yet.
        /// </summary>
        int idItemDeEstoquePecas;
        int idItemDeEstoqueServicos;

        public int IdItemDeEstoquePecas
        {
            get
            {
                // Zero also means "not loaded", so a parameter whose stored value is 0 is read
                // from the repository again on every access.
                if (idItemDeEstoquePecas == 0)
                    idItemDeEstoquePecas = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS");
                return idItemDeEstoquePecas;
            }
        }

        public int IdItemDeEstoqueServicos
        {
            get
            {
                if (idItemDeEstoqueServicos == 0)
                    idItemDeEstoqueServicos = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS");
                return idItemDeEstoqueServicos;
            }
        }

        /// <summary>
        /// Each reader instance has one repository and one report object. Every loading step writes
        /// into the same relatorio, and ListaNotas returns that object by reference.
        /// </summary>
        readonly Repositorio repositorio = new Repositorio();
        readonly NotasFiscaisDeEntradaDTO relatorio = new NotasFiscaisDeEntradaDTO();

        public NotasFiscaisDeEntradaDTO ListaNotas(string cnpjDoCliente, PeriodoDTO periodo)
        {

            ClienteFornecedorBO cliente = recuperaCliente(cnpjDoCliente);

            carregasNotas(cliente.Id, periodo);

            carregaFornecedores();

            carregaRetencoes();

            carregaPagamentos(cliente.Id, periodo);


            relatorio.Mensagem = "Sucesso";
            return relatorio;
        }

        private ClienteFornecedorBO recuperaCliente(string cnpjDoCliente)
        {
            // The checks run in this order: CNPJ format, registration, customer flag, active flag.
            // The first check that fails throws.
            if (!ValidadorDeCnpj.Valida(cnpjDoCliente))
                throw new Exception("O cnpj informado é inválido.");

            ClienteFornecedorBO cliente = repositorio.ClientesFornecedores.ConsultaPeloCnpj(cnpjDoCliente);
            if (cliente == null)
                throw new Exception("Cliente não cadastrado.");

            // Attaches this reader's repository only when the business object has none.
            cliente.Repositorio = cliente.Repositorio ?? repositorio;

            if (!cliente.IsCliente)
                throw new Exception("O cnpj informando pertence a um fornecedor.");

            if (!cliente.Ativo)
                throw new Exception("O cliente está inativo.");

            return cliente;
        }

        private void carregaFornecedores()
        {
            foreach (NotasFiscaisDeEntradaDTO.Item nf in relatorio.Itens)
            {
                // Runs one lookup per report item. If the supplier id is unknown, that item's
                // supplier fields stay as they were.
                ClienteFornecedorBO fornecedor = repositorio.ClientesFornecedores.Consulta(nf.Fornecedor.Id);
                if (fornecedor == null)
                    continue;
                fornecedor.Repositorio = fornecedor.Repositorio ?? repositorio;

                nf.Fornecedor.Cnpj = fornecedor.Cnpj;
                nf.Fornecedor.InscricaoEstadual = fornecedor.InscricaoEstadual;
                nf.Fornecedor.InscricaoMunicipal = fornecedor.InscricaoMunicipal;
                nf.Fornecedor.Municipio = fornecedor.Municipio.Nome;
                nf.Fornecedor.Nome = fornecedor.Nome;
            }
        }

        private void carregaRetencoes()
        {
            // Reads every retention row, keeping three columns, and groups the rows in memory by
            // note id instead of querying once per note.
            var retencoes = Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>();
            var query = retencoes.Select(retencao => new
            {
                retencao.IdNota,
                retencao.NomeDoImposto,
                retencao.Valor
            });

            var queryLookup = query.ToLookup(r => r.IdNota);


            foreach (NotasFiscaisDeEntradaDTO.Item nf in relatorio.Itens)
            {
                // A lookup returns an empty sequence for a missing key, so notes without
                // retentions are skipped rather than causing an error.
                var retencoesDaNota = queryLookup[nf.NF.Id];

                if (!retencoesDaNota.Any())
                    continue;


                foreach (var retencao in retencoesDaNota)
                {
                    // Tax names not listed here are ignored. If a note has two rows for the same
                    // tax, the later value overwrites the earlier one instead of being added to
                    // it.
                    switch (retencao.NomeDoImposto)
                    {
                        case "INSS": nf.Retencoes.Inss = retencao.Valor; break;
                        case "ISS": nf.Retencoes.Iss = retencao.Valor; break;
                        case "IRPJ": nf.Retencoes.Irrf = retencao.Valor; break;
                        case "CSLL": nf.Retencoes.Csll = retencao.Valor; break;
                        case "PIS": nf.Retencoes.Pis = retencao.Valor; break;
                        case "COFINS": nf.Retencoes.Cofins = retencao.Valor; break;
                    }
                }

            }



        }
    }
}
