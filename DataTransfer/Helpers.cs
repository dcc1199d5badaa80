/*
 * Class whose only member is the nested LambdaExpressionHelper, itself memberless.
 */
namespace DataTransfer
{
    public class Helpers
    {

        public class LambdaExpressionHelper
        {
        }
    }
}
