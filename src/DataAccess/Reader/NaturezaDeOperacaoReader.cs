/*
 * Exposes operation natures as DTOs and serves single and full lookups. QueryNaturezas copies the
 * entity columns into a NaturezaDeOperacaoDTO with no join or filter. Consulta and Lista compose
 * on that query, so the projection is written in one place.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Report;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;


namespace DataAccess.Reader
{
    public class NaturezaDeOperacaoReader : BasicReader
    {
        public IQueryable<NaturezaDeOperacaoDTO> QueryNaturezas
        {
            get
            {
                // Fields map one to one by name, so a column added to the entity reaches callers
                // only if it is also assigned here.
                var query = Db.GetTable<NaturezaDeOperacaoEntity>().Select(natureza => new NaturezaDeOperacaoDTO()
                {
                    Descricao = natureza.Descricao,
                    Id = natureza.Id,
                    IsAtiva = natureza.IsAtiva,
                    IsContabilizavel = natureza.IsContabilizavel,
                    IsContratoDeVendaObrigatorio = natureza.IsContratoDeVendaObrigatorio,
                    IsHabilitadoParaNFe = natureza.IsHabilitadoParaNFe,
                    IsMovimentacaoDeMercadorias = natureza.IsMovimentacaoDeMercadorias,
                    Nome = natureza.Nome,
                    TimeStamp = natureza.TimeStamp,
                    Cfop = natureza.Cfop,
                    CEnqIpi = natureza.CEnqIpi,
                    CstIcms = natureza.CstIcms,
                    CstPis = natureza.CstPis,
                    CstCofins = natureza.CstCofins,
                    CstIpi = natureza.CstIpi,
                    Csosn = natureza.Csosn,
                    ModalidadeBcIcms = natureza.ModalidadeBcIcms,
                    ModalidadeBcIcmsSt= natureza.ModalidadeBcIcmsSt,
                    PercReducaoBcIcms = natureza.PercReducaoBcIcms,

                    AliquotaIcms = natureza.AliquotaIcms,
                    AliquotaIcmsSt = natureza.AliquotaIcmsSt,
                    AliquotaPis= natureza.AliquotaPis ,
                    AliquotaPisSt = natureza.AliquotaPisSt,
                    AliquotaCofins = natureza.AliquotaCofins,
                    AliquotaCofinsSt = natureza.AliquotaCofinsSt,
                    AliquotaIpi= natureza.AliquotaIpi ,
                    CodigoBeneficioFiscalUF = natureza.CodigoBeneficioFiscalUF,
                    InformacoesAdicionaisFisco = natureza.InformacoesAdicionaisFisco
                });

                // The query is returned unexecuted, so each caller's filter and sort run in the
                // same database query when it is enumerated.
                return query;
            }
        }

        public NaturezaDeOperacaoDTO Consulta(int idNatureza)
        {
            // Returns null when no nature has that id.
            var natureza = QueryNaturezas.FirstOrDefault(n => n.Id == idNatureza);

            return natureza;
        }

        public List<NaturezaDeOperacaoDTO> Lista()
        {
            // No IsAtiva or other flag is checked, so inactive natures are included, and the list
            // is sorted by Descricao, not by Nome.
            return QueryNaturezas.OrderBy(n => n.Descricao).ToList();
        }

    }
}
