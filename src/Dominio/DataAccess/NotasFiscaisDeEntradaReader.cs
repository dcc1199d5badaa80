/*
 * Loads entry invoice notes as flat item rows from QueryItens and filters them by the caller's
 * criteria and by the companies and storage locations the repository reports as permitted. The
 * results are folded into one NotasFiscaisDeEntradaDTO. Each public ListaNotas variant builds a
 * filtered item sequence and passes it to carregaNotas, which groups rows by note id and appends
 * one Nota per group to the notas field. The variant then fills the storage location dictionary,
 * calls Normaliza and returns that same field. Because notas lives as long as the reader, repeated
 * calls on one instance keep adding to the same list.
 */
using DataTransfer.DTO;
using System.Linq;
using DataAccess.Context;
using System;
using System.Collections.Generic;
using Domain.Financeiro;
using Domain.interfaces;
using System.Data.Linq;
using Constants;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeEntradaReader: BasicReader
    {
        /// <summary>
        /// Keeps an item when its company is permitted, its storage location is permitted or null,
        /// and its payable status matches a selected flag. An item counts as posted to payables
        /// when ValorContasAPagar &gt;= ValorLiquido. With ValorLiquido 100 and ValorContasAPagar
        /// 60, the item survives only if naoLancadasEmContasAPagar is true. With both flags false
        /// nothing is returned; with both true the status does not filter.
        /// </summary>
        public NotasFiscaisDeEntradaDTO ListaNotas(DateTime? dataDeEntradaInicial, DateTime? dataDeEntradaFinal,
                                                   bool lancadasEmContasAPagar, bool naoLancadasEmContasAPagar)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var idsLocaisDeArmazenagem = new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();
            var itens = QueryItens.Where(item => idsEmpresas.Contains(item.IdEmpresa) &&
                                                 (item.IdLocalDeArmazenagem == null || idsLocaisDeArmazenagem.Contains(item.IdLocalDeArmazenagem.Value)) &&
                                                 ((lancadasEmContasAPagar && item.ValorContasAPagar >= item.ValorLiquido) ||
                                                  (naoLancadasEmContasAPagar && item.ValorContasAPagar < item.ValorLiquido)));


            // A null bound leaves that side of the period open. Both bounds are inclusive, so an
            // item whose DataDeEntrada equals the final value, time included, is kept.
            if (dataDeEntradaInicial != null) itens = itens.Where(n => n.DataDeEntrada >= dataDeEntradaInicial.Value);
            if (dataDeEntradaFinal != null) itens = itens.Where(n => n.DataDeEntrada <= dataDeEntradaFinal.Value);

            

            // Filtering is per item and grouping happens afterwards. A note whose items differ in
            // location or payable values keeps only its matching items, and only those feed the
            // location, order and pedido lists built for it.
            carregaNotas(itens);
            var locaisDeArmazenagem = repositorio.LocaisDeArmazenagem.ListaLocais().Select(l => new NotasFiscaisDeEntradaDTO.LocalDeArmazenagem { Id = l.Id, Nome = l.Nome });
            // Covers every location from ListaLocais, not only those on the returned notes;
            // ToDictionary throws if two locations share an Id.
            notas.LocaisDeArmazenagem = locaisDeArmazenagem.ToDictionary(l => l.Id);
            notas.Normaliza();
            return notas;
        }

        /// <summary>
        /// One row per note item. carregaNotas treats header fields as equal across a note's rows
        /// and reads them from the first row, aggregating only location, order and pedido values.
        /// </summary>
        class ItemDeNota
        {
            public int IdNota { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public DateTime DataDeEntrada { get; set; }
            public DateTime? DataDeVencimento { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorLiquido { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            /// <summary>
            /// Compared with ValorLiquido to decide whether a note counts as posted to payables in
            /// the first ListaNotas overload.
            /// </summary>
            public decimal ValorContasAPagar { get; set; }
            public decimal SaldoAIntegrarComFinanceiro { get; set; }
            public string Tag1 { get; set; }
            /// <summary>
            /// Zero means no purchase order, and carregaNotas leaves such rows out of
            /// NumerosDasOrdensDeCompra.
            /// </summary>
            public int IdOrdemDeCompra { get; set; }
            public string NumeroDoPedido { get; set; }
            public int IdTipoDeEntrada { get; set; }
            public int? IdCliente { get; set; }
            public int? IdInscricaoEstadual { get; set; }
            public string CodigoDocumentoFiscalIcms { get; set; }
            public int? ModalidadeFrete {get; set;}
            public decimal? ValorTotalLiquidoFrete {get; set;}
            public int? IdConhecimentoDeTransporte {get; set;}
            public string ChaveDeAcesso { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public int? IdMDFe { get; set; }
            /// <summary>
            /// Copied into MunicipioDoFornecedor.Id, while Nota.IdMunicipioDoFornecedor comes from
            /// the supplier record, so the two can differ.
            /// </summary>
            public int IdMunicipioDoFornecedor { get; set; }
        }

        /// <summary>
        /// Applies the permission filters and then at most one content filter chosen by
        /// argumentos.Campo. A Campo matching none of the five constants returns every permitted
        /// note.
        /// </summary>
        public NotasFiscaisDeEntradaDTO ListaNotas(ArgumentosParaBuscaDTO argumentos)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var idsLocaisDeArmazenagem = new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();
            var itens = QueryItens.Where(item => idsEmpresas.Contains(item.IdEmpresa) &&
                                                 (item.IdLocalDeArmazenagem == null || idsLocaisDeArmazenagem.Contains(item.IdLocalDeArmazenagem.Value)));
            
            // Precondition: Conteudo must yield an int, since reading Value of an empty
            // ConteudoAsNullableInt throws InvalidOperationException.
            if (argumentos.Campo == Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.NumeroDaNotaFiscal)
                itens = itens.Where(n => n.NumeroNotaFiscal == argumentos.ConteudoAsNullableInt.Value);
            
            // Compares NumeroDoPedido with Conteudo for equality, with no partial match as in the
            // supplier searches below.
            if (argumentos.Campo == Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.NumeroDaOS)
                itens = itens.Where(n => n.NumeroDoPedido == argumentos.Conteudo);
            
            if (argumentos.Campo == Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.NomeDoFornecedor)
            {
                // Supplier ids are resolved first, by a substring match of the upper-cased Nome or
                // NomeFantasia against ConteudoEmMaiusculas. The item filter then keeps rows whose
                // IdFornecedor is in that list, so an empty list yields no notes.
                var idsFornecedores = new ClienteFornecedorReader().ListaFornecedores().
					Where(f => f.Nome.ToUpper().Contains(argumentos.ConteudoEmMaiusculas) || f.NomeFantasia.ToUpper().Contains(argumentos.ConteudoEmMaiusculas)).
					Select(f => f.Id).ToList();
                itens = itens.Where(n => idsFornecedores.Contains(n.IdFornecedor));
            }
            
            if (argumentos.Campo == Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.CNPJDoFornecedor)
            {
                // Strips CNPJ punctuation before a substring match: "12.345/0001-6" becomes
                // "1234500016", which also finds any Cnpj that merely contains it.
                var conteudoSemFormatacao = argumentos.Conteudo.Replace(".", "").Replace("/", "").Replace("-", "").Trim();
                var idsFornecedores = new ClienteFornecedorReader().ListaFornecedores().
					Where(f => f.Cnpj.Contains(conteudoSemFormatacao)).
					Select(f => f.Id).ToList();
                itens = itens.Where(n => idsFornecedores.Contains(n.IdFornecedor));
            }
            
            if (argumentos.Campo == Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.CPFDoFornecedor)
            {
                // Only dots and hyphens are stripped here, so "123.456-7" becomes "1234567".
                var conteudoSemFormatacao = argumentos.Conteudo.Replace(".", "").Replace("-", "").Trim();
                var idsFornecedores = new ClienteFornecedorReader().ListaFornecedores().
					Where(f => f.Cpf.Contains(conteudoSemFormatacao)).
					Select(f => f.Id).ToList();
                itens = itens.Where(n => idsFornecedores.Contains(n.IdFornecedor));
            }
            
            carregaNotas(itens);
            var locaisDeArmazenagem = repositorio.LocaisDeArmazenagem.ListaLocais().Select(l => new NotasFiscaisDeEntradaDTO.LocalDeArmazenagem { Id = l.Id, Nome = l.Nome });
            notas.LocaisDeArmazenagem = locaisDeArmazenagem.ToDictionary(l => l.Id);
            notas.Normaliza();
            return notas;
        }

        public NotasFiscaisDeEntradaDTO ListaNotas(FiltroDeNotasFiscaisDeEntradaDTO filtro)
        {
            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // Requested companies are intersected with the permitted ones, so ids outside
            // permission are dropped without notice; if none remain, no item passes.
            var idsEmpresas = filtro.IsFiltrarEmpresas ? filtro.IdsEmpresas.Intersect(idsEmpresasPermitidas).ToList() : idsEmpresasPermitidas.ToList();
            var idsLocaisDeArmazenagem = new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();
            // Both period ends are inclusive, and an empty IdsFornecedores list turns the supplier
            // filter off rather than excluding everything.
            var itens = QueryItens.Where(item => item.DataDeEntrada >= filtro.Periodo.DataInicial && item.DataDeEntrada <= filtro.Periodo.DataFinal && idsEmpresas.Contains(item.IdEmpresa) &&
                                                                       (item.IdLocalDeArmazenagem == null || idsLocaisDeArmazenagem.Contains(item.IdLocalDeArmazenagem.Value)) &&
                                                                       (!filtro.IdsFornecedores.Any() ||
                                                                         filtro.IdsFornecedores.Contains(item.IdFornecedor)));


            carregaNotas(itens);
            var locais = repositorio.LocaisDeArmazenagem.ListaLocais().Select(l => new NotasFiscaisDeEntradaDTO.LocalDeArmazenagem { Id = l.Id, Nome = l.Nome });
            notas.LocaisDeArmazenagem = locais.ToDictionary(l => l.Id);
            notas.Normaliza();
            return notas;
        }

        /// <summary>
        /// Filters by state registration id and inclusive period and checks company permission
        /// only. Unlike the other ListaNotas overloads, it does not check storage locations.
        /// </summary>
        public NotasFiscaisDeEntradaDTO ListaNotas(int idInscricaoEstadual, PeriodoDTO periodo)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var itens = QueryItens.Where(item => item.DataDeEntrada >= periodo.DataInicial && item.DataDeEntrada <= periodo.DataFinal && idsEmpresas.Contains(item.IdEmpresa) &&
                                                                       item.IdInscricaoEstadual == idInscricaoEstadual);

            carregaNotas(itens);
            var locais = repositorio.LocaisDeArmazenagem.ListaLocais().Select(l => new NotasFiscaisDeEntradaDTO.LocalDeArmazenagem { Id = l.Id, Nome = l.Nome });
            notas.LocaisDeArmazenagem = locais.ToDictionary(l => l.Id);
            notas.Normaliza();
            return notas;
        }
        
        /// <summary>
        /// Applies no permission check. It takes the company id as given and keeps only items with
        /// a ChaveDeAcesso within the inclusive period.
        /// </summary>
        public NotasFiscaisDeEntradaDTO ListaNotasPorEmpresaEPeriodo(int idEmpresa, PeriodoDTO periodo)
        {
            var itens = QueryItens.Where(item => item.DataDeEntrada >= periodo.DataInicial && item.DataDeEntrada <= periodo.DataFinal &&
                                                                       item.ChaveDeAcesso != null && item.IdEmpresa == idEmpresa);
            
            carregaNotas(itens);
            var locais = repositorio.LocaisDeArmazenagem.ListaLocais().Select(l => new NotasFiscaisDeEntradaDTO.LocalDeArmazenagem { Id = l.Id, Nome = l.Nome });
            notas.LocaisDeArmazenagem = locais.ToDictionary(l => l.Id);
            notas.Normaliza();
            return notas;
        }

        /// <summary>
        /// Each reader builds its own Repositorio, which serves permissions, lookups and any
        /// supplier that has none.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Every ListaNotas call appends to this list, overwrites LocaisDeArmazenagem and returns
        /// this same instance.
        /// </summary>
        private readonly NotasFiscaisDeEntradaDTO notas = new NotasFiscaisDeEntradaDTO { Notas = new List<NotasFiscaisDeEntradaDTO.Nota>() };

        /// <summary>
        /// Turns the filtered rows into Nota objects, one per distinct IdNota in first-appearance
        /// order, and appends them to notas.
        /// </summary>
        private void carregaNotas(IEnumerable<ItemDeNota> queryItens)
        {
            // Materializes the sequence once, so the filter runs a single time before the grouping
            // and the per-note lookups.
            var itens = queryItens.ToList();
            var notasAgrupadas = itens.ToLookup(i => i.IdNota);

            // Set up once before the loop, which calls InscricoesEstaduais.Consulta for each note
            // that has an inscrição id.
            repositorio.InscricoesEstaduais.CriaPool();
            
            foreach (var notaAgrupada in notasAgrupadas)
            {
                // Header values come from the group's first row; the other rows only feed the
                // location, order and pedido lists.
                var data = notaAgrupada.First();
                // Each note triggers its own company, supplier, client and business unit lookups.
                var empresa = repositorio.Empresas.ConsultaEmpresa(data.IdEmpresa);
                var fornecedor = repositorio.ClientesFornecedores.Consulta(data.IdFornecedor);
                // The supplier is dereferenced here, so Consulta must return a record for every
                // IdFornecedor. A supplier without a repository receives this reader's before its
                // Municipio and Estado are read below.
                fornecedor.Repositorio = fornecedor.Repositorio ?? repositorio;

                // Client and unit are looked up only when their ids are set; otherwise they stay
                // null.
                var cliente = data.IdCliente != null ? repositorio.ClientesFornecedores.Consulta(data.IdCliente.Value) : null;
                var unidade = data.IdUnidadeDeNegocio != null ? repositorio.UnidadesDeNegocio.ConsultaUnidade(data.IdUnidadeDeNegocio.Value) : null;

                // Empresa, Fornecedor and MunicipioDoFornecedor are always created, with null
                // names when lookups return nothing. InscricaoEstadual, UnidadeDeNegocio and
                // Cliente exist only when their ids are set. The lists drop nulls and zero order
                // ids and remove duplicates, so order ids 5, 0, 5 across three rows give [5].
                // IdEstado and IdMunicipioDoFornecedor fall back to 0 when supplier data lacks
                // them.
                var notaFiscal = new NotasFiscaisDeEntradaDTO.Nota
                {
                    ChaveDeAcesso = data.ChaveDeAcesso,
                    CodigoDocumentoFiscalIcms = data.CodigoDocumentoFiscalIcms,
                    DataDeEmissao = data.DataDeEmissao,
                    DataDeEntrada = data.DataDeEntrada,
                    DataDeVencimento = data.DataDeVencimento,
                    Id = data.IdNota,
                    IdCliente = data.IdCliente,
                    IdConhecimentoDeTransporte = data.IdConhecimentoDeTransporte,
                    IdEmpresa = data.IdEmpresa,
                    IdFornecedor = data.IdFornecedor,
                    IdInscricaoEstadual = data.IdInscricaoEstadual,
                    IdMunicipioDoFornecedor = fornecedor?.IdMunicipio ?? 0,
                    IdsLocaisDeArmazenagem = notaAgrupada.Where(i => i.IdLocalDeArmazenagem != null).Select(i => i.IdLocalDeArmazenagem.Value).Distinct().ToList(),
                    IdTipoDeEntrada = data.IdTipoDeEntrada,
                    IdUnidadeDeNegocio = data.IdUnidadeDeNegocio,
                    InscricaoEstadual = data.IdInscricaoEstadual != null ? new NotasFiscaisDeEntradaDTO.InscricaoEstadual
                    {
                        Id = data.IdInscricaoEstadual.Value,
                        Numero = repositorio.InscricoesEstaduais.Consulta(data.IdInscricaoEstadual.Value)?.Numero
                    }
                    : null,
                    ModalidadeFrete = data.ModalidadeFrete,
                    MunicipioDoFornecedor = new NotasFiscaisDeEntradaDTO.Municipio
                    {
                        CodigoIbge = fornecedor?.Municipio?.CodigoIBGE,
                        Id = data.IdMunicipioDoFornecedor,
                        IdEstado = fornecedor?.Municipio?.IdEstado ?? 0,
                        Nome = fornecedor?.Municipio?.Nome,
                        SiglaDoEstado = fornecedor?.Municipio?.Estado?.Sigla
                    },
                    NumeroNotaFiscal = data.NumeroNotaFiscal,
                    NumerosDasOrdensDeCompra = notaAgrupada.Where(i => i.IdOrdemDeCompra != 0).Select(i => i.IdOrdemDeCompra).Distinct().ToList(),
                    NumerosDosPedidos = notaAgrupada.Where(i => i.NumeroDoPedido != null).Select(i => i.NumeroDoPedido).Distinct().ToList(),
                    SerieNotaFiscal = data.SerieNotaFiscal,
                    Tag1 = data.Tag1,

                    UnidadeDeNegocio = data.IdUnidadeDeNegocio != null ? new NotasFiscaisDeEntradaDTO.UnidadeDeNegocio
                    {
                        Id = data.IdUnidadeDeNegocio.Value,
                        Nome = unidade?.Nome,
                    }
                    : null,
                    ValorBruto = data.ValorBruto,
                    ValorContasAPagar = data.ValorContasAPagar,
                    ValorLiquido = data.ValorLiquido,
                    ValorTotalLiquidoFrete = data.ValorTotalLiquidoFrete,

                    Cliente = data.IdCliente != null ? new NotasFiscaisDeEntradaDTO.Cliente
                    {
                        Id = data.IdCliente.Value,
                        Nome = cliente?.NomeFantasia
                    }
                    : null,


                    Empresa = new NotasFiscaisDeEntradaDTO.Empresa
                    {
                        Id = data.IdEmpresa,
                        Nome = empresa?.Nome
                    },

                    Fornecedor = new NotasFiscaisDeEntradaDTO.Fornecedor
                    {
                        Cnpj = fornecedor?.Cnpj,
                        Cpf = fornecedor?.Cpf,
                        Id = data.IdFornecedor,
                        Nome = fornecedor?.Nome,
                        NomeFantasia = fornecedor?.NomeFantasia,
                        NumeraDaInscricaoEstadual = fornecedor?.InscricaoEstadual
                    },
                };

                // Appends to the shared list, so notes from an earlier call on the same reader
                // stay ahead of these.
                notas.Notas.Add(notaFiscal);
            }
        }
    }
}
