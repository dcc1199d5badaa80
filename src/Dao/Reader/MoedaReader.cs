/*
 * Reads currency rows from the MoedaDBView table through the inherited Db and projects them into
 * MoedaDTO objects ordered by Id. ListaMoedas runs the whole query into a list, while
 * ConsultaMoeda picks a single currency by id from it.
 */
using System.Collections.Generic;
using System.Linq;

using DataAccess.DBView;

using DataTransfer.DTO;


namespace DataAccess.Reader {
	public class MoedaReader : BasicReader {

        public IQueryable<MoedaDTO> QueryMoedas =>
            Db.GetTable<MoedaDBView>().OrderBy(moeda => moeda.Id).Select(moeda => new MoedaDTO {
                Id = moeda.Id,
                TimeStamp = moeda.TimeStamp,
                Nome = moeda.Nome,
                Simbolo = moeda.Simbolo,
                DataDaPrimeiraCotacao = moeda.DataDaPrimeiraCotacao,
                DataDaUltimaCotacao = moeda.DataDaUltimaCotacao,
                ValorDaUltimaCotacaoCompra = moeda.ValorDaUltimaCotacaoCompra != null ? moeda.ValorDaUltimaCotacaoCompra.Value : 1,
                ValorDaUltimaCotacaoVenda = moeda.ValorDaUltimaCotacaoVenda != null ? moeda.ValorDaUltimaCotacaoVenda.Value : 1
            });


        public List<MoedaDTO> ListaMoedas() {
            return QueryMoedas.ToList();
        }

        public MoedaDTO ConsultaMoeda(int id) {
            // Returns the type's default when no currency has this id.
            return QueryMoedas.FirstOrDefault(m => m.Id == id);
        }
	}
}
