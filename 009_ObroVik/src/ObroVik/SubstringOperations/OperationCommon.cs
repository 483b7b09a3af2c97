/*
 * Base for substring operations: holds the shared ExecutionContext and by default returns each
 * value unchanged; subclasses override ProcessValue.
 */
namespace ObroVik.SubstringOperations
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class OperationCommon
    {
        protected ExecutionContext context;
        public OperationCommon(ExecutionContext context)
        {
            this.context = context;
        }

        public virtual string ProcessValue(string value)
        {
            return value;
        }
    }
}
