// Namespaces that the first commit's files import and that hold none of the types written so far.
namespace Helper { }
namespace Helper.Fields { }
