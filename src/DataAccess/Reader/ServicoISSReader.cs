/*
 * Exposes ISS service records as DTOs, either as a deferred query that callers can extend or as a
 * list that is loaded at once.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ServicoISSReader : BasicReader
    {
        public IQueryable<ServicoISSDTO> QueryServicos
        {
            get
            {
                // Only codes containing a dot are kept, sorted by code. The query is not run here,
                // so callers can add filters before it reaches the database.
                var servicos = Db.GetTable<ServicoISSEntity>()
                    .Where(servico => servico.Codigo.Contains("."))
                    .OrderBy(servico => servico.Codigo)
                    .Select(servico => new ServicoISSDTO
                    {
                        Codigo = servico.Codigo,
                        CodigoCnae = servico.CodigoCnae,
                        CodigoMunicipal = servico.CodigoMunicipal,
                        Descricao = servico.Descricao,
                        Id = servico.Id
                    });

                return servicos;
            }
        }

        public List<ServicoISSDTO> ListaServicos()
        {
            // Enumerating the query here runs it right away.
            return QueryServicos.ToList();
        }
    }
}
