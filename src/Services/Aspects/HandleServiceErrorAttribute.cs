/*
 * Turns an exception thrown by a method that returns Response, or a subclass of it, into a failed
 * Response. The exception is logged first, and its message goes into the response's ErrorMessage.
 */
using Core.Messages;
using PostSharp.Aspects;
using Shared.DI;
using Shared.Loggers;
using System;
using System.Reflection;

namespace Services.Aspects
{
    [Serializable]
    public class HandleServiceErrorAttribute : OnExceptionAspect
    {
        [NonSerialized()]
        private ILogger logger;

        public override void RuntimeInitialize(MethodBase method)
        {
            logger = DependencyContext.CurrentContainer.Resolve<ILogger>();
        }

        public override void OnException(MethodExecutionArgs args)
        {
            Type returnType = ((MethodInfo)args.Method).ReturnType;
            // Methods with any other return type keep the default exception flow.
            if (returnType == typeof(Response) || returnType.IsSubclassOf(typeof(Response)))
            {
                var response = args.ReturnValue as Response;
                if (response == null)
                    response = (Response)Activator.CreateInstance(returnType);

                SetErrorResponse(response, args.Exception);
                args.ReturnValue = response;
                // Return makes the caller receive the error response instead of the exception.
                args.FlowBehavior = FlowBehavior.Return;
            }
        }
        protected void SetErrorResponse(Response response, Exception ex)
        {
            Guid logId;
            logger.Log(ex, out logId);
            response.Success = false;
            response.ErrorMessage = ex.Message;
        }
    }
}
