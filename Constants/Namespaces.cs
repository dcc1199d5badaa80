// Namespaces that the first commit's files import and that hold none of the types written so far.
namespace Constants.Constantes.Views { }
namespace Constants.DataCarrier { }
namespace Constants.Enum { }
namespace Constants.Enumerations { }
namespace Constants.Enums { }
namespace Constants.Extensions { }
namespace Constants.FormaDeCobranca { }
namespace Constants.FormaDeCobrancaJurosNaCarencia { }
namespace Constants.Helpers { }
namespace Constants.Report { }
namespace Constants.SistemaDeAmortizacao { }
namespace Constants.TipoRecurso { }
namespace Constants.VO.Vendas { }
namespace Constants.grid { }
