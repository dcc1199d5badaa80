/*
 * Gathers the service-order data for the mobile transfer DTO. ListaOrdens creates one empty
 * OrdensDeServicosMDTO and passes it through a fixed sequence of fill steps, each adding its own
 * part. The steps shown here add the storage locations the session user may access, fuel stock
 * items, and the time entries of open orders. The time entries are attached to orders that an
 * earlier step has already placed in the DTO.
 */
using Constants.VO;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain;
using Domain.interfaces;
using MobileDataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class OrdensDeServicosMDTOReader : RepositoryBase
    {
        /// <summary>
        /// Used only to look up the session user, whose Id filters the storage locations.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        public OrdensDeServicosMDTO ListaOrdens()
        {
            var ordens = new OrdensDeServicosMDTO();

            // The order matters: PreencheApontamentos walks ordens.Ordens, so the orders must
            // already be filled before it runs.
            PreencheOrdens(ref ordens);
            PreencheOperadores(ref ordens);
            PreencheEquipamentos(ref ordens);
            PreencheLavouras(ref ordens);
            PreencheInsumos(ref ordens);
            PreencheMovimentosDeInsumos(ref ordens);
            PreencheLocaisDeArmazenagem(ref ordens);
            PreencheItensEstoque(ref ordens);
            PreencheApontamentos(ref ordens);
            return ordens;
        }

        private void PreencheLocaisDeArmazenagem(ref OrdensDeServicosMDTO ordens)
        {
            // The session user's Id is read once and used as a constant part of the join key
            // below.
            int idUsuario = repositorio.Usuarios.ConsultaUsuarioDaSessao().Id;

            // Joins on a composite key of location Id and user Id. A location is kept only if a
            // permission row exists for it with the session user. Of those, only locations that
            // store inputs or fuel are returned.
            var locais = Db.GetTable<LocalDeArmazenagemEntity>()
                .Join(Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>(),
                localDeArmazenagem => new { IdLocalDeArmazenagem = localDeArmazenagem.Id, IdUsuario = idUsuario },
                permissao => new { IdLocalDeArmazenagem = permissao.IdLocalDeArmazenagem, IdUsuario = permissao.IdUsuario }
                , (localDeArmazenagem, permissao) => new { localDeArmazenagem, permissao })
                .Where(h => h.localDeArmazenagem.ArmazenaInsumos || h.localDeArmazenagem.ArmazenaCombustivel)
                .Select(l => new OrdensDeServicosMDTO.LocalDeArmazenagem
                {
                    Id = l.localDeArmazenagem.Id,
                    IsArmazenaCombustiveis = l.localDeArmazenagem.ArmazenaCombustivel,
                    IsArmazenaInsumos = l.localDeArmazenagem.ArmazenaInsumos,
                    Nome = l.localDeArmazenagem.Nome
                });

            ordens.LocaisDeArmazenagem = locais.ToList();
        }

        private void PreencheItensEstoque(ref OrdensDeServicosMDTO ordens)
        {
            // Only stock items whose type is the fuel type are selected, which is why
            // IsCombustivel is set to true for every item.
            var itensCombustivel = Db.GetTable<ItemDeEstoqueEntity>()
                .Where(item => item.IdTipo == TipoDeEstoqueVO.Combustivel.Id)
                .Select(item => new OrdensDeServicosMDTO.ItemDeEstoque
                {
                    Id = item.Id,
                    IdUnidadeDeMedida = item.IdUnidade,
                    Nome = item.Nome,
                    IsCombustivel = true
                });

            // AddRange appends instead of replacing, so items added by earlier steps stay in the
            // list. ItensDeEstoque must already exist when this runs.
            ordens.ItensDeEstoque.AddRange(itensCombustivel.ToList());
        }

        private void PreencheApontamentos(ref OrdensDeServicosMDTO ordens)
        {
            // Inner join, so only orders that have at least one time entry produce rows. Orders
            // are limited to the "Em Aberto" status.
            var ordensEmAbertoSaida = Db.GetTable<OrdemDeServicoEntity>()
                .Join(Db.GetTable<ApontamentoDeOrdemDeServicoEntity>(),
                ordem => ordem.Id,
                apontamento => apontamento.IdOrdemDeServico
                , (ordem, apontamento) => new { ordem, apontamento })
                .Where(h => h.ordem.Situacao == "Em Aberto")
                .Select(l => new OrdensDeServicosMDTO.Apontamento
                {
                    AreaRealizada = l.apontamento.AreaRealizada,
                    DataEHoraInicio = l.apontamento.DataEHoraInicio,
                    DataEHoraTermino = l.apontamento.DataEHoraTermino,
                    HorasTrabalhadas = l.apontamento.HorasTrabalhadas,
                    HorimetroFinal = l.apontamento.HorimetroFinal,
                    HorimetroInicial = l.apontamento.HorimetroInicial,
                    Id = l.apontamento.Id,
                    IdCombustivel = l.apontamento.IdCombustivel,
                    IdImplemento1 = l.apontamento.IdImplemento1,
                    IdImplemento2 = l.apontamento.IdImplemento2,
                    IdLavoura = l.apontamento.IdLavoura,
                    IdLocalDeAbastecimento = l.apontamento.IdLocalDeAbastecimento,
                    IdMaquina = l.apontamento.IdMaquina,
                    IdOperador = l.apontamento.IdOperador,
                    IdOrdem = l.apontamento.IdOrdemDeServico,
                    Observacoes = l.apontamento.Observacoes,
                    PercentagemRealizada = l.apontamento.PercentagemRealizada,
                    QuantidadeDeCombustivel = l.apontamento.QuantidadeDeCombustivel
                });

            // Groups the entries by order Id. For example, three entries for order 5 become one
            // group under key 5.
            var apontamentos = ordensEmAbertoSaida.ToLookup(l => l.IdOrdem);

            foreach (var ordem in ordens.Ordens)
            {
                // A lookup returns an empty sequence for an unknown key. An order with no open
                // entries therefore gets an empty list, not null.
                ordem.Apontamentos = apontamentos[ordem.Id].ToList();
            }
        }
    }
}
