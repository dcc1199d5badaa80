/*
 * Builds a stock projection per crop, business unit and company. Current stock rows seed the list,
 * then projected harvest, undelivered sale-contract balances and sale options still to exercise
 * are merged in by matching the three ids, with a new entry added when no match exists. The list
 * is then sorted by name, each entry's final quantity is computed as stock plus harvest minus
 * contracts minus options, and entries whose final value is zero are dropped. Every step mutates
 * one shared list in place, so the call order in MontaProjecao matters.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ProjecoesDeEstoquesAgricolasReader : BasicReader
    {
        /// <summary>
        /// idAnoAgricola and safra only filter the harvest projection; stock, contracts and options
        /// are loaded without them.
        /// </summary>
        public List<ProjecaoDeEstoqueAgricolaDTO> MontaProjecao(int idAnoAgricola, string safra)
        {
            List<ProjecaoDeEstoqueAgricolaDTO> projecoes = new List<ProjecaoDeEstoqueAgricolaDTO>();

            // Stock must load first because it is the only step that adds entries without looking
            // for a match, so running it later could duplicate keys created by the other loaders.
            carregaQuantidadeEmEstoque(projecoes);
            carregaQuantidadeAColher(projecoes, idAnoAgricola, safra);
            carregaQuantidadeEmContratosDeVenda(projecoes);
            carregaQuantidadeEmOpcoesDeVenda(projecoes);
            // Sorting happens before the calculation and filter, and those steps keep the list
            // order. The calculation needs every quantity already merged.
            ordenaProjecoes(projecoes);
            calculaQuantidadeFinalProjetada(projecoes);
            excluiProjecoesZeradas(projecoes);

            return projecoes;
        }

        private void carregaQuantidadeEmEstoque(List<ProjecaoDeEstoqueAgricolaDTO> projecoes)
        {
            List<EstoqueAgricolaDBView> estoques =
                new EstoqueAgricolaReader().Lista();

            foreach (EstoqueAgricolaDBView estoque in estoques)
            {
                ProjecaoDeEstoqueAgricolaDTO projecao = new ProjecaoDeEstoqueAgricolaDTO();

                projecao.IdCultura = estoque.IdCultura;
                projecao.IdEmpresa = estoque.IdEmpresa;
                projecao.IdUnidadeDeNegocio = estoque.IdUnidadeDeNegocio;
                projecao.NomeDaCultura = estoque.NomeDaCultura;
                projecao.NomeDaEmpresa = estoque.NomeDaEmpresa;
                projecao.NomeDaUnidadeDeNegocio = estoque.NomeDaUnidadeDeNegocio;
                projecao.QuantidadeEmEstoque = estoque.Quantidade;
    
                projecoes.Add(projecao);
            }
        }

        private void carregaQuantidadeAColher(List<ProjecaoDeEstoqueAgricolaDTO> projecoes, int idAnoAgricola, string safra)
        {
            List<ColheitaProjetadaDBView> colheitas = new ColheitaProjetadaReader().Lista(idAnoAgricola, safra);

            foreach (ColheitaProjetadaDBView colheita in colheitas)
            {
                // The lookup is a linear search keyed on crop, business unit and company. If
                // several entries share a key, only the first one found receives the value.
                ProjecaoDeEstoqueAgricolaDTO projecao = projecoes
                    .Where(p => p.IdCultura == colheita.IdCultura &&
                                p.IdUnidadeDeNegocio == colheita.IdUnidadeDeNegocio &&
                                p.IdEmpresa == colheita.IdEmpresa)
                    .FirstOrDefault();

                if (projecao == null)
                {
                    projecao = new ProjecaoDeEstoqueAgricolaDTO();

                    projecao.IdCultura = colheita.IdCultura;
                    projecao.IdEmpresa = colheita.IdEmpresa;
                    projecao.IdUnidadeDeNegocio = colheita.IdUnidadeDeNegocio;
                    projecao.NomeDaCultura = colheita.NomeDaCultura;
                    projecao.NomeDaEmpresa = colheita.NomeDaEmpresa;
                    projecao.NomeDaUnidadeDeNegocio = colheita.NomeDaUnidadeDeNegocio;
    
                    projecoes.Add(projecao);
                }
                
                // This assigns rather than adds, so if two harvest rows share a key, the later row
                // overwrites the earlier one.
                projecao.QuantidadeAColher = colheita.Quantidade;
            }
        }
        
        private void carregaQuantidadeEmContratosDeVenda(List<ProjecaoDeEstoqueAgricolaDTO> projecoes)
        {
            List<SaldoAEntregarVendaDeGraosDBView> saldos =
                new SaldoAEntregarVendaDeGraosReader().Lista();

            foreach (SaldoAEntregarVendaDeGraosDBView saldo in saldos)
            {
                ProjecaoDeEstoqueAgricolaDTO projecao = projecoes
                    .Where(p => p.IdCultura == saldo.IdCultura &&
                                p.IdUnidadeDeNegocio == saldo.IdUnidadeDeNegocio &&
                                p.IdEmpresa == saldo.IdEmpresa)
                    .FirstOrDefault();

                if (projecao == null)
                {
                    projecao = new ProjecaoDeEstoqueAgricolaDTO();

                    projecao.IdCultura = saldo.IdCultura;
                    projecao.IdEmpresa = saldo.IdEmpresa;
                    projecao.IdUnidadeDeNegocio = saldo.IdUnidadeDeNegocio;
                    projecao.NomeDaCultura = saldo.NomeDaCultura;
                    projecao.NomeDaEmpresa = saldo.NomeDaEmpresa;
                    projecao.NomeDaUnidadeDeNegocio = saldo.NomeDaUnidadeDeNegocio;
    
                    projecoes.Add(projecao);
                }
                
                // The same overwrite rule applies here. An entry created in this step keeps
                // default stock and harvest quantities.
                projecao.QuantidadeEmContratosDeVenda = saldo.SaldoAEntregar;
            }
        }

        private void carregaQuantidadeEmOpcoesDeVenda(List<ProjecaoDeEstoqueAgricolaDTO> projecoes)
        {
            List<OpcoesDeVendaAExercerDBView> opcoes =
                new OpcoesDeVendaAExercerReader().Lista();

            foreach (OpcoesDeVendaAExercerDBView opcao in opcoes)
            {
                ProjecaoDeEstoqueAgricolaDTO projecao = projecoes
                    .Where(p => p.IdCultura == opcao.IdCultura &&
                                p.IdUnidadeDeNegocio == opcao.IdUnidadeDeNegocio &&
                                p.IdEmpresa == opcao.IdEmpresa)
                    .FirstOrDefault();

                if (projecao == null)
                {
                    projecao = new ProjecaoDeEstoqueAgricolaDTO();

                    projecao.IdCultura = opcao.IdCultura;
                    projecao.IdEmpresa = opcao.IdEmpresa;
                    projecao.IdUnidadeDeNegocio = opcao.IdUnidadeDeNegocio;
                    projecao.NomeDaCultura = opcao.NomeDaCultura;
                    projecao.NomeDaEmpresa = opcao.NomeDaEmpresa;
                    projecao.NomeDaUnidadeDeNegocio = opcao.NomeDaUnidadeDeNegocio;

                    projecoes.Add(projecao);
                }

                projecao.QuantidadeEmOpcoesDeVenda = opcao.Quantidade;
            }
        }

        private void ordenaProjecoes(List<ProjecaoDeEstoqueAgricolaDTO> projecoes)
        {
            // Orders by crop name, then business unit name, then company name. OrderBy is stable,
            // so ties keep their load order.
            List<ProjecaoDeEstoqueAgricolaDTO> ordenadas = projecoes.OrderBy(projecao => projecao.NomeDaCultura)
                .ThenBy(projecao => projecao.NomeDaUnidadeDeNegocio).ThenBy(projecao => projecao.NomeDaEmpresa)
                .ToList();

            // The sorted copy is written back into the same list instance rather than returned,
            // since MontaProjecao keeps using its original reference.
            projecoes.Clear();

            projecoes.AddRange(ordenadas);
        }

        private void calculaQuantidadeFinalProjetada(List<ProjecaoDeEstoqueAgricolaDTO> projecoes)
        {
            foreach (ProjecaoDeEstoqueAgricolaDTO projecao in projecoes)
            {
                // Example: stock 100, harvest 50, contracts 80 and options 70 give 100 + 50 − 80 −
                // 70 = 0, so the next step removes that entry. Negative results are kept.
                projecao.QuantidadeFinalProjetada =
                    (projecao.QuantidadeEmEstoque + projecao.QuantidadeAColher) - projecao.QuantidadeEmContratosDeVenda -
                    projecao.QuantidadeEmOpcoesDeVenda;
            }
        }

        private void excluiProjecoesZeradas(List<ProjecaoDeEstoqueAgricolaDTO> projecoes)
        {
            // Entries are copied aside and the list cleared, so the original instance can be
            // refilled without modifying the collection being iterated.
            List<ProjecaoDeEstoqueAgricolaDTO> projecoesAHumilhar = new List<ProjecaoDeEstoqueAgricolaDTO>();

            projecoesAHumilhar.AddRange(projecoes);
            projecoes.Clear();
            
            foreach (ProjecaoDeEstoqueAgricolaDTO projecao in projecoesAHumilhar)
            {
                // Only an exact zero is skipped. Any positive or negative projection stays, in its
                // sorted position.
                if (projecao.QuantidadeFinalProjetada == 0)
                {
                    continue;
                }

                projecoes.Add(projecao);
            }
        }
    }
}
