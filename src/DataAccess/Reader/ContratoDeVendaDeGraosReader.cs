/*
 * Builds deferred LINQ queries over grain-sale contract tables and views, and projects their rows
 * into the nested DTO shapes. Consulta puts a full contract together by running each child query
 * filtered by the contract id. Each query runs in its own round trip when ToList or FirstOrDefault
 * is called. A per-instance, lazily cached permission check decides whether linked purchases and
 * the retention and freight totals are loaded. The list methods filter QueryContratosProxy by
 * company, client, crop year, stock item or situation, and some of them also keep only the
 * companies the session allows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DataAccess.Entity;
using DataAccess.DBView;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain;
using Domain.interfaces;
using Infra;
using System.Linq.Expressions;
using DataAccess.Context;
using Domain.Vendas;
using Domain.Administracao;
using Domain.Financeiro;
using Domain.Compras;

namespace DataAccess.Reader
{
  public partial class ContratoDeVendaDeGraosReader : BasicReader
  {
    /// <summary>
    /// One repository per reader instance. It serves the session user, permissions, permitted
    /// companies, invoices, transport documents and clients.
    /// </summary>
    private readonly IRepositorio repositorio = new Repositorio();

    /// <summary>
    /// Stays null until the first read of IsComprasVinculadasVisivel. After that it keeps its
    /// answer for the life of this reader, even if the session or the permissions change.
    /// </summary>
    private bool? isComprasVinculadasVisivel;
    private bool IsComprasVinculadasVisivel
    {
      get
      {
        // Once cached, later reads make no repository calls.
        if (isComprasVinculadasVisivel.HasValue) return isComprasVinculadasVisivel.Value;
        UsuarioBO usuario = repositorio.Usuarios.ConsultaUsuarioDaSessao();
        // Visible only when a permission record with id 1052 exists for the session user's
        // profile. A null result caches false.
        isComprasVinculadasVisivel = repositorio.PermissoesPorFuncionalidade.ConsultaPermissao(usuario.IdPerfil, 1052) != null;
        return isComprasVinculadasVisivel.Value;
      }
    }

    /// <summary>
    /// Unordered and unfiltered, so callers add their own filter and order before the query runs.
    /// Consulta orders by DataInicial.
    /// </summary>
    public IQueryable<ContratoDeVendaDeGraosDTO.Entrega> QueryEntregas
    {
      get
      {
        IQueryable<ContratoDeVendaDeGraosDTO.Entrega> entregas = from entrega in Db.GetTable<EntregaDeContratoDeVendaDeGraosEntity>()
                                                                 select new ContratoDeVendaDeGraosDTO.Entrega
                                                                 {
                                                                   DataFinal = entrega.DataFinal,
                                                                   DataInicial = entrega.DataInicial,
                                                                   Id = entrega.Id,
                                                                   IdContratoDeVenda = entrega.IdContratoDeVenda,
                                                                   Quantidade = entrega.Quantidade,
                                                                   TimeStamp = entrega.TimeStamp
                                                                 };
        return entregas;
      }
    }

    /// <summary>
    /// Unordered, like QueryEntregas. Consulta filters by contract and orders by Data.
    /// </summary>
    public IQueryable<ContratoDeVendaDeGraosDTO.Parcela> QueryParcelas
    {
      get
      {
        IQueryable<ContratoDeVendaDeGraosDTO.Parcela> parcelas = from parcela in Db.GetTable<VencimentoDeContratoDeVendaDeGraosEntity>()
                                                                 select new ContratoDeVendaDeGraosDTO.Parcela
                                                                 {
                                                                   Data = parcela.Data,
                                                                   Id = parcela.Id,
                                                                   IdContratoDeVenda = parcela.IdContratoDeVenda,
                                                                   Quantidade = parcela.Quantidade,
                                                                   TimeStamp = parcela.TimeStamp,
                                                                   ValorEstimado = parcela.ValorEstimado
                                                                 };
        return parcelas;
      }
    }

    /// <summary>
    /// Keeps only files tagged with the grain-sale-contract origin and a non-null IdOrigem. The
    /// inner join drops any file whose IdUsuario has no matching user row. Ordering by Id after
    /// ArquivadoEm gives a fixed order when two files share the same timestamp.
    /// </summary>
    public IQueryable<ContratoDeVendaDeGraosDTO.Anexo> QueryAnexos =>
      from arquivo in Db.GetTable<ArquivoEntity>()
      join usuario in Db.GetTable<UsuarioEntity>() on arquivo.IdUsuario equals usuario.Id
      where arquivo.Origem == "Contrato de Venda de Grãos" &&
            arquivo.IdOrigem != null
      orderby arquivo.ArquivadoEm, arquivo.Id
      select new ContratoDeVendaDeGraosDTO.Anexo
      {
        ArquivadoEm = arquivo.ArquivadoEm,
        NomeDoUsuario = usuario.Nome,
        Extensao = arquivo.Extensao,
        Id = arquivo.Id,
        IdOrigem = arquivo.IdOrigem,
        Nome = arquivo.Nome,
        Tamanho = arquivo.Tamanho
      };

    public IQueryable<ContratoDeVendaDeGraosDTO.Recebimento> QueryRecebimentos
    {
      get
      {
        // The order by Data is applied before projection, so a Where added by a caller keeps rows
        // in date order.
        IQueryable<ContratoDeVendaDeGraosDTO.Recebimento> recebimentos = from recebimento in Db.GetTable<RecebimentoDeContratoDeVendaDBView>().OrderBy(recebimento => recebimento.Data)
                                                                         select new ContratoDeVendaDeGraosDTO.Recebimento
                                                                         {
                                                                           Data = recebimento.Data,
                                                                           IdContrato = recebimento.IdContrato,
                                                                           NomeDaContaCorrente = recebimento.NomeDaContaCorrente,
                                                                           Origem = recebimento.Origem,
                                                                           Valor = recebimento.Valor
                                                                         };
        return recebimentos;
      }
    }

    public IQueryable<ContratoDeVendaDeGraosDTO.EntregaRealizada> QueryEntregasRealizadas
    {
      get
      {
        IQueryable<ContratoDeVendaDeGraosDTO.EntregaRealizada> recebimentos =
          from entrega in Db.GetTable<EntregaRealizadaDeContratoDBView>().OrderBy(entrega => entrega.Data)
                                                                         .ThenBy(entrega => entrega.NumeroDoDocumento)
          select new ContratoDeVendaDeGraosDTO.EntregaRealizada
          {
            Data = entrega.Data,
            IdContrato = entrega.IdContrato,
            IdFatura = entrega.IdFatura,
            IdOrigem = entrega.IdOrigem,
            NumeroDoDocumento = entrega.NumeroDoDocumento,
            QuantidadeNota = entrega.QuantidadeNota,
            QuantidadeConfirmada = entrega.QuantidadeConfirmada,
            Origem = entrega.Origem,
            ValorConfirmado = entrega.ValorConfirmado,
            ValorFatura = entrega.ValorFatura,
            ValorNota = entrega.ValorNota
          };
        return recebimentos;
      }
    }

    public ContratoDeVendaDeGraosDTO Consulta(int idContrato)
    {
      // Returns null when no contract has this id, and none of the child queries run then.
      ContratoDeVendaDeGraosDTO contrato = QueryContratos.FirstOrDefault(c => c.Id == idContrato);
      if (contrato == null) return null;
      contrato.Entregas = QueryEntregas.Where(e => e.IdContratoDeVenda == idContrato).OrderBy(e => e.DataInicial).ToList();
      contrato.Parcelas = QueryParcelas.Where(p => p.IdContratoDeVenda == idContrato).OrderBy(p => p.Data).ToList();
      contrato.Recebimentos = QueryRecebimentos.Where(r => r.IdContrato == idContrato).ToList();
      contrato.EntregasRealizadas = QueryEntregasRealizadas.Where(p => p.IdContrato == idContrato).ToList();
      // Starts as an empty list so callers without the permission get an empty collection, not
      // null.
      contrato.ComprasVinculadas = new List<ContratoDeVendaDeGraosDTO.CompraVinculada>();
      if (IsComprasVinculadasVisivel)
      {
        contrato.ComprasVinculadas = QueryComprasVinculadas.Where(c => c.IdContrato == idContrato).OrderBy(c => c.Id).ToList();

        // Distinct keeps an invoice shared by several deliveries from being summed twice. For
        // example, two deliveries both on invoice 7 give ids {7}, so that invoice's
        // ValorDescontoCalculado is added once.
        IEnumerable<int> idsDasFaturas = contrato.EntregasRealizadas.Where(e => e.IdFatura.HasValue).Select(e => e.IdFatura.Value).Distinct();
        List<FaturaBO> faturas = repositorio.Faturas.ListaFaturas(idsDasFaturas);
        // ValorTotalRetencoes and ValorTotalFretesDeVendas are set only inside this branch.
        // Without the permission they keep whatever QueryContratos put in them.
        contrato.ValorTotalRetencoes = faturas.Sum(f => f.ValorDescontoCalculado);

        // For deliveries that come from an outgoing invoice, IdOrigem is that invoice's id. The
        // freight total is the sum of ValorTotalLiquido over the transport documents linked to
        // those invoices.
        IEnumerable<int> idsDasNotas = contrato.EntregasRealizadas.Where(e => e.Origem == "Nota Fiscal de Saída").Select(e => e.IdOrigem);
        List<ConhecimentoDeTransporteBO> conhecimentos = repositorio.ConhecimentosDeTransporte.ListaConhecimentos("Nota Fiscal de Saída", idsDasNotas);
        contrato.ValorTotalFretesDeVendas = conhecimentos.Sum(c => c.ValorTotalLiquido);
      }
      // Takes the latest transaction logged for this contract, meaning the one with the highest
      // Id.
      TransacaoRealizadaDTO ultimaTransacao = new TransacaoRealizadaReader().Lista("CONTRATOS DE VENDA DE GRÃOS", contrato.Id)
                                                                            .OrderByDescending(t => t.Id)
                                                                            .FirstOrDefault();
      // The Log object is always created. When no transaction exists, both its fields are null.
      contrato.LogUltimaAtualizacao = new ContratoDeVendaDeGraosDTO.Log
      {
        DataEHora = ultimaTransacao?.DataEHora,
        NomeDoUsuario = ultimaTransacao?.NomeDoUsuario
      };
      // Attachments are matched by IdOrigem, which holds the contract id for this origin.
      contrato.Anexos = QueryAnexos.Where(a => a.IdOrigem == idContrato).ToList();
      return contrato;
    }

    /// <summary>
    /// All four keys must match exactly. There is no permitted-company filter here, so the caller
    /// picks the company.
    /// </summary>
    public List<ContratoDeVendaDeGraosProxy> ListaContratos(int idEmpresa, int idCliente, int idAnoAgricola, int idItemDeEstoque)
    {
      return QueryContratosProxy.Where(contrato => contrato.IdEmpresa == idEmpresa &&
                                                   contrato.IdCliente == idCliente &&
                                                   contrato.IdAnoAgricola == idAnoAgricola &&
                                                   contrato.IdItemDeEstoque == idItemDeEstoque)
                                .OrderBy(contrato => contrato.AnoFormatado)
                                .ThenBy(contrato => contrato.Numero)
                                .ToList();
    }

    /// <summary>
    /// Limited to companies the session may see and to contracts in the "Entregando" situation. The
    /// client's own contract number is the last sort key and breaks ties on year and number.
    /// </summary>
    public List<ContratoDeVendaDeGraosProxy> ListaContratosComEntregaAutorizada(int idItemDeEstoque, int idCliente, int idAnoAgricola)
    {
      List<int> idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
      return QueryContratosProxy.Where(contrato => idsEmpresas.Contains(contrato.IdEmpresa) &&
                                                   contrato.IdItemDeEstoque == idItemDeEstoque &&
                                                   contrato.IdCliente == idCliente &&
                                                   contrato.IdAnoAgricola == idAnoAgricola &&
                                                   contrato.Situacao == "Entregando")
                                .OrderBy(contrato => contrato.AnoFormatado)
                                .ThenBy(contrato => contrato.Numero)
                                .ThenBy(contrato => contrato.NumeroDoContratoDoCliente)
                                .ToList();
    }

    /// <summary>
    /// Filters only by company and client, with no situation filter and no permitted-company
    /// filter.
    /// </summary>
    public List<ContratoDeVendaDeGraosProxy> ListaContratosDaEmpresaECliente(int idEmpresa, int idCliente)
    {
      return QueryContratosProxy.Where(contrato => contrato.IdEmpresa == idEmpresa &&
                                                   contrato.IdCliente == idCliente)
                                .OrderBy(contrato => contrato.AnoFormatado)
                                .ThenBy(contrato => contrato.Numero)
                                .ToList();
    }

    /// <summary>
    /// Has no ordering. An empty id collection gives an empty list, because Contains is false for
    /// every row.
    /// </summary>
    public List<ContratoDeVendaDeGraosProxy> ListaContratos(IEnumerable<int> idsContratos)
    {
      return QueryContratosProxy.Where(contrato => idsContratos.Contains(contrato.IdContrato))
                                .ToList();
    }

    /// <summary>
    /// Returns every non-"Encerrado" contract of the client, across the permitted companies.
    /// </summary>
    public List<ContratoDeVendaDeGraosProxy> ListaContratosNaoEncerradosDoCliente(int idCliente)
    {
      List<int> idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
      var cliente = repositorio.ClientesFornecedores.Consulta(idCliente);
      // An unknown client gives an empty list rather than null.
      if (cliente == null) return new List<ContratoDeVendaDeGraosProxy>();
      // Gives the client object a repository before its Juridica and RaizDoCnpj properties are
      // read, without replacing one it already holds.
      cliente.Repositorio = cliente.Repositorio ?? repositorio;
      // A legal entity with a CNPJ root is widened to every client sharing that root. Two
      // establishments with the same root therefore bring in each other's contracts. Otherwise
      // only the client itself is used.
      List<ClienteFornecedorBO> clientes = cliente.Juridica && cliente.RaizDoCnpj != null
                                           ? repositorio.ClientesFornecedores.ListaClientesComCnpj().Where(c => c.RaizDoCnpj == cliente.RaizDoCnpj).ToList()
                                           : new List<ClienteFornecedorBO> { cliente };

      List<int> idsClientes = clientes.Select(c => c.Id).ToList();

      return QueryContratosProxy.Where(contrato => idsEmpresas.Contains(contrato.IdEmpresa) &&
                                                   idsClientes.Contains(contrato.IdCliente) &&
                                                   contrato.Situacao != "Encerrado")
                              .OrderBy(contrato => contrato.AnoFormatado)
                              .ThenBy(contrato => contrato.Numero)
                              .ToList();
    }

    public List<string> ListaLocaisDeEntrega()
    {
      // Null locations are left out, so the result lists only locations that were filled in.
      var locais = Db.GetTable<ContratoDeVendaDeGraosEntity>().Where(contrato => contrato.LocalDeEntrega != null)
                                                              .OrderBy(contrato => contrato.LocalDeEntrega)
                                                              .Select(contrato => contrato.LocalDeEntrega);
      // Distinct runs in the query, so each location appears once.
      return locais.Distinct().ToList();
    }

  }
}
