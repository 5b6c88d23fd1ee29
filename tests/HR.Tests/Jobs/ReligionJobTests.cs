using Xunit;

namespace HR.Tests.Jobs;

public class ReligionJobTests
{
    [Fact]
    public Task ReligionLookup() => LookupJob.Run("Religion", "religionCode", "GetReligionsSearch", name => new { name, arabic_Name = name });
}
