/*
 * Reads centros de custos from QueryCentrosDeCustos and narrows them by active flag, origin, id or
 * a set of include flags, running each query when ToList or FirstOrDefault is called.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class CentrosDeCustosReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();

        public List<CentroDeCustoDTO> ListaCentrosDeCustos()
        {
            return QueryCentrosDeCustos.ToList();
        }

        public List<CentroDeCustoDTO> ListaCentrosDeCustos(FiltroSelecaoDeCentrosDeCustosDTO filtro)
        {
            // Each flag that is off removes one group. With IsIncluirAtivos false, only rows with
            // Ativo false remain. With both active flags false, nothing is returned. A Tipo other
            // than the two exact strings passes both type conditions.
            var query = from centroDeCusto in QueryCentrosDeCustos
                        where (filtro.IsIncluirAtivos || centroDeCusto.Ativo == false)
                            && (filtro.IsIncluirInativos || centroDeCusto.Ativo == true)
                            && (filtro.IsIncluirProdutivos || centroDeCusto.Tipo != "Produtivo")
                            && (filtro.IsIncluirNaoProdutivos || centroDeCusto.Tipo != "Não Produtivo")
                        select centroDeCusto;

            return query.ToList();
        }

        public List<CentroDeCustoDTO> ListaCentrosDeCustosAtivos()
        {
            var query = QueryCentrosDeCustos.Where(c => c.Ativo);
            return query.ToList();
        }

        public List<CentroDeCustoDTO> ListaCentrosDeCustosDaOrigem(string origem)
        {
            return QueryCentrosDeCustos.Where(c => c.Origem == origem).ToList();
        }


        public CentroDeCustoDTO ConsultaCentroDecusto(int idCentroDeCusto)
        {
            // Returns null when no centro has this id.
            return QueryCentrosDeCustos.FirstOrDefault(c => c.Id == idCentroDeCusto);
        }
    }
}
