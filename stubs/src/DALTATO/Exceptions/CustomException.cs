// Stands in for the maker's framework: DALTATO.Exceptions (business-rule exception).
namespace DALTATO.Exceptions
{
    /// <summary>Business-rule error whose message reaches the client (400).</summary>
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message) { }
    }
}
