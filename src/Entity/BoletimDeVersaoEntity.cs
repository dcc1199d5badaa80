/*
 * Maps rows of the BoletimDeVersao table for LINQ to SQL: a database-generated key, a row version,
 * a version string and a date. Each setter calls the inherited OnPropertyChanged only when the new
 * value differs from the stored one.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System;

namespace DataAccess.Entity {

    [Table(Name = "BoletimDeVersao")]
    public class BoletimDeVersaoEntity : BasicEntity {

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int id;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string versao;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTime data;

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

        [Column(IsVersion = true)]
        public override byte[] TimeStamp {
            get {
                return this.timeStamp;
            }
            set {
                // Arrays compare by reference here, so a fresh array with the same bytes still
                // counts as a change.
                if ((object.Equals(this.timeStamp, value) == false)) {
                    this.timeStamp = value;
                    this.OnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public string Versao {
            get {
                return this.versao;
            }
            set {
                // Case-sensitive ordinal comparison; two nulls count as equal.
                if ((string.Equals(this.versao, value, System.StringComparison.Ordinal) == false)) {
                    this.versao = value;
                    this.OnPropertyChanged(PropertyNames.Versao);
                }
            }
        }

        [Column]
        public DateTime Data {
            get {
                return this.data;
            }
            set {
                // Ticks alone decide equality, and the value is stored with whatever Kind it
                // arrives with, unlike AutorizacaoDePagamentoDeServicosEntity.Data, which forces
                // Utc.
                if ((DateTime.Equals(this.data, value) == false)) {
                    this.data = value;
                    this.OnPropertyChanged(PropertyNames.Data);
                }
            }
        }
    }
}
