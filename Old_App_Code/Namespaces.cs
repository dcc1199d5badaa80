// Namespaces that the first commit's files import and that hold none of the types written so far.
namespace Old_App_Code.Auxiliar { }
