/*
 * Maps one row of the AutorizacaoDePagamentoDeServicos table for LINQ to SQL and also holds values
 * that no column backs, such as related names, a parcel count, notes and a list of parcels. Every
 * setter compares the new value with the stored one and calls the inherited OnPropertyChanged only
 * when it differs, so listeners hear each real edit once. Only properties carrying Column are
 * loaded from and saved to the table; the rest stay at their defaults until other code fills them.
 * Copia pushes every property of one instance into another through those same setters.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System;

namespace DataAccess.Entity {

    [Table(Name = "AutorizacaoDePagamentoDeServicos")]
    public class AutorizacaoDePagamentoDeServicosEntity : BasicEntity {

        /// <summary>
        /// Once written through Data this always carries DateTimeKind.Utc; before any assignment it
        /// holds default(DateTime), whose Kind is Unspecified.
        /// </summary>
        private System.DateTime data;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int id;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int idEmpresa;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int idFornecedor;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string tipoDeServico;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal valorAutorizado;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? idUnidadeDeNegocio;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDaUnidadeDeNegocio;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDaEmpresa;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDoFornecedor;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int numeroDeParcelas;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string observacoes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string formaDeCobranca;

        /// <summary>
        /// Held by reference: assigning IdsOrigens, or running Copia, makes the caller and this
        /// entity share one list object.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<int> idsOrigens;

        /// <summary>
        /// BindingList raises its own ListChanged events for items added or removed; the Parcelas
        /// setter only reports when the whole list object is swapped.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.ComponentModel.BindingList<DataTransfer.DTO.ParcelaDTO> parcelas;

        /// <summary>
        /// The database assigns the key on insert, and LINQ to SQL writes the generated value back
        /// through this setter, since the Column names no Storage field.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id {
            get {
                return this.id;
            }
            set {
                if ((this.id != value)) {
                    this.id = value;
                    this.OnPropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// Arrays don't override Equals, so object.Equals compares references: a new array holding
        /// identical bytes still counts as a change and raises the notification.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp {
            get {
                return this.timeStamp;
            }
            set {
                if ((object.Equals(this.timeStamp, value) == false)) {
                    this.timeStamp = value;
                    this.OnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public System.DateTime Data {
            get {
                return this.data;
            }
            set {
                // DateTime.Equals compares ticks only, so a value with the same clock time but a
                // different Kind counts as unchanged and the stored Kind stays as it was.
                if ((System.DateTime.Equals(this.data, value) == false)) {
                    // SpecifyKind relabels without converting: 14:30 with Kind Local is stored as
                    // 14:30 Utc, not shifted by the local offset.
                    this.data = System.DateTime.SpecifyKind(value, DateTimeKind.Utc);
                    this.OnPropertyChanged(PropertyNames.Data);
                }
            }
        }

        [Column]
        public int IdEmpresa {
            get {
                return this.idEmpresa;
            }
            set {
                if ((this.idEmpresa != value)) {
                    this.idEmpresa = value;
                    this.OnPropertyChanged(PropertyNames.IdEmpresa);
                }
            }
        }

        [Column]
        public int IdFornecedor {
            get {
                return this.idFornecedor;
            }
            set {
                if ((this.idFornecedor != value)) {
                    this.idFornecedor = value;
                    this.OnPropertyChanged(PropertyNames.IdFornecedor);
                }
            }
        }

        [Column]
        public string TipoDeServico {
            get {
                return this.tipoDeServico;
            }
            set {
                // Ordinal comparison is case-sensitive, so "abc" replacing "ABC" is a change; two
                // nulls compare equal and raise nothing.
                if ((string.Equals(this.tipoDeServico, value, System.StringComparison.Ordinal) == false)) {
                    this.tipoDeServico = value;
                    this.OnPropertyChanged(PropertyNames.TipoDeServico);
                }
            }
        }

        [Column]
        public decimal ValorAutorizado {
            get {
                return this.valorAutorizado;
            }
            set {
                // decimal equality ignores scale: with 1.0m stored, setting 1.00m counts as no
                // change, so the stored value keeps scale 1.
                if ((decimal.Equals(this.valorAutorizado, value) == false)) {
                    this.valorAutorizado = value;
                    this.OnPropertyChanged(PropertyNames.ValorAutorizado);
                }
            }
        }

        /// <summary>
        /// This and every property below has no Column attribute, so LINQ to SQL neither reads nor
        /// writes it; after a load these hold null or 0 until other code sets them.
        /// </summary>
        public int? IdUnidadeDeNegocio {
            get {
                return this.idUnidadeDeNegocio;
            }
            set {
                // Nullable.Equals treats two nulls as equal but null and 0 as different, so
                // clearing a 0 to null raises the notification.
                if ((System.Nullable.Equals<int>(this.idUnidadeDeNegocio, value) == false)) {
                    this.idUnidadeDeNegocio = value;
                    this.OnPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
                }
            }
        }

        public string NomeDaUnidadeDeNegocio {
            get {
                return this.nomeDaUnidadeDeNegocio;
            }
            set {
                if ((string.Equals(this.nomeDaUnidadeDeNegocio, value, System.StringComparison.Ordinal) == false)) {
                    this.nomeDaUnidadeDeNegocio = value;
                    this.OnPropertyChanged(PropertyNames.NomeDaUnidadeDeNegocio);
                }
            }
        }

        public string NomeDaEmpresa {
            get {
                return this.nomeDaEmpresa;
            }
            set {
                if ((string.Equals(this.nomeDaEmpresa, value, System.StringComparison.Ordinal) == false)) {
                    this.nomeDaEmpresa = value;
                    this.OnPropertyChanged(PropertyNames.NomeDaEmpresa);
                }
            }
        }

        public string NomeDoFornecedor {
            get {
                return this.nomeDoFornecedor;
            }
            set {
                if ((string.Equals(this.nomeDoFornecedor, value, System.StringComparison.Ordinal) == false)) {
                    this.nomeDoFornecedor = value;
                    this.OnPropertyChanged(PropertyNames.NomeDoFornecedor);
                }
            }
        }

        public int NumeroDeParcelas {
            get {
                return this.numeroDeParcelas;
            }
            set {
                if ((this.numeroDeParcelas != value)) {
                    this.numeroDeParcelas = value;
                    this.OnPropertyChanged(PropertyNames.NumeroDeParcelas);
                }
            }
        }

        public string Observacoes {
            get {
                return this.observacoes;
            }
            set {
                if ((string.Equals(this.observacoes, value, System.StringComparison.Ordinal) == false)) {
                    this.observacoes = value;
                    this.OnPropertyChanged(PropertyNames.Observacoes);
                }
            }
        }

        public string FormaDeCobranca {
            get {
                return this.formaDeCobranca;
            }
            set {
                if ((string.Equals(this.formaDeCobranca, value, System.StringComparison.Ordinal) == false)) {
                    this.formaDeCobranca = value;
                    this.OnPropertyChanged(PropertyNames.FormaDeCobranca);
                }
            }
        }

        public System.Collections.Generic.List<int> IdsOrigens {
            get {
                return this.idsOrigens;
            }
            set {
                // Reference comparison: setting a different list with the same numbers still
                // raises the notification, while changing items inside the current list raises
                // none.
                if ((object.Equals(this.idsOrigens, value) == false)) {
                    this.idsOrigens = value;
                    this.OnPropertyChanged(PropertyNames.IdsOrigens);
                }
            }
        }

        public System.ComponentModel.BindingList<DataTransfer.DTO.ParcelaDTO> Parcelas {
            get {
                return this.parcelas;
            }
            set {
                if ((object.Equals(this.parcelas, value) == false)) {
                    this.parcelas = value;
                    this.OnPropertyChanged(PropertyNames.Parcelas);
                }
            }
        }

        /// <summary>
        /// Because every value passes through destino's setters, destino raises one notification
        /// per property that actually differs. Id and TimeStamp are copied too, so destino ends
        /// with origem's key and version.
        /// </summary>
        public static void Copia(AutorizacaoDePagamentoDeServicosEntity origem, AutorizacaoDePagamentoDeServicosEntity destino) {
            // Reads the field directly; the Data setter then applies the Utc Kind to destino's
            // copy.
            destino.Data = origem.data;
            destino.FormaDeCobranca = origem.FormaDeCobranca;
            destino.Id = origem.Id;
            destino.IdEmpresa = origem.IdEmpresa;
            destino.IdFornecedor = origem.IdFornecedor;
            destino.IdUnidadeDeNegocio = origem.IdUnidadeDeNegocio;
            // Shares origem's list instead of copying it, so later edits to either list show in
            // both entities.
            destino.IdsOrigens = origem.IdsOrigens;
            destino.NomeDaEmpresa = origem.NomeDaEmpresa;
            destino.NomeDaUnidadeDeNegocio = origem.NomeDaUnidadeDeNegocio;
            destino.NomeDoFornecedor = origem.NomeDoFornecedor;
            destino.NumeroDeParcelas = origem.NumeroDeParcelas;
            destino.Observacoes = origem.Observacoes;
            destino.TimeStamp = origem.TimeStamp;
            destino.TipoDeServico = origem.TipoDeServico;
            destino.ValorAutorizado = origem.ValorAutorizado;
            // A new list is created on every call, so destino's Parcelas notification always fires
            // and its previous items are dropped rather than merged.
            destino.Parcelas = new System.ComponentModel.BindingList<DataTransfer.DTO.ParcelaDTO>();
            // origem.Parcelas must not be null or this foreach throws NullReferenceException; an
            // empty source leaves destino with an empty list. Each item added is what Clona
            // returns, in origem's order.
            foreach (DataTransfer.DTO.ParcelaDTO b in origem.Parcelas) {
                destino.Parcelas.Add(b.Clona());
            }
        }
    }
}
