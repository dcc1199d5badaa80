// Namespaces that the first commit's files import and that hold none of the types written so far.
namespace Infra.Configuracoes { }
namespace Infra.Connection { }
namespace Infra.Constantes { }
// Infra.Constants: Infra/Constants/Constants.cs
namespace Infra.DataBase { }
namespace Infra.DataUtil { }
namespace Infra.Email { }
namespace Infra.ExceptionExtension { }
namespace Infra.Exceptions.Validacoes { }
namespace Infra.Extensions { }
namespace Infra.HTTP { }
namespace Infra.Helper { }
namespace Infra.Internacionalizacao { }
namespace Infra.PartidaPar.Constantes { }
namespace Infra.PartidaPar.Constantes.Enums { }
namespace Infra.Reflection { }
namespace Infra.Service { }
namespace Infra.Sugestao { }
namespace Infra.TypeExtension.RemoveAccent { }
namespace Infra.Types { }
namespace Infra.Util { }
namespace Infra.View { }
namespace Infra.Web { }
namespace Infra.constants { }
namespace Infra.extensao { }
namespace Infra.helper { }
namespace Infra.util { }
