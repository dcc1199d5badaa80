/*
 * Builds the data needed to e-mail service invoices. It loads the requested invoices through a
 * joined query and rejects the whole batch if none are found, any is cancelled or any lacks a
 * verification code. It then resolves the company, its e-mail template and that template's sending
 * account, and groups the invoices by client into the returned DTO. QueryNotas only builds a
 * deferred LINQ query; ListaNotas filters it by id and runs it once with ToList. The company,
 * template and account all come from the company of the first invoice returned.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public class EnvioDeNotasFiscaisDeServicosPorEmailReader : BasicReader
    {
        /// <summary>
        /// Created once per reader instance and also handed to the company entity when that entity
        /// has no repository of its own.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Consulta notas por id
        /// </summary>
        /// <param name="idsNotas">Ids das notas</param>
        public EnvioDeNotasFiscaisDeServicosPorEmailDTO ListaNotas(IEnumerable<int> idsNotas)
        {
            // The Contains filter is sent to the database as part of the query, and ToList runs it
            // once so the checks below work in memory. Ids with no matching row are simply absent:
            // asking for {1, 2, 3} when only 1 and 3 exist yields two invoices and no error.
            var notas = QueryNotas.Where(n => idsNotas.Contains(n.IdNota)).ToList();

            if (!notas.Any()) throw new Exception("Nenhuma nota encontrada!");

            // One cancelled invoice is enough to reject every invoice in the call.
            if (notas.Any(n => n.DataDoCancelamento.HasValue)) throw new Exception("Operação não permitida para notas canceladas!");

            // A null verification code marks an RPS that has not yet become an invoice.
            if (notas.Any(nota => nota.CodigoDeVerificacao == null)) throw new Exception("Operação não permitida para RPS ainda não convertidos em notas fiscais!");

            // First cannot fail here because the empty case was rejected above.
            var empresa = repositorio.Empresas.ConsultaEmpresa(notas.First().IdEmpresa);

            if (empresa == null) throw new Exception("Empresa não encontrada!");

            // Keeps an existing repository and only fills in this reader's when none is set.
            empresa.Repositorio = empresa.Repositorio ?? repositorio;

            #region Configurações de envio

            // The template is found by a fixed name together with the company id, so each company
            // needs its own template under that name.
            var modeloDeEmail = new ModeloDeEmailReader().ConsultaModelo("Nota fiscal de serviços", empresa.Id);

            // configurações do modelo de e-mail
            if (modeloDeEmail == null) throw new Exception("Modelo de e-mail não encontrado!");

            var contaDeEmail = new ContaDeEmailReader().ConsultaConta(modeloDeEmail.IdConta);

            if (contaDeEmail == null) throw new Exception("Conta de e-mail não encontrada!");

            #endregion Configurações de envio

            // retorna o dto com as notas
            var queryNotas = new EnvioDeNotasFiscaisDeServicosPorEmailDTO
            {
                IdEmpresa = empresa.Id,
                NomeDaEmpresa = empresa.RazaoSocial,
                ModeloDeEmail = modeloDeEmail,
                ContaDeEmail = contaDeEmail,
                Clientes = new List<EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente>()
            };

            // Groups by client id, and groups keep the order in which each client first appears in
            // the list.
            var notasPorClientes = notas.ToLookup(n => n.IdCliente);

            foreach (var n in notasPorClientes)
            {
                // The client's recipients and name are read from the first invoice in the group.
                var notasDoCliente = n.First();

                var cliente = new EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente
                {
                    Destinatarios = notasDoCliente.Destinatarios,
                    IdCliente = notasDoCliente.IdCliente,
                    NomeDoCliente = notasDoCliente.NomeDoCliente,
                    Notas = new List<EnvioDeNotasFiscaisDeServicosPorEmailDTO.Nota>()
                };

                // Added before its invoices are filled in, which works because the DTO holds the
                // same list instance that is filled below.
                queryNotas.Clientes.Add(cliente);

                foreach (var conta in n)
                {
                    var nota = new EnvioDeNotasFiscaisDeServicosPorEmailDTO.Nota
                    {
                        ChaveDeAcesso = conta.ChaveDeAcesso,
                        CnpjDaEmpresa = conta.CnpjDaEmpresa,
                        CodigoDeVerificacao = conta.CodigoDeVerificacao,
                        DataDeEmissao = conta.DataDeEmissao,
                        DataDeVencimento = conta.DataDeVencimento,
                        IdNota = conta.IdNota,
                        LinkNFSe = conta.LinkNFSe,
                        NumeroDaNota = conta.NumeroDaNota,
                        ValorTotalLiquido = conta.ValorTotalLiquido
                    };

                    cliente.Notas.Add(nota);
                }
            }

            return queryNotas;
        }

        #region Queries

        /// <summary>
        /// Consulta para notas emitidas
        /// </summary>
        private IQueryable<Nota> QueryNotas
        {
            // Each read builds a new query. The inner joins drop any invoice whose company or
            // client row is missing, so such an invoice counts as not found.
            get
            {
                var queryNotas =
                    from nota in Db.GetTable<NotaFiscalDeServicosEntity>()
                    join empresa in Db.GetTable<EmpresaEntity>() on nota.IdEmpresa equals empresa.Id
                    join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
                    select new Nota
                    {
                        ChaveDeAcesso = nota.ChaveDeAcesso,
                        CnpjDaEmpresa = empresa.CnpjCpf,
                        CodigoDeVerificacao = nota.CodigoDeVerificacao,
                        DataDeEmissao = nota.DataDeEmissao,
                        DataDoCancelamento = nota.DataDoCancelamento,
                        DataDeVencimento = nota.DataDeVencimento,
                        Destinatarios = cliente.Email,
                        IdCliente = nota.IdCliente,
                        IdEmpresa = nota.IdEmpresa,
                        IdNota = nota.Id,
                        LinkNFSe = nota.LinkNFSe,
                        NomeDoCliente = nota.NomeDoCliente,
                        NumeroDaNota = nota.NumeroDaNota,
                        ValorTotalLiquido = nota.ValorTotalLiquido,
                    };

                return queryNotas;
            }
        }

        #endregion Queries

        #region Classes auxiliares

        /// <summary>
        /// Flat projection of the joined rows, private to this reader.
        /// </summary>
        private class Nota
        {
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string Destinatarios { get; set; }
            public int IdNota { get; set; }
            public int NumeroDaNota { get; set; }
            public DateTime DataDeEmissao { get; set; }
            /// <summary>
            /// Null until the RPS is converted.
            /// </summary>
            public string CodigoDeVerificacao { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string LinkNFSe { get; set; }
            public string CnpjDaEmpresa { get; set; }
            public DateTime? DataDeVencimento { get; set; }
            public decimal ValorTotalLiquido { get; set; }
            public int IdEmpresa { get; set; }
            /// <summary>
            /// Null for invoices that were never cancelled.
            /// </summary>
            public DateTime? DataDoCancelamento { get; set; }
        }

        #endregion Classes auxiliares
    }
}
