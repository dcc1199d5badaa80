using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.Common;
using Domain.Administracao;
using DataAccess.Context;
using Domain.entity;
using DataTransfer.DTO;
using System.Data.Linq;
using Domain.interfaces;
using Domain;
using static DataTransfer.DTO.HistoricoDeTransacoesDTO;

namespace DataAccess.Repository
{
    public class TransacaoRealizadaRepository : RepositoryBase, ITransacaoRealizadaRepository
    {
        /// <summary>
        /// Deferred projection of every row. Callers add Where or OrderBy to it, and those are
        /// turned into SQL before anything runs.
        /// </summary>
        public IQueryable<TransacaoRealizadaBO> QueryTransacoes
        {
            get
            {
                var query = from transacao in Db.GetTable<TransacaoRealizada>()
                            select new TransacaoRealizadaBO
                            {
                                DataEHora = transacao.DataEHora,
                                Descricao = transacao.Descricao,
                                Duracao = transacao.Duracao,
                                Id = transacao.Id,
                                IdOrigem = transacao.IdOrigem,
                                Ip = transacao.Ip,
                                NomeDoComputador = transacao.NomeDoComputador,
                                NomeDoUsuario = transacao.NomeDoUsuario,
                                Tela = transacao.Tela,
                                TimeStamp = transacao.TimeStamp,
                                Transacao = transacao.Transacao
                            };

                return query;
            }
        }

        /// <summary>
        /// Each get builds a new command. Its parameters are declared without values, and adapta
        /// fills them before each execution. Id and TimeStamp are not in the column list.
        /// </summary>
        private DbCommand InsertCommand
        {
            get
            {
                var db = WorkingUnit.GetDb();
                var command = db.Connection.CreateCommand();

                // Enlisting the command in the working unit's current transaction makes the insert
                // commit or roll back together with the rest of that unit's work.
                command.Transaction = db.Transaction;
                command.CommandText = "insert into TransacaoRealizada (dataEHora, tela, transacao, ip, nomeDoComputador, nomeDoUsuario, duracao, idOrigem, descricao) values (@dataEHora, @tela, @transacao, @ip, @nomeDoComputador, @nomeDoUsuario, @duracao, @idOrigem, @descricao);";
                // These names must match the placeholders in CommandText and the names used in
                // adapta's SetParameter calls.
                command.AddParameter("@dataEHora");
                command.AddParameter("@tela");
                command.AddParameter("@transacao");
                command.AddParameter("@ip");
                command.AddParameter("@nomeDoComputador");
                command.AddParameter("@nomeDoUsuario");
                command.AddParameter("@duracao");
                command.AddParameter("@idOrigem");
                command.AddParameter("@descricao");

                return command;
            }
        }

        /// <summary>
        /// Grouping by user, screen and transaction yields one row per distinct combination of the
        /// three. MontaFiltro then draws the values for each dropdown from this smaller set instead
        /// of from every row.
        /// </summary>
        private IQueryable<GrupoUsuarioTelaTransacao> QueryGrupos
        {
            get
            {
                var query = from transacao in Db.GetTable<TransacaoRealizada>()
                            group transacao by new
                            {
                                transacao.NomeDoUsuario,
                                transacao.Tela,
                                transacao.Transacao
                            }
                            into grupo
                            select new GrupoUsuarioTelaTransacao
                            {
                                NomeDoUsuario = grupo.Key.NomeDoUsuario,
                                Tela = grupo.Key.Tela,
                                Transacao = grupo.Key.Transacao
                            };

                return query;
            }
        }

        /// <summary>
        /// All rows for one screen and origin id, oldest first.
        /// </summary>
        public List<TransacaoRealizada> Lista(string nomeDaTela, int idOrigem)
        {
            var query = from transacao in Db.GetTable<TransacaoRealizada>()
                        where transacao.Tela == nomeDaTela && transacao.IdOrigem == idOrigem
                        orderby transacao.DataEHora
                        select transacao;

            return query.ToList();
        }

        /// <summary>
        /// Contains on the given types becomes a membership test in the SQL, so an empty
        /// tiposDeTransacoes matches no row.
        /// </summary>
        public List<TransacaoRealizada> Lista(string nomeDaTela, int idOrigem, IEnumerable<string> tiposDeTransacoes)
        {
            var query = from transacao in Db.GetTable<TransacaoRealizada>()
                        where transacao.Tela == nomeDaTela && transacao.IdOrigem == idOrigem
                                && tiposDeTransacoes.Contains(transacao.Transacao)
                        orderby transacao.DataEHora
                        select transacao;

            return query.ToList();
        }

