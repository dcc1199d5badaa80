/*
 * Reads and writes service contracts, their items and the billable installments (parcelas) of
 * those items through a LINQ to SQL data context held in Db. Reads either project table rows into
 * BO or proxy types, or build DTO lists and then attach items and installments in further batched
 * queries keyed by the contract ids. Salva must run its three steps in order: the contract first
 * so its Id exists for the items, then the items so their Ids exist as the installments' IdOrigem,
 * then the installments. Database constraint errors are turned into user messages by matching
 * constraint names inside the exception text.
 */
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;
using Domain.Servicos;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.Utilitarios;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Data.Linq;
using DataAccess.DBView;
using Domain;
using DataTransfer.BaseProxy;

namespace DataAccess.Repository
{
    public partial class ContratoDeServicosRepository : RepositoryBase, IContratoDeServicosRepository
    {
        /// <summary>
        /// Deferred query: the projection into ContratoDeServicosBO stays part of the IQueryable,
        /// so filters composed by callers, as in ConsultaContrato, are sent to the database with
        /// it.
        /// </summary>
        public IQueryable<ContratoDeServicosBO> QueryContratos
        {
            get
            {
                return Db.GetTable<ContratoDeServicosEntity>().Select(
            contrato => new ContratoDeServicosBO()
            {
                Ativo = contrato.Ativo,
                DataContratacao = contrato.DataContratacao,
                DataDoUltimoReajuste = contrato.DataDoUltimoReajuste,
                DataInicio = contrato.DataInicio,
                DataTermino = contrato.DataTermino,
                FormaDeCobranca = contrato.FormaDeCobranca,
                Id = contrato.Id,
                IdCliente = contrato.IdCliente,
                IdEmpresa = contrato.IdEmpresa,
                IdRepresentante = contrato.IdRepresentante,
                IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio,
                NomeDoIndiceDeReajuste = contrato.NomeDoIndiceDeReajuste,
                NomeDoProjeto = contrato.NomeDoProjeto,
                NumeroContrato = contrato.NumeroContrato,
                Observacao = contrato.Observacao,
                SituacaoDoProjeto = contrato.SituacaoDoProjeto,
                TimeStamp = contrato.TimeStamp
                });
            }
        }

        /// <summary>
        /// Deferred projection of every contract item row into ContratoDeServicosBO.Item; callers
        /// narrow it by IdContrato before it runs.
        /// </summary>
        public IQueryable<ContratoDeServicosBO.Item> QueryItens
        {
            get
            {
                return Db.GetTable<ItemDeContratoDeServicosEntity>().Select(
            item => new ContratoDeServicosBO.Item()
            {
                Comissao = item.Comissao,
                DescricaoParaNF = item.DescricaoParaNF,
                DiaDeVencimento = item.DiaDeVencimento,
                FormaDeRemuneracao = item.FormaDeRemuneracao,
                Id = item.Id,
                IdContaDeReceita = item.IdContaDeReceita,
                IdContrato = item.IdContrato,
                IdSacado = item.IdSacado,
                IdServico = item.IdServico,
                ValorTotal = item.ValorTotal,
                VencimentoPrimeiraFatura = item.VencimentoPrimeiraFatura
                });
            }
        }

        /// <summary>
        /// Returns only contracts whose Ativo flag is true; turning the rows into proxies is left
        /// to montaContratosProxy.
        /// </summary>
        public List<ContratoDeServicosProxy> ListaContratosAtivosProxy()
        {
            var obterContratos = Db.ContratosDeServicos.Where(contrato => contrato.Ativo);
            var listaContratos = montaContratosProxy(obterContratos);
            return listaContratos;
        }

        /// <summary>
        /// Both conditions must hold: an id listed in ids whose contract is inactive is left out.
        /// An empty list matches no contract.
        /// </summary>
        public List<ContratoDeServicosProxy> ListaContratosAtivosProxy(List<int> ids)
        {
            var obterContratos = Db.ContratosDeServicos.Where(contrato => ids.Contains(contrato.Id) && contrato.Ativo);
            var listaContratos = montaContratosProxy(obterContratos);
            return listaContratos;
        }

