/*
 * Builds a per-location performance report for animals from their herd movements. ListaDesempenho
 * stores the filter, gets the movements from recuperaMovimentos, and groups them per animal into
 * stays at locations. It then copies those stays into report items and normalizes the report. The
 * filter field and the Relatorio property are the state the steps share.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Constants.VO;

using DataTransfer.DTO;


namespace DataAccess.Reader {
    public partial class DesempenhoPorLocalReader : BasicReader {

        /// <summary>
        /// Holds the filter passed to the current ListaDesempenho call.
        /// </summary>
        private FiltroDesempenhoPorLocalDTO filtro;
        /// <summary>
        /// Created once per reader instance; carregItens appends one item per animal that has at
        /// least one stay.
        /// </summary>
        private DesempenhoPorLocalDTO Relatorio { get; } = new DesempenhoPorLocalDTO {
            Itens = new List<DesempenhoPorLocalDTO.Item>()
        };

        /// <summary>
        /// One movement row carrying both the animal's descriptive data and the location, date and
        /// weight of the event.
        /// </summary>
        private class Movimento {
            public int IdAnimal { get; set; }
            public int IdMovimentoDeRebanho { get; set; }
            public int IdLocal { get; set; }
            public string NomeDoLocal { get; set; }
            public string Codigo { get; set; }
            public string Categoria { get; set; }
            public string NomeDaRaca { get; set; }
            public string Procedencia { get; set; }
            public DateTime? Data { get; set; }
            public decimal? Peso { get; set; }
            public int IdTipoDeMovimento { private get; set; }
            /// <summary>
            /// Drives extraiAnimais: "Entrada" opens a stay, "Saída" closes it, and "Pesagem"
            /// updates its weight; any other value is ignored.
            /// </summary>
            public string Natureza => TipoDeMovimentoDeRebanhoVO.Tipo(IdTipoDeMovimento).Natureza;
        }

        /// <summary>
        /// Animal data taken from its earliest movement, plus its stays in chronological order.
        /// </summary>
        private class Animal {
            public int IdAnimal { get; set; }
            public string Codigo { get; set; }
            public string Categoria { get; set; }
            public string NomeDaRaca { get; set; }
            public string Procedencia { get; set; }
            public List<Estadia> Estadias { get; } = new List<Estadia>();
        }

        /// <summary>
        /// One period at a location, from entry to an optional exit, tracking the most recent
        /// weight seen.
        /// </summary>
        private class Estadia {
            public int IdLocal { get; set; }
            public string NomeDoLocal { get; set; }
            public DateTime DataDaEntrada { get; set; }
            public DateTime? DataDaSaida { get; set; }
            public decimal PesoDeEntrada { get; set; }
            public DateTime? DataDaUltimaPesagem { get; set; }
            public decimal? UltimoPeso { get; set; }
        }


        /// <summary>
        /// The steps must run in this order, because each one consumes the previous result and
        /// Normaliza runs only once all items are loaded.
        /// </summary>
        public DesempenhoPorLocalDTO ListaDesempenho(FiltroDesempenhoPorLocalDTO filtro) {
            this.filtro = filtro;
            var movimentos = recuperaMovimentos().ToList();
            var animais = extraiAnimais(movimentos);
            carregItens(animais);
            Relatorio.Normaliza();
            return Relatorio;
        }

        private List<Animal> extraiAnimais(IEnumerable<Movimento> movimentos) {
            var movimentosPorAnimal = movimentos.ToLookup(i => i.IdAnimal);
            var listaRetorno = new List<Animal>();
            foreach (var grupo in movimentosPorAnimal) {
                // Sorted by date, with the movement id breaking ties on the same date; movements
                // with a null date sort first.
                var ordenados = grupo.OrderBy(m => m.Data).ThenBy(m => m.IdMovimentoDeRebanho);
                // Lookup groups are never empty, so First always succeeds.
                var primeiro = ordenados.First();
                var animal = new Animal {
                    Categoria = primeiro.Categoria,
                    Codigo = primeiro.Codigo,
                    IdAnimal = primeiro.IdAnimal,
                    NomeDaRaca = primeiro.NomeDaRaca,
                    Procedencia = primeiro.Procedencia
                };
                Estadia estadiaCorrente = null;
                foreach (var movimento in ordenados) {
                    switch (movimento.Natureza) {
                        case "Entrada":
                            // A new entry starts a new stay even when the previous one had no
                            // exit, which leaves that stay with a null DataDaSaida. Date and
                            // weight must be present here, or Value throws.
                            estadiaCorrente = new Estadia {
                                DataDaEntrada = movimento.Data.Value,
                                DataDaUltimaPesagem = movimento.Data,
                                IdLocal = movimento.IdLocal,
                                NomeDoLocal = movimento.NomeDoLocal,
                                PesoDeEntrada = movimento.Peso.Value,
                                UltimoPeso = movimento.Peso
                            };
                            animal.Estadias.Add(estadiaCorrente);
                            break;
                        case "Saída":
                            // Exits and weighings seen before any entry are skipped.
                            if (estadiaCorrente == null) break;
                            estadiaCorrente.DataDaSaida = movimento.Data;
                            // The weight is compared against the old DataDaUltimaPesagem, so it
                            // must be updated before the date. Only a strictly later date replaces
                            // it: with an entry of 300 on day 10, an exit of 310 on day 10 keeps
                            // 300, while on day 12 it gives 310.
                            estadiaCorrente.UltimoPeso = movimento.Data > estadiaCorrente.DataDaUltimaPesagem ? movimento.Peso : estadiaCorrente.UltimoPeso;
                            estadiaCorrente.DataDaUltimaPesagem = movimento.Data > estadiaCorrente.DataDaUltimaPesagem ? movimento.Data : estadiaCorrente.DataDaUltimaPesagem;
                            break;
                        case "Pesagem":
                            if (estadiaCorrente == null) break;
                            // Same strictly-later rule as for exits; a weighing with a null date
                            // never changes the stay.
                            estadiaCorrente.UltimoPeso = movimento.Data > estadiaCorrente.DataDaUltimaPesagem ? movimento.Peso : estadiaCorrente.UltimoPeso;
                            estadiaCorrente.DataDaUltimaPesagem = movimento.Data > estadiaCorrente.DataDaUltimaPesagem ? movimento.Data : estadiaCorrente.DataDaUltimaPesagem;
                            break;

                    }
                }
                listaRetorno.Add(animal);
            }
            return listaRetorno;
        }

        private void carregItens(IEnumerable<Animal> animais) {
            foreach (var animal in animais) {
                // Animals without any entry produce no report item.
                if (!animal.Estadias.Any())
                    continue;
                var item = new DesempenhoPorLocalDTO.Item {
                    Animal = new DesempenhoPorLocalDTO.Animal() {
                        Categoria = animal.Categoria,
                        Codigo = animal.Codigo,
                        Id = animal.IdAnimal,
                        NomeDaRaca = animal.NomeDaRaca,
                        Procedencia = animal.Procedencia
                    },
                    Estadias = new List<DesempenhoPorLocalDTO.Estadia>()
                };
                var cnt = 1;
                foreach (var estadia in animal.Estadias) {
                    // Keeps at most the first 10 stays, which are the earliest because the stays
                    // were built in date order.
                    if (cnt > 10)
                        break;
                    var e = new DesempenhoPorLocalDTO.Estadia {
                        DataDaEntrada = estadia.DataDaEntrada,
                        DataDaSaida = estadia.DataDaSaida,
                        IdLocal = estadia.IdLocal,
                        NomeDoLocal = estadia.NomeDoLocal,
                        PesoDeEntrada = estadia.PesoDeEntrada,
                        PesoDeSaida = estadia.UltimoPeso

                    };
                    item.Estadias.Add(e);
                    cnt++;
                }
                Relatorio.Itens.Add(item);
            }
        }
    }
}
