/*
 * Maps one row of the MovimentoDeRebanho table for LINQ to SQL. Each column lives in a private
 * field behind a property whose setter compares the incoming value with the stored one. Only when
 * they differ does it store the value and call the inherited OnPropertyChanged with that
 * property's name constant, so assignments that change nothing raise no notification. Id is
 * produced by the database on insert, and TimeStamp is the version column LINQ to SQL checks when
 * updating or deleting the row. The class holds no handlers of its own and keeps no state beyond
 * the mapped columns.
 */
using System.Data.Linq.Mapping;
using System;
using Domain;
using Domain.entity;
using Domain.Pecuaria;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "MovimentoDeRebanho")]
    public class MovimentoDeRebanhoEntity : BasicEntity
    {
        /// <summary>
        /// Hidden from the debugger, so only the mapped properties appear when inspecting an
        /// instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime data;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idLocal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idTipoDeMovimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDocumento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal precoUnitario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string unidadeDoPreco;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDaGTA;
        /// <summary>
        /// Both nullable ints map to columns that allow NULL, and null is kept distinct from 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> idEmpresaGTA;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> idPesagemVacinacao;

        /// <summary>
        /// The database generates this key on insert and LINQ to SQL copies it back after the
        /// submit. A new entity holds its default 0 unless set.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => id;
            set
            {
                if((id != value))
                {
                    id = value;
                    OnPropertyChanged(PropertyNames.Id);
                }
            }
        }
        
        /// <summary>
        /// LINQ to SQL sends this version in the WHERE clause of updates and deletes and refreshes
        /// it after each submit.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => timeStamp;
            set
            {
                // Arrays are compared by reference, so a new array with the same bytes still
                // counts as a change.
                if((object.Equals(timeStamp, value) != true))
                {
                    timeStamp = value;
                    OnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public DateTime Data
        {
            get => data;
            set
            {
                // DateTime.Equals compares ticks only, so a value differing just in Kind is
                // treated as unchanged.
                if((DateTime.Equals(data, value) != true))
                {
                    data = value;
                    OnPropertyChanged(PropertyNames.Data);
                }
            }
        }

        [Column]
        public int IdLocal
        {
            get => idLocal;
            set
            {
                if((idLocal != value))
                {
                    idLocal = value;
                    OnPropertyChanged(PropertyNames.IdLocal);
                }
            }
        }

        [Column]
        public int IdTipoDeMovimento
        {
            get => idTipoDeMovimento;
            set
            {
                if((idTipoDeMovimento != value))
                {
                    idTipoDeMovimento = value;
                    OnPropertyChanged(PropertyNames.IdTipoDeMovimento);
                }
            }
        }

        [Column]
        public string NumeroDocumento
        {
            get => numeroDocumento;
            set
            {
                // The comparison is ordinal and case-sensitive, so "a1" replacing "A1" stores and
                // notifies.
                if((string.Equals(numeroDocumento, value) != true))
                {
                    numeroDocumento = value;
                    OnPropertyChanged(PropertyNames.NumeroDocumento);
                }
            }
        }

        [Column]
        public decimal PrecoUnitario
        {
            get => precoUnitario;
            set
            {
                // Decimal equality is numeric: 12.50m replacing 12.5m is ignored, keeping the
                // earlier scale.
                if((decimal.Equals(precoUnitario, value) != true))
                {
                    precoUnitario = value;
                    OnPropertyChanged(PropertyNames.PrecoUnitario);
                }
            }
        }

        [Column]
        public string UnidadeDoPreco
        {
            get => unidadeDoPreco;
            set
            {
                if((string.Equals(unidadeDoPreco, value) != true))
                {
                    unidadeDoPreco = value;
                    OnPropertyChanged(PropertyNames.UnidadeDoPreco);
                }
            }
        }

        [Column]
        public string NumeroDaGTA
        {
            get => numeroDaGTA;
            set
            {
                if((string.Equals(numeroDaGTA, value) != true))
                {
                    numeroDaGTA = value;
                    OnPropertyChanged(PropertyNames.NumeroDaGTA);
                }
            }
        }

        [Column]
        public System.Nullable<int> IdEmpresaGTA
        {
            get => idEmpresaGTA;
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                // clearing a value that was 0 stores and notifies.
                if((System.Nullable.Equals(idEmpresaGTA, value) != true))
                {
                    idEmpresaGTA = value;
                    OnPropertyChanged(PropertyNames.IdEmpresaGTA);
                }
            }
        }

        [Column]
        public System.Nullable<int> IdPesagemVacinacao
        {
            get => idPesagemVacinacao;
            set
            {
                if((System.Nullable.Equals(idPesagemVacinacao, value) != true))
                {
                    idPesagemVacinacao = value;
                    OnPropertyChanged(PropertyNames.IdPesagemVacinacao);
                }
            }
        }
    }
}