        /// <summary>
        /// Sums billed values per contract over an inclusive date range, ordered by contract id.
        /// For example, view rows of 100 and 50 for contract 7 inside the range yield one DTO with
        /// IdContrato 7 and ValorFaturado 150.
        /// </summary>
        public List<FaturamentoPorContratoDTO> ListaFaturamentoPorContrato(DateTime dataInicial, DateTime dataFinal)
        {
            var obterFaturamento =
                from faturamento in Db.GetTable<FaturamentoServicosPorContratoEDataDBView>()
                    .Where(faturamento => faturamento.DataDeFaturamento >= dataInicial && faturamento.DataDeFaturamento <= dataFinal)
                group faturamento by faturamento.IdContrato
                into g
                orderby g.Key
                select new FaturamentoPorContratoDTO
                {
                    // g.Key is the IdContrato value shared by every row in the group.
                    IdContrato = g.Key,
                    ValorFaturado = g.Sum(f => f.ValorFaturado)
                };

            return obterFaturamento.ToList();
        }

        /// <summary>
        /// Returns each distinct non-null adjustment index name used by any contract, active or
        /// not.
        /// </summary>
        public List<string> ListaIndicesDeReajustesDeContratos()
        {
            var obterNomesDeIndices = Db.ContratosDeServicos
                .Where(contrato => contrato.NomeDoIndiceDeReajuste != null)
                .OrderBy(contrato => contrato.NomeDoIndiceDeReajuste)
                .Select(contrato => contrato.NomeDoIndiceDeReajuste).Distinct();

            return obterNomesDeIndices.ToList();
        }

        public List<string> ListaSituacoesDeProjetos()
        {
            var obterSituacoes = Db.ContratosDeServicos
                .Where(contrato => contrato.SituacaoDoProjeto != null)
                .OrderBy(contrato => contrato.SituacaoDoProjeto)
                .Select(contrato => contrato.SituacaoDoProjeto).Distinct();

            return obterSituacoes.ToList();
        }

        /// <summary>
        /// Keeps active contracts whose date span overlaps the period at any point. For a period
        /// from 1 to 31 March, a contract from 15 February to 10 March is included, because it
        /// starts on or before 31 March and ends on or after 1 March.
        /// </summary>
        public List<ContratoDeServicosDTO> ListaContratosAtivosDoPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            var obterContratos = Db.ContratosDeServicos
                .Where(contrato =>
                    contrato.Ativo &&
                    contrato.DataInicio <= dataFinal &&
                    contrato.DataTermino >= dataInicial);
            // The same query, obterContratos, is later given to listaParcelas. This lets the
            // installments be selected for the same contracts without building a second filter.
            var listaContratos = montaContratos(obterContratos);
            listaItens(listaContratos);
            listaParcelas(obterContratos, listaContratos);
            return listaContratos;
        }

        /// <summary>
        /// Selects the items of the client's active contracts whose FormaDeRemuneracao equals the
        /// literal "Apuração mensal" exactly; any other spelling or casing does not match.
        /// </summary>
        public List<ContratoDeServicosDTO.Item> ListaItensComRemuneracaoVariavel(int idCliente)
        {
            var obterItens =
                from item in Db.GetTable<ItemDeContratoDeServicosEntity>()
                join contrato in Db.ContratosDeServicos on item.IdContrato equals contrato.Id
                where contrato.IdCliente == idCliente &&
                      contrato.Ativo &&
                      item.FormaDeRemuneracao == "Apuração mensal"
                select item;

            return montaItens(obterItens);
        }

        /// <summary>
        /// Returns null when no contract has this id; otherwise it returns the DTO with its items
        /// and installments attached.
        /// </summary>
        public ContratoDeServicosDTO Consulta(int id)
        {
            var obterContrato = Db.ContratosDeServicos.Where(c => c.Id == id);
            var contrato = montaContratos(obterContrato).FirstOrDefault();

            if (contrato == null)
                return null;

            // listaItens and listaParcelas work on lists, so the single contract is wrapped in a
            // one-element list. Because the list holds the same object, what those methods attach
            // lands on the contrato that is returned.
            var contratos = new List<ContratoDeServicosDTO>();
            contratos.Add(contrato);
            listaItens(contratos);
            listaParcelas(obterContrato, contratos);
            return contrato;
        }