        /// <summary>
        /// Same rows as QueryTransacoes, but Tela is mapped to Entidade and the computer and user
        /// names go to the DTO's shorter property names.
        /// </summary>
        private IQueryable<HistoricoDTO> QueryHistorico
        {
            get
            {
                var query = from t in Db.GetTable<TransacaoRealizada>()
                            select new HistoricoDTO()
                            {
                                DataEHora = t.DataEHora,
                                Descricao = t.Descricao,
                                Duracao = t.Duracao,
                                Entidade = t.Tela,
                                IdOrigem = t.IdOrigem,
                                Ip = t.Ip,
                                NomeComputador = t.NomeDoComputador,
                                NomeUsuario = t.NomeDoUsuario,
                                Transacao = t.Transacao
                            };

                return query;
            }
        }

        /// <summary>
        /// Each list starts with its sentinel so "all" appears first, ahead of the sorted real
        /// values. The defaults select every user, screen and transaction for today only.
        /// </summary>
        public FiltroTransacaoRealizadaDTO MontaFiltro()
        {
            var filtro = new FiltroTransacaoRealizadaDTO();
            filtro.Usuarios.Add("TODOS");
            filtro.Telas.Add("TODAS");
            filtro.Transacoes.Add("TODAS");

            // The groups are materialized once here, so the three projections below run in memory
            // without querying again.
            var grupos = QueryGrupos.ToList();

            filtro.Usuarios.AddRange(grupos.Select(t => t.NomeDoUsuario).Distinct().OrderBy(n => n).ToArray());
            filtro.Telas.AddRange(grupos.Select(t => t.Tela).Distinct().OrderBy(n => n).ToArray());
            filtro.Transacoes.AddRange(grupos.Select(t => t.Transacao).Distinct().OrderBy(n => n).ToArray());

            // Both bounds default to today with their flags on, so the default history covers a
            // single day.
            filtro.DataInicial = DateTime.Today;
            filtro.DataFinal = DateTime.Today;
            filtro.HasDataInicial = true;
            filtro.HasDataFinal = true;
            filtro.Transacao = "TODAS";
            filtro.NomeUsuario = "TODOS";
            filtro.Tela = "TODAS";

            return filtro;
        }

        /// <summary>
        /// Each active criterion adds one Where to the deferred query, and a sentinel value or a
        /// cleared date flag skips its criterion. Dates are compared by their Date part, so both
        /// bounds include whole days. With DataInicial and DataFinal both set to the same day, rows
        /// from that day's midnight to 23:59:59 pass.
        /// </summary>
        public HistoricoDeTransacoesDTO ListaHistorico(FiltroTransacaoRealizadaDTO filtro)
        {
            var historico = new HistoricoDeTransacoesDTO();
            var query = QueryHistorico;

            if (filtro.NomeUsuario != "TODOS")
                query = query.Where(c => c.NomeUsuario == filtro.NomeUsuario);

            if (filtro.Tela != "TODAS")
                query = query.Where(c => c.Entidade == filtro.Tela);

            if (filtro.HasDataInicial)
                query = query.Where(c => c.DataEHora.Date >= filtro.DataInicial.Date);

            if (filtro.HasDataFinal)
                query = query.Where(c => c.DataEHora.Date <= filtro.DataFinal.Date);

            if (filtro.Transacao != "TODAS")
                query = query.Where(c => c.Transacao == filtro.Transacao);

            query = query.OrderBy(c => c.DataEHora);
            // Execution happens here, with rows ordered by DataEHora. The BindingList wrapper
            // suits data binding in the UI.
            historico.Historicos = new BindingList<HistoricoDTO>(query.ToList());

            return historico;
        }

        /// <summary>
        /// There is no ordering, so when several rows match, which one is returned is not
        /// determined. The result is null when none match.
        /// </summary>
        public TransacaoRealizadaBO Consulta(string tela, string transacao, int idOrigem)
        {
            var transacaoRealizada = QueryTransacoes.FirstOrDefault(t => t.Tela == tela && t.Transacao == transacao && t.IdOrigem == idOrigem);
            return transacaoRealizada;
        }

        /// <summary>
        /// Newest DataEHora first, so this returns the most recent matching row, or null if there
        /// is none.
        /// </summary>
        public TransacaoRealizadaBO ConsultaUltimaTransacao(string tela, string transacao)
        {
            var query = QueryTransacoes.Where(t => t.Tela == tela && t.Transacao == transacao).OrderByDescending(t => t.DataEHora);
            return query.FirstOrDefault();
        }

