/*
 * Lists each assignment of an obligation to a client, together with the obligation's name,
 * periodicity and recurrence flag and the client's name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class AtribuicoesDeObrigacoesReader
    {
        /// <summary>
        /// The inner joins drop any assignment whose obligation or client row is absent. Dia,
        /// MesInicial and AnoInicial come from the assignment, not from the obligation.
        /// </summary>
        IQueryable<AtribuicoesDeObrigacoesDTO.Item> QueryItens =>
            from a in Db.GetTable<ClienteObrigacao>()
            join o in Db.GetTable<Obrigacao>() on a.IdObrigacao equals o.Id
            join c in Db.GetTable<ClienteFornecedorEntity>() on a.IdCliente equals c.Id
            select new AtribuicoesDeObrigacoesDTO.Item
            {
                Id = a.Id, IdObrigacao = a.IdObrigacao, NomeDaObrigacao = o.Nome, Periodicidade = o.Periodicidade, IsObrigacaoRecorrente = o.Recorrente,
                IdCliente = a.IdCliente, NomeDoCliente = c.Nome, IdUsuario = a.IdUsuario, Email = a.Email, Dia = a.Dia, MesInicial = a.MesInicial,
                AnoInicial = a.AnoInicial
            };
    }
}
