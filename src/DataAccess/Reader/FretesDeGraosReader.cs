/*
 * Assembles the grain-freight report. It loads shipment records for one agricultural year and
 * harvest, or for a list of ids, then builds dictionaries of companies, stock items, clients,
 * carriers and accounting accounts, fetching each distinct id from the repository once. Varieties
 * and cost centres are taken from the loaded items themselves. Every step reads fretes.Itens, so
 * carregaFretes must run first. Each step replaces its own dictionary, so the fretes instance
 * returned by an earlier call is refilled by the next one.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra.Constants;

namespace DataAccess.Reader
{
    public partial class FretesDeGraosReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();
        private readonly FretesDeGraosDTO fretes = new FretesDeGraosDTO();

        private List<int> IdsEmpresas => repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

        #region Metodos

        /// <summary>
        /// The steps after carregaFretes depend only on fretes.Itens and write separate properties,
        /// so their order among themselves does not matter.
        /// </summary>
        public FretesDeGraosDTO ListaFretes(int idAnoAgricola, string safra)
        {
            carregaFretes(idAnoAgricola, safra);
            carregaEmpresas();
            carregaItensDeEstoque();
            carregaClientes();
            carregaTransportadoras();
            carregaContasContabeis();
            normalizaVariedades();
            normalizaCentrosDeCustos();

            return fretes;
        }

        public FretesDeGraosDTO ListaFretes(List<int> idsRomaneios)
        {
            carregaFretes(idsRomaneios);
            carregaEmpresas();
            carregaItensDeEstoque();
            carregaClientes();
            carregaTransportadoras();
            carregaContasContabeis();
            normalizaVariedades();
            normalizaCentrosDeCustos();

            return fretes;
        }

        private void carregaFretes(int idAnoAgricola, string safra)
        {
            // Sorting by departure date and then Id gives shipments on the same date a fixed
            // order.
            var queryItens = QueryItens
                .Where(romaneio =>
                    romaneio.IdAnoAgricola == idAnoAgricola &&
                    romaneio.Safra == safra)
                .OrderBy(romaneio => romaneio.DataDaSaida)
                .ThenBy(romaneio => romaneio.Id);

            // ToList runs the query once; the later steps iterate this list, not the query.
            fretes.Itens = queryItens.ToList();
        }

        private void carregaFretes(List<int> idsRomaneios)
        {
            // No ordering is applied here, so items come in whatever order the query yields. An
            // empty id list gives no items and empty dictionaries.
            var queryItens = QueryItens.Where(romaneio => idsRomaneios.Contains(romaneio.Id));

            fretes.Itens = queryItens.ToList();
        }

        private void carregaEmpresas()
        {
            // Recreated on each call so that entries from a previous run do not carry over.
            fretes.Empresas = new Dictionary<int, FretesDeGraosDTO.EmpresaDTO>();

            foreach (var romaneio in fretes.Itens)
            {
                // The dictionary doubles as a cache: ten shipments of company 7 cause one
                // ConsultaEmpresa call and one entry.
                if (fretes.Empresas.ContainsKey(romaneio.IdEmpresa))
                    continue;

                var empresaBo = repositorio.Empresas.ConsultaEmpresa(romaneio.IdEmpresa);

                var dto = new FretesDeGraosDTO.EmpresaDTO
                {
                    Id = romaneio.IdEmpresa,
                    Nome = empresaBo.RazaoSocial
                };

                fretes.Empresas.Add(romaneio.IdEmpresa, dto);
            }
        }

        private void carregaItensDeEstoque()
        {
            fretes.ItensDeEstoque = new Dictionary<int, FretesDeGraosDTO.ItemDeEstoqueDTO>();

            foreach (var romaneio in fretes.Itens)
            {
                if (fretes.ItensDeEstoque.ContainsKey(romaneio.IdItemDeEstoque))
                    continue;

                var itemDeEstoqueBo = repositorio.ItensDeEstoque.Consulta(romaneio.IdItemDeEstoque);

                var dto = new FretesDeGraosDTO.ItemDeEstoqueDTO
                {
                    Id = romaneio.IdItemDeEstoque,
                    Nome = itemDeEstoqueBo.Nome
                };

                fretes.ItensDeEstoque.Add(romaneio.IdItemDeEstoque, dto);
            }
        }

        private void carregaClientes()
        {
            fretes.Clientes = new Dictionary<int, FretesDeGraosDTO.ClienteDTO>();

            foreach (var romaneio in fretes.Itens)
            {
                // Shipments with no client add nothing here; the company and carrier ids are read
                // without such a check.
                if (romaneio.IdCliente == null)
                    continue;

                if (fretes.Clientes.ContainsKey(romaneio.IdCliente.Value))
                    continue;

                var clienteFornecedorBo = repositorio.ClientesFornecedores.Consulta(romaneio.IdCliente.Value);
                // The client entity is given this reader's repository only when it has none; an
                // existing one is kept.
                clienteFornecedorBo.Repositorio = clienteFornecedorBo.Repositorio ?? this.repositorio;

                var dto = new FretesDeGraosDTO.ClienteDTO
                {
                    Id = romaneio.IdCliente.Value,
                    Nome = clienteFornecedorBo.Nome
                };

                fretes.Clientes.Add(romaneio.IdCliente.Value, dto);
            }
        }

        private void carregaTransportadoras()
        {
            fretes.Transportadoras = new Dictionary<int, FretesDeGraosDTO.TransportadoraDTO>();

            foreach (var romaneio in fretes.Itens)
            {
                if (fretes.Transportadoras.ContainsKey(romaneio.IdTransportadora))
                    continue;

                // Carriers are read from the same clients-and-suppliers repository as clients, and
                // also carry CnpjCpf.
                var clienteFornecedorBo = repositorio.ClientesFornecedores.Consulta(romaneio.IdTransportadora);

                var dto = new FretesDeGraosDTO.TransportadoraDTO
                {
                    Id = romaneio.IdTransportadora,
                    CnpjCpf = clienteFornecedorBo.CnpjCpf,
                    Nome = clienteFornecedorBo.Nome
                };

                fretes.Transportadoras.Add(romaneio.IdTransportadora, dto);
            }
        }

        private void carregaContasContabeis()
        {
            fretes.ContasContabeis = new Dictionary<int, FretesDeGraosDTO.ContaContabilDTO>();

            foreach (var romaneio in fretes.Itens)
            {
                // Shipments with no account are skipped, and each distinct account id is queried
                // once.
                if (romaneio.IdContaContabil == null)
                    continue;

                if (fretes.ContasContabeis.ContainsKey(romaneio.IdContaContabil.Value))
                    continue;

                var contaContabilBo = repositorio.ContasContabeis.ConsultaConta(romaneio.IdContaContabil.Value);

                var dto = new FretesDeGraosDTO.ContaContabilDTO
                {
                    Id = contaContabilBo.Id,
                    CodigoReduzido = contaContabilBo.CodigoReduzido,
                    Nome = contaContabilBo.Nome
                };

                fretes.ContasContabeis.Add(dto.Id, dto);
            }
        }

        private void normalizaVariedades()
        {
            // Varieties come from the loaded items: (3,"A"), (3,"A") and (5,"B") group into two
            // entries, keyed 3 and 5.
            var grupos = fretes
                .Itens
                .Where(frete => frete.Variedade != null)
                .GroupBy(frete => new {frete.Variedade.Id, frete.Variedade.Nome});

            var variedades = grupos.Select(grupo => new FretesDeGraosDTO.VariedadeDTO
            {
                Id = grupo.Key.Id,
                Nome = grupo.Key.Nome
            });

            // ToDictionary throws if one Id appears with two different names, because those form
            // separate groups with the same key.
            fretes.Variedades = variedades.ToDictionary(v => v.Id);
        }

        private void normalizaCentrosDeCustos()
        {
            // This uses the same grouping as normalizaVariedades, applied to cost centres; items
            // without one are ignored.
            var grupos = fretes
                .Itens
                .Where(frete => frete.CentroDeCustos != null)
                .GroupBy(frete => new {frete.CentroDeCustos.Id, frete.CentroDeCustos.Nome});

            var centrosDeCustos = grupos.Select(grupo => new FretesDeGraosDTO.CentroDeCustosDTO
            {
                Id = grupo.Key.Id,
                Nome = grupo.Key.Nome
            });

            // As with varieties, one Id under two different names makes ToDictionary throw.
            fretes.CentrosDeCustos = centrosDeCustos.ToDictionary(c => c.Id);
        }

        #endregion

    }
}
