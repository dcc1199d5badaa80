/*
 * Returns two Tree results for a crop year, the first from the by-farm-then-crop helper and the
 * second from the by-crop-then-farm helper, so the list always holds exactly two entries in that
 * order.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using System.Collections.Generic;
using Domain.interfaces;
using Infra.Sugestao;

namespace DataAccess.Reader {
    public partial class LavourasTreeReader : BasicReader {
        readonly IRepositorio repositorio = new Repositorio();

        public List<Tree> Consulta(int idAnoAgricola) {
            var resultado = new List<Tree>();
            resultado.Add(consultaArvorePorFazendaECultura(idAnoAgricola));
            resultado.Add(consultaArvorePorCulturaEFazenda(idAnoAgricola));
            return resultado;
        }
    }
}