        /// <summary>
        /// The BO counterpart of Consulta: it loads the contract and its items through
        /// QueryContratos and QueryItens, and no installments.
        /// </summary>
        public ContratoDeServicosBO ConsultaContrato(int idContrato)
        {
            var contrato = QueryContratos.FirstOrDefault(c => c.Id == idContrato);

            if (contrato == null)
                return null;

            // The items query is passed still deferred; it runs whenever AdicionaItens enumerates
            // it.
            contrato.AdicionaItens(QueryItens.Where(i => i.IdContrato == idContrato));
            return contrato;
        }

        /// <summary>
        /// The order matters: salvaItens uses the contract Id set by salvaContrato, and
        /// salvaParcelas uses the item Ids set by salvaItens. Each step calls SubmitChanges on its
        /// own.
        /// </summary>
        public void Salva(ContratoDeServicosDTO contrato)
        {
            salvaContrato(contrato);
            salvaItens(contrato);
            salvaParcelas(contrato);
        }

        /// <summary>
        /// Deletes the contract row. The installment check relies on the DTO passed in, not on the
        /// stored rows.
        /// </summary>
        public void Exclui(ContratoDeServicosDTO contrato)
        {
            try
            {
                // The exceptions thrown inside this try also pass through the catch below. Their
                // messages contain none of the constraint names, so they are rethrown unchanged.
                if (contrato.ContemParcelasFaturadas())
                    throw new Exception("O contrato não pode ser excluído porque possui parcelas faturadas!");

                var obterContrato = Db.GetTable<ContratoDeServicosEntity>().Cast<ContratoDeServicosEntity>().Where(c => c.Id == contrato.Id);
                var contratoExistente = obterContrato.FirstOrDefault();

                if (contratoExistente == null)
                    throw new Exception("Contrato não encontrado!");

                Db.GetTable<ContratoDeServicosEntity>().DeleteOnSubmit(contratoExistente);
                Db.SubmitChanges();
            }
            catch (Exception ex)
            {
                // Foreign-key violations raised by the delete are recognised by the constraint
                // name in the upper-cased message and replaced with messages that suggest making
                // the contract inactive.
                if (ex.Message.ToUpper().Contains("ITEMDEFOLHADESERVICOS_FK04"))
                    throw new Exception("Não é possível excluir o contrato devido a vinculações com folhas de serviços. Recomenda-se inativá-lo e criar um novo!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDESERVICOS_FK03"))
                    throw new Exception("Não é possível excluir o contrato devido a vinculações com notas fiscais. Recomenda-se inativá-lo e criar um novo!");
                throw;
            }
        }

        /// <summary>
        /// Fetches the items of every contract in the list with one query, then hands each contract
        /// its own group.
        /// </summary>
        private void listaItens(List<ContratoDeServicosDTO> contratos)
        {
            var idsContratos = contratos.Select(contrato => contrato.Id).ToList();
            var obterItens =
                (from item in Db.GetTable<ItemDeContratoDeServicosEntity>()
                        .Where(item => idsContratos.Contains(item.IdContrato))
                    orderby item.Id
                    select item);

            // ToLookup groups the items by IdContrato, and the ordering by item Id carries over
            // into each group.
            var itensPorContrato = montaItens(obterItens).ToLookup(i => i.IdContrato);

            foreach (var contrato in contratos)
            {
                // Contracts without items are skipped, so AdicionaItens is never called for them.
                if (!itensPorContrato.Contains(contrato.Id)) continue;
                contrato.AdicionaItens(itensPorContrato[contrato.Id]);
            }
        }

        /// <summary>
        /// Inserts when Id is 0 and updates otherwise. In both cases it copies the values the
        /// database holds after the submit back into the DTO.
        /// </summary>
        private void salvaContrato(ContratoDeServicosDTO contrato)
        {
            try
            {
                // An Id of 0 marks a contract not yet stored.
                if (contrato.Id == 0)
                {
                    var entity = new ContratoDeServicosEntity();
                    adapta(contrato, entity);
                    Db.GetTable<ContratoDeServicosEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    // After SubmitChanges the entity carries the values read back from the
                    // database. Salva needs this Id before salvaItens runs.
                    contrato.Id = entity.Id;
                    contrato.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    // The entity is loaded through the data context, so changes made by adapta are
                    // tracked and written by SubmitChanges without an explicit update call.
                    var obterContrato = Db.GetTable<ContratoDeServicosEntity>().Cast<ContratoDeServicosEntity>().Where(c => c.Id == contrato.Id);
                    var entity = obterContrato.FirstOrDefault();
                    if (entity == null)
                        throw new Exception("Contrato não encontrado!");
                    adapta(contrato, entity);
                    Db.SubmitChanges();
                    contrato.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception ex)
            {
                // Constraint names for client, company, representative and the unique contract
                // number are mapped to readable messages. Any other failure is rethrown as it is.
                if (ex.Message.ToUpper().Contains("CONTRATODESERVICOS_FK01"))
                    throw new Exception("Cliente não cadastrado!");
                if (ex.Message.ToUpper().Contains("CONTRATODESERVICOS_FK02"))
                    throw new Exception("Empresa não cadastrada!");
                if (ex.Message.ToUpper().Contains("CONTRATODESERVICOS_FK03"))
                    throw new Exception("Representante não cadastrado!");
                if (ex.Message.ToUpper().Contains("CONTRATODESERVICOS_IX01"))
                    throw new Exception("Há outro contrato com o mesmo número!");
                throw;
            }
        }

        /// <summary>
        /// Updates existing items, inserts new ones and deletes the ones marked as removed. Stored
        /// items are matched against the DTO through a dictionary keyed by item Id.
        /// </summary>
        private void salvaItens(ContratoDeServicosDTO contrato)
        {
            try
            {
                // Holds only this contract's stored items, so an item Id that belongs to another
                // contract raises "not found" instead of being changed.
                var itens = Db.GetTable<ItemDeContratoDeServicosEntity>()
                        .Where(i => i.IdContrato == contrato.Id)
                        .ToDictionary(i => i.Id);

                // Items with a positive Id are updated in place on their tracked entities; they
                // are written by the final SubmitChanges.
                var itensExistentes = contrato.Itens.Where(i => i.Id > 0);
                foreach (var item in itensExistentes)
                {
                    if (!itens.ContainsKey(item.Id))
                        throw new Exception(string.Format("Item {0} não encontrado!", item.Id));
                    var itemExistente = itens[item.Id];
                    adapta(contrato, item, itemExistente);
                }

                // New items are recognised by Id 0. adapta does not set IdContrato, so it is
                // assigned explicitly before the insert.
                var itensNovos = contrato.Itens.Where(i => i.Id == 0);
                foreach (var item in itensNovos)
                {
                    var entity = new ItemDeContratoDeServicosEntity();
                    entity.IdContrato = contrato.Id;
                    adapta(contrato, item, entity);
                    Db.GetTable<ItemDeContratoDeServicosEntity>().InsertOnSubmit(entity);
                    // Each new item is submitted at once so that its generated Id can be written
                    // back. salvaParcelas then uses this Id as the installments' IdOrigem.
                    Db.SubmitChanges();
                    item.Id = entity.Id;
                }

                // Removed items that were never stored (Id 0) need no delete. Items whose DTO
                // reports billed installments stop the whole save.
                foreach (var item in contrato.ItensExcluidos)
                {

                    if (item.Id == 0)
                        continue;
                    if (item.ContemParcelasFaturadas())
                        throw new Exception("Item do contrato não pode ser excluído porque possui parcelas faturadas!");

                    if (!itens.ContainsKey(item.Id))
                        throw new Exception(string.Format("Item {0} não encontrado!", item.Id));
                    var itemExistente = itens[item.Id];
                    Db.GetTable<ItemDeContratoDeServicosEntity>().DeleteOnSubmit(itemExistente);
                }
                
                // Writes the updates and deletions collected above in one submit.
                Db.SubmitChanges();
            }
            catch (Exception ex)
            {
                if (ex.Message.ToUpper().Contains("ITEMDECONTRATODESERVICOS_FK02"))
                    throw new Exception("Código de serviço não cadastrado!");
                if (ex.Message.ToUpper().Contains("ITEMDECONTRATODESERVICOS_FK03"))
                    throw new Exception("Sacado não cadastrado!");
                if (ex.Message.ToUpper().Contains("ITEMDECONTRATODESERVICOS_FK04"))
                    throw new Exception("Unidade de negócio não cadastrada!");
                throw;
            }
        }

        /// <summary>
        /// Reconciles the stored installments of the contract's current items with the DTO.
        /// Installments with Id 0 are inserted, matching ones are updated, and stored ones absent
        /// from the DTO are deleted.
        /// </summary>
        private void salvaParcelas(ContratoDeServicosDTO contrato)
        {
            var idsItens = contrato.Itens.Select(i => i.Id).ToList();
            // Installments are linked to items only through Origem and IdOrigem, so both
            // conditions are needed to pick this contract's rows.
            var obterParcelas = Db.GetTable<FaturavelEntity>().Where(f => f.Origem == "Item de contrato de serviços" && idsItens.Contains(f.IdOrigem));
            var parcelas = obterParcelas.ToDictionary(p => p.Id);

            foreach (var item in contrato.Itens)
            {
                foreach (var parcela in item.Parcelas)
                {
                    // Id 0 marks a new installment. It is tied to its item through the item Id
                    // assigned earlier in salvaItens.
                    if (parcela.Id == 0)
                    {
                        var entity = new FaturavelEntity()
                        {
                            Origem = "Item de contrato de serviços",
                            IdOrigem = item.Id
                        };

                        adapta(contrato, item, parcela, entity);
                        Db.GetTable<FaturavelEntity>().InsertOnSubmit(entity);
                    }
                    else
                    {
                        if (!parcelas.ContainsKey(parcela.Id))
                            throw new Exception(string.Format("Parcela {0} não encontrada!", parcela.Id));
                        var entity = parcelas[parcela.Id];
                        // Removing matched entries leaves in the dictionary only the stored
                        // installments the DTO no longer contains. For example, with stored 10, 11
                        // and 12 and DTO installments 10 and 12, only 11 remains to be deleted.
                        parcelas.Remove(parcela.Id);
                        adapta(contrato, item, parcela, entity);
                    }
                }
            }

            // Leftover installments are deleted unless they are "Faturado" or "Compensado". A
            // single such installment throws and aborts the submit.
            foreach (var parcela in parcelas.Values)
            {
                if (parcela.Situacao == "Faturado")
                    throw new Exception(string.Format("A parcela com vencimento em {0:dd/MM/yyyy} não pode ser excluída porque já foi faturada!", parcela.DataDeVencimento));
                if (parcela.Situacao == "Compensado")
                    throw new Exception(string.Format("A parcela com vencimento em {0:dd/MM/yyyy} não pode ser excluída porque foi recebida em faturamento antecipado!", parcela.DataDeVencimento));
                Db.GetTable<FaturavelEntity>().DeleteOnSubmit(parcela);
            }
            Db.SubmitChanges();
        }


        /// <summary>
        /// Projects installment view rows into DTO parcels; IdOrigem becomes IdItem, which links
        /// each parcel back to its contract item.
        /// </summary>
        private List<ContratoDeServicosDTO.Parcela> montaParcelas(IQueryable<FaturavelDBView> faturaveis)
        {
            var obterParcelas = faturaveis.Select(faturavel => new ContratoDeServicosDTO.Parcela
            {
                DataDeVencimento = faturavel.DataDeVencimento,
                Id = faturavel.Id,
                IdItem = faturavel.IdOrigem,
                NumeroDaNotaFiscal = faturavel.NumeroDaNotaFiscal,
                Situacao = faturavel.Situacao,
                TimeStamp = faturavel.TimeStamp,
                Valor = faturavel.ValorTotal,
                IdSacado = faturavel.IdSacado,
                NomeDoSacado = faturavel.NomeDoSacado
            });

            return obterParcelas.ToList();
        }

        /// <summary>
        /// Copies the DTO's contract fields onto the entity.
        /// </summary>
        private void adapta(ContratoDeServicosDTO contrato, ContratoDeServicosEntity entity)
        {
            // For integration saves the TimeStamp is left out of the copy, so only other saves
            // pass it to Copia.
            if (!contrato.Integracao)
                Copia(contrato.TimeStamp, entity.TimeStamp);
            entity.Ativo = contrato.Ativo;
            entity.DataContratacao = contrato.DataContratacao;
            entity.DataInicio = contrato.DataInicio;
            entity.DataTermino = contrato.DataTermino;
            entity.Id = contrato.Id;
            entity.IdCliente = contrato.IdCliente;
            entity.IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio;
            entity.IdEmpresa = contrato.IdEmpresa;
            entity.NumeroContrato = contrato.NumeroContrato;
            entity.Observacao = contrato.Observacao;
            entity.IdRepresentante = contrato.IdRepresentante;
            entity.NomeDoProjeto = contrato.NomeDoProjeto;
            entity.SituacaoDoProjeto = contrato.SituacaoDoProjeto;
            entity.NomeDoIndiceDeReajuste = contrato.NomeDoIndiceDeReajuste;
            entity.DataDoUltimoReajuste = contrato.DataDoUltimoReajuste;
            entity.FormaDeCobranca = contrato.FormaDeCobranca;
        }

        /// <summary>
        /// Copies item fields onto the entity. IdContrato is not set here; callers set it on new
        /// entities themselves.
        /// </summary>
        private void adapta(ContratoDeServicosDTO contrato, ContratoDeServicosDTO.Item item, ItemDeContratoDeServicosEntity entity)
        {
            if (!contrato.Integracao)
                Copia(item.TimeStamp, entity.TimeStamp);
            entity.DescricaoParaNF = item.DescricaoParaNF;
            entity.DiaDeVencimento = item.DiaDeVencimento;
            entity.FormaDeRemuneracao = item.FormaDeRemuneracao;
            entity.IdServico = item.IdServico;
            entity.ValorTotal = item.ValorTotal;
            entity.Comissao = item.Comissao;
            entity.VencimentoPrimeiraFatura = item.VencimentoPrimeiraFatura;
            entity.IdSacado = item.IdSacado;
            entity.IdContaDeReceita = item.IdContaDeReceita;
        }

        /// <summary>
        /// Copies installment fields onto the entity. Billed or compensated installments are
        /// refused if their date or value changes.
        /// </summary>
        private void adapta(ContratoDeServicosDTO contrato, ContratoDeServicosDTO.Item item, ContratoDeServicosDTO.Parcela parcela, FaturavelEntity entity)
        {
            // These checks compare against the stored values, so they must run before
            // DataDeVencimento and ValorTotal are overwritten below. A new entity has no Situacao
            // yet, so it never matches.
            if (parcelaFoiAlterada(parcela, entity) && entity.Situacao == "Faturado")
                throw new Exception("Parcelas faturadas não podem ser alteradas!");
            if (parcelaFoiAlterada(parcela, entity) && entity.Situacao == "Compensado")
                throw new Exception("Parcelas recebidas em faturamento antecipado não podem ser alteradas!");
            // New installments created by an integration always start as "Aguardando autorização".
            // Existing ones keep their stored Situacao, because only non-integration saves copy
            // Situacao from the DTO.
            if (contrato.Integracao && parcela.Id == 0)
                entity.Situacao = "Aguardando autorização";
            if (!contrato.Integracao)
            {
                Copia(parcela.TimeStamp, entity.TimeStamp);
                entity.Situacao = parcela.Situacao;
            }
            entity.DataDeVencimento = parcela.DataDeVencimento;
            entity.ValorTotal = parcela.Valor;
            entity.Descricao = item.DescricaoParaNF;
            entity.IdCliente = contrato.IdCliente;
            entity.IdSacado = item.IdSacado;
            entity.IdEmpresa = contrato.IdEmpresa;
        }

        /// <summary>
        /// Only the due date and the value count as a change. Differences in description, client,
        /// payer or company do not.
        /// </summary>
        private bool parcelaFoiAlterada(ContratoDeServicosDTO.Parcela parcela, FaturavelEntity entity)
        {
            return parcela.DataDeVencimento != entity.DataDeVencimento || parcela.Valor != entity.ValorTotal;
        }
    }
}
