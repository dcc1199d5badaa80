// Namespaces that the first commit's files import and that hold none of the types written so far.
namespace MobileDataTransfer.DTO.Reports { }
namespace MobileDataTransfer.Login { }
namespace MobileDataTransfer.Utils { }
namespace MobileDataTransfer.ValueObject.AggregatorBO { }
