using Aura2.LM;
using Aura2.LM.Enums;

namespace Aura.Tests.Engine;

public class LicenceTests
{
    [Fact]
    public void Licence_server_refusal_leaves_no_valid_licence_and_fails_activation()
    {
        var manager = new LicenseManager();

        Assert.Equal(LicenseStatus.LicenseError, manager.LicenseStatus);
        Assert.False(manager.HasPremium);
        Assert.Equal(Edition.Basic, manager.GetCurrentMaxEdition());
        Assert.Equal(LicenseActivationResult.OperationError, manager.ActivateOnline("AAAA-BBBB-CCCC"));
        Assert.False(manager.TrySetTrial());
    }
}
