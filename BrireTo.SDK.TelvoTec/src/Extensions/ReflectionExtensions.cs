using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace BrireTo.SDK.TelvoTec
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Invokes the constructor; an exception thrown by the constructor comes out as itself,
        /// not wrapped in a TargetInvocationException.
        /// </summary>
        public static object SafeInvoke(this ConstructorInfo constructor, params object[] args)
        {
            if (constructor == null)
            {
                throw new ArgumentNullException(nameof(constructor));
            }

            try
            {
                return constructor.Invoke(args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
