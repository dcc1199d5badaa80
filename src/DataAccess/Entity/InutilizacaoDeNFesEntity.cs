/*
 * Maps one row of the InutilizacaoDeNFes table for LINQ to SQL. A row records a numbered range of
 * NFe documents for one IdInscricaoEstadual, identified by ModeloNFe and SerieNFe and bounded by
 * NumeroInicialNFe and NumeroFinalNFe, together with Justificativa, Situacao and ArquivoXml text.
 * Every setter returns early when the new value equals the stored one; otherwise it stores the
 * value and calls OnEntityPropertyChanged, so listeners see only real changes.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "InutilizacaoDeNFes")]
    public class InutilizacaoDeNFesEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so inspecting the object shows the
        /// properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _data;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idInscricaoEstadual;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _modeloNFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _serieNFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _numeroInicialNFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _numeroFinalNFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _justificativa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _situacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _arquivoXml;

        #region Propriedades

        /// <summary>
        /// The database assigns this key on insert, and LINQ to SQL writes it back through this
        /// setter; it is 0 before the row is saved.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;

                _id = value;
                OnEntityPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// LINQ to SQL checks this row version on update and delete. A mismatch means another write
        /// happened since the row was read, and the submit reports a conflict.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set
            {
                if (Equals(_timeStamp, value))
                    return;
                _timeStamp = value;
                OnEntityPropertyChanged(nameof(TimeStamp));
            }
        }

        [Column]
        public DateTime Data
        {
            get => _data;
            set
            {
                // The comparison uses ticks only, so two DateTime values with the same ticks but a
                // different Kind are equal and no notification fires.
                if (DateTime.Equals(_data, value))
                    return;

                _data = value;
                OnEntityPropertyChanged(nameof(Data));
            }
        }

        [Column]
        public int IdInscricaoEstadual
        {
            get => _idInscricaoEstadual;
            set
            {
                if (_idInscricaoEstadual == value)
                    return;

                _idInscricaoEstadual = value;
                OnEntityPropertyChanged(nameof(IdInscricaoEstadual));
            }
        }

        [Column]
        public String ModeloNFe
        {
            get => _modeloNFe;
            set
            {
                // Modelo and serie are kept as strings, so under ordinal comparison "1" and "01"
                // are different values, and switching between them raises a notification.
                if (String.Equals(_modeloNFe, value, StringComparison.Ordinal))
                    return;

                _modeloNFe = value;
                OnEntityPropertyChanged(nameof(ModeloNFe));
            }
        }

        [Column]
        public String SerieNFe
        {
            get => _serieNFe;
            set
            {
                if (String.Equals(_serieNFe, value, StringComparison.Ordinal))
                    return;

                _serieNFe = value;
                OnEntityPropertyChanged(nameof(SerieNFe));
            }
        }

        /// <summary>
        /// Nothing here requires NumeroInicialNFe to be at most NumeroFinalNFe; both bounds are
        /// stored as given. Moving a range from 1–5 to 10–20 raises two notifications, one per
        /// bound.
        /// </summary>
        [Column]
        public int NumeroInicialNFe
        {
            get => _numeroInicialNFe;
            set
            {
                if (_numeroInicialNFe == value)
                    return;

                _numeroInicialNFe = value;
                OnEntityPropertyChanged(nameof(NumeroInicialNFe));
            }
        }

        [Column]
        public int NumeroFinalNFe
        {
            get => _numeroFinalNFe;
            set
            {
                if (_numeroFinalNFe == value)
                    return;

                _numeroFinalNFe = value;
                OnEntityPropertyChanged(nameof(NumeroFinalNFe));
            }
        }

        [Column]
        public String Justificativa
        {
            get => _justificativa;
            set
            {
                if (String.Equals(_justificativa, value, StringComparison.Ordinal))
                    return;

                _justificativa = value;
                OnEntityPropertyChanged(nameof(Justificativa));
            }
        }

        [Column]
        public String Situacao
        {
            get => _situacao;
            set
            {
                if (String.Equals(_situacao, value, StringComparison.Ordinal))
                    return;

                _situacao = value;
                OnEntityPropertyChanged(nameof(Situacao));
            }
        }

        /// <summary>
        /// The XML is held in a single string column. String.Equals checks lengths first, so a
        /// same-length document is compared character by character before the early return.
        /// </summary>
        [Column]
        public String ArquivoXml
        {
            get => _arquivoXml;
            set
            {
                if (String.Equals(_arquivoXml, value, StringComparison.Ordinal))
                    return;

                _arquivoXml = value;
                OnEntityPropertyChanged(nameof(ArquivoXml));
            }
        }

        #endregion

    }
}
