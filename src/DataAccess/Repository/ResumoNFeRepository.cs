/*
 * Maps NFe summary rows to ResumoNFeBO objects for reading and writes BOs back through the shared
 * Db context. The public QueryResumos projection is the base for every read method here.
 * SalvaResumo and SalvaResumos branch on Id: zero means a new row queued with InsertOnSubmit,
 * otherwise the existing entity is loaded and overwritten by adapta. Nothing here calls
 * SubmitChanges, so the caller must commit the staged changes. The two save methods treat a
 * missing row differently: the single save throws, while the batch save skips it.
 */
using DataAccess.Entity;
using Domain.Compras;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class ResumoNFeRepository : RepositoryBase, IResumoNFeRepository
    {
        /// <summary>
        /// Public and still unexecuted, so callers can compose extra Where or OrderBy clauses that
        /// run in the database.
        /// </summary>
        public IQueryable<ResumoNFeBO> QueryResumos
        {
            get
            {
                var query = Db.GetTable<ResumoNFeEntity>().Select(resumo => new ResumoNFeBO
                {
                    ChaveDeAcesso = resumo.ChaveDeAcesso,
                    CnpjCpfDestinatario = resumo.CnpjCpfDestinatario,
                    Cnpj = resumo.Cnpj,
                    Cpf = resumo.Cpf,
                    CodigoManifestacao = resumo.CodigoManifestacao,
                    DataDeEmissao = resumo.DataDeEmissao,
                    DataDoRecebimento = resumo.DataDoRecebimento,
                    DigestValue = resumo.DigestValue,
                    Id = resumo.Id,
                    InscricaoEstadual = resumo.InscricaoEstadual,
                    Nsu = resumo.Nsu,
                    NumeroDoProtocolo = resumo.NumeroDoProtocolo,
                    RazaoSocial = resumo.RazaoSocial,
                    SituacaoNFe = resumo.SituacaoNFe,
                    TimeStamp = resumo.TimeStamp,
                    TipoDeOperacao = resumo.TipoDeOperacao,
                    Valor = resumo.Valor
                });

                return query;
            }
        }

        public List<ResumoNFeBO> ListaResumos(IEnumerable<int> ids)
        {
            // ids.Contains becomes an IN filter on Id. Ids with no row are simply missing from the
            // result.
            var lista = QueryResumos.Where(r => ids.Contains(r.Id)).ToList();
            return lista;
        }

        public List<ResumoNFeBO> ListaResumosUsandoChaveDeAcesso(IEnumerable<string> chaveDeAcesso)
        {
            var lista = QueryResumos.Where(r => chaveDeAcesso.Contains(r.ChaveDeAcesso)).ToList();
            return lista;
        }

        public ResumoNFeBO ConsultaResumo(int id)
        {
            // Returns null when no summary has this Id.
            var resumo = QueryResumos.FirstOrDefault(r => r.Id == id);
            return resumo;
        }

        public void SalvaResumo(ResumoNFeBO resumo)
        {
            var table = Db.GetTable<ResumoNFeEntity>();

            // Id 0 marks a new record. Any other value must already exist in the table.
            if (resumo.Id == 0)
            {
                var insert = new ResumoNFeEntity();
                adapta(resumo, insert);
                insert.PropertyChanged += resumo.EntityChanged;
                table.InsertOnSubmit(insert);
            }
            else
            {
                // Unlike the insert branch and SalvaResumos, this update path does not subscribe
                // the BO's EntityChanged.
                var entity = table.Cast<ResumoNFeEntity>().Where(r => r.Id == resumo.Id).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Resumo de NFe {0} não encontrado!", resumo.Id));
                adapta(resumo, entity);
            }
        }

        public void SalvaResumos(IEnumerable<ResumoNFeBO> resumos)
        {
            var table = Db.GetTable<ResumoNFeEntity>();
            var ids = resumos.Select(r => r.Id).Distinct().ToList();
            // Id 0 can be among the ids, but it matches no stored row. The ids list is empty only
            // when resumos is empty, and then the database query is skipped.
            var alteracoes = ids.Any() ?
                table.Cast<ResumoNFeEntity>().Where(e => ids.Contains(e.Id)).ToDictionary(r => r.Id) :
                new Dictionary<int, ResumoNFeEntity>();

            foreach (var resumo in resumos)
            {
                if (resumo.Id == 0)
                {
                    var insert = new ResumoNFeEntity();
                    adapta(resumo, insert);
                    insert.PropertyChanged += resumo.EntityChanged;
                    table.InsertOnSubmit(insert);
                    continue;
                }

                // Ids with no stored row are skipped silently. For example, Ids 0, 3 and 9 with
                // row 9 missing give one insert, an update of row 3, and nothing for 9. If two BOs
                // share an Id, both write to the same entity and the later one's values win.
                if (alteracoes.ContainsKey(resumo.Id))
                {
                    var entity=alteracoes[resumo.Id];
                    adapta(resumo, entity);
                    entity.PropertyChanged += resumo.EntityChanged;
                }
            }
        }

        private void adapta(ResumoNFeBO bo, ResumoNFeEntity entity)
        {
            // Copia comes from RepositoryBase and receives both TimeStamp values. Id is never
            // copied, so the entity keeps its own key.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.ChaveDeAcesso = bo.ChaveDeAcesso;
            entity.CnpjCpfDestinatario = bo.CnpjCpfDestinatario;
            entity.Cnpj = bo.Cnpj;
            entity.Cpf = bo.Cpf;
            entity.CodigoManifestacao = bo.CodigoManifestacao;
            entity.DataDeEmissao = bo.DataDeEmissao;
            entity.DataDoRecebimento = bo.DataDoRecebimento;
            entity.DigestValue = bo.DigestValue;
            entity.InscricaoEstadual = bo.InscricaoEstadual;
            entity.Nsu = bo.Nsu;
            entity.NumeroDoProtocolo = bo.NumeroDoProtocolo;
            entity.RazaoSocial = bo.RazaoSocial;
            entity.SituacaoNFe = bo.SituacaoNFe;
            entity.TipoDeOperacao = bo.TipoDeOperacao;
            entity.Valor = bo.Valor;
        }
    }
}
