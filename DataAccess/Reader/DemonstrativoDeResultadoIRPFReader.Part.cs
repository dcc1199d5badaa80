using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Reader {
    public partial class DemonstrativoDeResultadoIRPFReader {
        // Partidas do ano nas contas IRPF, com o sinal da natureza da conta: as das empresas do filtro e, num grupo,
        // as dos imóveis que elas exploram (rateadas depois pela participação).
        private List<Item> recuperaItens(List<int> idsImoveis) {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas().Intersect(filtro.IdsEmpresas).ToList();
            var query = from l in Db.GetTable<LancamentoIRPFEntity>()
                        join p in Db.GetTable<PartidaIRPFEntity>() on l.Id equals p.IdLancamento
                        join c in Db.GetTable<ContaIRPFEntity>() on p.IdContaIRPF equals c.Id
                        where l.DataReferencia.Year == filtro.Ano && !l.IsEncerramentoDeExercicio
                              && (idsEmpresas.Contains(l.IdEmpresa) || (p.IdImovelRural != null && idsImoveis.Contains(p.IdImovelRural.Value)))
                        select new Item {
                            IdConta = p.IdContaIRPF,
                            IdImovel = p.IdImovelRural,
                            Mes = l.DataReferencia.Month,
                            Valor = (p.Natureza == "DEBITO") == (c.Natureza == "DEVEDORA") ? p.Valor : -p.Valor
                        };
            return query.ToList();
        }
    }
}
