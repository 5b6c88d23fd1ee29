// Stands in for the maker's framework: SharedKernel.Global.Exceptions (exception to HTTP result).
using DALTATO.Exceptions;
using Microsoft.AspNetCore.Mvc;

namespace SharedKernel.Global.Exceptions
{
    public static class DALTATOException
    {
        /// <summary>A CustomException (business rule) becomes 400, anything else 500; the body is the message.</summary>
        public static Task<ObjectResult> GetException(Exception ex, string message = "")
        {
            var text = string.IsNullOrEmpty(message) ? ex?.Message : message;
            return Task.FromResult(new ObjectResult(text) { StatusCode = ex is CustomException ? 400 : 500 });
        }
    }
}
