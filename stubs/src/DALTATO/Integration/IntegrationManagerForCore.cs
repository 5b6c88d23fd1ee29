// Stands in for the maker's framework: DALTATO.Integration (ERP core permission service, not rebuilt).
namespace DALTATO.Integration
{
    public interface IIntegrationManagerForCore { }

    /// <summary>Lets every call through.</summary>
    public class IntegrationManagerForCore : IIntegrationManagerForCore { }
}
