/*
 * Stand-in for the Kingstar.Core framework, which is not part of this project. It holds only what
 * Glass calls: the function registry that the host program fills and MenuCtrl enumerates.
 */
using System.Collections.Generic;

namespace Kingstar.Core
{
    /// <summary>
    /// The function registry, filled by the host program.
    /// </summary>
    public static class FunctionContext
    {
        public static List<FunctionConfigureDescriptor> FuncsTree { get; set; }
    }

    /// <summary>
    /// One registered function; its child functions hang under FuncRuntimeProperty.
    /// </summary>
    public class FunctionConfigureDescriptor
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Tag { get; set; } = "";
        public bool IsMenu { get; set; }
        public FunctionRuntimeProperty FuncRuntimeProperty { get; } = new FunctionRuntimeProperty();

        /// <summary>
        /// True when the function has child functions.
        /// </summary>
        public bool IsParent
        {
            get { return FuncRuntimeProperty.Functions.Count > 0; }
        }
    }

    public class FunctionRuntimeProperty
    {
        public List<FunctionConfigureDescriptor> Functions { get; } = new List<FunctionConfigureDescriptor>();
    }
}
