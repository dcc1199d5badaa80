/*
 * Reads, saves and deletes stock movement rows through the LINQ to SQL context Db inherited from
 * RepositoryBase. Rows come back either as MovimentoDeEstoqueBO objects from the composable
 * QueryMovimentos projection or as MovimentoDeEstoqueDTO objects from montaMovimentos. Writes go
 * through the two adapta overloads, which copy every column from a BO or DTO onto a
 * MovimentoDeEstoque entity. Some save methods call SubmitChanges themselves. SalvaMovimento,
 * SalvaMovimentos, Salva with submitChanges false and all Exclui methods only queue inserts,
 * updates or deletes, so the caller must submit the context afterwards for them to reach the
 * database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.DAO;
using DataTransfer.DTO;
using Domain;
using Domain.entity;
using Domain.Estoques;
using Domain.interfaces;
using Infra.Type;
using Infra.TypeExtension;

namespace DataAccess.Repository
{
    public class MovimentoDeEstoqueRepository  : RepositoryBase, IMovimentoDeEstoqueRepository
    {
        /// <summary>
        /// A deferred query that maps each entity row to a new MovimentoDeEstoqueBO. Because it
        /// stays an IQueryable, filters that callers such as ListaMovimentos and Consulta add are
        /// translated into the SQL WHERE clause instead of running in memory. The projected BOs are
        /// new objects that the context does not track, so changing them updates nothing.
        /// </summary>
        public IQueryable<MovimentoDeEstoqueBO> QueryMovimentos
        {
            get
            {
                var query = from movimento in Db.GetTable<MovimentoDeEstoque>()

                    select new MovimentoDeEstoqueBO()
                    {
                        CustoMedio = movimento.CustoMedio,
                        DataEHora = movimento.DataEHora,
                        DataReferencia = movimento.DataReferencia.Value,
                        Historico = movimento.Historico,
                        Id = movimento.Id,
                        IdItem = movimento.IdItem,
                        IdLocal = movimento.IdLocal,
                        IdOrigem = movimento.IdOrigem,
                        IdPesagem = movimento.IdPesagem,
                        IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                        IdUsuario = movimento.IdUsuario,
                        Multiplo = movimento.Multiplo,
                        Natureza = movimento.Natureza,
                        NumeroDeVolumes = movimento.NumeroDeVolumes,
                        NumeroDoLote = movimento.NumeroDoLote,
                        NumeroDocumento = movimento.NumeroDocumento,
                        Origem = movimento.Origem,
                        Quantidade = movimento.Quantidade,
                        TimeStamp = movimento.TimeStamp,
                        Valor = movimento.Valor
                    };
              
                return query;
            }
        }

        /// <summary>
        /// Filters the raw table by origin and origin id, then hands the query to montaMovimentos,
        /// so the result is a list of DTOs rather than BOs.
        /// </summary>
        public List<MovimentoDeEstoqueDTO> Lista(string origem, int idOrigem)
        {
            IQueryable<MovimentoDeEstoque> query =
                from m in Db.GetTable<MovimentoDeEstoque>()
                where m.Origem == origem && m.IdOrigem == idOrigem
                select m;

            return montaMovimentos(query);
        }

        public List<MovimentoDeEstoqueBO> ListaMovimentos(string origem, int idOrigem)
        {
            IQueryable<MovimentoDeEstoqueBO> query = QueryMovimentos;
            // The two Where calls compose into a single SQL predicate joined with AND, and nothing
            // executes until ToList.
            query = from m in query where m.Origem == origem select m;
            query = from m in query where m.IdOrigem == idOrigem select m;
            return query.ToList();
        }

        public List<MovimentoDeEstoqueBO> ListaMovimentos(string origem, IEnumerable<int> idsOrigens)
        {
            var saida = new List<MovimentoDeEstoqueBO>();

            // Each group produced by Split(2000) gets its own query below.
            var grupos = idsOrigens.ToList().Split(2000);

            foreach (var grupoDeIds in grupos)
            {
                IQueryable<MovimentoDeEstoqueBO> query = QueryMovimentos;
                query = from m in query where m.Origem == origem select m;
                // LINQ to SQL turns Contains on a local list into an IN clause with one parameter
                // per id, which is why the ids are queried group by group. The results of all
                // groups are appended to saida in group order.
                query = from m in query where grupoDeIds.Contains(m.IdOrigem) select m;
                saida.AddRange(query.ToList());
            }
            return saida;
        }

        public List<MovimentoDeEstoqueBO> ListaMovimentos(int idLocal, List<int> idsItens, DateTime dataInicial, DateTime dataFinal)    
        {
            // Both date bounds are inclusive. If DataReferencia carries a time part, rows later
            // than the exact dataFinal instant on that day are left out.
            var query = from movimento in QueryMovimentos where 
                            movimento.IdLocal == idLocal &&
                            idsItens.Contains(movimento.IdItem) &&
                            movimento.DataReferencia >= dataInicial &&
                            movimento.DataReferencia <= dataFinal
                            select movimento;
            return query.ToList();
        }

        public MovimentoDeEstoqueBO Consulta(int idMovimento)
        {
            // Returns null when no movement has that id.
            return QueryMovimentos.FirstOrDefault(m => m.Id == idMovimento);
        }

        public MovimentoDeEstoqueBO Consulta(string origem, int idOrigem)
        {
            var query = from movimento in QueryMovimentos where 
                            movimento.Origem == origem &&
                            movimento.IdOrigem == idOrigem
                            select movimento;

            // The query has no ordering, so when several movements share the origin, the database
            // decides which one comes first. Returns null when none match.
            return query.FirstOrDefault();
        }

        public DateTime? ConsultaMenorDataDeReferencia(IEnumerable<int> idsLocais, int idItem)
        {
            var selectDatas = from movimento in Db.GetTable<MovimentoDeEstoque>()
                where idsLocais.Contains(movimento.IdLocal) && movimento.IdItem == idItem
                select movimento.DataReferencia;

            // Min over the nullable reference dates yields null when no row matches. The catch
            // also turns any exception into null, so a failed query and an empty one give callers
            // the same answer.
            try
            {
                return selectDatas.Min();
            }
            catch
            {
                return null;
            }
        }

        public void Salva(IEnumerable<MovimentoDeEstoqueDTO> movimentos)
        {
            // Only ids above zero can refer to existing rows. Just these are loaded, in one query,
            // into a dictionary keyed by Id.
            var ids = ( from m in movimentos where m.Id > 0 select m.Id ).ToList();

            var dbMovimentos = (from m in Db.GetTable<MovimentoDeEstoque>() where ids.Contains(m.Id) select m).ToDictionary(m => m.Id);

            var pares = new List<Par>();

            foreach (var movimento in movimentos)
            {
                // A movement whose id is found reuses the tracked entity, so adapta's assignments
                // become an UPDATE on submit. Otherwise a fresh entity is built.
                var entity = movimento.Id > 0 && dbMovimentos.ContainsKey(movimento.Id) ? dbMovimentos[movimento.Id] : new MovimentoDeEstoque();
                adapta(movimento, entity);

                // adapta has copied the DTO's Id, so only entities whose Id is still zero are
                // queued for insert. Nonzero ones are left to change tracking.
                if (entity.Id != 0) 
                    continue;
                
                Db.GetTable<MovimentoDeEstoque>().InsertOnSubmit(entity);
                // The pair keeps each DTO next to its new entity so that the Id filled in during
                // SubmitChanges can be copied back afterwards.
                pares.Add(new Par(movimento, entity));
            }

            // One SubmitChanges sends all queued updates and inserts together.
            Db.SubmitChanges();

            foreach (Par par in pares)
            {
                var dto = par.Objeto1 as MovimentoDeEstoqueDTO;
                var entity = par.Objeto2 as MovimentoDeEstoque;
                dto.Id = entity.Id;
            }
        }

        public void SalvaMovimento(MovimentoDeEstoqueBO movimento)
        {
            // An Id of zero means a new movement.
            if (movimento.Id == 0)
            {
                var entity = new MovimentoDeEstoque();
                adapta(movimento,entity);
                // Attaches each object's PropertyChanged event to the other object's handler. The
                // insert branch does this after adapta, while the update branch below does it
                // before adapta.
                entity.PropertyChanged += new PropertyChangedEventHandler(movimento.EntityChanged);
                movimento.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                
                Db.GetTable<MovimentoDeEstoque>().InsertOnSubmit(entity);
            }
            else
            {
                // Loads the tracked entity. A missing id throws before any event wiring or copying
                // happens.
                var entity = Db.GetTable<MovimentoDeEstoque>().Cast<MovimentoDeEstoque>().Where(m => m.Id == movimento.Id).FirstOrDefault();

                if (entity == null) 
                    throw new Exception("Movimento de estoque não encontrado!");

                entity.PropertyChanged += new PropertyChangedEventHandler(movimento.EntityChanged);
                movimento.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);

                adapta(movimento, entity);
            }
        }

        public void SalvaMovimentos(IEnumerable<MovimentoDeEstoqueBO> movimentos)
        {
            // Each movement is queued in turn and nothing is submitted here. If one throws, the
            // movements queued before it stay pending in the context.
            foreach (var m in movimentos)
            {
                SalvaMovimento(m);
            }
        }

        public void Salva(MovimentoDeEstoqueDTO movimento)
        {
            try
            {
                // Saves one movement and submits at once.
                if (movimento.Id == 0)
                {
                    var entity = new MovimentoDeEstoque();
                    adapta(movimento, entity);
                    Db.GetTable<MovimentoDeEstoque>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    // Id and TimeStamp are copied back from the entity after the submit, so the
                    // DTO holds the values the context assigned.
                    movimento.Id = entity.Id;
                    movimento.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    var entity = Db.GetTable<MovimentoDeEstoque>().Cast<MovimentoDeEstoque>().Where(m => m.Id == movimento.Id).FirstOrDefault();

                    if (entity == null) 
                        throw new Exception("Movimento de estoque não encontrado!");

                    adapta(movimento, entity);
                    Db.SubmitChanges();
                    movimento.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception e)
            {
                // A foreign key violation is recognized by the constraint name appearing anywhere
                // in the upper-cased message. For example, a message containing
                // MOVIMENTODEESTOQUE_FK02 becomes "Item de estoque inexistente!". The replacement
                // exceptions carry no inner exception.
                if (e.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK01"))
                    throw new Exception("Local de armazenagem inexistente!");
                if (e.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK02"))
                    throw new Exception("Item de estoque inexistente!");
                if (e.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK03"))
                    throw new Exception("Usuário inexistente!");
                if (e.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK04"))
                    throw new Exception("Unidade de medida inexistente!");
                if (e.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK05"))
                    throw new Exception("Unidade de volume inexistente!");
                if (e.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK06"))
                    throw new Exception("Ticket de pesagem inexistente!");

                // Any other error, including the "not found" exception thrown above, is rethrown
                // with its original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Same insert-or-update choice as Salva(MovimentoDeEstoqueDTO), but without translating
        /// foreign key errors. The DTO's Id and TimeStamp are never copied back, so a new DTO keeps
        /// Id 0 even after a submit.
        /// </summary>
        public void Salva(MovimentoDeEstoqueDTO movimento, bool submitChanges)
        {
            var table= Db.GetTable<MovimentoDeEstoque>();

            MovimentoDeEstoque entity;

            if (movimento.Id == 0)
            {
                entity = new MovimentoDeEstoque();
                // Queuing the insert before adapta fills the entity works because the context
                // reads the values only at SubmitChanges.
                table.InsertOnSubmit(entity);
            }
            else
            {
                entity = table.Cast<MovimentoDeEstoque>().Where(m => m.Id == movimento.Id).FirstOrDefault();

                if (entity == null) 
                    throw new Exception("Movimento de estoque não encontrado!");
            }

            adapta(movimento, entity);

            // With submitChanges false, the change stays queued until the caller submits Db.
            if (submitChanges)
                Db.SubmitChanges();
        }

        public void EstornaEntradasEmEstoque(NotaFiscalDeCompraDTO nota)
        {
            // The invoice's movements are those whose origin is "NotaFiscalDeFornecedor" and whose
            // IdOrigem is the note's id. They are loaded through MovimentoDeEstoqueDAO rather than
            // through Db.
            List<MovimentoDeEstoque> movimentosDaNota = new MovimentoDeEstoqueDAO().Lista("NotaFiscalDeFornecedor", nota.Id);
            Db.GetTable<MovimentoDeEstoque>().DeleteAllOnSubmit(movimentosDaNota);
            Db.SubmitChanges();
            // Valida receives the deleted movements only after the deletion has been submitted.
            new SaldoDeEstoqueRepository().Valida(movimentosDaNota);
        }

        public void ExcluiMovimento(int idMovimento)
        {
            // Throws when the id is missing. Otherwise the delete is only queued.
            var movimento = Db.GetTable<MovimentoDeEstoque>().Cast<MovimentoDeEstoque>().Where(m=>m.Id==idMovimento).FirstOrDefault();

            if (movimento == null)
                throw new Exception("Movimento não encontrado!");

            Db.GetTable<MovimentoDeEstoque>().DeleteOnSubmit(movimento);
        }

        public void ExcluiMovimento(string origem, IEnumerable<int> idsOrigens)
        {
            var movimentos = (from m in Db.GetTable<MovimentoDeEstoque>() where m.Origem == origem && idsOrigens.Contains(m.IdOrigem) select m);
            // DeleteAllOnSubmit enumerates the query, so the SELECT runs here while the DELETEs
            // wait for the caller's submit. The filter is the same as in ExcluiMovimentos(string,
            // IEnumerable<int>).
            Db.GetTable<MovimentoDeEstoque>().DeleteAllOnSubmit(movimentos);
        }

        public void ExcluiMovimentos(IEnumerable<int> idsMovimentos)
        {
            // Ids with no matching row are ignored, and an empty list queues no deletes.
            var movimentos = (from m in Db.GetTable<MovimentoDeEstoque>() where idsMovimentos.Contains(m.Id) select m);
            Db.GetTable<MovimentoDeEstoque>().DeleteAllOnSubmit(movimentos);
        }

        public void ExcluiMovimentos(string origem, int idOrigem)
        {
            var movimentos = (from m in Db.GetTable<MovimentoDeEstoque>() where m.Origem == origem && m.IdOrigem == idOrigem select m);
            // Every movement of that origin is queued for deletion. Without a submit from the
            // caller, the rows remain.
            Db.GetTable<MovimentoDeEstoque>().DeleteAllOnSubmit(movimentos);    
        }

        public void ExcluiMovimentos(string origem, IEnumerable<int> idsOrigens)
        {
            var movimentos = (from m in Db.GetTable<MovimentoDeEstoque>() where m.Origem == origem && idsOrigens.Contains(m.IdOrigem) select m);

            Db.GetTable<MovimentoDeEstoque>().DeleteAllOnSubmit(movimentos);    
        }

        
        /// <summary>
        /// The projection runs in SQL and materializes plain DTOs, unlike QueryMovimentos, which
        /// yields BOs. Unlike that projection, DataReferencia is copied as it is, without .Value.
        /// </summary>
        private List<MovimentoDeEstoqueDTO> montaMovimentos(IQueryable<MovimentoDeEstoque> queryBase)
        {
            IQueryable<MovimentoDeEstoqueDTO> selectMovimentos =
                    from m in queryBase
                    select new MovimentoDeEstoqueDTO()
                    {
                        CustoMedio = m.CustoMedio,
                        DataEHora = m.DataEHora,
                        DataReferencia = m.DataReferencia,
                        Historico = m.Historico,
                        Id = m.Id,
                        IdItem = m.IdItem,
                        IdLocal = m.IdLocal,
                        IdOrigem = m.IdOrigem,
                        IdPesagem = m.IdPesagem,
                        IdUnidadeDeMedida = m.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = m.IdUnidadeDeVolume,
                        IdUsuario = m.IdUsuario,
                        Multiplo = m.Multiplo,
                        Natureza = m.Natureza,
                        NumeroDeVolumes = m.NumeroDeVolumes,
                        NumeroDoLote = m.NumeroDoLote,
                        NumeroDocumento = m.NumeroDocumento,
                        Origem = m.Origem,
                        Quantidade = m.Quantidade,
                        TimeStamp = m.TimeStamp,
                        Valor = m.Valor
                    };

            return selectMovimentos.ToList();
        }

        private void adapta(MovimentoDeEstoqueBO bo, MovimentoDeEstoque entity)
        {
            // Copia is given both timestamps before the other columns are set. Id is overwritten
            // too, so for a new BO with Id 0 the entity stays at 0 until SubmitChanges fills it
            // in.
            Copia(bo.TimeStamp, entity.TimeStamp);
            
            entity.Id = bo.Id;
            entity.IdItem = bo.IdItem; 
            entity.IdLocal = bo.IdLocal;
            entity.NumeroDoLote = bo.NumeroDoLote;
            entity.IdUsuario = bo.IdUsuario;
            entity.DataReferencia = bo.DataReferencia;
            entity.DataEHora = bo.DataEHora;    
            entity.Historico = bo.Historico;
            entity.Natureza = bo.Natureza;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.Quantidade = bo.Quantidade;
            entity.Valor = bo.Valor;
            entity.CustoMedio = bo.CustoMedio;
            entity.Origem = bo.Origem;
            entity.IdOrigem = bo.IdOrigem;
            entity.IdUnidadeDeMedida = bo.IdUnidadeDeMedida;
            entity.Multiplo = bo.Multiplo;
            entity.NumeroDeVolumes = bo.NumeroDeVolumes;
            entity.IdUnidadeDeVolume = bo.IdUnidadeDeVolume;
            entity.IdPesagem = bo.IdPesagem;
        }
        
        private void adapta(MovimentoDeEstoqueDTO dto, MovimentoDeEstoque entity)
        {
            // The same column-by-column mapping as the BO overload, applied to a DTO.
            // Salva(IEnumerable) depends on the Id copied here to tell inserts from updates.
            Copia(dto.TimeStamp, entity.TimeStamp);
            entity.Id = dto.Id;
            entity.IdItem = dto.IdItem;
            entity.IdLocal = dto.IdLocal;
            entity.NumeroDoLote = dto.NumeroDoLote;
            entity.IdUsuario = dto.IdUsuario;
            entity.DataReferencia = dto.DataReferencia;
            entity.DataEHora = dto.DataEHora;
            entity.Historico = dto.Historico;
            entity.Natureza = dto.Natureza;
            entity.NumeroDocumento = dto.NumeroDocumento;
            entity.Quantidade = dto.Quantidade;
            entity.Valor = dto.Valor;
            entity.CustoMedio = dto.CustoMedio;
            entity.Origem = dto.Origem;
            entity.IdOrigem = dto.IdOrigem;
            entity.IdUnidadeDeMedida = dto.IdUnidadeDeMedida;
            entity.Multiplo = dto.Multiplo;
            entity.NumeroDeVolumes = dto.NumeroDeVolumes;
            entity.IdUnidadeDeVolume = dto.IdUnidadeDeVolume;
            entity.IdPesagem = dto.IdPesagem;
        }
    }
}
