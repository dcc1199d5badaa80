/*
 * Lists and looks up VeiculoDTO objects by filtering the class's QueryVeiculos projection and
 * running it. Lookups by id, Renavam, or plate plus state return the first match, or null.
 */
using System.Collections.Generic;
using System.Linq;

using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class VeiculoReader : RepositoryBase
    {
        //----------------------------------------------------------------------
        public List<VeiculoDTO>
            ListaVeiculos()
        //----------------------------------------------------------------------
        {
            var veiculos = QueryVeiculos.ToList();

            return veiculos;
        }

        //----------------------------------------------------------------------
        public List<VeiculoDTO>
            ListaVeiculosAtivos()
        //----------------------------------------------------------------------
        {
            // Keeps only vehicles whose projected IsAtivo flag is true.
            var veiculos = QueryVeiculos.Where(c => c.IsAtivo).ToList();

            return veiculos;
        }

        //----------------------------------------------------------------------
        public VeiculoDTO
            ConsultaVeiculo(int idVeiculo)
        //----------------------------------------------------------------------
        {
            // Returns null when no vehicle has this Id.
            var veiculo = QueryVeiculos.FirstOrDefault(v => v.Id == idVeiculo);

            return veiculo;
        }

        //----------------------------------------------------------------------
        public VeiculoDTO
            ConsultaVeiculoPeloRenavam(string renavam)
        //----------------------------------------------------------------------
        {
            // The query syntax builds the same filter as a Where call; it runs only at
            // FirstOrDefault below.
            var veiculoQuery = from v in QueryVeiculos
                               where v.Renavam == renavam
                               select v;

            var veiculo = veiculoQuery.FirstOrDefault();

            return veiculo;
        }

        //----------------------------------------------------------------------
        public VeiculoDTO
            ConsultaVeiculoPelaPlacaUF(string placa, int idUnidadeDaFederacao)
        //----------------------------------------------------------------------
        {
            // Both conditions must hold, so the same Placa registered under a different
            // IdUnidadeDaFederacao does not match.
            var veiculo = QueryVeiculos.FirstOrDefault(v => v.Placa == placa && v.IdUnidadeDaFederacao == idUnidadeDaFederacao);

            return veiculo;
        }
    }
}
