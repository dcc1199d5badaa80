/*
 * Maps stored obligation rows and their linked-client rows to ObrigacaoBO objects and back, using
 * tables from Db. The two query properties project each table into business objects, and the read
 * methods then attach the matching linked clients to each obligation. Salva stages the obligation
 * row first and then brings its linked-client rows in line with the BO's list: it inserts new
 * ones, updates matched ones and deletes leftovers. All writes are only queued with InsertOnSubmit
 * or DeleteOnSubmit and are applied when the data context's changes are submitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain;
using Domain.entity;
using Domain.interfaces;
using System.Linq.Expressions;
using Domain.Obrigacoes;

namespace DataAccess.Repository
{
    public class ObrigacaoRepository : RepositoryBase, IObrigacaoRepository
    {
        /// <summary>
        /// Being a property, it builds a new query on each access; the projection runs in the
        /// database query, so the BOs it yields are detached from the table entities.
        /// </summary>
        private IQueryable<ObrigacaoBO> QueryObrigacoes => Db.GetTable<Obrigacao>().Select(obrigacao => new ObrigacaoBO
        {
            AnoInicial = obrigacao.AnoInicial,
            AnteciparDiasNaoUteis = obrigacao.AnteciparDiasNaoUteis,
            Ativo = obrigacao.Ativo,
            AvisarCliente = obrigacao.AvisarCliente,
            AvisarClienteAposVencimento = obrigacao.AvisarClienteAposVencimento,
            AvisarUsuario = obrigacao.AvisarUsuario,
            AvisarUsuarioAposVencimento = obrigacao.AvisarUsuarioAposVencimento,
            Dia = obrigacao.Dia,
            DiaUtil = obrigacao.DiaUtil,
            DiasPrimeiroAviso = obrigacao.DiasPrimeiroAviso,
            DiasSegundoAviso = obrigacao.DiasSegundoAviso,
            DocumentoObrigatorio = obrigacao.DocumentoObrigatorio,
            Id = obrigacao.Id,
            IsIncluirDomingos = obrigacao.IsIncluirDomingos,
            IsIncluirSabados = obrigacao.IsIncluirSabados,
            MesInicial = obrigacao.MesInicial,
            Nome = obrigacao.Nome,
            Observacao = obrigacao.Observacao,
            Periodicidade = obrigacao.Periodicidade,
            PrazoPorCliente = obrigacao.PrazoPorCliente,
            Recorrente = obrigacao.Recorrente,
            Tipo = obrigacao.Tipo,
            TimeStamp = obrigacao.TimeStamp
        });

        /// <summary>
        /// Like QueryObrigacoes, it yields detached ClienteVinculado objects; each carries
        /// IdObrigacao so it can be grouped under its obligation.
        /// </summary>
        private IQueryable<ObrigacaoBO.ClienteVinculado> QueryClienteVinculados => Db.GetTable<ClienteObrigacao>().Select(clienteVinculado => new ObrigacaoBO.ClienteVinculado
        {
            AnoInicial = clienteVinculado.AnoInicial,
            Dia = clienteVinculado.Dia,
            Email = clienteVinculado.Email,
            Id = clienteVinculado.Id,
            IdCliente = clienteVinculado.IdCliente,
            IdObrigacao = clienteVinculado.IdObrigacao,
            IdUsuario = clienteVinculado.IdUsuario,
            MesInicial = clienteVinculado.MesInicial,
            TimeStamp = clienteVinculado.TimeStamp
        });

        public ObrigacaoBO Consulta(int idObrigacao)
        {
            // FirstOrDefault yields null when no row has this Id, and the method then returns null
            // instead of throwing.
            var obrigacao = QueryObrigacoes.FirstOrDefault(o => o.Id == idObrigacao);
            if (obrigacao == null)
                return null;
            // The Where is passed along unexecuted; when the clients are read from the database
            // depends on AdicionaClientesVinculados.
            obrigacao.AdicionaClientesVinculados(QueryClienteVinculados.Where(c => c.IdObrigacao == idObrigacao));
            return obrigacao;
        }

        public List<ObrigacaoBO> ListaObrigacoesRecorrentesAtivas()
        {
            // ToList runs the query now, so the loop below works on loaded objects.
            var obrigacoes = QueryObrigacoes.Where(o => o.Ativo && o.Recorrente).ToList();
            // Loads every linked-client row in one query and groups it by obligation. For an
            // obligation with no clients, the lookup indexer returns an empty sequence rather than
            // throwing.
            var clientesPorObrigacaoId = QueryClienteVinculados.ToLookup(c => c.IdObrigacao);
            foreach (var obrigacao in obrigacoes)
            {
                obrigacao.AdicionaClientesVinculados(clientesPorObrigacaoId[obrigacao.Id]);
            }
            return obrigacoes;
        }

        public void Salva(ObrigacaoBO obrigacao)
        {
            salvaObrigacao(obrigacao);
            salvaClientesVinculados(obrigacao);
        }

        /// <summary>
        /// Only queues the delete and throws when the Id does not exist. Its linked-client rows are
        /// not touched here.
        /// </summary>
        public void Exclui(int idObrigacao)
        {
            var obrigacoes = Db.GetTable<Obrigacao>();
            var obrigacao = obrigacoes.Cast<Obrigacao>().Where(o => o.Id == idObrigacao).FirstOrDefault();
            if (obrigacao == null)
                throw new Exception("Obrigação não encontrada!");
            obrigacoes.DeleteOnSubmit(obrigacao);
        }

        private void salvaObrigacao(ObrigacaoBO obrigacao)
        {
            var obrigacoes = Db.GetTable<Obrigacao>();
            // Id 0 marks a BO not yet stored. Any other Id must match an existing row, or the
            // method throws.
            if (obrigacao.Id == 0)
            {
                var novaObrigacao = new Obrigacao();
                adapta(obrigacao, novaObrigacao);
                // From here on, property changes raised by the entity are passed to the BO's
                // EntityChanged handler.
                novaObrigacao.PropertyChanged += obrigacao.EntityChanged;
                obrigacoes.InsertOnSubmit(novaObrigacao);
            }
            else
            {
                var obrigacaoExistente = obrigacoes.Cast<Obrigacao>().Where(o => o.Id == obrigacao.Id).FirstOrDefault();
                if (obrigacaoExistente == null)
                    throw new Exception("Obrigação não encontrada!");
                adapta(obrigacao, obrigacaoExistente);
                obrigacaoExistente.PropertyChanged += obrigacao.EntityChanged;
            }
        }

        private void salvaClientesVinculados(ObrigacaoBO obrigacao)
        {
            var clientesVinculados = Db.GetTable<ClienteObrigacao>();
            // Holds the stored links of this obligation keyed by Id. Each matched entry is removed
            // in the loop, so whatever is left at the end no longer appears in the BO. Example:
            // stored 5, 6 and 7, and the BO holds 5, 7 and a new client. Then 5 and 7 are updated,
            // the new one is inserted, and 6 is deleted.
            var clientesVinculadosPorId = clientesVinculados.Where(e => e.IdObrigacao == obrigacao.Id).ToDictionary(e => e.Id);
            foreach (var clienteVinculado in obrigacao.ClientesVinculados)
            {
                if (clienteVinculado.Id == 0)
                {
                    var novoClienteVinculado = new ClienteObrigacao();
                    adapta(clienteVinculado, novoClienteVinculado);
                    novoClienteVinculado.PropertyChanged += clienteVinculado.EntityChanged;
                    // Property changes of the obligation BO are forwarded to the new link row's
                    // ObrigacaoBOChanged handler.
                    obrigacao.PropertyChanged += novoClienteVinculado.ObrigacaoBOChanged;
                    clientesVinculados.InsertOnSubmit(novoClienteVinculado);
                }
                else
                {
                    // An Id that belongs to a link of another obligation is not in this
                    // dictionary, so it throws just like an unknown Id.
                    var clienteVinculadoExistente = clientesVinculadosPorId.ContainsKey(clienteVinculado.Id) ? clientesVinculadosPorId[clienteVinculado.Id] : null;
                    if (clienteVinculadoExistente == null)
                        throw new Exception("Cliente vinculado não encontrado!");
                    adapta(clienteVinculado, clienteVinculadoExistente);
                    clienteVinculadoExistente.PropertyChanged += clienteVinculado.EntityChanged;
                    obrigacao.PropertyChanged += clienteVinculadoExistente.ObrigacaoBOChanged;
                    // Removing the entry keeps this row out of the delete at the end.
                    clientesVinculadosPorId.Remove(clienteVinculadoExistente.Id);
                }
            }
            if (clientesVinculadosPorId.Values.Any())
                clientesVinculados.DeleteAllOnSubmit(clientesVinculadosPorId.Values);
        }

        private void adapta(ObrigacaoBO bo, Obrigacao entity)
        {
            // TimeStamp goes through Copia instead of a direct assignment. Id is never copied, so
            // a new entity keeps its default and an existing one keeps its stored Id.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.AnoInicial = bo.AnoInicial;
            entity.AnteciparDiasNaoUteis = bo.AnteciparDiasNaoUteis;
            entity.Ativo = bo.Ativo;
            entity.AvisarCliente = bo.AvisarCliente;
            entity.AvisarClienteAposVencimento = bo.AvisarClienteAposVencimento;
            entity.AvisarUsuario = bo.AvisarUsuario;
            entity.AvisarUsuarioAposVencimento = bo.AvisarUsuarioAposVencimento;
            entity.Dia = bo.Dia;
            entity.DiaUtil = bo.DiaUtil;
            entity.DiasPrimeiroAviso = bo.DiasPrimeiroAviso;
            entity.DiasSegundoAviso = bo.DiasSegundoAviso;
            entity.DocumentoObrigatorio = bo.DocumentoObrigatorio;
            entity.IsIncluirSabados = bo.IsIncluirSabados;
            entity.IsIncluirDomingos = bo.IsIncluirDomingos;
            entity.MesInicial = bo.MesInicial;
            entity.Nome = bo.Nome;
            entity.Observacao = bo.Observacao;
            entity.Periodicidade = bo.Periodicidade;
            entity.PrazoPorCliente = bo.PrazoPorCliente;
            entity.Recorrente = bo.Recorrente;
            entity.Tipo = bo.Tipo;
        }

        /// <summary>
        /// IdObrigacao comes from the client BO itself, not from the obligation it is being saved
        /// with.
        /// </summary>
        private void adapta(ObrigacaoBO.ClienteVinculado bo, ClienteObrigacao entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.AnoInicial = bo.AnoInicial;
            entity.Dia = bo.Dia;
            entity.Email = bo.Email;
            entity.IdCliente = bo.IdCliente;
            entity.IdObrigacao = bo.IdObrigacao;
            entity.IdUsuario = bo.IdUsuario;
            entity.MesInicial = bo.MesInicial;
        }
    }
}
