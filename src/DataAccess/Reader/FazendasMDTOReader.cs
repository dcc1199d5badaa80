/*
 * Exposes farms as a deferred query projected into mobile Fazenda DTOs, and returns a wrapper
 * listing only those whose Ativa flag equals 1.
 */
using System.Linq;
using Domain.Filtros;
using Infra.TypeExtension.RemoveAccent;
using MobileDataTransfer.DTO;
using static MobileDataTransfer.DTO.FazendasMDTO;

namespace DataAccess.Reader
{
    public class FazendasMDTOReader : BasicReader
    {
        public IQueryable<Fazenda> QueryFazendas
        {
            get
            {
                var fazendas = Db.GetTable<Domain.entity.Fazenda>().Select(fazenda => new Fazenda
                {
                    Id = fazenda.Id, 
                    Nome = fazenda.Nome, 
                    Ativa = fazenda.Ativa
                });

                return fazendas;
            }
        }

        public FazendasMDTO ListaFazendasAtivas()
        {
            // Ativa is compared to exactly 1, so any other value, including other non-zero ones,
            // counts as inactive.
            var queryLinhas = QueryFazendas.Where(fazenda => fazenda.Ativa==1);

            return new FazendasMDTO
            {
                Fazendas = queryLinhas.ToList()
            };
        }
    }
}