        /// <summary>
        /// The null check comes before the Contains test, so rows without an origin are dropped
        /// before IdOrigem.Value is read.
        /// </summary>
        public List<TransacaoRealizadaBO> Lista(string tela, IEnumerable<int> idsOrigens)
        {
            var query = QueryTransacoes.Where(t => t.Tela == tela);
            query = query.Where(t => t.IdOrigem != null);
            query = query.Where(t => idsOrigens.Contains(t.IdOrigem.Value));
            return query.ToList();
        }

        public List<TransacaoRealizadaBO> ListaTransacoes(string tela, int idOrigem)
        {
            var query = QueryTransacoes.Where(t => t.Tela == tela && t.IdOrigem == idOrigem);
            return query.ToList();
        }

        /// <summary>
        /// Any exception yields 0. That includes an empty table, where SQL MAX returns null, which
        /// cannot be materialized as a non-nullable int.
        /// </summary>
        public int ConsultaIdDaUltimaTransacao()
        {
            try
            {
                var id = (from transacao in Db.GetTable<TransacaoRealizada>()
                          select transacao.Id).Max();

                return id;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Submits right away. SubmitChanges also flushes any other changes still pending on Db,
        /// such as rows queued by SalvaTransacoes.
        /// </summary>
        public void Salva(TransacaoRealizada transacao)
        {
            var table = Db.GetTable<TransacaoRealizada>();

            table.InsertOnSubmit(transacao);
            Db.SubmitChanges();
        }

        public void Salva(IEnumerable<TransacaoRealizada> transacoes)
        {
            var table = Db.GetTable<TransacaoRealizada>();

            // All items are queued first and then written by a single SubmitChanges.
            table.InsertAllOnSubmit(transacoes);
            Db.SubmitChanges();
        }

        /// <summary>
        /// This bypasses the LINQ change tracking. The row is inserted immediately through the raw
        /// command, inside the working unit's transaction.
        /// </summary>
        public void Salva(TransacaoRealizadaDTO transacao)
        {
            var command = this.InsertCommand;

            adapta(transacao, command);
            command.ExecuteNonQuery();
        }

        public void Salva(IEnumerable<TransacaoRealizadaDTO> transacoes)
        {
            // One command is reused for every item, and adapta overwrites all nine values each
            // time. An empty sequence executes nothing.
            var command = this.InsertCommand;

            foreach (var transacao in transacoes)
            {
                adapta(transacao, command);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds new entities from the BOs without copying Id or TimeStamp. It only queues inserts
        /// on the table, and they reach the database when SubmitChanges is next called on Db.
        /// </summary>
        public void SalvaTransacoes(IEnumerable<TransacaoRealizadaBO> transacoes)
        {
            var table = Db.GetTable<TransacaoRealizada>();

            foreach (var transacao in transacoes)
            {
                var registro = new TransacaoRealizada
                {
                    DataEHora = transacao.DataEHora,
                    Descricao = transacao.Descricao,
                    Duracao = transacao.Duracao,
                    IdOrigem = transacao.IdOrigem,
                    Ip = transacao.Ip,
                    NomeDoComputador = transacao.NomeDoComputador,
                    NomeDoUsuario = transacao.NomeDoUsuario,
                    Tela = transacao.Tela,
                    Transacao = transacao.Transacao
                };
                //Anota o registro na tabela 
                table.InsertOnSubmit(registro);
            }
        }

        /// <summary>
        /// Sets all nine parameters declared by InsertCommand, so no value from a previous item can
        /// carry over into the next execution.
        /// </summary>
        private void adapta(TransacaoRealizadaDTO transacao, DbCommand command)
        {
            command.SetParameter("@dataEHora", transacao.DataEHora);
            command.SetParameter("@tela", transacao.Tela);
            command.SetParameter("@transacao", transacao.Transacao);
            command.SetParameter("@ip", transacao.Ip);
            command.SetParameter("@nomeDoComputador", transacao.NomeDoComputador);
            command.SetParameter("@nomeDoUsuario", transacao.NomeDoUsuario);
            command.SetParameter("@duracao", transacao.Duracao);
            command.SetParameter("@idOrigem", transacao.IdOrigem);
            command.SetParameter("@descricao", transacao.Descricao);
        }
    

        /// <summary>
        /// A named shape for the grouped key. It lets QueryGrupos return a typed IQueryable that
        /// MontaFiltro projects per field.
        /// </summary>
        private class GrupoUsuarioTelaTransacao
        {
            public string NomeDoUsuario { get; set; }
            public string Tela { get; set; }
            public string Transacao { get; set; }
        }
    }
}
