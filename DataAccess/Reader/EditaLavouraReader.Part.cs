/*
 * Reuses the crop-field query of a new LavourasReader, so editing works from the same projection.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class EditaLavouraReader
    {
        private IQueryable<LavouraDTO> QueryLavouras => new LavourasReader().QueryLavouras;
    }
}
