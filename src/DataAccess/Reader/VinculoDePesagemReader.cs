/*
 * Maps rows of the weighing-link view into DTOs and lists the links of one weighing.
 */
using DataAccess.DBView;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class VinculoDePesagemReader : BasicReader
    {
        public IQueryable<VinculoDePesagemDTO> QueryVinculos
        {
            get
            {
                // The projection is lazy, so filters and ordering added by callers run in the same
                // database query.
                return Db.GetTable<VinculoDePesagemDBView>().Select(vinculo => new VinculoDePesagemDTO
                {
                    DataDeReferencia = vinculo.DataDeReferencia,
                    IdDocumento = vinculo.IdDocumento,
                    IdPesagem = vinculo.IdPesagem,
                    NumeroDoDocumento = vinculo.NumeroDoDocumento,
                    PesoVinculado = vinculo.PesoVinculado,
                    TipoDeDocumento = vinculo.TipoDeDocumento
                });
            }
        }

        public List<VinculoDePesagemDTO> ListaVinculos(int idPesagem)
        {
            // Links are sorted by reference date, then by document Id for links that share a date.
            // An idPesagem with no links gives an empty list.
            var query = QueryVinculos.Where(vinculo => vinculo.IdPesagem == idPesagem).OrderBy(vinculo => vinculo.DataDeReferencia).ThenBy(vinculo => vinculo.IdDocumento);

            return query.ToList();
        }
    }
}
