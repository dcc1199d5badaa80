/*
 * Turns a query of BalancaEntity rows into a list of BalancaDTO in one pass, copying each column
 * as it is.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class BalancaRepository
    {
        /// <summary>
        /// The source, filter and order all come from the caller's query. This method only adds the
        /// projection and runs it once through ToList, so an empty query yields an empty list
        /// rather than null.
        /// </summary>
        private List<BalancaDTO> montaBalancas(IQueryable<BalancaEntity> query)
        {
            // Each property is a direct copy, so a column added to BalancaEntity stays invisible
            // to callers until it is also listed here.
            return query.Select(balanca => new BalancaDTO
            {
                Ativa = balanca.Ativa,
                BitsDeDados = balanca.BitsDeDados,
                BitsDeParada = balanca.BitsDeParada,
                CoeficienteDeCorrecao = balanca.CoeficienteDeCorrecao,
                Comunicacao = balanca.Comunicacao,
                ControleDeFluxo = balanca.ControleDeFluxo,
                DataEHoraDoBloqueio = balanca.DataEHoraDoBloqueio,
                EnderecoIP = balanca.EnderecoIP,
                Id = balanca.Id,
                IdBalancaAuxiliar = balanca.IdBalancaAuxiliar,
                IdEmpresa = balanca.IdEmpresa,
                IdUsuarioBloqueador = balanca.IdUsuarioBloqueador,
                LayoutTicket = balanca.LayoutTicket,
                Nome = balanca.Nome,
                NumeroDaPorta = balanca.NumeroDaPorta,
                PadraoDeLeitura = balanca.PadraoDeLeitura,
                Paridade = balanca.Paridade,
                Porta = balanca.Porta,
                Prefixo = balanca.Prefixo,
                TaxaDeTransmissao = balanca.TaxaDeTransmissao,
                TimeStamp = balanca.TimeStamp
            }).ToList();
        }
    }
}
