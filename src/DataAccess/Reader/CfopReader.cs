/*
 * Reads CFOP rows into DTOs through one shared projection, which the list and lookup methods
 * filter, order and materialize. The list by ids and the single lookup then call
 * anexaCfopsDeEntrada on the results already in memory. That method runs a second query joining
 * the correspondence table with the CFOP table and adds the corresponding CFOPs to each
 * output-nature DTO. Those DTOs are changed in place before they are returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader {
    public class CfopReader : BasicReader {
        /// <summary>
        /// Deferred query built anew on every access. Each credit flag is copied twice: CreditoIcms
        /// also fills GeraCreditoIcms, and likewise for ICMS ST and IPI.
        /// </summary>
        public IQueryable<CfopDTO> QueryCfops {
            get {
                var query = 
                    from cfop in Db.GetTable<CfopEntity>()
                    select new CfopDTO {
                        CreditoIcms = cfop.CreditoIcms,
                        CreditoIcmsST = cfop.CreditoIcmsST,
                        CreditoIpi = cfop.CreditoIpi,
                        ForaDoEstado = cfop.ForaDoEstado,
                        Id = cfop.Id,
                        Natureza = cfop.Natureza,
                        Nome = cfop.Nome,
                        TimeStamp = cfop.TimeStamp,
                        UtilizavelEmCTe = cfop.UtilizavelEmCTe,
                        UtilizavelEmNFSe = cfop.UtilizavelEmNFSe,

                        GeraCreditoIcms = cfop.CreditoIcms,
                        GeraCreditoIcmsSt = cfop.CreditoIcmsST,
                        GeraCreditoIpi = cfop.CreditoIpi
                    };
                return query;
            }
        }
        public List<CfopDTO> Lista() {
            var cfops = QueryCfops.OrderBy(c => c.Id).ToList();
            return cfops;
        }
        public List<CfopDTO> ListaCfopsUtilizaveisEmNFSe() {
            var cfops = QueryCfops.Where(c => c.UtilizavelEmNFSe).OrderBy(c => c.Id).ToList();
            return cfops;
        }
        public List<CfopDTO> ListaCfopsUtilizaveisEmCTe() {
            var cfops = QueryCfops.Where(c => c.UtilizavelEmCTe).OrderBy(c => c.Id).ToList();
            return cfops;
        }
        /// <summary>
        /// Unlike the other lists this one is not ordered by Id. An empty ids sequence yields an
        /// empty list, and attaching then does nothing.
        /// </summary>
        public List<CfopDTO> Lista(IEnumerable<int> ids) {
            var cfops = QueryCfops.Where(c => ids.Contains(c.Id)).ToList();
            anexaCfopsDeEntrada(cfops);
            return cfops;
        }
        public CfopDTO Consulta(int id) {
            var cfops = QueryCfops.Where(c => c.Id == id).ToList();
            anexaCfopsDeEntrada(cfops);
            return cfops.FirstOrDefault();
        }
        /// <summary>
        /// CfopsCorrespondentes is left null on every DTO when none has Natureza exactly "SAÍDA" or
        /// when no correspondences are found. Otherwise every DTO, entry ones included, gets at
        /// least an empty list.
        /// </summary>
        private void anexaCfopsDeEntrada(List<CfopDTO> cfops) {
            var idsDasCfopsDeSaida =
                cfops.Where(cfop => cfop.Natureza == "SAÍDA").Select(cfop => cfop.Id).ToList();
            if (!idsDasCfopsDeSaida.Any()) return;
            var query =
                from correspondencia in Db.GetTable<CorrespondenciaCfopEntity>()
                join cfop in Db.GetTable<CfopEntity>() on correspondencia.CfopCorrespondente equals cfop.Id
                where idsDasCfopsDeSaida.Contains(correspondencia.Cfop)
                select new { correspondencia, cfop };
            // Running the query groups the rows by the output CFOP id, so each output CFOP maps to
            // all of its corresponding rows.
            var correspondencias = query.ToLookup(row => row.correspondencia.Cfop);
            if(!correspondencias.Any()) return;
            foreach (var cfop in cfops) {
                if (cfop.CfopsCorrespondentes == null) cfop.CfopsCorrespondentes = new BindingList<DataTransfer.DTO.CfopDTO.CfopCorrespondente>();
                // Entry CFOPs keep the empty list created just above.
                if (cfop.Natureza == "ENTRADA") continue;
                if (!correspondencias.Contains(cfop.Id)) continue;
                var correspondencias2 = correspondencias[cfop.Id];
                foreach (var correspondenciaQuery in correspondencias2) {
                    // Id is the corresponding CFOP's id, and the credit flags come from that
                    // joined CFOP row, not from the output CFOP.
                    var correspondencia = new CfopDTO.CfopCorrespondente {
                        Atividade = correspondenciaQuery.correspondencia.Atividade,
                        Id = correspondenciaQuery.correspondencia.CfopCorrespondente,
                        Procedencia = correspondenciaQuery.correspondencia.Procedencia,

                        GeraCreditoIcms = correspondenciaQuery.cfop.CreditoIcms,
                        GeraCreditoIcmsSt = correspondenciaQuery.cfop.CreditoIcmsST,
                        GeraCreditoIpi = correspondenciaQuery.cfop.CreditoIpi
                    };
                    cfop.CfopsCorrespondentes.Add(correspondencia);
                }
            }
        }
    }
}
