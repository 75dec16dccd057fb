/*
 * Declares an empty static initializer, constructors and flag, each marked NoInlining so the JIT
 * keeps each call a real call.
 */
using System.Runtime.CompilerServices;

namespace Cameras.Runtime
{
    class ModuleInitializer
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        static bool initialized;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ModuleInitializer()
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static ModuleInitializer()
        {
        }
    }
}
